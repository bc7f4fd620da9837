using System;
using System.Drawing;
using Obvorix.Common;

namespace EllaRen.UI
{
    /// <summary>
    /// A TransparentLabel that is a link: the mouse over it shows the rollover colour, and ReSetColors
    /// puts back the colour SetColors kept (after a click has opened something over it). HasFocus
    /// marks the active link of a set by underlining it. OverrideDefaultBehavior leaves the colours to
    /// the owner: no rollover colour.
    /// </summary>
    public class TELBEZOLinkLabel : TransparentLabel
    {
        private bool _hasFocus;

        public bool OverrideDefaultBehavior { get; set; }

        public bool HasFocus
        {
            get { return _hasFocus; }
            set
            {
                _hasFocus = value;
                Font = new Font(Font, value ? Font.Style | FontStyle.Underline : Font.Style & ~FontStyle.Underline);
            }
        }

        public TELBEZOLinkLabel()
        {
            IsLink = true;
        }

        public void ReSetColors()
        {
            if (KeptForeColor != Color.Empty)
            {
                ForeColor = KeptForeColor;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (!OverrideDefaultBehavior && Enabled)
            {
                ForeColor = ObvorixTestCenterFrameworkDefines.Form_Button_TextColor_Rollover;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HasFocus = _hasFocus;
            if (!OverrideDefaultBehavior)
            {
                ReSetColors();
            }
        }
    }
}
