using System.Windows.Forms;

namespace EllaRen.UI.Installer
{
    public class ProgressControl : HeaderControl
    {
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 23 };
        private readonly Label labelProgress;

        public ProgressControl()
        {
            PanelMain.Controls.Add(progressBar);
            labelProgress = AddBodyLabel();
            // Added after the bar, so the label docks above it.
            labelProgress.Height = 20;
        }

        public string ProgressText { get => labelProgress.Text; set => labelProgress.Text = value; }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int InstallPercentage { get => progressBar.Value; set => progressBar.Value = value; }
    }
}
