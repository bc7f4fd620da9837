using System.Windows.Forms;

namespace EllaRen.UI.Installer
{
    /// <summary>
    /// The page where the install folder is typed.
    /// </summary>
    public class FileSelectControl : HeaderControl
    {
        /// <summary>
        /// Positions are relative to the group box.
        /// </summary>
        private readonly Label labelPath = new Label { Left = 15, Top = 30, AutoSize = true };
        private readonly TextBox textBoxPath = new TextBox { Name = "textBoxPath", Left = 15, Top = 50, Width = 420 };

        public FileSelectControl()
        {
            var groupBoxSelectPath = new GroupBox { Name = "groupBoxSelectPath", Dock = DockStyle.Top, Height = 100 };
            groupBoxSelectPath.Controls.AddRange(new Control[] { labelPath, textBoxPath });
            // The group box goes into the body panel under the header.
            PanelMain.Controls.Add(groupBoxSelectPath);
        }

        /// <summary>
        /// PathText is the caption above the box; PathValue is the folder as typed, unchecked.
        /// </summary>
        public string PathText { get => labelPath.Text; set => labelPath.Text = value; }
        public string PathValue { get => textBoxPath.Text; set => textBoxPath.Text = value; }
    }
}
