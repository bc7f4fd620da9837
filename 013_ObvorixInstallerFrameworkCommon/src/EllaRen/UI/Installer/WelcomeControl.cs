using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EllaRen.UI.Installer
{
    /// <summary>
    /// The first page: a side picture, a welcome text and the language choice.
    /// </summary>
    public class WelcomeControl : UserControl
    {
        private readonly PictureBox pictureBox = new PictureBox { Dock = DockStyle.Left, Width = 164, SizeMode = PictureBoxSizeMode.StretchImage };
        private readonly Label labelHeader = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold) };
        private readonly Label labelBody = new Label { Dock = DockStyle.Top, Height = 60 };
        /// <summary>
        /// DropDownList allows only the listed entries to be chosen.
        /// </summary>
        private readonly ComboBox comboBoxLanguage = new ComboBox { Name = "comboBoxLanguage", DropDownStyle = ComboBoxStyle.DropDownList, Left = 15, Top = 25, Width = 250 };
        private Dictionary<string, object> languageOptions;

        public WelcomeControl()
        {
            var groupBoxLanguage = new GroupBox { Name = "groupBoxLanguage", Dock = DockStyle.Top, Height = 70 };
            groupBoxLanguage.Controls.Add(comboBoxLanguage);
            var panelMain = new Panel { Name = "panelMain", Dock = DockStyle.Fill, Padding = new Padding(15) };
            // Added last, labelHeader docks topmost, then labelBody, then the group box.
            panelMain.Controls.AddRange(new Control[] { groupBoxLanguage, labelBody, labelHeader });
            Controls.Add(panelMain);
            // The picture docks left first, and panelMain fills what remains.
            Controls.Add(pictureBox);
            // SelectionChangeCommitted fires only on a user choice, so setting SelectedLanguage in
            // code raises no LanguageChanged.
            comboBoxLanguage.SelectionChangeCommitted += (sender, e) => LanguageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised when the user picks another language.
        /// </summary>
        public event EventHandler LanguageChanged;

        public string HeaderText { get => labelHeader.Text; set => labelHeader.Text = value; }
        public string BodyText { get => labelBody.Text; set => labelBody.Text = value; }
        public Image Picture { get => pictureBox.Image; set => pictureBox.Image = value; }

        /// <summary>
        /// Display names with their language codes.
        /// </summary>
        public Dictionary<string, object> LanguageOptions
        {
            get => languageOptions;
            set
            {
                languageOptions = value;
                // Replacing the options clears the current selection; null leaves the list empty.
                comboBoxLanguage.Items.Clear();
                comboBoxLanguage.Items.AddRange((value?.Keys ?? Enumerable.Empty<string>()).ToArray<object>());
            }
        }

        /// <summary>
        /// The language code of the chosen entry; set with a code.
        /// </summary>
        public object SelectedLanguage
        {
            // The chosen entry's display name is the key to its code; null when nothing is chosen.
            get => comboBoxLanguage.SelectedItem == null ? null : languageOptions[(string)comboBoxLanguage.SelectedItem];
            // Codes are compared with Equals, and the first match is selected. For {"English":
            // "en"}, "en" selects "English". A code with no match, or null options, clears the
            // selection.
            set => comboBoxLanguage.SelectedItem = languageOptions?.FirstOrDefault(l => Equals(l.Value, value)).Key;
        }
    }
}
