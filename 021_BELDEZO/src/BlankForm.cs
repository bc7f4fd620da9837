/*
 * Covers one chosen monitor with a borderless window that the user cannot close: the constructor
 * stores the Screen, the Shown event calls Fullscreen to stretch the form over that screen's full
 * bounds, FormClosing cancels close requests from the user, and KeyDown ends the application only
 * on two key chords.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELDEZO
{
    public partial class BlankForm : Form
    {
        /// <summary>
        /// Holds the saved window bounds. They are filled only when Fullscreen takes its
        /// full-screen branch and are read back in the other branch.
        /// </summary>
        private struct clientRect
        {
            public Point location;

            public int width;

            public int height;
        }

        private bool _fullscreen = false;

        private clientRect _restore;

        /// <summary>
        /// Must be non-null before the form is shown, because Shown calls Fullscreen, which reads
        /// its Bounds.
        /// </summary>
        private Screen _screenToBlock = null;

        //Used to pass in the Screen to block (showing in the form) when creating the form
        public BlankForm(Screen myScreen) : base()
        {
            this.InitializeComponent();
            _screenToBlock = myScreen;
        }

        #region [-METODOI-]
        
        public void Fullscreen()
        {
            if (!(this._fullscreen))
            {
                // Bounds are captured before anything changes, so the else branch has the original
                // position and size to put back.
                this._restore.location = this.Location;
                this._restore.width = this.Width;
                this._restore.height = this.Height;
                this.TopMost = false;
                // Position and size come from Bounds rather than WorkingArea, so the window also
                // covers any taskbar area on that screen.
                this.Location = new Point(_screenToBlock.Bounds.X, _screenToBlock.Bounds.Y);
                this.FormBorderStyle = FormBorderStyle.None;
                this.Width = _screenToBlock.Bounds.Width;
                this.Height = _screenToBlock.Bounds.Height;
                // Insert-after handle 1 is passed with the ignore-resize, ignore-move and
                // no-activate flags. Only the window's stacking order is touched, and the bounds
                // just set and the current focus are left alone.
                Program.SetWindowPos(this.Handle, new IntPtr(1), 0, 0, 0, 0, Program.SetWindowPosFlags.IgnoreResize | Program.SetWindowPosFlags.IgnoreMove | Program.SetWindowPosFlags.DoNotActivate);
            }
            else
            {
                this.TopMost = false;
                this.Location = this._restore.location;
                this.Width = this._restore.width;
                this.Height = this._restore.height;
                this.WindowState = FormWindowState.Normal;
                this.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        #endregion

        #region [-TAB ON TOP-]

        private void BlankForm_Shown(object sender, EventArgs e)
        {
            this.Fullscreen();
        }

        private void BlankForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are cancelled. Application.Exit from KeyDown reports
            // a different close reason, so it still closes the form.
            if ((e.CloseReason == CloseReason.UserClosing))
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region [-VGRADENI KLAVISI-]

        //Exit program with Ctlrl+Shift+Alt+F10 or Ctlrl+Shift+Q
        private void BlankForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Each modifier bit is tested on its own, so extra modifiers do not block a match.
            // Ctrl+Shift+Alt+Q, for example, also passes the second test and exits.
            if (((e.KeyCode == Keys.F10) && ((e.Modifiers & Keys.Alt) == Keys.Alt)) && ((e.Modifiers & Keys.Shift) == Keys.Shift) && ((e.Modifiers & Keys.Control) == Keys.Control))
            {
            }
            else
            {
                if (((e.KeyCode == Keys.Q) && ((e.Modifiers & Keys.Shift) == Keys.Shift) && ((e.Modifiers & Keys.Control) == Keys.Control)))
                {
                }
                else
                {
                    return;
                }

            }
            Application.Exit();
        }
        #endregion

    }
}
