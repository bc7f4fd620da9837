/*
 * A base control whose window class asks the system for a drop shadow, which every subclass
 * inherits.
 */
using System;
using System.Windows.Forms;

namespace EllaRen.UI
{
    public class DropShadowControl : Control
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ClassStyle = param.ClassStyle | 0x20000; // CS_DROPSHADOW
                return param;
            }
        }
    }
}
