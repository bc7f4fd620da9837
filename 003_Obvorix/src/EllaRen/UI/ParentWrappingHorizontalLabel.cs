using System;
using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// An auto-sized ClearTypeLabel that wraps its text at its parent's width: its maximum width
    /// follows the parent's client width less the label's left edge and margin (never below its
    /// minimum width).
    /// </summary>
    public class ParentWrappingHorizontalLabel : ClearTypeLabel
    {
        private Control _parent;

        protected override void OnParentChanged(EventArgs e)
        {
            if (_parent != null)
            {
                _parent.SizeChanged -= Parent_SizeChanged;
            }
            _parent = Parent;
            if (_parent != null)
            {
                _parent.SizeChanged += Parent_SizeChanged;
            }
            base.OnParentChanged(e);
            FitToParent();
        }

        private void Parent_SizeChanged(object sender, EventArgs e)
        {
            FitToParent();
        }

        private void FitToParent()
        {
            if (_parent == null)
            {
                return;
            }
            int width = Math.Max(MinimumSize.Width, _parent.ClientSize.Width - Left - Margin.Horizontal);
            if (MaximumSize.Width != width)
            {
                MaximumSize = new Size(width, 0);
            }
        }
    }
}
