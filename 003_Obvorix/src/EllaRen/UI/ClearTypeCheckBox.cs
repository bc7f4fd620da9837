using System.Drawing.Text;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A CheckBox that draws its text with ClearType anti-aliasing, as ClearTypeLabel does.
    /// </summary>
    public class ClearTypeCheckBox : CheckBox
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            base.OnPaint(e);
        }
    }
}
