/*
 * Runs on the wizard's Launch step in a fixed order: OnLoad runs the diagnostics and fills the
 * step, ShouldMoveNext then reads those diagnostics to decide whether the candidate may go on, and
 * LaunchExam runs last. The diagnostics result is kept in a field between these calls. The exam
 * data in TELBEZOApplicationSettings carries the chosen application version from ShouldMoveNext
 * into LaunchExam. It also receives the attempt ID, the result and its ResultID for the Result
 * step. AppVersions is static, so the versions found stay shared across instances of this step
 * until something clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using Obvorix.Data.Request;
using EllaRen.UI;

namespace Obvorix.UI.Controls.PathwayControls
{
    /// <summary>
    /// The wizard's Launch step. It runs the system diagnostics for the chosen exam
    /// (TELBEZOExamManager.RunDiagnostics) and lists each check with its outcome, offers the
    /// application versions found installed, has the candidate close the exam's applications, and
    /// then launches the exam: the portal registers the attempt with the proctor, payment and exam
    /// group from the Confirm step (ConsoleAPI.LaunchExam), the exam's driver runs it and the result
    /// is kept for the Result step.
    /// </summary>
    public class LaunchPathwayControl : PathwayControlBase
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LaunchPathwayControl));

        /// <summary>
        /// The application versions found for the chosen exam; choosing another product clears them.
        /// </summary>
        public static List<string> AppVersions { get; } = new List<string>();

        /// <summary>
        /// Set in OnLoad; ShouldMoveNext depends on it, so it must not be called before the control
        /// has loaded.
        /// </summary>
        private Diagnostics _diagnostics;
        private TableLayoutPanel c_MainPnl;
        private ClearTypeLabel c_StatusLbl;
        private TableLayoutPanel c_ChecksPnl;
        private ClearTypeLabel c_AppVersionLbl;
        private ComboBox c_AppVersionList;

        public LaunchPathwayControl(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode)
            : base(PathwayMode)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RunDiagnostics();
        }

        private void RunDiagnostics()
        {
            CandidateExam exam = TELBEZOApplicationSettings.Instance.CandidateExamData;
            // The exam's current version choice and the console language are passed in with the
            // exam version ID.
            _diagnostics = TELBEZOExamManager.Instance.RunDiagnostics(exam.ExamVersion.ExamVersionID, exam.AppVersionSelected,
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
            // The list is filled only when empty. If a previous visit found ["A","B"], those stay
            // and the new diagnostics' versions are ignored.
            if (AppVersions.Count == 0)
            {
                AppVersions.AddRange(_diagnostics.Versions.Select(version => version.Name));
            }
            c_AppVersionList.Items.Clear();
            c_AppVersionList.Items.AddRange(AppVersions.ToArray<object>());
            // This keeps an earlier choice where it is still offered. With ["A","B"], a saved "B"
            // stays "B", a saved "C" falls back to "A", and an empty list gives null.
            c_AppVersionList.SelectedItem = AppVersions.Contains(exam.AppVersionSelected) ? exam.AppVersionSelected : AppVersions.FirstOrDefault();
            c_AppVersionLbl.Visible = c_AppVersionList.Visible = AppVersions.Count > 0;

            c_ChecksPnl.Controls.Clear();
            // The first row passes only when no exam application is running. Its detail lists the
            // running names, such as "x, y", after the failed text.
            AddCheckRow(LocalizationManager.localStrings.Label_LaunchPathway_Diagnostics_ProcessesCheck, _diagnostics.Processes.Count == 0,
                string.Join(", ", _diagnostics.Processes.Select(process => process.Name)));
            foreach (Diagnostics.Check check in _diagnostics.Checks)
            {
                // Check rows carry no detail, so a failed check shows only the failed text and a
                // trailing space.
                AddCheckRow(check.Code, check.Successful, string.Empty);
            }
            c_StatusLbl.Text = $"{LocalizationManager.localStrings.Label_LaunchPathway_Status} - {LocalizationManager.localStrings.Label_LaunchPathway_Status_Complete}";
        }

        private void AddCheckRow(string name, bool passed, string detail)
        {
            c_ChecksPnl.Controls.Add(new ClearTypeLabel { Text = name, AutoSize = true, ForeColor = Color.White });
            // Each call adds two cells to the two-column panel, the name first, so every check
            // takes one row.
            c_ChecksPnl.Controls.Add(new ClearTypeLabel
            {
                Text = passed ? LocalizationManager.localStrings.Label_LaunchPathway_Status_Complete : $"{LocalizationManager.localStrings.General_Failed_Exam} {detail}",
                AutoSize = true,
                ForeColor = passed ? ObvorixTestCenterFrameworkDefines.ModernUI_Color_SelectedGreen : ObvorixTestCenterFrameworkDefines.ModernUI_Color_Red
            });
        }

        /// <summary>
        /// True when the exam may start: the exam's applications are closed (the candidate is asked
        /// to close them), every check passed and an application version is chosen where there are
        /// some. The chosen version goes to the exam data.
        /// </summary>
        public bool ShouldMoveNext()
        {
            CandidateExam exam = TELBEZOApplicationSettings.Instance.CandidateExamData;
            // Anything but OK from the processes dialog keeps the candidate on this step. An OK
            // lets the remaining checks run without the diagnostics being run again.
            if (_diagnostics.Processes.Count > 0)
            {
                using (LaunchPathwayProcessesControl processes = new LaunchPathwayProcessesControl())
                {
                    if (processes.ShowDialog(ParentForm) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            if (_diagnostics.Checks.Any(check => !check.Successful))
            {
                ShowMessageBox(string.Format(LocalizationManager.localStrings.Label_LaunchPathway_Diagnostics_InvalidExamConfiguration, exam.ExamVersion.ExamVersionDesc));
                return false;
            }
            // The version list is required only when versions were found.
            if (AppVersions.Count > 0 && c_AppVersionList.SelectedItem == null)
            {
                ShowMessageBox(LocalizationManager.localStrings.Label_LaunchPathway_Diagnostics_SelectApplication);
                return false;
            }
            // With no versions offered, SelectedItem is null, so the exam's version choice is
            // cleared to null.
            exam.AppVersionSelected = c_AppVersionList.SelectedItem as string;
            return true;
        }

        /// <summary>
        /// Runs on the wizard's worker thread. True when the exam ran and its uploaded result is kept
        /// in the exam data for the Result step.
        /// </summary>
        public bool LaunchExam()
        {
            var settings = TELBEZOApplicationSettings.Instance;
            CandidateExam exam = settings.CandidateExamData;
            string language = settings.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode;
            // The test centre goes as -1 when there is none, and the classroom as 0 without an
            // exam group. A License payment sends 2 and any other option sends 0.
            var response = ConsoleAPI.LaunchExam(exam.Proctor.UserCredentials.Username, exam.Proctor.UserCredentials.Password, exam.Program.ID,
                settings.TELBEZOConfigurationManager.CurrentTestCenter?.CustomerID.ToIntegerOrDefault(-1) ?? -1, exam.Candidate.UserInfo[0].CandidateID.ToIntegerOrDefault(-1),
                exam.ExamVersion.ExamVersionID, exam.ExamGroup?.ClassroomID ?? 0, Environment.MachineName, exam.VoucherOrLicenseNumber ?? string.Empty, 1,
                exam.PaymentOption == PaymentOptions.License ? 2 : 0, ProgramManager.GetDeliveryMethod(), language, new LaunchSupplemental { Language = language });
            // A missing response or status, or any nonzero error code, is logged and ends the
            // launch before any driver is added.
            if (response?.StatusInfo == null || response.StatusInfo.ErrorCode != 0)
            {
                Log.Error($"The portal did not launch the exam: {response?.StatusInfo?.ErrorMessage}");
                return false;
            }

            // The registration carries the chosen version into ExecuteExam. Only the first
            // candidate exam's ID is kept on the exam data.
            CompassRegistration registration = ((JToken)response.Data).ToObject<CompassRegistration>();
            registration.AppVersionSelected = exam.AppVersionSelected;
            exam.CandidateExamID = registration.CandidateExam[0].CandidateExamID.ToString();
            var driver = DriverManager.Instance.AddDriver(exam.ExamVersion.ExamEngineID, exam.ExamVersion.ExamEngineFilePath, exam.ExamVersion.ExamEngineFileName, exam.ExamVersion.ExamFilePath);
            OperationResult result = TELBEZOExamManager.Instance.ExecuteExam(registration, driver, exam.Candidate, false, exam.EnrollInAcademicCompetition);
            // If the result value is not CandidateResults, the kept result is null and ResultID
            // falls to 0.
            exam.CandidateExamResult = result?.ResultValue as CandidateResults;
            exam.ResultID = exam.CandidateExamResult?.ExamUploadResult?.Data?.ExamResponse?.ResultID ?? 0;
            // Success is judged from the operation result alone. A run that succeeds may still
            // leave ResultID at 0.
            return !OperationResult.IsResultNullOrFailed(result);
        }

        /// <summary>
        /// The main panel has five rows. The first four size to their content and the last takes
        /// the rest of the height. The checks panel gives check names a fixed width of 300.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_MainPnl = new TableLayoutPanel();
            this.c_StatusLbl = new ClearTypeLabel();
            this.c_ChecksPnl = new TableLayoutPanel();
            this.c_AppVersionLbl = new ClearTypeLabel();
            this.c_AppVersionList = new ComboBox();
            this.c_MainPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MainPnl
            // 
            this.c_MainPnl.ColumnCount = 1;
            this.c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.c_MainPnl.Controls.Add(this.c_StatusLbl, 0, 0);
            this.c_MainPnl.Controls.Add(this.c_ChecksPnl, 0, 1);
            this.c_MainPnl.Controls.Add(this.c_AppVersionLbl, 0, 2);
            this.c_MainPnl.Controls.Add(this.c_AppVersionList, 0, 3);
            this.c_MainPnl.Dock = DockStyle.Fill;
            this.c_MainPnl.Name = "c_MainPnl";
            this.c_MainPnl.RowCount = 5;
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // c_StatusLbl
            // 
            this.c_StatusLbl.AutoSize = true;
            this.c_StatusLbl.Font = new Font("Segoe UI Semilight", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.c_StatusLbl.Margin = new Padding(3, 10, 3, 10);
            this.c_StatusLbl.Name = "c_StatusLbl";
            this.c_StatusLbl.Tag = "Label_LaunchPathway_Status";
            this.c_StatusLbl.Text = "system diagnostics check";
            // 
            // c_ChecksPnl
            // 
            this.c_ChecksPnl.AutoSize = true;
            this.c_ChecksPnl.ColumnCount = 2;
            this.c_ChecksPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            this.c_ChecksPnl.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.c_ChecksPnl.Name = "c_ChecksPnl";
            // 
            // c_AppVersionLbl
            // 
            this.c_AppVersionLbl.AutoSize = true;
            this.c_AppVersionLbl.Margin = new Padding(3, 20, 3, 3);
            this.c_AppVersionLbl.Name = "c_AppVersionLbl";
            this.c_AppVersionLbl.Tag = "Label_LaunchPathway_Diagnostics_SelectApplication";
            this.c_AppVersionLbl.Text = "select application version";
            // 
            // c_AppVersionList
            // 
            this.c_AppVersionList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_AppVersionList.Name = "c_AppVersionList";
            this.c_AppVersionList.Size = new Size(300, 28);
            // 
            // LaunchPathwayControl
            // 
            this.BackColor = Color.FromArgb(3, 61, 107);
            this.Controls.Add(this.c_MainPnl);
            this.Font = new Font("Segoe UI Semilight", 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ForeColor = Color.White;
            this.Name = "LaunchPathwayControl";
            this.Padding = new Padding(14, 0, 0, 0);
            this.Size = new Size(556, 400);
            this.c_MainPnl.ResumeLayout(false);
            this.c_MainPnl.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
