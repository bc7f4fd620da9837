using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// Base of the framework's modal dialogs: a fixed dialog in the console's blue, centred on its
    /// owner, that keeps the size its designer gives it (BaseForm would size it to the screen) and
    /// closes with Cancel on Escape.
    /// </summary>
    public class ModernUIModalPopupFrm : BaseForm
    {
        public ModernUIModalPopupFrm()
        {
            IsOverridingDefaultSizing = true;
            ShowingTitleBar = true;
            ProvideCancelHandler = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(3, 61, 107);
            ForeColor = Color.White;
        }
    }
}
