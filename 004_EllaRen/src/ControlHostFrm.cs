using System.Drawing;
using System.Windows.Forms;
using EllaRen.UI;

namespace EllaRen
{
    /// <summary>
    /// A modal dialog that shows one control, sized to it; the control ends the dialog by setting
    /// the form's DialogResult.
    /// </summary>
    public class ControlHostFrm : ModernUIModalPopupFrm
    {
        public ControlHostFrm(Control hostedControl)
        {
            ClientSize = new Size(hostedControl.Width, hostedControl.Height);
            hostedControl.Dock = DockStyle.Fill;
            Controls.Add(hostedControl);
        }
    }
}
