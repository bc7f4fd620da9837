using System.Drawing;
using System.Windows.Forms;

namespace EllaRen.UI.Installer
{
    /// <summary>
    /// A wizard page with a header (image, header and sub-header text) above its body, panelMain.
    /// </summary>
    public class HeaderControl : UserControl
    {
        private readonly Panel panelHeader = new Panel { Dock = DockStyle.Top, Height = 73, BackColor = Color.SteelBlue, BackgroundImageLayout = ImageLayout.Stretch };
        private readonly Label labelHeader = new Label { AutoSize = true, BackColor = Color.Transparent, Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold), Top = 12 };
        private readonly Label labelSubHeader = new Label { AutoSize = true, BackColor = Color.Transparent, Top = 42 };

        public HeaderControl()
        {
            var panelMain = new Panel { Name = "panelMain", Dock = DockStyle.Fill, Padding = new Padding(20) };
            panelHeader.Controls.Add(labelHeader);
            panelHeader.Controls.Add(labelSubHeader);
            // Order matters: docking starts from the last-added control, so panelHeader takes the
            // top first and panelMain fills the rest. Swapped, the fill panel would lie under the
            // header.
            Controls.Add(panelMain);
            Controls.Add(panelHeader);
        }

        /// <summary>
        /// Found by the Name set in the constructor; renaming either side makes this null.
        /// </summary>
        protected Control PanelMain => Controls["panelMain"];

        public string HeaderText { get => labelHeader.Text; set => labelHeader.Text = value; }
        public string SubHeaderText { get => labelSubHeader.Text; set => labelSubHeader.Text = value; }
        public Image HeaderBackgroundImage { get => panelHeader.BackgroundImage; set => panelHeader.BackgroundImage = value; }
        public int HeaderHeight { get => panelHeader.Height; set => panelHeader.Height = value; }
        /// <summary>
        /// Same value as HeaderHeight under a second name.
        /// </summary>
        public int PanelHeaderHeight { get => HeaderHeight; set => HeaderHeight = value; }
        public Color LabelHeaderForeColor { get => labelHeader.ForeColor; set => labelHeader.ForeColor = value; }
        public Color LabelSubHeaderForeColor { get => labelSubHeader.ForeColor; set => labelSubHeader.ForeColor = value; }
        /// <summary>
        /// Offsets are the labels' Left inside panelHeader; their Top is fixed at 12 and 42.
        /// </summary>
        public int LabelHeaderXOffset { get => labelHeader.Left; set => labelHeader.Left = value; }
        public int LabelSubHeaderXOffset { get => labelSubHeader.Left; set => labelSubHeader.Left = value; }

        /// <summary>
        /// Adds a label docked at the top of the body.
        /// </summary>
        protected Label AddBodyLabel()
        {
            // Top docking starts from the last-added control, so each new label sits above those
            // added before it.
            var label = new Label { Dock = DockStyle.Top, Height = 60 };
            PanelMain.Controls.Add(label);
            return label;
        }
    }
}
