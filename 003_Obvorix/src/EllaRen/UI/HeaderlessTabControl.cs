using System;
using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A TabControl without its tab strip outside the designer: the code that owns it picks the page.
    /// </summary>
    public class HeaderlessTabControl : TabControl
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!DesignMode)
            {
                Appearance = TabAppearance.FlatButtons;
                SizeMode = TabSizeMode.Fixed;
                ItemSize = new Size(0, 1);
            }
        }
    }
}
