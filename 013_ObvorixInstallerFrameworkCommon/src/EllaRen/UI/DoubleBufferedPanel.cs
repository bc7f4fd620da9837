using System.ComponentModel;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A panel that paints through a back buffer, so pages swapped in it do not flicker.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }

        public DoubleBufferedPanel(IContainer container) : this()
        {
            container?.Add(this);
        }
    }
}
