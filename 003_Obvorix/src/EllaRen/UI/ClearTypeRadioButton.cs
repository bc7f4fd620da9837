using System.Drawing.Text;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A RadioButton that draws its text with ClearType anti-aliasing, as ClearTypeLabel does.
    /// </summary>
    public class ClearTypeRadioButton : RadioButton
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            base.OnPaint(e);
        }
    }
}
