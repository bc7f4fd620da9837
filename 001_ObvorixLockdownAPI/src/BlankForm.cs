using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obvorix.Lockdown.API
{
    /// <summary>
    /// A borderless black form that covers one screen while the desktop is locked.
    /// </summary>
    public class BlankForm : Form
    {
        public Rectangle ScreenBounds { get; set; }

        public bool MakeTopMost { get; set; }

        public BlankForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.Black;
        }

        protected override void OnLoad(EventArgs e)
        {
            Bounds = ScreenBounds;
            TopMost = MakeTopMost;
            base.OnLoad(e);
        }
    }
}
