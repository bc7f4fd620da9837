using System.ComponentModel;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A Panel painted through a back buffer, so panels whose contents are rebuilt don't flicker.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public DoubleBufferedPanel(IContainer container) : this()
        {
            container?.Add(this);
        }
    }
}
