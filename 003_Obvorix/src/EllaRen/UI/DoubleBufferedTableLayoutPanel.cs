using System.ComponentModel;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A TableLayoutPanel painted through a back buffer, so relaid-out tables don't flicker.
    /// </summary>
    public class DoubleBufferedTableLayoutPanel : TableLayoutPanel
    {
        public DoubleBufferedTableLayoutPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public DoubleBufferedTableLayoutPanel(IContainer container) : this()
        {
            container?.Add(this);
        }
    }
}
