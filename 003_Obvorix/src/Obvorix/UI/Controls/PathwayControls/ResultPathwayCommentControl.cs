/*
 * Modal popup for typing a comment. A caller may set Comment before showing it to prefill the text
 * box. OK copies the text into Comment and closes with DialogResult.OK, while Cancel sets Comment
 * to null and closes with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EllaRen.UI;
using Obvorix.Common;

namespace Obvorix.UI.Controls.PathwayControls
{
    public partial class ResultPathwayCommentControl : ModernUIModalPopupFrm
    {
        #region Properties

        public string Comment { get; set; }

        #endregion

        public ResultPathwayCommentControl()
        {
            InitializeComponent();

            this.Text = LocalizationManager.localStrings.Label_PostComment_Header;
            this.AccessibleName = this.Text;

            c_OkBtn.OverrideDefaultBehavior = true;
            // White replaces the fore color set in InitializeComponent, so these lines must run
            // after that call.
            c_OkBtn.ForeColor = Color.White;
            c_CancelBtn.OverrideDefaultBehavior = true;
            c_CancelBtn.ForeColor = Color.White;
        }

        #region Event Overrides

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            
            // A null or empty Comment leaves the text box as the designer set it.
            if (!string.IsNullOrEmpty(Comment))
            {
                c_CommentTxt.Text = Comment;
            }
        }

        private void c_OkBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Pressing Return while the link has focus behaves exactly like clicking it.
                c_OkBtn_Click(this, new EventArgs());
            }
        }

        private void c_OkBtn_Click(object sender, EventArgs e)
        {
            Comment = c_CommentTxt.Text;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void c_CancelBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                c_CancelBtn_Click(this, new EventArgs());
            }
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            // Cleared so a caller reading Comment after a cancel cannot pick up a prefilled or
            // typed text.
            Comment = null;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        #endregion

    }
}
