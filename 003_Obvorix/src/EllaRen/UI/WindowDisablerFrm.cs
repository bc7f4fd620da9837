using System;
using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A borderless, half-transparent form laid over its owner while the owner must not be used.
    /// </summary>
    public class WindowDisablerFrm : Form
    {
        public WindowDisablerFrm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            Opacity = 0.5;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Owner != null)
            {
                Bounds = Owner.Bounds;
            }
        }
    }
}
