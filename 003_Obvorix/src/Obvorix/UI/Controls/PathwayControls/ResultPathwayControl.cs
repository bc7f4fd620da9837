/*
 * Shows a candidate's exam result and upload status once the control loads. OnLoad hides the main
 * panel behind a loading message and reads the shared candidate result from application settings.
 * PopulateResultsInformation then fills in the pass text, the score and the skill-group lines, and
 * it only reveals the main panel on its success path. PopulateUploadInformation runs next and can
 * blank the score or switch the links off or on, and ConfigureQAJSONRetrieval decides whether the
 * JSON link is shown. The two link labels open a comment dialog or a portal web form, and their
 * KeyDown handlers pass the Return key on to the click handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using log4net;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using EllaRen.UI;
using Obvorix.Data.ExamResults;

using Obvorix.Data.Enums;

namespace Obvorix.UI.Controls.PathwayControls
{
    /// <summary>
	/// A user control that displays the candidate's exam result and bridator upload status.
	/// </summary>
	public class ResultPathwayControl : PathwayControlBase
    {
        #region Variables

        private static readonly ILog Log = LogManager.GetLogger(typeof(ResultPathwayControl));
        /// <summary>
        /// Designer component container; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel c_MainPnl;
        private TransparentLabel c_ExamLbl;
        private TransparentLabel c_ScoreHeaderLbl; //"Score:" header label
        private TransparentLabel c_UploadStatusLbl;
        /// <summary>
        /// Holds one paragraph per skill group; PopulateResultsInformation fills it with
        /// AppendText, so any text already in it stays ahead of the new entries.
        /// </summary>
        private ClearTypeTextBox c_ScoreSummaryTxt;
        private ClearTypeLabel c_ScoreSummaryLbl;
        /// <summary>
        /// Sits behind the main panel and fills the control at load. It shows the loading,
        /// configuration-test, offline or scoring-error text, and its Tag is set to the name of the
        /// localized string it shows.
        /// </summary>
        private ClearTypeLabel _statusMessageLbl;
        private TransparentLabel c_ScoreLbl;
        private TransparentLabel c_PassLbl;
        private TransparentLabel c_PortalLinkLbl;
        private TransparentLabel c_CommentLinkLbl;
        private Panel panel1;
        private TableLayoutPanel c_SkillgroupPnl;
        private Panel panel2;
        /// <summary>
        /// Hidden and disabled by ConfigureQAJSONRetrieval unless the user holds the QA role.
        /// </summary>
        private LinkLabel c_GetJSONLbl;

        #endregion Variables

        #region Constants

        //The DLL import declares to import function name and storing bridator value to user32.
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hwnd);
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwnd2, int x, int y, int cx, int cy, int flags);

        #endregion Constants

        #region Constructor(s)

        /// <summary>
        /// Constructor.
        /// </summary>
        public ResultPathwayControl(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode)
            : base (PathwayMode)
        {
            // Builds the child controls with c_MainPnl already hidden, so nothing is shown until
            // OnLoad has decided which view applies.
            InitializeComponent();
        }

        #endregion Constructor(s)

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Configure and show the loading message, hide the main control form
            _statusMessageLbl.Font = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont("Segoe UI Semilight", System.Drawing.FontStyle.Italic, 18);
            // The loading text fills the control while the main panel is hidden; the panel becomes
            // visible again only on the success path of PopulateResultsInformation.
            _statusMessageLbl.Text = Obvorix.Common.LocalizationManager.localStrings.General_PleaseWait_Loading;
            _statusMessageLbl.Dock = DockStyle.Fill;
            _statusMessageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            c_MainPnl.Visible = false;

            Log.Info("Display score");

            // The result is read once and passed to both populate methods. It may be null, and
            // both methods send that case to their not-available branches.
            CandidateResults CandidateExamResult = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult;
            PopulateResultsInformation(CandidateExamResult);
            // This runs after PopulateResultsInformation, so bridator choices win. It blanks c_ScoreLbl
            // in configuration test mode, when nothing was uploaded, and when ResultID is 0, even
            // if a score was written a moment earlier.
            PopulateUploadInformation(CandidateExamResult);
            // Runs after PopulateResultsInformation, which may have disabled the JSON link; for QA
            // users this call enables it again, and its click handler does its own null checks.
            ConfigureQAJSONRetrieval();
            //Set the text color to white
            c_ScoreLbl.ForeColor = System.Drawing.Color.White;
            c_ScoreHeaderLbl.ForeColor = System.Drawing.Color.White;
            c_ExamLbl.ForeColor = System.Drawing.Color.White;
            c_UploadStatusLbl.ForeColor = System.Drawing.Color.White;
            // SetColors is called only after every ForeColor assignment, including the white set
            // just above and the green, red or gray chosen by the populate methods.
            c_ScoreLbl.SetColors();
            c_ScoreHeaderLbl.SetColors();
            c_ExamLbl.SetColors();
            c_UploadStatusLbl.SetColors();
            c_PassLbl.SetColors();
            c_PortalLinkLbl.SetColors();
            c_CommentLinkLbl.SetColors();

        }

        private void c_CommentLinkLbl_KeyDown(object sender, KeyEventArgs e)
        {
            // Return is forwarded to the click handler with placeholder sender and arguments,
            // since that handler does not read either of them.
            if (e.KeyCode == Keys.Return)
            {
                c_CommentLinkLbl_Click(new object(), new EventArgs());
            }
        }
        private void c_CommentLinkLbl_Click(object sender, EventArgs e)
        {
            // A new dialog instance is created on each click.
            ResultPathwayCommentControl TargetControl = new ResultPathwayCommentControl();

            // ShowDialog is modal, so this handler waits here until the comment dialog closes.
            DialogResult TargetDlgResult = TargetControl.ShowDialog();

            if (TargetDlgResult == DialogResult.OK)
            {
                string comment = ((ResultPathwayCommentControl)TargetControl).Comment;
            }
        }

        private void c_PortalLinkLbl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Same Return-key forwarding as for the comment link; the handler ignores the
                // dummy arguments.
                c_PortalLinkLbl_Click(new object(), new EventArgs());
            }
        }
        private void c_PortalLinkLbl_Click(object sender, EventArgs e)
        {
            //opens browser/link to results page on the portal
            EllaRen.UI.TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this.ParentForm, EllaRen.UI.TELBEZOCommonUIBusinessFunctionality.ObjectEscapeURLString(
                    ObvorixTestCenterFrameworkDefines.URL_ScoreReportTarget,
                    Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.AuthenticatedUser,
                    Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData), null, true);
        }

        #region c_LinkLbl Controls

        /// <summary>
        /// The Link_MouseEnter method handles the MouseEnter event of the c_PortalLinkLbl control.
        /// The MouseEnter event occurs when the mouse pointer enters the control's client area.
        /// </summary>
        /// <param name="sender">An object containing the event data.</param>
        /// <param name="e">An EventArgs containing the event data.</param>
        private void Link_MouseEnter(object sender, EventArgs e)
        {
            // Sets the cursor on the whole user control rather than on the hovered label; child
            // controls with no cursor of their own inherit it until MouseLeave restores the
            // default.
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The Link_MouseLeave method handles the MouseLeave event of the c_PortalLinkLbl control.
        /// The MouseLeave event occurs when the mouse pointer leaves the control's client area.
        /// </summary>
        /// <param name="sender">An object containing the event data.</param>
        /// <param name="e">An EventArgs containing the event data.</param>
        private void Link_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        #endregion
        //shows JSON version of the exam result in a message box
        private void c_GetJSONLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each level of the chain is checked in turn, so serialization only runs when the exam
            // result object exists.
            if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData == null
                || Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult == null
                || Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult.ExamResult == null)
            {
                ShowMessageBox("There is no valid result data to show");
                return;
            }
            //get json of exam result
            StringBuilder examResult = new StringBuilder();
            // The upload data is appended straight after the exam result JSON with no separator,
            // so when both exist the box shows two JSON texts back to back, for example
            // {...}{...}.
            examResult.Append(Obvorix.Common.JSONMethods.SerializeObject(Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult.ExamResult));
            if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult.ExamUploadResult != null)
                examResult.Append(Obvorix.Common.JSONMethods.SerializeObject(Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamResult.ExamUploadResult.Data));

            // Catches the case where the serializer returns an empty string.
            if (!String.IsNullOrEmpty(examResult.ToString()))
            {
                ShowMessageBox(examResult.ToString());
            }
            else
            {
                ShowMessageBox("No data was returned from JSON serialization");
            }
        }

        /// <summary>
        ///     Populates the fields on the result tab with the score information and percentages
        /// </summary>
        /// <param name="CandidateExamResult"></param>
        private void PopulateResultsInformation(CandidateResults CandidateExamResult)
        {
            //Set exam name
            c_ExamLbl.Text = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamVersionDesc;

            // The success path needs a result, an upload result and online mode. In offline mode
            // the else branch is always taken, even if an upload result exists.
            if (CandidateExamResult != null && CandidateExamResult.ExamUploadResult != null &&
                !Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled)
            {
                if (CandidateExamResult.ExamUploadResult != null)
                {
                    // The first matching case wins: beta, then practice or exam level below 2,
                    // then configuration test, then PASS or FAIL. For example, a passed practice
                    // exam or a level-1 exam shows Completed, not Passed.
                    if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ProductIsBeta)
                    {
                        c_PassLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Label_ExamResult_BetaResult;
                    }
                    else if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.Activity == PathwayActivities.Practice ||
                        Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamLevelID < 2)
                    {
                        c_PassLbl.Text = Obvorix.Common.LocalizationManager.localStrings.General_Completed;
                    }
                    else if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigurationTest)
                    {
                        c_PassLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Title;
                    }
                    else if (CandidateExamResult.ExamUploadResult.Data.ExamResponse.PassFail == "PASS")
                    {
                        // ForeColor is set only in the PASS and FAIL branches; the earlier
                        // branches keep the green set in the designer.
                        c_PassLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_SelectedGreen;
                        c_PassLbl.Text = Obvorix.Common.LocalizationManager.localStrings.General_Passed;
                    }
                    else
                    {
                        c_PassLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Red;
                        c_PassLbl.Text = Obvorix.Common.LocalizationManager.localStrings.General_Failed_Exam;
                    }

                    // When SkillGroupScores is null, the score label and the summary box are left
                    // unchanged.
                    if (CandidateExamResult.ExamUploadResult.Data.ExamResponse.SkillGroupScores != null)
                    {
                        // The score is shown through a plain "{0}" format, which gives the
                        // ExamScore's ToString text with no total or percent added.
                        c_ScoreLbl.Text = String.Format("{0}", CandidateExamResult.ExamUploadResult.Data.ExamResponse.ExamScore);

                        // Entries are appended, and the box is not cleared here, so it must start
                        // empty. This method is bridator only writer.
                        foreach (SkillGroupResult Skill in CandidateExamResult.ExamUploadResult.Data.ExamResponse.SkillGroupScores)
                        {
                            // The language check runs again for each entry. For Arabic and Hebrew
                            // the order is reversed and the percent sign goes in front: a group
                            // "Networking" at 80 becomes "%80:Networking" instead of "Networking:
                            // 80%". The double CRLF leaves a blank line between entries, and a
                            // null entry gives empty fields such as ": %".
                            if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode == "ARA"
                                || Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode == "HEB")
                            {
                                c_ScoreSummaryTxt.AppendText(string.Format("%{0}:{1}\r\n\r\n", Skill?.Percentage, Skill?.SkillGroupName));
                            }
                            else
                            {
                                c_ScoreSummaryTxt.AppendText(string.Format("{0}: {1}%\r\n\r\n", Skill?.SkillGroupName, Skill?.Percentage));
                            }
                        }
                    }
                    // Turn off the loading message, show the main control form
                    _statusMessageLbl.Text = "";
                    // This is the only place the main panel is made visible.
                    c_MainPnl.Visible = true;
                    //Set the focus on the first line
                    c_ScoreSummaryTxt.SelectionStart = 0;
                    c_ScoreSummaryTxt.ScrollToCaret();
                    // Returning here skips the failure handling in the else branch.
                    return;
                }
            }
            else
            {
                // This branch is for a missing result, a missing upload result or offline mode. The links are disabled and
                // only the status message is shown, since the main panel stays hidden.
                c_ScoreLbl.Text = string.Empty;
                c_ScoreSummaryTxt.Text = string.Empty;
                c_UploadStatusLbl.Text = string.Empty;
                c_CommentLinkLbl.Enabled = false;
                c_PortalLinkLbl.Enabled = false;
                c_GetJSONLbl.Enabled = false;
                //Make the View on portal link look disabled
                c_PortalLinkLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_DisabledGray;
                // The status message is chosen in this order: configuration test first, then
                // offline mode, and otherwise a scoring error.
                if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigurationTest)
                {
                    c_PassLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Title;
                    _statusMessageLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Label_Diagnostics_ConfigurationTest_ResultMessage;
                    _statusMessageLbl.Tag = "Label_Diagnostics_ConfigurationTest_ResultMessage";
                    // The regular style replaces the italic loading font that OnLoad set.
                    _statusMessageLbl.Font = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont("Segoe UI Semilight", System.Drawing.FontStyle.Regular, 18f);
                    return;
                }
                else if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled)
                {
                    _statusMessageLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Offline_Result_NotAvailable;
                    _statusMessageLbl.Tag = "Offline_Result_NotAvailable";
                    _statusMessageLbl.Font = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont("Segoe UI Semilight", System.Drawing.FontStyle.Regular, 18f);
                    return;
                }
                else
                {
                    // The modal error box appears before the status label is updated, so the label
                    // changes only after the user dismisses it.
                    ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_Exam_FailedScoring);
                    _statusMessageLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Error_Exam_FailedScoring;
                    _statusMessageLbl.Tag = "Error_Exam_FailedScoring";
                    _statusMessageLbl.Font = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont("Segoe UI Semilight", System.Drawing.FontStyle.Regular, 18f); 
                }
            }
        }

        ///<summary>
        /// Shows or Hides the post comment button/link
        ///  Shows or hides the view in portal button link
        ///  populates the Upload status label
        ///</summary>
        private void PopulateUploadInformation(CandidateResults CandidateExamResult)
        {
            // Configuration-test mode ends here, before the result is checked at all, and its
            // status text replaces whatever the result branches would have set.
            if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigurationTest)
            {
                c_ScoreLbl.Text = string.Empty;
                c_UploadStatusLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Information_Exam_ConfigurationTestResultsUploadStatus;
                c_PortalLinkLbl.Enabled = false;
                c_CommentLinkLbl.Enabled = false;
                return;
            }
            //if result has been uploaded.
            if (CandidateExamResult != null)
            {
                // Both links stay enabled only when the result is marked Uploaded and has a
                // non-zero ResultID; every other case disables them and blanks the score.
                if (CandidateExamResult.ExamResultProgressType == ResultProgress.Uploaded)
                {
                    // A ResultID of 0 counts as no result available even though the upload status
                    // says Uploaded.
                    if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.CandidateExamData.ResultID == 0)
                    {
                        c_UploadStatusLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Information_Exam_ResultsNotAvailable;
                        c_PortalLinkLbl.Enabled = false;
                        //Make the View on portal link/button look disabled
                        c_PortalLinkLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_DisabledGray;
                        c_CommentLinkLbl.Enabled = false;
                        c_ScoreLbl.Text = string.Empty;
                    }
                    else
                    {
                        c_UploadStatusLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Information_Exam_ResultsUploaded;
                        // Enabling both links here can override a disable made earlier by
                        // PopulateResultsInformation, because this method runs after it.
                        c_PortalLinkLbl.Enabled = true;
                        c_CommentLinkLbl.Enabled = true;
                    }
                }
                else
                {
                    // Any progress type other than Uploaded gets the not-uploaded message.
                    c_UploadStatusLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Information_Exam_ResultsNotUploaded;
                    c_PortalLinkLbl.Enabled = false;
                    //Make the View on portal link/button look disabled
                    c_PortalLinkLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_DisabledGray;
                    c_CommentLinkLbl.Enabled = false;
                    c_ScoreLbl.Text = string.Empty;
                }
            }
            else
            {
                // A null result is treated the same as a result that was not uploaded.
                c_UploadStatusLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Information_Exam_ResultsNotUploaded;
                c_PortalLinkLbl.Enabled = false;
                //Make the View on portal link/button look disabled
                c_PortalLinkLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_DisabledGray;
                c_CommentLinkLbl.Enabled = false;
                c_ScoreLbl.Text = string.Empty;
            }
        }
        private void ConfigureQAJSONRetrieval()
        {
            // The chained assignment gives Enabled and Visible the same value; the link starts
            // hidden so that only the role check can show it.
            c_GetJSONLbl.Visible = c_GetJSONLbl.Enabled = false;
            if (Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsInRole(EntitlementTypesSecure.UI_QA))
            {
                c_GetJSONLbl.Visible = c_GetJSONLbl.Enabled = true;
            }
        }

        #region Form Initialization

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose then disposes the child
            // controls added to this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_MainPnl = new System.Windows.Forms.TableLayoutPanel();
            this.c_ExamLbl = new EllaRen.UI.TransparentLabel();
            this.c_ScoreHeaderLbl = new EllaRen.UI.TransparentLabel();
            this.c_ScoreLbl = new EllaRen.UI.TransparentLabel();
            this.c_PassLbl = new EllaRen.UI.TransparentLabel();
            this.c_CommentLinkLbl = new EllaRen.UI.TransparentLabel();
            this.c_UploadStatusLbl = new EllaRen.UI.TransparentLabel();
            this.c_PortalLinkLbl = new EllaRen.UI.TransparentLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c_SkillgroupPnl = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.c_ScoreSummaryLbl = new EllaRen.UI.ClearTypeLabel();
            this._statusMessageLbl = new EllaRen.UI.ClearTypeLabel();
            this.c_ScoreSummaryTxt = new EllaRen.UI.ClearTypeTextBox();
            this.c_GetJSONLbl = new System.Windows.Forms.LinkLabel();
            this.c_MainPnl.SuspendLayout();
            this.c_SkillgroupPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MainPnl
            // 
            this.c_MainPnl.ColumnCount = 3;
            this.c_MainPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_MainPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_MainPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_MainPnl.Controls.Add(this.c_ExamLbl, 0, 1);
            this.c_MainPnl.Controls.Add(this.c_ScoreHeaderLbl, 0, 3);
            this.c_MainPnl.Controls.Add(this.c_ScoreLbl, 1, 3);
            this.c_MainPnl.Controls.Add(this.c_PassLbl, 2, 3);
            this.c_MainPnl.Controls.Add(this.c_CommentLinkLbl, 2, 4);
            this.c_MainPnl.Controls.Add(this.c_UploadStatusLbl, 0, 6);
            this.c_MainPnl.Controls.Add(this.c_PortalLinkLbl, 0, 7);
            this.c_MainPnl.Controls.Add(this.panel1, 0, 2);
            this.c_MainPnl.Controls.Add(this.c_SkillgroupPnl, 0, 5);
            this.c_MainPnl.Controls.Add(this.c_GetJSONLbl, 0, 4);
            this.c_MainPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_MainPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MainPnl.Name = "c_MainPnl";
            this.c_MainPnl.RowCount = 8;
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_MainPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_MainPnl.Size = new System.Drawing.Size(536, 344);
            this.c_MainPnl.TabIndex = 0;
            this.c_MainPnl.Visible = false;
            // 
            // c_ExamLbl
            // 
            this.c_ExamLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_ExamLbl.AutoSize = true;
            this.c_ExamLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_MainPnl.SetColumnSpan(this.c_ExamLbl, 3);
            this.c_ExamLbl.IsLink = false;
            this.c_ExamLbl.Location = new System.Drawing.Point(3, 3);
            this.c_ExamLbl.Name = "c_ExamLbl";
            this.c_ExamLbl.ReadOnly = true;
            this.c_ExamLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamLbl.ShowMouseFocus = true;
            this.c_ExamLbl.Size = new System.Drawing.Size(65, 13);
            this.c_ExamLbl.TabIndex = 0;
            this.c_ExamLbl.Text = "exam";
            // 
            // c_ScoreHeaderLbl
            // 
            this.c_ScoreHeaderLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_ScoreHeaderLbl.AutoSize = true;
            this.c_ScoreHeaderLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ScoreHeaderLbl.IsLink = false;
            this.c_ScoreHeaderLbl.Location = new System.Drawing.Point(3, 42);
            this.c_ScoreHeaderLbl.Name = "c_ScoreHeaderLbl";
            this.c_ScoreHeaderLbl.ReadOnly = true;
            this.c_ScoreHeaderLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ScoreHeaderLbl.ShowMouseFocus = true;
            this.c_ScoreHeaderLbl.Size = new System.Drawing.Size(66, 13);
            this.c_ScoreHeaderLbl.TabIndex = 1;
            this.c_ScoreHeaderLbl.Tag = "Label_Score,General_Colon";
            this.c_ScoreHeaderLbl.Text = "score";
            // 
            // c_ScoreLbl
            // 
            this.c_ScoreLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_ScoreLbl.AutoSize = true;
            this.c_ScoreLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ScoreLbl.IsLink = false;
            this.c_ScoreLbl.Location = new System.Drawing.Point(98, 39);
            this.c_ScoreLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.c_ScoreLbl.Name = "c_ScoreLbl";
            this.c_ScoreLbl.ReadOnly = true;
            this.c_ScoreLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ScoreLbl.ShowMouseFocus = true;
            this.c_ScoreLbl.Size = new System.Drawing.Size(128, 13);
            this.c_ScoreLbl.TabIndex = 2;
            this.c_ScoreLbl.Text = "1000/1000 (100%)";
            // 
            // c_PassLbl
            // 
            this.c_PassLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_PassLbl.AutoSize = true;
            this.c_PassLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_PassLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(169)))), ((int)(((byte)(65)))));
            this.c_PassLbl.IsLink = false;
            this.c_PassLbl.Location = new System.Drawing.Point(230, 39);
            this.c_PassLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.c_PassLbl.Name = "c_PassLbl";
            this.c_PassLbl.ReadOnly = true;
            this.c_PassLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_PassLbl.ShowMouseFocus = true;
            this.c_PassLbl.Size = new System.Drawing.Size(88, 30);
            this.c_PassLbl.TabIndex = 3;
            this.c_PassLbl.Text = "pass";
            // 
            // c_CommentLinkLbl
            // 
            this.c_CommentLinkLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_CommentLinkLbl.AutoSize = true;
            this.c_CommentLinkLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_CommentLinkLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(169)))), ((int)(((byte)(65)))));
            this.c_CommentLinkLbl.IsLink = true;
            this.c_CommentLinkLbl.Location = new System.Drawing.Point(230, 69);
            this.c_CommentLinkLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.c_CommentLinkLbl.Name = "c_CommentLinkLbl";
            this.c_CommentLinkLbl.ReadOnly = true;
            this.c_CommentLinkLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_CommentLinkLbl.ShowMouseFocus = true;
            this.c_CommentLinkLbl.Size = new System.Drawing.Size(137, 30);
            this.c_CommentLinkLbl.TabIndex = 10;
            this.c_CommentLinkLbl.Tag = "Label_PostComment";
            this.c_CommentLinkLbl.Text = "comment";
            this.c_CommentLinkLbl.Click += new System.EventHandler(this.c_CommentLinkLbl_Click);
            this.c_CommentLinkLbl.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_CommentLinkLbl.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_UploadStatusLbl
            // 
            this.c_UploadStatusLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_UploadStatusLbl.AutoSize = true;
            this.c_UploadStatusLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_MainPnl.SetColumnSpan(this.c_UploadStatusLbl, 3);
            this.c_UploadStatusLbl.IsLink = false;
            this.c_UploadStatusLbl.Location = new System.Drawing.Point(3, 322);
            this.c_UploadStatusLbl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.c_UploadStatusLbl.Name = "c_UploadStatusLbl";
            this.c_UploadStatusLbl.ReadOnly = true;
            this.c_UploadStatusLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_UploadStatusLbl.ShowMouseFocus = true;
            this.c_UploadStatusLbl.Size = new System.Drawing.Size(103, 13);
            this.c_UploadStatusLbl.TabIndex = 8;
            this.c_UploadStatusLbl.Text = "upload status";
            // 
            // c_PortalLinkLbl
            // 
            this.c_PortalLinkLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.c_PortalLinkLbl.AutoSize = true;
            this.c_PortalLinkLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_MainPnl.SetColumnSpan(this.c_PortalLinkLbl, 2);
            this.c_PortalLinkLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(169)))), ((int)(((byte)(65)))));
            this.c_PortalLinkLbl.IsLink = true;
            this.c_PortalLinkLbl.Location = new System.Drawing.Point(2, 335);
            this.c_PortalLinkLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.c_PortalLinkLbl.Name = "c_PortalLinkLbl";
            this.c_PortalLinkLbl.ReadOnly = true;
            this.c_PortalLinkLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_PortalLinkLbl.ShowMouseFocus = true;
            this.c_PortalLinkLbl.Size = new System.Drawing.Size(173, 30);
            this.c_PortalLinkLbl.TabIndex = 9;
            this.c_PortalLinkLbl.Tag = "Label_ViewInPortal";
            this.c_PortalLinkLbl.Text = "view in portal";
            this.c_PortalLinkLbl.Click += new System.EventHandler(this.c_PortalLinkLbl_Click);
            this.c_PortalLinkLbl.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_PortalLinkLbl.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.c_MainPnl.SetColumnSpan(this.panel1, 3);
            this.panel1.Location = new System.Drawing.Point(3, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(530, 1);
            this.panel1.TabIndex = 1;
            // 
            // c_SkillgroupPnl
            // 
            this.c_SkillgroupPnl.AutoSize = true;
            this.c_SkillgroupPnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(63)))));
            this.c_SkillgroupPnl.ColumnCount = 2;
            this.c_MainPnl.SetColumnSpan(this.c_SkillgroupPnl, 3);
            this.c_SkillgroupPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_SkillgroupPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_SkillgroupPnl.Controls.Add(this.panel2, 0, 1);
            this.c_SkillgroupPnl.Controls.Add(this.c_ScoreSummaryLbl, 0, 0);
            this.c_SkillgroupPnl.Controls.Add(this.c_ScoreSummaryTxt, 0, 2);
            this.c_SkillgroupPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_SkillgroupPnl.Location = new System.Drawing.Point(3, 109);
            this.c_SkillgroupPnl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.c_SkillgroupPnl.MinimumSize = new System.Drawing.Size(0, 200);
            this.c_SkillgroupPnl.Name = "c_SkillgroupPnl";
            this.c_SkillgroupPnl.RowCount = 3;
            this.c_SkillgroupPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_SkillgroupPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_SkillgroupPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_SkillgroupPnl.Size = new System.Drawing.Size(530, 200);
            this.c_SkillgroupPnl.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.c_SkillgroupPnl.SetColumnSpan(this.panel2, 2);
            this.panel2.Location = new System.Drawing.Point(3, 33);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(530, 1);
            this.panel2.TabIndex = 5;
            // 
            // c_ScoreSummaryLbl
            // 
            this.c_ScoreSummaryLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.c_ScoreSummaryLbl.AutoSize = true;
            this.c_ScoreSummaryLbl.Location = new System.Drawing.Point(2, 0);
            this.c_ScoreSummaryLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.c_ScoreSummaryLbl.Name = "c_ScoreSummaryLbl";
            this.c_ScoreSummaryLbl.Size = new System.Drawing.Size(120, 30);
            this.c_ScoreSummaryLbl.TabIndex = 6;
            this.c_ScoreSummaryLbl.Tag = "Label_Skillgroups";
            this.c_ScoreSummaryLbl.Text = "skill groups";
            // 
            // _statusMessageLbl
            // 
            this._statusMessageLbl.Name = "_statusMessageLbl";
            this._statusMessageLbl.TabIndex = 0;
            this._statusMessageLbl.Tag = "General_PleaseWait_Loading";
            this._statusMessageLbl.Text = "Loading, please wait ...";
            // 
            // c_ScoreSummaryTxt
            // 
            this.c_ScoreSummaryTxt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(63)))));
            this.c_ScoreSummaryTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_SkillgroupPnl.SetColumnSpan(this.c_ScoreSummaryTxt, 2);
            this.c_ScoreSummaryTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_ScoreSummaryTxt.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ScoreSummaryTxt.ForeColor = System.Drawing.Color.White;
            this.c_ScoreSummaryTxt.Location = new System.Drawing.Point(3, 40);
            this.c_ScoreSummaryTxt.Multiline = true;
            this.c_ScoreSummaryTxt.Name = "c_ScoreSummaryTxt";
            this.c_ScoreSummaryTxt.NoOverrides = true;
            this.c_ScoreSummaryTxt.ReadOnly = true;
            this.c_ScoreSummaryTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.c_ScoreSummaryTxt.Size = new System.Drawing.Size(530, 157);
            this.c_ScoreSummaryTxt.TabIndex = 7;
            // 
            // c_GetJSONLbl
            // 
            this.c_GetJSONLbl.AutoSize = true;
            this.c_GetJSONLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_GetJSONLbl.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(169)))), ((int)(((byte)(65)))));
            this.c_GetJSONLbl.Location = new System.Drawing.Point(3, 69);
            this.c_GetJSONLbl.Name = "c_GetJSONLbl";
            this.c_GetJSONLbl.Size = new System.Drawing.Size(90, 25);
            this.c_GetJSONLbl.TabIndex = 12;
            this.c_GetJSONLbl.TabStop = true;
            this.c_GetJSONLbl.Text = "Get JSON";
            this.c_GetJSONLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.c_GetJSONLbl_LinkClicked);
            // 
            // ResultPathwayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(61)))), ((int)(((byte)(107)))));
            this.Controls.Add(this.c_MainPnl);
            this.Controls.Add(this._statusMessageLbl);
            this.Font = new System.Drawing.Font("Segoe UI Semilight", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "ResultPathwayControl";
            this.Size = new System.Drawing.Size(536, 344);
            this.c_MainPnl.ResumeLayout(false);
            this.c_MainPnl.PerformLayout();
            this.c_SkillgroupPnl.ResumeLayout(false);
            this.c_SkillgroupPnl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
        #endregion Form Initialization
        #endregion Methods
    }
}
