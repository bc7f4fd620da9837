using System.Drawing.Text;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A Label that draws its text with ClearType anti-aliasing (when it draws through GDI+, as the
    /// localizer sets with UseCompatibleTextRendering).
    /// </summary>
    public class ClearTypeLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            base.OnPaint(e);
        }
    }
}
