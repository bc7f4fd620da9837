/*
 * A picture box that acts like a link, showing a hand cursor and its AccessibleName as a tooltip
 * while hovered.
 */
using System;
using System.Windows.Forms;

namespace EllaRen.UI
{
    public class TELBEZOPictureBoxLink : PictureBox
    {
        private ToolTip _toolTip = new ToolTip();

        public TELBEZOPictureBoxLink()
        {
            _toolTip.ShowAlways = true;
            _toolTip.AutomaticDelay = 3 *1000;  // in miliseconds
            // Text is read once here, so later AccessibleName changes reach the tooltip only via
            // the enter handler.
            _toolTip.SetToolTip(this, AccessibleName);
            MouseEnter += TELBEZOPictureBoxLink_MouseEnter;
            MouseLeave += TELBEZOPictureBoxLink_MouseLeave;

        }

        void TELBEZOPictureBoxLink_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            // Shows the current AccessibleName for two seconds on each entry.
            _toolTip.Show(AccessibleName, this, 2 * 1000); // in miliseconds
        }

        void TELBEZOPictureBoxLink_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }
    }


}
