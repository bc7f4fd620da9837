using System;
using System.Drawing;
using System.Windows.Forms;
using Obvorix.Common;
using Obvorix.UI.Controls.PathwayControls;
using EllaRen.UI;

namespace EllaRen
{
    /// <summary>
    /// The desktop's diagnostics page: the System Verification section with the configuration
    /// test, whose link opens the pathway wizard in ConfigTest mode (the configuration exams).
    /// </summary>
    public class TELBEZODiagnosticsControl : UserControl
    {
        private readonly TELBEZOLinkLabel c_ConfigurationTestLnk;

        public TELBEZODiagnosticsControl()
        {
            Dock = DockStyle.Fill;
            var localizer = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, BackColor = Color.Transparent };
            layout.Controls.Add(new ClearTypeLabel
            {
                AutoSize = true,
                ForeColor = Color.White,
                Font = localizer.GetFont("Segoe UI Semilight", FontStyle.Regular, 14),
                Text = LocalizationManager.localStrings.Label_Diagnostics_Section_SystemVerification
            }, 0, 0);
            c_ConfigurationTestLnk = new TELBEZOLinkLabel
            {
                AutoSize = true,
                ForeColor = Color.FromArgb(255, 192, 0),
                Font = localizer.GetFont("Segoe UI Semilight", FontStyle.Regular, 12),
                Margin = new Padding(20, 10, 3, 3),
                Text = LocalizationManager.localStrings.Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Title
            };
            c_ConfigurationTestLnk.Click += c_ConfigurationTestLnk_Click;
            layout.Controls.Add(c_ConfigurationTestLnk, 0, 1);
            layout.Controls.Add(new ClearTypeLabel
            {
                AutoSize = true,
                ForeColor = Color.White,
                Font = localizer.GetFont("Segoe UI Semilight", FontStyle.Regular, 10),
                Margin = new Padding(20, 3, 3, 3),
                Text = LocalizationManager.localStrings.Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Description
            }, 0, 2);
            Controls.Add(layout);
        }

        /// <summary>
        /// The wizard is modal over the desktop.
        /// </summary>
        private void c_ConfigurationTestLnk_Click(object sender, EventArgs e)
        {
            using (var pathwayWizard = new PathwayWizardFrm(ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigTest))
            {
                pathwayWizard.ShowDialog(FindForm());
            }
        }
    }
}
