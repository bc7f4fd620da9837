using System;
using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI
{
    /// <summary>
    /// A read-only, borderless RichTextBox used as a label. A RichTextBox can't be transparent, so
    /// unless it is given a background of its own it takes the background of the first ancestor that
    /// has one (again on SetColors, which also keeps its text colour).
    /// With AutoSize it takes the size of its text (wrapped at MaximumSize.Width). As a link it shows
    /// the hand cursor, and with ShowMouseFocus it is underlined while the mouse is over it.
    /// </summary>
    public class TransparentLabel : RichTextBox
    {
        public bool IsLink { get; set; }

        public bool ShowMouseFocus { get; set; }

        /// <summary>
        /// The background last taken from an ancestor; any other colour but the system's defaults is
        /// the label's own.
        /// </summary>
        private Color _takenBackColor = Color.Empty;

        /// <summary>
        /// The text colour SetColors kept.
        /// </summary>
        protected Color KeptForeColor { get; set; } = Color.Empty;

        public TransparentLabel()
        {
            BorderStyle = BorderStyle.None;
            ReadOnly = true;
            ScrollBars = RichTextBoxScrollBars.None;
            Cursor = Cursors.Default;
        }

        public virtual void SetColors()
        {
            TakeParentBackColor();
            KeptForeColor = ForeColor;
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            TakeParentBackColor();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            TakeParentBackColor();
        }

        private void TakeParentBackColor()
        {
            if (BackColor != _takenBackColor && BackColor != SystemColors.Control && BackColor != SystemColors.Window)
            {
                return;
            }
            for (Control parent = Parent; parent != null; parent = parent.Parent)
            {
                if (parent.BackColor != Color.Transparent)
                {
                    BackColor = _takenBackColor = parent.BackColor;
                    break;
                }
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int maxWidth = MaximumSize.Width > 0 ? MaximumSize.Width : int.MaxValue;
            Size text = TextRenderer.MeasureText(Text.Length == 0 ? " " : Text, Font, new Size(maxWidth, 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            return new Size(Math.Min(text.Width + 6, maxWidth), text.Height + 4);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitText();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitText();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (IsLink && Enabled)
            {
                Cursor = Cursors.Hand;
                if (ShowMouseFocus)
                {
                    Font = new Font(Font, Font.Style | FontStyle.Underline);
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
            if (IsLink && ShowMouseFocus)
            {
                Font = new Font(Font, Font.Style & ~FontStyle.Underline);
            }
        }

        private void FitText()
        {
            if (AutoSize && Dock == DockStyle.None)
            {
                Size = GetPreferredSize(Size.Empty);
            }
        }
    }
}
