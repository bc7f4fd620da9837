using System.Windows.Forms;

namespace EllaRen.Controls
{
    public partial class ConsoleSettingsConnectionControl : UserControl
    {
        public ConsoleSettingsConnectionControl()
        {
            // Builds every panel, label and text box defined in the designer file.
            InitializeComponent();
        }
    }
}
