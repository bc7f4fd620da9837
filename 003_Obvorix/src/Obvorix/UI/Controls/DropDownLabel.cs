using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EllaRen.UI;

namespace Obvorix.UI.Controls
{
    /// <summary>
    /// A label with a drop-down arrow. The arrow, a click on the label or FakeArrowClick opens a menu
    /// of the items added with AddListItem; choosing one raises DropDownLabelEvent with ItemSelected
    /// and the item's value. Without ShowDropDown there is no arrow and no menu. ControlAnchor puts
    /// the label and arrow at the left or the right.
    /// </summary>
    public class DropDownLabel : FlowLayoutPanel
    {
        public enum DropDownLabelEventType
        {
            ItemSelected
        }

        public delegate void DropDownLabelDelegate(DropDownLabelEventType type, object obj);

        public event DropDownLabelDelegate DropDownLabelEvent;

        private readonly Label _arrow = new Label { Text = "\u25BE", AutoSize = true, Anchor = AnchorStyles.None, Cursor = Cursors.Hand };
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private bool _showDropDown = true;
        private AnchorStyles _controlAnchor = AnchorStyles.Left;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ClearTypeLabel LabelCtrl { get; } = new ClearTypeLabel { AutoSize = true, Anchor = AnchorStyles.None };

        public Color MenuBackColor
        {
            get { return _menu.BackColor; }
            set { _menu.BackColor = value; }
        }

        public Color MenuTextColor
        {
            get { return _menu.ForeColor; }
            set { _menu.ForeColor = value; }
        }

        public bool ShowDropDown
        {
            get { return _showDropDown; }
            set { _arrow.Visible = _showDropDown = value; }
        }

        public AnchorStyles ControlAnchor
        {
            get { return _controlAnchor; }
            set
            {
                _controlAnchor = value;
                bool right = (value & AnchorStyles.Right) != 0;
                FlowDirection = right ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                // The arrow stays to the right of the label either way.
                Controls.SetChildIndex(_arrow, right ? 0 : 1);
            }
        }

        public DropDownLabel()
        {
            SetStyle(ControlStyles.Selectable, true);
            AutoSize = true;
            WrapContents = false;
            _arrow.ForeColor = Color.White;
            Controls.Add(LabelCtrl);
            Controls.Add(_arrow);
            _arrow.Click += (sender, e) => FakeArrowClick();
            LabelCtrl.Click += (sender, e) => FakeArrowClick();
        }

        public void AddListItem(string text, object value, bool selected)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text) { Tag = value, Checked = selected };
            item.Click += (sender, e) => DropDownLabelEvent?.Invoke(DropDownLabelEventType.ItemSelected, value);
            _menu.Items.Add(item);
        }

        public void ClearList()
        {
            _menu.Items.Clear();
        }

        public void FakeArrowClick()
        {
            if (ShowDropDown && _menu.Items.Count > 0)
            {
                _menu.Show(this, new Point(0, Height));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
