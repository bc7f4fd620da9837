/*
 * A WinForms step control that confirms an exam before it starts. It shows exam details, mailing
 * address, payment method and exam group, plus one area that switches between a checklist of unmet
 * requirements and proctor credential entry. OnLoad fills the address on the UI thread, then
 * starts a worker thread that loads the other sections, queries the requirement service and
 * removes rows that are already satisfied. Each helper that touches controls re-posts itself with
 * BeginInvoke when it is called off the UI thread. The Has* flags are the shared state:
 * CheckExamRequirements recomputes them, RemoveCompletedRequirements and RemoveEmptyRows reshape
 * the checklist from them, and OnNextValidate reads them before calling the exam and proctor
 * validation services. Most data is read from and written to TELBEZOApplicationSettings.Instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using EllaRen.UI;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Obvorix.UI.Controls.Properties;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using CandidateExam = Obvorix.Data.CandidateExam;

namespace Obvorix.UI.Controls.PathwayControls
{
	/// <summary>
	/// OnNextValidate is the public check for whether the pathway may move past this step.
	/// Everything else reacts to load, clicks and Enter keys.
	/// </summary>
	public class ConfirmPathwayControl : PathwayControlBase
	{
		/// <summary>
		/// The two views that share c_ReqProcPanel. SetTabState shows one view and its heading and
		/// hides the other, so only one heading is ever visible.
		/// </summary>
		private enum ConfirmExamTab
		{
			ExamRequirements,
			ProctorAuthorization
		}

		private static readonly ILog Log = LogManager.GetLogger(typeof(ConfirmPathwayControl));

		private IContainer components;

		private Panel c_MainPnl;

		private TransparentLabel c_ExamName;

		private TableLayoutPanel c_ExamInfoPanel;

		private TransparentLabel c_LanguageLbl;

		private TransparentLabel c_DurationLbl;

		private Label c_ExamInfoSeparator;

		private TableLayoutPanel c_AddressPanel;

		private TransparentLabel c_AddressHdr;

		private Label c_CandidateSeparator;

		private TransparentLabel c_Address2Lbl;

		private TransparentLabel c_Address1Lbl;

		private TransparentLabel c_Address5Lbl;

		private TransparentLabel c_Address4Lbl;

		private TransparentLabel c_Address3Lbl;

		private PictureBox c_EditAddressPic;

		private TableLayoutPanel c_PaymentPanel;

		private TransparentLabel c_PaymentHdr;

		private PictureBox c_EditPaymentPic;

		private Label c_PaymentSeparator;

		private PictureBox c_EditExamGroupPic;

		private TableLayoutPanel c_ExamRequirementsPanel;

		private TransparentLabel c_RegisterProgramLbl;

		private TransparentLabel c_AcceptNDALbl;

		private TransparentLabel c_VerifyAddressLbl;

		private TransparentLabel c_ExamGroupLbl;

		private TableLayoutPanel c_ProctorAuthorizationPanel;

		private Label c_ProctorUsernameLbl;

		private Label c_ProctorPasswordLbl;

		private TextBox c_ProctorUsername;

		private TextBox c_ProctorPassword;

		private PictureBox c_EditAcceptNDAPic;

		private PictureBox c_EditRegisterProgramPic;

		private PictureBox c_ExamGroupPic;

		private TransparentLabel c_StatusLbl;

		private TransparentLabel c_PaymentLbl;

		private TableLayoutPanel c_ExamGroupPanel;

		private Label c_ExamGroupSeparator;

		private TransparentLabel c_ExamGroupHdr;

		private TransparentLabel c_ExamGroupNameLbl;

		private TransparentLabel c_ExamGroupTeacherLbl;

		private TransparentLabel c_ExamGroupName;

		private TransparentLabel c_ExamGroupTeacher;

		private PictureBox c_EditVerifyAddressPic;

		private TableLayoutPanel c_TabPanel;

		private TELBEZOLinkLabel c_ExamRequirementBtn;

		private TELBEZOLinkLabel c_ProctorAuthorizationBtn;

		private CheckBox c_ProctorVerifiedChk;

		private TransparentLabel c_Status;

		private TransparentLabel c_Language;

		private TransparentLabel c_Duration;

		/// <summary>
		/// Host for both the requirements table and, after SetupControls, the proctor panel.
		/// Because both sit at the same location, switching tabs only changes visibility.
		/// </summary>
		private Panel c_ReqProcPanel;
		/// <summary>
		/// Marquee bar in the second row of c_TabPanel. It stays visible until ReadyForInput hides
		/// it at the end of a successful background load.
		/// </summary>
		private ProgressBar progress;

		/// <summary>
		/// Set the first time address, NDA, registration and exam group are all met, or forced by
		/// practice or config mode. It makes the automatic jump to the proctor tab happen once, and
		/// it stops the post-load switch back to the requirements tab.
		/// </summary>
		private bool HasMetExamRequirementsBefore { get; set; }

		/// <summary>
		/// Not read from the service. It is toggled by the verify-address row and forced true
		/// offline and in practice or config mode.
		/// </summary>
		private bool HasVerifiedMailingAddress { get; set; }

		/// <summary>
		/// Raised from the service only from false to true, or overwritten by the NDA dialog result
		/// in LaunchNDABrowser.
		/// </summary>
		private bool HasAcceptedNDA { get; set; }

		private bool HasProgramRegistration { get; set; }

		/// <summary>
		/// Recomputed on every CheckExamRequirements call. It requires the checkbox to be checked
		/// and both text boxes to be non-empty, and it does not check the credentials themselves.
		/// </summary>
		private bool HasEnteredProctorAuthorizationData { get; set; }

		/// <summary>
		/// The row CellPaint draws with the accent colour. RemoveEmptyRows scans bottom-up and
		/// overwrites it at each occupied row, so it ends as the topmost occupied row, or 2 when no
		/// row has a control.
		/// </summary>
		private int ExamRequirementsMinimumRow { get; set; }

		/// <summary>
		/// Set at the end of SetupMAS. RemoveCompletedRequirements moves focus only once this is
		/// true.
		/// </summary>
		private bool MASSetupDone { get; set; }

		/// <summary>
		/// In online mode CheckExamRequirements always sets this true. Offline, it needs an exam
		/// group that has an enrollment number.
		/// </summary>
		private bool HasExamGroup { get; set; }

		/// <summary>
		/// CellPaint is wired here, not in InitializeComponent. Its handler draws the separator
		/// lines between requirement rows.
		/// </summary>
		public ConfirmPathwayControl(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode)
			: base(PathwayMode)
		{
			InitializeComponent();
			c_ExamRequirementsPanel.CellPaint += c_ExamRequirementsPanel_CellPaint;
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				// Clears any app version selected earlier on the shared exam data every time this
				// control loads.
				TELBEZOApplicationSettings.Instance.CandidateExamData.AppVersionSelected = null;
				base.OnLoad(e);
				SuspendLayout();
				SetupControls();
				// Runs on the UI thread because it only reads the cached user info and edits the
				// address panel.
				LoadCandidateInfo();
				// Both panels stay hidden until a tab is chosen. The requirements heading shows a
				// loading text, and its Tag, which holds the text's resource key, is changed with
				// it; ReadyForInput restores both.
				c_ExamRequirementsPanel.Visible = false;
				c_ProctorAuthorizationPanel.Visible = false;
				c_ExamRequirementBtn.Text = "Loading Exam Requirements, please wait...";
				c_ExamRequirementBtn.Tag = "Label_ConfirmPathway_LoadingMessage";
				c_ProctorAuthorizationBtn.Visible = false;

				// The service calls run off the UI thread. The Load* methods compute their text
				// here and pass it to Set*Text, which marshals to the UI thread. Any exception is
				// logged with the same disposed-control message, and ReadyForInput is then
				// skipped, so the progress bar stays visible.
				Thread thread = new Thread(delegate ()
				{
					try
					{
						LoadExamInfo();
						LoadPaymentInfo();
						LoadExamGroupInfo();
						// Queries the service here on the worker thread. Any helper it calls that
						// changes controls posts itself to the UI thread.
						CheckExamRequirements(lookupData: true);
						RemoveCompletedRequirements();
						// When the requirements were met, CheckExamRequirements has already posted
						// the switch to the proctor tab. Otherwise the requirements tab is shown.
						if (!HasMetExamRequirementsBefore)
						{
							SetTabState(ConfirmExamTab.ExamRequirements);
						}
						ReadyForInput();
					}
					catch (Exception ex)
					{
						Log.Warn("ConfirmPathwayControl was disposed before data was returned.", ex);
					}
				});
				// The posted UI calls queue behind this handler. SetupMAS below therefore normally
				// finishes, and sets MASSetupDone, before they run.
				thread.Start();
				ResumeLayout();
				SetupMAS();
			}
			catch (Exception ex2)
			{
				// Any exception from the synchronous part of the load is shown to the user in full
				// text.
				ShowMessageBox(ex2.ToString(), EllaRen.UI.MessageBox.MessageButtonOptions.OK);
			}
		}

		/// <summary>
		/// Applies SetColors to every label, hooks the Enter-key handlers of the checklist labels
		/// and the proctor password, and applies high-contrast overrides.
		/// </summary>
		private void SetupMAS()
		{
			c_ProctorAuthorizationBtn.SetColors();
			c_ExamRequirementBtn.SetColors();
			c_RegisterProgramLbl.SetColors();
			c_AcceptNDALbl.SetColors();
			c_VerifyAddressLbl.SetColors();
			c_ExamName.SetColors();
			c_LanguageLbl.SetColors();
			c_DurationLbl.SetColors();
			c_AddressHdr.SetColors();
			c_Address2Lbl.SetColors();
			c_Address1Lbl.SetColors();
			c_Address5Lbl.SetColors();
			c_Address4Lbl.SetColors();
			c_Address3Lbl.SetColors();
			c_PaymentHdr.SetColors();
			c_ExamGroupLbl.SetColors();
			c_StatusLbl.SetColors();
			c_PaymentLbl.SetColors();
			c_ExamGroupHdr.SetColors();
			c_ExamGroupNameLbl.SetColors();
			c_ExamGroupTeacherLbl.SetColors();
			c_ExamGroupName.SetColors();
			c_ExamGroupTeacher.SetColors();
			c_Status.SetColors();
			c_Language.SetColors();
			c_Duration.SetColors();

			c_AcceptNDALbl.KeyDown += new KeyEventHandler(c_AcceptNDALbl_KeyDown);
			c_VerifyAddressLbl.KeyDown += new KeyEventHandler(c_VerifyAddressLbl_KeyDown);
			c_RegisterProgramLbl.KeyDown += new KeyEventHandler(c_RegisterProgramLbl_KeyDown);
			c_ProctorPassword.KeyDown += new KeyEventHandler(c_ProctorPassword_KeyDown);
			c_ExamGroupLbl.KeyDown += new KeyEventHandler(c_ExamGroupLbl_KeyDown);

			if (TELBEZOApplicationSettings.Instance.IsHighContrast)
			{
				c_AddressPanel.BackColor = System.Drawing.Color.Black;
				c_ReqProcPanel.BackColor = System.Drawing.Color.Black;
				c_PaymentPanel.BackColor = System.Drawing.Color.Black;
				c_ExamGroupPanel.BackColor = System.Drawing.Color.Black;

				c_ProctorUsername.BackColor = System.Drawing.Color.White;
				c_ProctorUsername.ForeColor = System.Drawing.Color.Black;
				c_ProctorPassword.BackColor = System.Drawing.Color.White;
				c_ProctorPassword.ForeColor = System.Drawing.Color.Black;

				c_ExamGroupLbl.BackColor = System.Drawing.Color.Black;
				c_ExamGroupLbl.ForeColor = System.Drawing.Color.Black;

				// Removing each handler before adding it keeps a repeated call from subscribing
				// the focus colour handlers twice.
				c_ProctorUsername.GotFocus -= c_ProctorUsername_GotFocus;
				c_ProctorUsername.GotFocus += c_ProctorUsername_GotFocus;
				c_ProctorPassword.GotFocus -= c_ProctorPassword_GotFocus;
				c_ProctorPassword.GotFocus += c_ProctorPassword_GotFocus;
				c_ProctorUsername.LostFocus -= c_ProctorUsername_LostFocus;
				c_ProctorUsername.LostFocus += c_ProctorUsername_LostFocus;
				c_ProctorPassword.LostFocus -= c_ProctorPassword_LostFocus;
				c_ProctorPassword.LostFocus += c_ProctorPassword_LostFocus;
			}

			MASSetupDone = true;
		}

		/// <summary>
		/// Removes the label and arrow of each satisfied requirement from the table. Rows are only
		/// ever removed here, never added back, so a row stays gone even if its flag later turns
		/// false.
		/// </summary>
		private void RemoveCompletedRequirements()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						RemoveCompletedRequirements();
					}));
				return;
			}
			if (HasExamGroup)
			{
				c_ExamRequirementsPanel.Controls.Remove(c_ExamGroupLbl);
				c_ExamRequirementsPanel.Controls.Remove(c_ExamGroupPic);

				// Focus moves to the requirements heading only after SetupMAS. This keeps the
				// early pass posted from OnLoad from moving focus.
				if (MASSetupDone)
				{
					c_ExamRequirementBtn.Select();
					c_ExamRequirementBtn.Focus();
				}
			}
			if (HasAcceptedNDA)
			{
				c_ExamRequirementsPanel.Controls.Remove(c_AcceptNDALbl);
				c_ExamRequirementsPanel.Controls.Remove(c_EditAcceptNDAPic);

				if (MASSetupDone)
				{
					c_ExamRequirementBtn.Select();
					c_ExamRequirementBtn.Focus();
				}
			}
			if (HasProgramRegistration)
			{
				c_ExamRequirementsPanel.Controls.Remove(c_RegisterProgramLbl);
				c_ExamRequirementsPanel.Controls.Remove(c_EditRegisterProgramPic);

				if (MASSetupDone)
				{
					c_ExamRequirementBtn.Select();
					c_ExamRequirementBtn.Focus();
				}
			}
			if (HasVerifiedMailingAddress)
			{
				c_ExamRequirementsPanel.Controls.Remove(c_VerifyAddressLbl);
				c_ExamRequirementsPanel.Controls.Remove(c_EditVerifyAddressPic);

				if (MASSetupDone)
				{
					c_ExamRequirementBtn.Select();
					c_ExamRequirementBtn.Focus();
				}
			}
			// With all four checklist items met, the checklist is empty. The host panel stops
			// autosizing, takes the proctor panel's height, and the proctor panel is placed where
			// the table was.
			if (HasVerifiedMailingAddress && HasProgramRegistration && HasAcceptedNDA && HasExamGroup)
			{
				c_ReqProcPanel.AutoSize = false;
				c_ReqProcPanel.Height = c_ProctorAuthorizationPanel.Height;
				c_ProctorAuthorizationPanel.Location = c_ExamRequirementsPanel.Location;
				c_ProctorAuthorizationBtn.Select();
				c_ProctorAuthorizationBtn.Focus();
			}
			// Runs after the removals so that rows left without controls are trimmed.
			RemoveEmptyRows();
		}

		/// <summary>
		/// Ends the loading state: it hides the progress bar and puts back the heading text and its
		/// resource key.
		/// </summary>
		private void ReadyForInput()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						ReadyForInput();
					}));
				return;
			}
			progress.Visible = false;
			c_ExamRequirementBtn.Tag = "Label_ExamRequirements";
			c_ExamRequirementBtn.Text = Obvorix.Common.LocalizationManager.localStrings.Label_ExamRequirements;
		}

		/// <summary>
		/// Moves the proctor panel from the control itself into c_ReqProcPanel, with the
		/// requirements table's location and size. The credential boxes stay disabled until the
		/// verification checkbox is checked.
		/// </summary>
		private void SetupControls()
		{
			Controls.Remove(c_ProctorAuthorizationPanel);
			c_ReqProcPanel.Controls.Add(c_ProctorAuthorizationPanel);
			c_ProctorAuthorizationPanel.Location = c_ExamRequirementsPanel.Location;
			c_ProctorAuthorizationPanel.Size = c_ExamRequirementsPanel.Size;

			// Replaces the designer's DarkGreen tile colour. In high contrast, SetupMAS later sets
			// these panels to black.
			c_AddressPanel.BackColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;
			c_PaymentPanel.BackColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;
			c_ExamGroupPanel.BackColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green;
			c_ProctorUsername.Enabled = false;
			c_ProctorPassword.Enabled = false;
			c_ProctorVerifiedChk.Checked = false;
		}

		/// <summary>
		/// Escapes the URL with the current user and exam data and shows it in a modal NDABrowser.
		/// If the owner is a ConfirmPathwayControl, it then copies the dialog's AcceptedNDA result
		/// to it.
		/// </summary>
		private static void LaunchNDABrowser(string url, IWin32Window owner = null)
		{
			NDABrowser ndaBrowser = new NDABrowser();
			string escapedUrl = TELBEZOCommonUIBusinessFunctionality.ObjectEscapeURLString(url, TELBEZOApplicationSettings.Instance.AuthenticatedUser, TELBEZOApplicationSettings.Instance.CandidateExamData);
			WebBrowserUrl webBrowserUrl = default(WebBrowserUrl);
			webBrowserUrl.TargetUrl = escapedUrl;
			webBrowserUrl.CompletedUrl = escapedUrl;
			webBrowserUrl.ErrorUrl = TELBEZOApplicationSettings.Instance.GeneratePortalErrorUrl(escapedUrl);
			ndaBrowser.NavigateTo(escapedUrl);
			ndaBrowser.ShowDialog(owner);
			if (owner != null)
			{
				ConfirmPathwayControl confirmPathwayControl = owner as ConfirmPathwayControl;
				if (confirmPathwayControl != null)
				{
					// The chained assignment writes the dialog result to both the shared exam data
					// and this control. Closing without accepting sets both to false.
					confirmPathwayControl.HasAcceptedNDA = (TELBEZOApplicationSettings.Instance.CandidateExamData.NDAAccepted = ndaBrowser.AcceptedNDA);
				}
			}
		}

		/// <summary>
		/// First re-queries the service for requirements. Only when all five flags hold does it
		/// call the exam validation service, and for a real exam it then checks the proctor.
		/// Otherwise it lists what is missing and switches to the tab where the user can fix it.
		/// </summary>
		public bool OnNextValidate()
		{
			bool isValid = false;
			TELBEZORole currentTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
			if (CheckExamRequirements(lookupData: true))
			{
				// With no current test center the customer id is -1. Otherwise it is the parsed
				// CustomerID, and a value such as "abc" becomes 0.
				int customerID = (currentTestCenter != null) ? currentTestCenter.CustomerID.ToIntegerOrDefault(0) : -1;
				int candidateid = TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserInfo[0].CandidateID.ToIntegerOrDefault(-1);
				// Falls back to -1 when there is no exam version and to 0 when there is no exam
				// group.
				int examVersionID = (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull((CandidateExam.CandidateExam d) => d.ExamVersion)) ? TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamVersionID : (-1);
				int enrollmentNumber = (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull((CandidateExam.CandidateExam d) => d.ExamGroup)) ? TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.ClassroomID : 0;
				APIResult apiResult = null;
				// Config test mode returns success here, before any service validation, once the
				// requirements are met.
				if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.Config_Test)
				{
					return true;
				}
				// The last argument is 2 for license payment and 0 for every other option. A
				// missing voucher or license number is sent as an empty string.
				apiResult = ConsoleAPI.ValidateExam(TELBEZOApplicationSettings.Instance.CandidateExamData.Program.ID, candidateid, customerID, examVersionID, 1, enrollmentNumber, TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber ?? "", TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode, (TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption == PaymentOptions.License) ? 2 : 0);
				// A null result fails the step without showing a message.
				if (apiResult == null)
				{
					return false;
				}
				// When the service reports an error, its friendly message is shown and isValid
				// stays false.
				if (apiResult.StatusInfo.ErrorCode != 0)
				{
					ShowMessageBox(apiResult.StatusInfo.FriendlyMessage);
				}
				else if (TELBEZOApplicationSettings.Instance.CandidateExamData.Activity != PathwayActivities.PracticeTest && _PathwayMode != ObvorixTestCenterFrameworkDefines.PathwayModes.Config_Test)
				{
					// For a real exam the proctor is checked against the service. If that fails,
					// the authorization flag is cleared and the proctor tab is shown so the
					// credentials can be entered again.
					if (VerifyProctor())
					{
						isValid = true;
					}
					else
					{
						TELBEZOApplicationSettings.Instance.ProctorHasAuthorizedExam = false;
						c_ProctorAuthorizationBtn_Click(null, EventArgs.Empty);
					}
				}
				else
				{
					// Practice tests skip proctor checks. The shared Proctor gets fixed
					// placeholder credentials instead.
					TELBEZOApplicationSettings.Instance.CandidateExamData.Proctor = new User();
					TELBEZOApplicationSettings.Instance.CandidateExamData.Proctor.UserCredentials = new ProtectedCredentials("practice test", "practice test");
					isValid = true;
				}
			}
			else
			{
				// Builds one bullet per unmet item under the "required to continue" heading. Each
				// bullet starts a new line with a tab before and after the bullet sign.
				TELBEZOApplicationSettings.Instance.ProctorHasAuthorizedExam = false;
				StringBuilder stringBuilder = new StringBuilder(Obvorix.Common.LocalizationManager.localStrings.Label_RequiredToContinue);
				bool missingProctorData = false;
				bool missingRequirements = false;
				string bullet = "\r\n\t•\t";
				if (!HasVerifiedMailingAddress)
				{
					missingRequirements = true;
					stringBuilder.Append(bullet);
					stringBuilder.Append(Obvorix.Common.LocalizationManager.localStrings.Label_ConfirmPathway_VerifiedMailingAddress);
				}
				if (!HasAcceptedNDA)
				{
					missingRequirements = true;
					stringBuilder.Append(bullet);
					stringBuilder.Append(Obvorix.Common.LocalizationManager.localStrings.Label_ConfirmPathway_NDA);
				}
				if (!HasProgramRegistration)
				{
					missingRequirements = true;
					stringBuilder.Append(bullet);
					stringBuilder.Append(Obvorix.Common.LocalizationManager.localStrings.Label_ConfirmPathway_ProgramRegistration);
				}
				if (!HasEnteredProctorAuthorizationData)
				{
					missingProctorData = true;
					stringBuilder.Append(bullet);
					stringBuilder.Append(Obvorix.Common.LocalizationManager.localStrings.Label_ProctorAuthorization);
				}
				if (!HasExamGroup)
				{
					missingRequirements = true;
					stringBuilder.Append(bullet);
					stringBuilder.Append(Obvorix.Common.LocalizationManager.localStrings.Label_ConfirmPathway_ExamGroup);
				}
				ShowMessageBox(stringBuilder.ToString(), EllaRen.UI.MessageBox.MessageButtonOptions.OK);
				// Example: address, NDA, registration and group met, but the checkbox unchecked.
				// The message lists only proctor authorization, and the proctor tab opens if the
				// requirements tab is showing. Any other missing item returns the user to the
				// requirements tab.
				if (missingProctorData && !missingRequirements)
				{
					if (IsExamRequirementsTabShown())
					{
						c_ProctorAuthorizationBtn_Click(null, EventArgs.Empty);
					}
				}
				else
				{
					c_ExamRequirementBtn_Click(null, EventArgs.Empty);
				}
			}
			return isValid;
		}

		/// <summary>
		/// Needs a non-blank username, a non-blank password and the checkbox checked. A proctor
		/// whose username matches the signed-in user, ignoring case, is rejected without calling
		/// the service.
		/// </summary>
		private bool VerifyProctor()
		{
			bool result = false;
			if (!c_ProctorUsername.Text.IsNullOrEmptyTrim() && !c_ProctorPassword.Text.IsNullOrEmptyTrim() && c_ProctorVerifiedChk.Checked)
			{
				result = true;
				TELBEZORole currentTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
				if (c_ProctorUsername.Text.EqualsIgnoreCase(TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserCredentials.Username))
				{
					ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_Exam_MayNotSelfProctor, EllaRen.UI.MessageBox.MessageButtonOptions.OK);
					result = false;
				}
				else
				{
					// The credentials are stored on the shared exam data before the service call,
					// so they stay there even when validation fails.
					ProtectedCredentials protectedCredentials = new ProtectedCredentials(c_ProctorUsername.Text, c_ProctorPassword.Text);
					TELBEZOApplicationSettings.Instance.CandidateExamData.Proctor = new User();
					TELBEZOApplicationSettings.Instance.CandidateExamData.Proctor.UserCredentials = protectedCredentials;
					try
					{
						OperationResult operationResult = null;
						// A candidate id that is not numeric makes Convert.ToInt32 throw. The
						// catch below turns that into the system error message.
						APIResult apiResult = ConsoleAPI.ValidateProctor(protectedCredentials.Username, protectedCredentials.Password, (currentTestCenter == null) ? "-1" : currentTestCenter.CustomerID, Convert.ToInt32(TELBEZOApplicationSettings.Instance.CandidateExamData.Candidate.UserInfo[0].CandidateID), (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull((CandidateExam.CandidateExam d) => d.ExamGroup)) ? TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.ClassroomID : 0, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
						if (apiResult != null && apiResult.StatusInfo.ErrorCode == 0)
						{
							// Data is read dynamically, so a missing ProctorValid property throws
							// and ends in the same catch.
							operationResult = OperationResult.CreateSuccessResult((bool)apiResult.Data.ProctorValid);
						}
						else
						{
							// The text of this failed result is not shown; the
							// authentication-failed message is shown below instead.
							operationResult = OperationResult.CreateFailedResult("Username or password incorrect");
						}
						if (!OperationResult.IsResultNullOrFailed(operationResult))
						{
							// A successful call that returns false means the credentials are valid
							// but this user may not proctor.
							if (!(bool)operationResult.ResultValue)
							{
								ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_Exam_NotAuthorizedToProctor);
								result = false;
							}
						}
						else
						{
							ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_AuthenticationFailed);
							result = false;
						}
					}
					catch (Exception ex)
					{
						Log.Error("Unable to validate proctor.", ex);
						ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_OperationFailedSystemError);
						result = false;
					}
				}
			}
			else
			{
				ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_RequiredFields_Missing);
				result = false;
			}
			// Every failure clears the password but keeps the username, and puts focus on the
			// username box.
			if (!result)
			{
				c_ProctorPassword.Text = string.Empty;
				c_ProctorUsername.Focus();
			}
			return result;
		}

		/// <summary>
		/// Marshals to the UI thread, then shows one panel with its heading and hides the other
		/// panel and heading. The proctor panel is re-placed at the table's current location each
		/// time.
		/// </summary>
		private void SetTabState(ConfirmExamTab tab)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetTabState(tab);
					}));
				return;
			}
			SuspendLayout();
			bool showRequirements = tab == ConfirmExamTab.ExamRequirements;
			c_ExamRequirementsPanel.Visible = showRequirements;
			c_ProctorAuthorizationPanel.Visible = !showRequirements;
			c_ExamRequirementBtn.HasFocus = showRequirements;
			c_ProctorAuthorizationBtn.HasFocus = !showRequirements;
			c_ProctorAuthorizationPanel.Location = c_ExamRequirementsPanel.Location;

			if (!showRequirements)
			{
				c_ExamRequirementBtn.Visible = false;
				c_ProctorAuthorizationBtn.Visible = true;
			}
			else
			{
				c_ExamRequirementBtn.Visible = true;
				c_ProctorAuthorizationBtn.Visible = false;
			}

			ResumeLayout();
		}

		/// <summary>
		/// Walks the requirement table's rows from the bottom up and removes each row that has no
		/// control, dropping its RowStyle when one exists at that index. Example: after all four
		/// items are removed, rows 4 down to 0 are all empty, so RowCount falls from 5 to 0 and all
		/// five styles are removed. The block below then restores one row with a new style, and
		/// ExamRequirementsMinimumRow stays 2.
		/// </summary>
		private void RemoveEmptyRows()
		{
			ExamRequirementsMinimumRow = 2;
			for (int row = c_ExamRequirementsPanel.RowCount - 1; row >= 0; row--)
			{
				bool rowHasControl = false;
				for (int column = 0; column < c_ExamRequirementsPanel.ColumnCount; column++)
				{
					if (c_ExamRequirementsPanel.GetControlFromPosition(column, row) != null)
					{
						rowHasControl = true;
						ExamRequirementsMinimumRow = c_ExamRequirementsPanel.GetRow(c_ExamRequirementsPanel.GetControlFromPosition(column, row));
						break;
					}
				}
				if (!rowHasControl)
				{
					if (c_ExamRequirementsPanel.RowStyles.Count > row)
					{
						c_ExamRequirementsPanel.RowStyles.RemoveAt(row);
					}
					if (c_ExamRequirementsPanel.RowCount > 0)
					{
						c_ExamRequirementsPanel.RowCount--;
					}
				}
				if (c_ExamRequirementsPanel.RowCount != 0)
				{
					continue;
				}
				// RowCount reaches 0 only on the last pass, after every row proved empty. One row
				// is then restored so the table keeps a row.
				c_ExamRequirementsPanel.RowCount++;
				if (c_ExamRequirementsPanel.RowStyles.Count != 0)
				{
					continue;
				}
				// With address, registration and NDA all met, the single remaining row gets a
				// fixed height of 150 pixels. Otherwise it autosizes.
				if (HasVerifiedMailingAddress && HasProgramRegistration && HasAcceptedNDA)
				{
					RowStyle fixedRowStyle = new RowStyle
					{
						SizeType = System.Windows.Forms.SizeType.Absolute,
						Height = 150f
					};
					c_ExamRequirementsPanel.RowStyles.Add(fixedRowStyle);
				}
				else
				{
					RowStyle autoRowStyle = new RowStyle
					{
						SizeType = System.Windows.Forms.SizeType.AutoSize
					};
					c_ExamRequirementsPanel.RowStyles.Add(autoRowStyle);
				}
			}
		}

		/// <summary>
		/// Tells OnNextValidate whether the requirements view is the visible one.
		/// </summary>
		private bool IsExamRequirementsTabShown()
		{
			return c_ExamRequirementsPanel.Visible;
		}

		/// <summary>
		/// With lookupData true it calls the requirement service and caches the result on
		/// AuthenticatedUser, where the NDA and registration handlers read it. A null response
		/// returns false silently; a service error shows a message, returns false and keeps the old
		/// cache. Every call then reapplies the mode overrides and returns whether all five flags
		/// hold.
		/// </summary>
		private bool CheckExamRequirements(bool lookupData)
		{
			if (lookupData)
			{
				TestRequirements testRequirements = null;
				APIResult apiResult = ConsoleAPI.GetCandidateTestRequirements(TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserInfo[0].CandidateID.ToIntegerOrDefault(-1), TELBEZOApplicationSettings.Instance.CandidateExamData.Program.ID, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
				if (apiResult == null)
				{
					return false;
				}
				if (apiResult.StatusInfo.ErrorCode == 0)
				{
					testRequirements = JsonConvert.DeserializeObject<TestRequirements>(apiResult.Data.ToString());
					if (!HasAcceptedNDA && testRequirements.HasAcceptedNDA)
					{
						HasAcceptedNDA = testRequirements.HasAcceptedNDA;
					}
					// Example: RequiresAdditionalData false gives true. RequiresAdditionalData
					// true with HasAdditionalData false gives false.
					HasProgramRegistration = (!testRequirements.RequiresAdditionalData || testRequirements.HasAdditionalData);
				}
				else
				{
					ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_OperationFailedSystemError);
					return false;
				}
				TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements = testRequirements;
			}
			HasEnteredProctorAuthorizationData = (c_ProctorVerifiedChk.Checked && !string.IsNullOrEmpty(c_ProctorUsername.Text) && !string.IsNullOrEmpty(c_ProctorPassword.Text));
			if (TELBEZOApplicationSettings.Instance.CandidateExamData.Activity == PathwayActivities.PracticeTest || _PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.Config_Test)
			{
				SetPracticeAndConfigTest();
			}
			// Online, HasExamGroup is forced true here, overriding whatever LoadExamGroupInfo
			// decided. Offline, SetOfflineTest sets it only when an enrollment number exists.
			if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled)
			{
				SetOfflineTest();
			}
			else
			{
				HasExamGroup = true;
			}
			bool allRequirementsMet = HasVerifiedMailingAddress && HasAcceptedNDA && HasProgramRegistration && HasEnteredProctorAuthorizationData && HasExamGroup;
			// Switches to the proctor tab only the first time the four checklist items are met.
			// HasMetExamRequirementsBefore blocks later switches.
			if (HasVerifiedMailingAddress && HasAcceptedNDA && HasProgramRegistration && !HasMetExamRequirementsBefore && HasExamGroup)
			{
				HasMetExamRequirementsBefore = true;
				SetProctorClick();
			}
			return allRequirementsMet;
		}

		/// <summary>
		/// Marshals the proctor-tab click to the UI thread, since CheckExamRequirements can run on
		/// the worker thread.
		/// </summary>
		private void SetProctorClick()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetProctorClick();
					}));
				return;
			}
			c_ProctorAuthorizationBtn_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Offline mode treats the address as verified and disables editing of address and payment.
		/// HasExamGroup is set true here only and is never reset to false.
		/// </summary>
		private void SetOfflineTest()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetOfflineTest();
					}));
				return;
			}
			HasVerifiedMailingAddress = true;
			c_EditAddressPic.Enabled = false;
			c_EditPaymentPic.Enabled = false;
			if (!TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.IsNull((ExamGroup g) => g.EnrollmentNumber))
			{
				HasExamGroup = true;
			}
		}

		/// <summary>
		/// Marks every requirement met and hides both tab headings. In config test mode it also
		/// accepts the exam group and disables all three edit icons.
		/// </summary>
		private void SetPracticeAndConfigTest()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetPracticeAndConfigTest();
					}));
				return;
			}
			HasEnteredProctorAuthorizationData = true;
			HasAcceptedNDA = true;
			HasProgramRegistration = true;
			HasVerifiedMailingAddress = true;
			HasMetExamRequirementsBefore = true;
			c_ReqProcPanel.BackColor = Color.Transparent;
			c_ExamRequirementBtn.Visible = false;
			c_ProctorAuthorizationBtn.Visible = false;
			if (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.Config_Test)
			{
				HasVerifiedMailingAddress = true;
				HasExamGroup = true;
				c_EditAddressPic.Enabled = false;
				c_EditPaymentPic.Enabled = false;
				c_EditExamGroupPic.Enabled = false;
			}
		}

		/// <summary>
		/// Fills the address labels from the first UserInfo entry, but only when its ShipAddr1 or
		/// CandAddr1 is set. Otherwise the labels keep their previous text. Only the ShipAddr
		/// fields are ever displayed.
		/// </summary>
		private void LoadCandidateInfo()
		{
			User authenticatedUser = TELBEZOApplicationSettings.Instance.AuthenticatedUser;
			if (!string.IsNullOrEmpty(authenticatedUser.UserInfo[0].ShipAddr1) || !string.IsNullOrEmpty(authenticatedUser.UserInfo[0].CandAddr1))
			{
				// When the first shipping line equals the alternate name, every line shifts up
				// one. Example: labels 1 to 4 show ShipAddr2 to ShipAddr5, and label 5 is blank,
				// so it is removed below.
				if (string.Equals(authenticatedUser.UserInfo[0].ShipAddr1, authenticatedUser.UserInfo[0].AlternateName))
				{
					c_Address1Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr2;
					c_Address2Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr3;
					c_Address3Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr4;
					c_Address4Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr5;
					c_Address5Lbl.Text = "";
				}
				else
				{
					c_Address1Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr1;
					c_Address2Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr2;
					c_Address3Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr3;
					c_Address4Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr4;
					c_Address5Lbl.Text = authenticatedUser.UserInfo[0].ShipAddr5;
				}
				if (string.IsNullOrWhiteSpace(c_Address3Lbl.Text))
				{
					c_AddressPanel.Controls.Remove(c_Address3Lbl);
				}
				if (string.IsNullOrWhiteSpace(c_Address4Lbl.Text))
				{
					c_AddressPanel.Controls.Remove(c_Address4Lbl);
				}
				if (string.IsNullOrWhiteSpace(c_Address5Lbl.Text))
				{
					c_AddressPanel.Controls.Remove(c_Address5Lbl);
				}
			}
		}

		/// <summary>
		/// When the association holds exactly one exam group, that group becomes the selected exam
		/// group. The JSON round trip copies it into a new ExamGroup object.
		/// </summary>
		private void LoadExamGroupInfo()
		{
			CandidateExam.CandidateExamAssocation candidateExamAssociation = TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation;
			string examGroup;
			string teacher;
			if (candidateExamAssociation != null && candidateExamAssociation.ExamGroups?.Count() == 1)
			{
				if (TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup == null)
				{
					TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup = new ExamGroup();
				}
				TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup = JsonConvert.DeserializeObject<ExamGroup>(JsonConvert.SerializeObject(TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.ExamGroups[0]));
			}
			// Only a group with an enrollment number is shown and sets HasExamGroup. Otherwise
			// both fields show the not-used text. HasExamGroup is never set false here.
			if (!TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.IsNull((ExamGroup g) => g.EnrollmentNumber))
			{
				examGroup = TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.Name;
				// The teacher is shown as first name, a space, then last name. A result the blank
				// check rejects shows the not-used text instead.
				teacher = $"{TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.TeacherFirstname} {TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup.TeacherLastname}";
				if (teacher.IsNullOrEmptyTrim())
				{
					teacher = Obvorix.Common.LocalizationManager.localStrings.General_NotUsedForExam;
				}
				HasExamGroup = true;
			}
			else
			{
				examGroup = Obvorix.Common.LocalizationManager.localStrings.General_NotUsedForExam;
				teacher = Obvorix.Common.LocalizationManager.localStrings.General_NotUsedForExam;
			}
			SetExamGroupText(examGroup, teacher);
		}

		private void SetExamGroupText(string examGroup, string teacher)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetExamGroupText(examGroup, teacher);
					}));
				return;
			}
			c_ExamGroupName.Text = examGroup;
			c_ExamGroupTeacher.Text = teacher;
		}

		/// <summary>
		/// Returns without changing the labels when there is no exam version. Otherwise it works
		/// out status, language and duration and passes them to SetExamInfoText.
		/// </summary>
		private void LoadExamInfo()
		{
			if (TELBEZOApplicationSettings.Instance.CandidateExamData?.ExamVersion == null)
			{
				return;
			}
			string examVersionDesc = TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamVersionDesc;
			string examInfoStatusText = Obvorix.Common.LocalizationManager.localStrings.Label_Exam_NotStarted;
			// A matching in-progress exam, found by exam version id, marks the shared data as a
			// restart. The status then shows the in-progress text with the date it was last
			// started.
			if (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull((CandidateExam.CandidateExam c) => c.CandidateExamAssociation.ExamsInProgress))
			{
				CandidateExam.ExamInProgress examInfo = TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation.ExamsInProgress.FirstOrDefault((CandidateExam.ExamInProgress e) => e.ExamVersionID == TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamVersionID);
				if (examInfo != null)
				{
					TELBEZOApplicationSettings.Instance.CandidateExamData.IsRestart = true;
					examInfoStatusText = $"{Obvorix.Common.LocalizationManager.localStrings.Label_Exam_InProgress}  {examInfo.DateLastStarted.ToShortDateString()}";
				}
			}
			// The multiplier is reset to 1.0 on every load and becomes 2.0 only when CandIsADAInd
			// is exactly "Y".
			TELBEZOApplicationSettings.Instance.CandidateExamData.ADAMultiplier = 1.0;
			if (TELBEZOApplicationSettings.Instance.CandidateExamData.Candidate.UserInfo[0].CandIsADAInd == "Y")
			{
				TELBEZOApplicationSettings.Instance.CandidateExamData.ADAMultiplier = 2.0;
			}
			string language = Obvorix.Common.LocalizationManager.GetLanguageTextFromLanguageCode((Obvorix.Data.Enums.Languages)TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamLanguageID);
			// Minutes come from ExamVersion.GetMaxTimeInMinutes, using the first exam form's
			// allowed time and the multiplier.
			string duration = $"{TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.GetMaxTimeInMinutes(TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamForms[0].MaxAllowedInvolvedTime, TELBEZOApplicationSettings.Instance.CandidateExamData.ADAMultiplier)} {Obvorix.Common.LocalizationManager.localStrings.General_Minutes}";
			SetExamInfoText(examVersionDesc, examInfoStatusText, language, duration);
		}

		private void SetExamInfoText(string examName, string statusText, string language, string duration)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetExamInfoText(examName, statusText, language, duration);
					}));
			}
			else
			{
				c_ExamName.Text = examName;
				c_Status.Text = statusText;
				c_Language.Text = language;
				c_Duration.Text = duration;
			}
		}

		/// <summary>
		/// A non-blank voucher or license number is shown after the voucher label, or the
		/// user-license label when the payment option is License. With no number, the inventory
		/// text is shown.
		/// </summary>
		private void LoadPaymentInfo()
		{
			string paymentText = "";
			if (!TELBEZOApplicationSettings.Instance.CandidateExamData.IsNull((CandidateExam.CandidateExam c) => c.VoucherOrLicenseNumber) && !TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber.IsNullOrEmptyTrim())
			{
				paymentText = ((TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption != PaymentOptions.License) ? $"{Obvorix.Common.LocalizationManager.localStrings.Label_PaymentMethod_Voucher}{Obvorix.Common.LocalizationManager.localStrings.General_Colon}     {TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber}" : $"{Obvorix.Common.LocalizationManager.localStrings.Label_PaymentMethod_UserLicense}{Obvorix.Common.LocalizationManager.localStrings.General_Colon}     {TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber}");
			}
			else
			{
				paymentText = Obvorix.Common.LocalizationManager.localStrings.Label_PaymentMethod_Inventory;
			}
			SetPaymentText(paymentText);
		}

		private void SetPaymentText(string paymentText)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(
					delegate
					{
						SetPaymentText(paymentText);
					}));
			}
			else
			{
				c_PaymentLbl.Text = paymentText;
			}
		}

		/// <summary>
		/// Draws a one-pixel line along the top edge of each cell, except in practice or config
		/// mode. The topmost occupied row gets the accent colour used by c_ReqProcPanel, other rows
		/// get dark gray, and high contrast uses white throughout.
		/// </summary>
		private void c_ExamRequirementsPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			if (TELBEZOApplicationSettings.Instance.CandidateExamData.Activity != PathwayActivities.PracticeTest && _PathwayMode != ObvorixTestCenterFrameworkDefines.PathwayModes.Config_Test)
			{
				Color color;
				if (e.Row == ExamRequirementsMinimumRow)
				{
					if (TELBEZOApplicationSettings.Instance.IsHighContrast)
					{
						color = Color.White;
					}
					else
					{
						color = Color.FromArgb(129, 29, 104);
					}
				}
				else if (TELBEZOApplicationSettings.Instance.IsHighContrast)
				{
					color = Color.White;
				}
				else
				{
					color = Color.DarkGray;
				}
				e.Graphics.DrawLine(new Pen(color), e.CellBounds.Location, new Point(e.CellBounds.Right, e.CellBounds.Top));
			}
		}

		/// <summary>
		/// Pressing Enter on a section header opens the same editor as clicking that section's edit
		/// icon. The address, payment and exam group headers follow this pattern.
		/// </summary>
		private void c_ExamGroupHdr_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditExamGroupPic_Click(this, new EventArgs());
			}
		}

		private void c_PaymentHdr_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditPaymentPic_Click(this, new EventArgs());
			}
		}

		private void c_AddressHdr_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditAddressPic_Click(this, new EventArgs());
			}
		}

		/// <summary>
		/// The credential boxes are enabled only while the checkbox is checked. Unchecking keeps
		/// their text, but CheckExamRequirements then reports no proctor data.
		/// </summary>
		private void c_ProctorVerifiedChk_CheckedChanged(object sender, EventArgs e)
		{
			c_ProctorUsername.Enabled = c_ProctorVerifiedChk.Checked;
			c_ProctorPassword.Enabled = c_ProctorVerifiedChk.Checked;
		}

		/// <summary>
		/// Recomputes the flags from cached data without a service call, trims the checklist, and
		/// shows the requirements view.
		/// </summary>
		private void c_ExamRequirementBtn_Click(object sender, EventArgs e)
		{
			CheckExamRequirements(lookupData: false);
			RemoveCompletedRequirements();
			SetTabState(ConfirmExamTab.ExamRequirements);
		}

		private void c_ProctorAuthorizationBtn_Click(object sender, EventArgs e)
		{
			SetTabState(ConfirmExamTab.ProctorAuthorization);
			c_ProctorAuthorizationBtn.Select();
			c_ProctorAuthorizationBtn.Focus();
		}

		/// <summary>
		/// Opens the profile web form, then signs in again with the stored credentials to fetch the
		/// updated user. The new user keeps the old credentials, and its cached TestRequirements is
		/// cleared so the NDA and registration handlers fetch them again.
		/// </summary>
		private void c_EditAddressPic_Click(object sender, EventArgs e)
		{
			TELBEZOCommonUIBusinessFunctionality.ShowWebForm(ParentForm, ObvorixTestCenterFrameworkDefines.URL_ModifyProfileTarget, TELBEZOApplicationSettings.Instance.AuthenticatedUser, uploadCookies: false);
			APIResult apiResult = ConsoleAPI.Authenticate(TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserCredentials, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
			if (apiResult != null)
			{
				if (apiResult.StatusInfo.ErrorCode == 0)
				{
					User user = JsonConvert.DeserializeObject<User>(apiResult.Data.ToString());
					user.UserCredentials = TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserCredentials;
					TELBEZOApplicationSettings.Instance.AuthenticatedUser = user;
					TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements = null;
				}
				// Runs for any non-null response, even one with an error code, and then reloads
				// the address from the user that is current at that point.
				LoadCandidateInfo();
			}
		}

		/// <summary>
		/// After OK, an empty number switches to inventory and stores an empty number. Otherwise
		/// the number is stored and LoadPaymentInfo rebuilds the label using the option that was
		/// just saved.
		/// </summary>
		private void c_EditPaymentPic_Click(object sender, EventArgs e)
		{
			ConfirmPathwayPaymentControl confirmPathwayPaymentControl = new ConfirmPathwayPaymentControl();
			if (confirmPathwayPaymentControl.ShowDialog() == DialogResult.OK)
			{
				TELBEZOApplicationSettings.Instance.CandidateExamData.PaymentOption = confirmPathwayPaymentControl.SelectedPaymentOption;
				if (string.IsNullOrEmpty(confirmPathwayPaymentControl.VoucherOrLicenseNumber))
				{
					c_PaymentLbl.Text = Obvorix.Common.LocalizationManager.localStrings.Label_PaymentMethod_Inventory;
					TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber = "";
				}
				else
				{
					TELBEZOApplicationSettings.Instance.CandidateExamData.VoucherOrLicenseNumber = confirmPathwayPaymentControl.VoucherOrLicenseNumber;
					LoadPaymentInfo();
				}
			}
		}

		/// <summary>
		/// The checklist is trimmed even when the dialog is cancelled, using flags that were not
		/// recomputed here. c_ExamGroupPic_Click recomputes them afterwards.
		/// </summary>
		private void c_EditExamGroupPic_Click(object sender, EventArgs e)
		{
			ConfirmPathwayExamGroupControl confirmPathwayExamGroupControl = new ConfirmPathwayExamGroupControl();
			if (confirmPathwayExamGroupControl.ShowDialog() == DialogResult.OK)
			{
				TELBEZOApplicationSettings.Instance.CandidateExamData.ExamGroup = confirmPathwayExamGroupControl.ExamGroup;
				LoadExamGroupInfo();
			}
			RemoveCompletedRequirements();
		}

		/// <summary>
		/// Only opens the NDA while it is not yet accepted. If the requirement cache was cleared,
		/// it fetches it again first, and it gives up with an error when the cache is still
		/// missing.
		/// </summary>
		private void c_EditAcceptNDAPic_Click(object sender, EventArgs e)
		{
			if (!HasAcceptedNDA)
			{
				if (TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements == null)
				{
					CheckExamRequirements(lookupData: true);
					if (TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements == null)
					{
						Log.Error((object)"Unable to find NDA.  The Test Requirements are null.");
						ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_OperationFailedSystemError, EllaRen.UI.MessageBox.MessageButtonOptions.OK);
						return;
					}
				}
				string ndaDirectoryUrl = "file:///" + TELBEZOApplicationSettings.Instance.TELBEZONdaDirectory;
				string languageCode = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode ?? "";
				// Example: language code DEU and page nda.htm give the NDA directory followed by
				// /DEU/nda.htm, with /ENU/nda.htm as the fallback. When the language is already
				// ENU, both strings match and the fallback is skipped.
				string ndaUrl = ndaDirectoryUrl + "/" + languageCode + "/" + (TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements.NDAPage ?? "");
				if (UrlIsValid(ndaUrl))
				{
					LaunchNDABrowser(ndaUrl, this);
				}
				else
				{
					string englishNdaUrl = ndaDirectoryUrl + "/ENU/" + TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements.NDAPage;
					if (string.Compare(englishNdaUrl, ndaUrl) != 0 && UrlIsValid(englishNdaUrl))
					{
						LaunchNDABrowser(englishNdaUrl, this);
					}
					else
					{
						ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.Error_Exam_NDANotFound, EllaRen.UI.MessageBox.MessageButtonOptions.OK);
					}
				}
			}
			// Runs whether or not the NDA was opened, so the dialog's result shows up in the
			// checklist at once.
			CheckExamRequirements(lookupData: false);
			RemoveCompletedRequirements();
		}

		/// <summary>
		/// Reports whether the whole resource at the URL can be downloaded. WebClient also reads
		/// file URLs, which the NDA paths use, and any exception counts as invalid.
		/// </summary>
		public bool UrlIsValid(string url)
		{
			try
			{
				using (var webClient = new System.Net.WebClient())
				{
					webClient.DownloadString(url);
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void c_EditRegisterProgramPic_Click(object sender, EventArgs e)
		{
			// The URL keeps the %ServerName% and %SessionID% tokens as literal text; this method
			// does not fill them in.
			string registrationUrl = string.Empty;
			// Editing the address clears the requirements, so they are looked up again first.
			if (TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements == null)
				CheckExamRequirements(lookupData: true);
			// No form opens when the registration page is empty or points at the sponsor
			// information page, so the click has no effect.
			if (!string.IsNullOrEmpty(TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements?.RegistrationPage) && !TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements.RegistrationPage.Contains("pages/SponsorInformation.aspx"))
			{
				registrationUrl = $"https://%ServerName%/portal/{TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements.RegistrationPage}?sessionid=%SessionID%&FromConsole=1&sponsorid={TELBEZOApplicationSettings.Instance.AuthenticatedUser.TestRequirements.SponsorID}";
			}
			if (!string.IsNullOrEmpty(registrationUrl))
			{
				TELBEZOCommonUIBusinessFunctionality.ShowWebForm(ParentForm, registrationUrl, TELBEZOApplicationSettings.Instance.AuthenticatedUser, uploadCookies: false);
				// Registration happens on the portal, so the service is queried again to learn
				// whether it is now complete.
				CheckExamRequirements(lookupData: true);
				RemoveCompletedRequirements();
			}
		}

		/// <summary>
		/// Delegates to the exam group editor, then recomputes the flags before trimming the
		/// checklist.
		/// </summary>
		private void c_ExamGroupPic_Click(object sender, EventArgs e)
		{
			c_EditExamGroupPic_Click(this, new EventArgs());
			CheckExamRequirements(lookupData: false);
			RemoveCompletedRequirements();
		}

		/// <summary>
		/// Each activation flips the flag. Once it is true, the row is removed, so it cannot be
		/// flipped back from the checklist.
		/// </summary>
		private void c_EditVerifyAddressPic_Click(object sender, EventArgs e)
		{
			HasVerifiedMailingAddress = !HasVerifiedMailingAddress;
			CheckExamRequirements(lookupData: false);
			RemoveCompletedRequirements();
		}

		/// <summary>
		/// The four focus handlers are only subscribed in high contrast. They show green with white
		/// text while a box has focus and white with black text otherwise.
		/// </summary>
		private void c_ProctorPassword_LostFocus(object sender, EventArgs e)
		{
			c_ProctorPassword.BackColor = Color.White;
			c_ProctorPassword.ForeColor = Color.Black;
		}

		private void c_ProctorUsername_LostFocus(object sender, EventArgs e)
		{
			c_ProctorUsername.BackColor = Color.White;
			c_ProctorUsername.ForeColor = Color.Black;
		}

		private void c_ProctorPassword_GotFocus(object sender, EventArgs e)
		{
			c_ProctorPassword.BackColor = Color.Green;
			c_ProctorPassword.ForeColor = Color.White;
		}

		private void c_ProctorUsername_GotFocus(object sender, EventArgs e)
		{
			c_ProctorUsername.BackColor = Color.Green;
			c_ProctorUsername.ForeColor = Color.White;
		}

		private void c_ProctorPassword_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter in the password box only records authorization on the shared settings; no
				// credential check happens here. OnNextValidate clears the flag again when
				// requirements or proctor checks fail.
				TELBEZOApplicationSettings.Instance.ProctorHasAuthorizedExam = true;
				System.Console.WriteLine("Enter from proctor password");
			}
		}

		private void c_RegisterProgramLbl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditRegisterProgramPic_Click(this, new EventArgs());
			}
		}
		
		private void c_VerifyAddressLbl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditVerifyAddressPic_Click(this, new EventArgs());
			}
		}

		private void c_AcceptNDALbl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditAcceptNDAPic_Click(this, new EventArgs());
			}
		}

		private void c_ExamGroupLbl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				c_EditExamGroupPic_Click(this, new EventArgs());
			}
		}

		/// <summary>
		/// The hand cursor is set on this whole control while the pointer is over any link heading
		/// or icon, and MouseLeave resets it.
		/// </summary>
		private void Link_MouseEnter(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
		}

		private void Link_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The checklist holds exam group, address, NDA and registration in rows 0
		/// to 3, with arrows in column 2 and an empty row 4. The proctor panel is placed directly
		/// on the control here, and SetupControls moves it into c_ReqProcPanel.
		/// </summary>
		private void InitializeComponent()
		{
            this.c_MainPnl = new System.Windows.Forms.Panel();
            this.c_ReqProcPanel = new System.Windows.Forms.Panel();
            this.c_ExamRequirementsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_ExamGroupLbl = new EllaRen.UI.TransparentLabel();
            this.c_RegisterProgramLbl = new EllaRen.UI.TransparentLabel();
            this.c_AcceptNDALbl = new EllaRen.UI.TransparentLabel();
            this.c_VerifyAddressLbl = new EllaRen.UI.TransparentLabel();
            this.c_ExamGroupPic = new System.Windows.Forms.PictureBox();
            this.c_EditRegisterProgramPic = new System.Windows.Forms.PictureBox();
            this.c_EditAcceptNDAPic = new System.Windows.Forms.PictureBox();
            this.c_EditVerifyAddressPic = new System.Windows.Forms.PictureBox();
            this.c_TabPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_ExamRequirementBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_ProctorAuthorizationBtn = new EllaRen.UI.TELBEZOLinkLabel();
            this.c_ExamGroupPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_ExamGroupSeparator = new System.Windows.Forms.Label();
            this.c_ExamGroupHdr = new EllaRen.UI.TransparentLabel();
            this.c_EditExamGroupPic = new System.Windows.Forms.PictureBox();
            this.c_ExamGroupNameLbl = new EllaRen.UI.TransparentLabel();
            this.c_ExamGroupTeacherLbl = new EllaRen.UI.TransparentLabel();
            this.c_ExamGroupName = new EllaRen.UI.TransparentLabel();
            this.c_ExamGroupTeacher = new EllaRen.UI.TransparentLabel();
            this.c_PaymentPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_PaymentHdr = new EllaRen.UI.TransparentLabel();
            this.c_PaymentSeparator = new System.Windows.Forms.Label();
            this.c_EditPaymentPic = new System.Windows.Forms.PictureBox();
            this.c_PaymentLbl = new EllaRen.UI.TransparentLabel();
            this.c_ExamInfoPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_StatusLbl = new EllaRen.UI.TransparentLabel();
            this.c_ExamName = new EllaRen.UI.TransparentLabel();
            this.c_ExamInfoSeparator = new System.Windows.Forms.Label();
            this.c_DurationLbl = new EllaRen.UI.TransparentLabel();
            this.c_LanguageLbl = new EllaRen.UI.TransparentLabel();
            this.c_Status = new EllaRen.UI.TransparentLabel();
            this.c_Language = new EllaRen.UI.TransparentLabel();
            this.c_Duration = new EllaRen.UI.TransparentLabel();
            this.c_AddressPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_AddressHdr = new EllaRen.UI.TransparentLabel();
            this.c_CandidateSeparator = new System.Windows.Forms.Label();
            this.c_EditAddressPic = new System.Windows.Forms.PictureBox();
            this.c_Address1Lbl = new EllaRen.UI.TransparentLabel();
            this.c_Address2Lbl = new EllaRen.UI.TransparentLabel();
            this.c_Address3Lbl = new EllaRen.UI.TransparentLabel();
            this.c_Address4Lbl = new EllaRen.UI.TransparentLabel();
            this.c_Address5Lbl = new EllaRen.UI.TransparentLabel();
            this.c_ProctorAuthorizationPanel = new System.Windows.Forms.TableLayoutPanel();
            this.c_ProctorPasswordLbl = new System.Windows.Forms.Label();
            this.c_ProctorPassword = new System.Windows.Forms.TextBox();
            this.c_ProctorUsernameLbl = new System.Windows.Forms.Label();
            this.c_ProctorVerifiedChk = new System.Windows.Forms.CheckBox();
            this.c_ProctorUsername = new System.Windows.Forms.TextBox();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.c_MainPnl.SuspendLayout();
            this.c_ReqProcPanel.SuspendLayout();
            this.c_ExamRequirementsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_ExamGroupPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditRegisterProgramPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditAcceptNDAPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditVerifyAddressPic)).BeginInit();
            this.c_TabPanel.SuspendLayout();
            this.c_ExamGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditExamGroupPic)).BeginInit();
            this.c_PaymentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditPaymentPic)).BeginInit();
            this.c_ExamInfoPanel.SuspendLayout();
            this.c_AddressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditAddressPic)).BeginInit();
            this.c_ProctorAuthorizationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_MainPnl
            // 
            this.c_MainPnl.BackColor = System.Drawing.Color.Transparent;
            this.c_MainPnl.Controls.Add(this.c_ReqProcPanel);
            this.c_MainPnl.Controls.Add(this.c_TabPanel);
            this.c_MainPnl.Controls.Add(this.c_ExamGroupPanel);
            this.c_MainPnl.Controls.Add(this.c_PaymentPanel);
            this.c_MainPnl.Controls.Add(this.c_ExamInfoPanel);
            this.c_MainPnl.Controls.Add(this.c_AddressPanel);
            this.c_MainPnl.Location = new System.Drawing.Point(0, 0);
            this.c_MainPnl.Name = "c_MainPnl";
            this.c_MainPnl.Size = new System.Drawing.Size(810, 515);
            this.c_MainPnl.TabIndex = 0;
            // 
            // c_ReqProcPanel
            // 
            this.c_ReqProcPanel.AutoSize = true;
            this.c_ReqProcPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ReqProcPanel.BackColor = System.Drawing.Color.FromArgb(129, 29, 104);
            this.c_ReqProcPanel.Controls.Add(this.c_ExamRequirementsPanel);
            this.c_ReqProcPanel.Location = new System.Drawing.Point(0, 316);
            this.c_ReqProcPanel.Margin = new System.Windows.Forms.Padding(0);
            this.c_ReqProcPanel.MinimumSize = new System.Drawing.Size(809, 0);
            this.c_ReqProcPanel.Name = "c_ReqProcPanel";
            this.c_ReqProcPanel.Size = new System.Drawing.Size(809, 154);
            this.c_ReqProcPanel.TabIndex = 3;
            // 
            // c_ExamRequirementsPanel
            // 
            this.c_ExamRequirementsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ExamRequirementsPanel.AutoSize = true;
            this.c_ExamRequirementsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c_ExamRequirementsPanel.BackColor = System.Drawing.Color.Transparent;
            this.c_ExamRequirementsPanel.ColumnCount = 3;
            this.c_ExamRequirementsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.002786F));
            this.c_ExamRequirementsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 97.99722F));
            this.c_ExamRequirementsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 228F));
            this.c_ExamRequirementsPanel.Controls.Add(this.c_ExamGroupLbl, 1, 0);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_RegisterProgramLbl, 1, 3);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_AcceptNDALbl, 1, 2);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_VerifyAddressLbl, 1, 1);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_ExamGroupPic, 2, 0);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_EditRegisterProgramPic, 2, 3);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_EditAcceptNDAPic, 2, 2);
            this.c_ExamRequirementsPanel.Controls.Add(this.c_EditVerifyAddressPic, 2, 1);
            this.c_ExamRequirementsPanel.Location = new System.Drawing.Point(0, 0);
            this.c_ExamRequirementsPanel.MinimumSize = new System.Drawing.Size(803, 0);
            this.c_ExamRequirementsPanel.Name = "c_ExamRequirementsPanel";
            this.c_ExamRequirementsPanel.RowCount = 5;
            this.c_ExamRequirementsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamRequirementsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamRequirementsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamRequirementsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamRequirementsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamRequirementsPanel.Size = new System.Drawing.Size(803, 154);
            this.c_ExamRequirementsPanel.TabIndex = 3;
            this.c_ExamRequirementsPanel.TabStop = true;
            // 
            // c_ExamGroupLbl
            // 
            this.c_ExamGroupLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_ExamGroupLbl.AutoSize = true;
            this.c_ExamGroupLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamGroupLbl.ForeColor = System.Drawing.Color.White;
            this.c_ExamGroupLbl.IsLink = true;
            this.c_ExamGroupLbl.Location = new System.Drawing.Point(14, 11);
            this.c_ExamGroupLbl.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.c_ExamGroupLbl.Name = "c_ExamGroupLbl";
            this.c_ExamGroupLbl.ReadOnly = true;
            this.c_ExamGroupLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamGroupLbl.ShowMouseFocus = false;
            this.c_ExamGroupLbl.Size = new System.Drawing.Size(124, 21);
            this.c_ExamGroupLbl.TabIndex = 0;
            this.c_ExamGroupLbl.Tag = "Label_ConfirmPathway_ExamGroup";
            this.c_ExamGroupLbl.Text = "exam group";
            // 
            // c_RegisterProgramLbl
            // 
            this.c_RegisterProgramLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_RegisterProgramLbl.AutoSize = true;
            this.c_RegisterProgramLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_RegisterProgramLbl.ForeColor = System.Drawing.Color.White;
            this.c_RegisterProgramLbl.IsLink = true;
            this.c_RegisterProgramLbl.Location = new System.Drawing.Point(14, 127);
            this.c_RegisterProgramLbl.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.c_RegisterProgramLbl.Name = "c_RegisterProgramLbl";
            this.c_RegisterProgramLbl.ReadOnly = true;
            this.c_RegisterProgramLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_RegisterProgramLbl.ShowMouseFocus = false;
            this.c_RegisterProgramLbl.Size = new System.Drawing.Size(183, 21);
            this.c_RegisterProgramLbl.TabIndex = 2;
            this.c_RegisterProgramLbl.Tag = "Label_ConfirmPathway_ProgramRegistration";
            this.c_RegisterProgramLbl.Text = "program registration";
            // 
            // c_AcceptNDALbl
            // 
            this.c_AcceptNDALbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_AcceptNDALbl.AutoSize = true;
            this.c_AcceptNDALbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AcceptNDALbl.ForeColor = System.Drawing.Color.White;
            this.c_AcceptNDALbl.IsLink = true;
            this.c_AcceptNDALbl.Location = new System.Drawing.Point(14, 89);
            this.c_AcceptNDALbl.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.c_AcceptNDALbl.Name = "c_AcceptNDALbl";
            this.c_AcceptNDALbl.ReadOnly = true;
            this.c_AcceptNDALbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_AcceptNDALbl.ShowMouseFocus = false;
            this.c_AcceptNDALbl.Size = new System.Drawing.Size(69, 21);
            this.c_AcceptNDALbl.TabIndex = 1;
            this.c_AcceptNDALbl.Tag = "Label_ConfirmPathway_NDA";
            this.c_AcceptNDALbl.Text = "nda";
            // 
            // c_VerifyAddressLbl
            // 
            this.c_VerifyAddressLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_VerifyAddressLbl.AutoSize = true;
            this.c_VerifyAddressLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_VerifyAddressLbl.ForeColor = System.Drawing.Color.White;
            this.c_VerifyAddressLbl.IsLink = true;
            this.c_VerifyAddressLbl.Location = new System.Drawing.Point(14, 50);
            this.c_VerifyAddressLbl.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.c_VerifyAddressLbl.Name = "c_VerifyAddressLbl";
            this.c_VerifyAddressLbl.ReadOnly = true;
            this.c_VerifyAddressLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_VerifyAddressLbl.ShowMouseFocus = false;
            this.c_VerifyAddressLbl.Size = new System.Drawing.Size(205, 21);
            this.c_VerifyAddressLbl.TabIndex = 0;
            this.c_VerifyAddressLbl.Tag = "Label_ConfirmPathway_VerifiedMailingAddress";
            this.c_VerifyAddressLbl.Text = "verified mailing address";
            // 
            // c_ExamGroupPic
            // 
            this.c_ExamGroupPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ExamGroupPic.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow;
            this.c_ExamGroupPic.Location = new System.Drawing.Point(766, 3);
            this.c_ExamGroupPic.Margin = new System.Windows.Forms.Padding(0, 3, 5, 3);
            this.c_ExamGroupPic.Name = "c_ExamGroupPic";
            this.c_ExamGroupPic.Size = new System.Drawing.Size(32, 32);
            this.c_ExamGroupPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_ExamGroupPic.TabIndex = 22;
            this.c_ExamGroupPic.TabStop = false;
            this.c_ExamGroupPic.Click += new System.EventHandler(this.c_ExamGroupPic_Click);
            this.c_ExamGroupPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_ExamGroupPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_EditRegisterProgramPic
            // 
            this.c_EditRegisterProgramPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_EditRegisterProgramPic.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow;
            this.c_EditRegisterProgramPic.Location = new System.Drawing.Point(766, 119);
            this.c_EditRegisterProgramPic.Margin = new System.Windows.Forms.Padding(0, 3, 5, 3);
            this.c_EditRegisterProgramPic.Name = "c_EditRegisterProgramPic";
            this.c_EditRegisterProgramPic.Size = new System.Drawing.Size(32, 32);
            this.c_EditRegisterProgramPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_EditRegisterProgramPic.TabIndex = 21;
            this.c_EditRegisterProgramPic.TabStop = false;
            this.c_EditRegisterProgramPic.Click += new System.EventHandler(this.c_EditRegisterProgramPic_Click);
            this.c_EditRegisterProgramPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_EditRegisterProgramPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_EditAcceptNDAPic
            // 
            this.c_EditAcceptNDAPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_EditAcceptNDAPic.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow;
            this.c_EditAcceptNDAPic.Location = new System.Drawing.Point(766, 81);
            this.c_EditAcceptNDAPic.Margin = new System.Windows.Forms.Padding(0, 3, 5, 3);
            this.c_EditAcceptNDAPic.Name = "c_EditAcceptNDAPic";
            this.c_EditAcceptNDAPic.Size = new System.Drawing.Size(32, 32);
            this.c_EditAcceptNDAPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_EditAcceptNDAPic.TabIndex = 20;
            this.c_EditAcceptNDAPic.TabStop = false;
            this.c_EditAcceptNDAPic.Click += new System.EventHandler(this.c_EditAcceptNDAPic_Click);
            this.c_EditAcceptNDAPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_EditAcceptNDAPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_EditVerifyAddressPic
            // 
            this.c_EditVerifyAddressPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_EditVerifyAddressPic.Image = global::Obvorix.UI.Controls.Properties.Resources.ModernUIRightArrow;
            this.c_EditVerifyAddressPic.Location = new System.Drawing.Point(766, 43);
            this.c_EditVerifyAddressPic.Margin = new System.Windows.Forms.Padding(0, 5, 5, 3);
            this.c_EditVerifyAddressPic.Name = "c_EditVerifyAddressPic";
            this.c_EditVerifyAddressPic.Size = new System.Drawing.Size(32, 32);
            this.c_EditVerifyAddressPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.c_EditVerifyAddressPic.TabIndex = 10;
            this.c_EditVerifyAddressPic.TabStop = false;
            this.c_EditVerifyAddressPic.Click += new System.EventHandler(this.c_EditVerifyAddressPic_Click);
            this.c_EditVerifyAddressPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_EditVerifyAddressPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_TabPanel
            // 
            this.c_TabPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_TabPanel.ColumnCount = 2;
            this.c_TabPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_TabPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_TabPanel.Controls.Add(this.c_ExamRequirementBtn, 0, 0);
            this.c_TabPanel.Controls.Add(this.c_ProctorAuthorizationBtn, 1, 0);
            this.c_TabPanel.Controls.Add(this.progress, 0, 1);
            this.c_TabPanel.Location = new System.Drawing.Point(0, 285);
            this.c_TabPanel.Name = "c_TabPanel";
            this.c_TabPanel.RowCount = 2;
            this.c_TabPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_TabPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.c_TabPanel.Size = new System.Drawing.Size(810, 56);
            this.c_TabPanel.TabIndex = 2;
            this.c_TabPanel.TabStop = true;
            // 
            // progress
            // 
            this.progress.Dock = DockStyle.Fill;
            this.progress.MarqueeAnimationSpeed = 10;
            this.progress.Step = 10;
            this.progress.Style = ProgressBarStyle.Marquee;
            this.progress.Minimum = 0;
            this.progress.Maximum = 100;
            this.progress.MaximumSize = new System.Drawing.Size(1000, 5);
            this.c_TabPanel.SetColumnSpan(this.progress, 2);
            // 
            // c_ExamRequirementBtn
            // 
            this.c_ExamRequirementBtn.AutoSize = true;
            this.c_ExamRequirementBtn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamRequirementBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamRequirementBtn.ForeColor = System.Drawing.Color.FromArgb(255, 192, 0);
            this.c_ExamRequirementBtn.IsLink = false;
            this.c_ExamRequirementBtn.Location = new System.Drawing.Point(0, 0);
            this.c_ExamRequirementBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_ExamRequirementBtn.Name = "c_ExamRequirementBtn";
            this.c_ExamRequirementBtn.ReadOnly = true;
            this.c_ExamRequirementBtn.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamRequirementBtn.ShowMouseFocus = true;
            this.c_ExamRequirementBtn.Size = new System.Drawing.Size(218, 25);
            this.c_ExamRequirementBtn.TabIndex = 0;
            this.c_ExamRequirementBtn.Tag = "Label_ExamRequirements";
            this.c_ExamRequirementBtn.Text = "exam requirements";
            this.c_ExamRequirementBtn.Click += new System.EventHandler(this.c_ExamRequirementBtn_Click);
            this.c_ExamRequirementBtn.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_ExamRequirementBtn.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_ProctorAuthorizationBtn
            // 
            this.c_ProctorAuthorizationBtn.AutoSize = true;
            this.c_ProctorAuthorizationBtn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ProctorAuthorizationBtn.Font = new System.Drawing.Font("Segoe UI Semilight", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ProctorAuthorizationBtn.ForeColor = System.Drawing.Color.FromArgb(255, 192, 0);
            this.c_ProctorAuthorizationBtn.IsLink = false;
            this.c_ProctorAuthorizationBtn.Location = new System.Drawing.Point(218, 0);
            this.c_ProctorAuthorizationBtn.Margin = new System.Windows.Forms.Padding(0);
            this.c_ProctorAuthorizationBtn.Name = "c_ProctorAuthorizationBtn";
            this.c_ProctorAuthorizationBtn.ReadOnly = true;
            this.c_ProctorAuthorizationBtn.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ProctorAuthorizationBtn.ShowMouseFocus = true;
            this.c_ProctorAuthorizationBtn.Size = new System.Drawing.Size(238, 25);
            this.c_ProctorAuthorizationBtn.TabIndex = 18;
            this.c_ProctorAuthorizationBtn.Tag = "Label_ProctorAuthorization";
            this.c_ProctorAuthorizationBtn.Text = "proctor authorization";
            this.c_ProctorAuthorizationBtn.Click += new System.EventHandler(this.c_ProctorAuthorizationBtn_Click);
            this.c_ProctorAuthorizationBtn.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_ProctorAuthorizationBtn.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_ExamGroupPanel
            // 
            this.c_ExamGroupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ExamGroupPanel.AutoSize = true;
            this.c_ExamGroupPanel.BackColor = System.Drawing.Color.DarkGreen;
            this.c_ExamGroupPanel.ColumnCount = 3;
            this.c_ExamGroupPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ExamGroupPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ExamGroupPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ExamGroupPanel.Controls.Add(this.c_ExamGroupSeparator, 0, 1);
            this.c_ExamGroupPanel.Controls.Add(this.c_ExamGroupHdr, 0, 0);
            this.c_ExamGroupPanel.Controls.Add(this.c_EditExamGroupPic, 2, 0);
            this.c_ExamGroupPanel.Controls.Add(this.c_ExamGroupNameLbl, 0, 2);
            this.c_ExamGroupPanel.Controls.Add(this.c_ExamGroupTeacherLbl, 0, 3);
            this.c_ExamGroupPanel.Controls.Add(this.c_ExamGroupName, 1, 2);
            this.c_ExamGroupPanel.Controls.Add(this.c_ExamGroupTeacher, 1, 3);
            this.c_ExamGroupPanel.Location = new System.Drawing.Point(406, 162);
            this.c_ExamGroupPanel.MaximumSize = new System.Drawing.Size(400, 0);
            this.c_ExamGroupPanel.MinimumSize = new System.Drawing.Size(0, 103);
            this.c_ExamGroupPanel.Name = "c_ExamGroupPanel";
            this.c_ExamGroupPanel.RowCount = 4;
            this.c_ExamGroupPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.c_ExamGroupPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_ExamGroupPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamGroupPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ExamGroupPanel.Size = new System.Drawing.Size(400, 103);
            this.c_ExamGroupPanel.TabIndex = 5;
            // 
            // c_ExamGroupSeparator
            // 
            this.c_ExamGroupSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.c_ExamGroupPanel.SetColumnSpan(this.c_ExamGroupSeparator, 3);
            this.c_ExamGroupSeparator.Location = new System.Drawing.Point(3, 38);
            this.c_ExamGroupSeparator.Name = "c_ExamGroupSeparator";
            this.c_ExamGroupSeparator.Size = new System.Drawing.Size(394, 1);
            this.c_ExamGroupSeparator.TabIndex = 0;
            // 
            // c_ExamGroupHdr
            // 
            this.c_ExamGroupHdr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.c_ExamGroupHdr.AutoSize = true;
            this.c_ExamGroupHdr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamGroupPanel.SetColumnSpan(this.c_ExamGroupHdr, 2);
            this.c_ExamGroupHdr.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamGroupHdr.ForeColor = System.Drawing.Color.White;
            this.c_ExamGroupHdr.IsLink = true;
            this.c_ExamGroupHdr.Location = new System.Drawing.Point(3, 14);
            this.c_ExamGroupHdr.Name = "c_ExamGroupHdr";
            this.c_ExamGroupHdr.ReadOnly = true;
            this.c_ExamGroupHdr.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamGroupHdr.ShowMouseFocus = false;
            this.c_ExamGroupHdr.Size = new System.Drawing.Size(131, 21);
            this.c_ExamGroupHdr.TabIndex = 0;
            this.c_ExamGroupHdr.Tag = "ExamGroup_Title";
            this.c_ExamGroupHdr.Text = "exam group";
            this.c_ExamGroupHdr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_ExamGroupHdr_KeyDown);
            // 
            // c_EditExamGroupPic
            // 
            this.c_EditExamGroupPic.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_EditExamGroupPic.Image = global::Obvorix.UI.Controls.Properties.Resources.EditPencil;
            this.c_EditExamGroupPic.Location = new System.Drawing.Point(363, 3);
            this.c_EditExamGroupPic.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.c_EditExamGroupPic.Name = "c_EditExamGroupPic";
            this.c_EditExamGroupPic.Size = new System.Drawing.Size(32, 34);
            this.c_EditExamGroupPic.TabIndex = 18;
            this.c_EditExamGroupPic.TabStop = false;
            this.c_EditExamGroupPic.Click += new System.EventHandler(this.c_EditExamGroupPic_Click);
            this.c_EditExamGroupPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_EditExamGroupPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_ExamGroupNameLbl
            // 
            this.c_ExamGroupNameLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_ExamGroupNameLbl.AutoSize = true;
            this.c_ExamGroupNameLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamGroupNameLbl.ForeColor = System.Drawing.Color.White;
            this.c_ExamGroupNameLbl.IsLink = false;
            this.c_ExamGroupNameLbl.Location = new System.Drawing.Point(3, 56);
            this.c_ExamGroupNameLbl.MaximumSize = new System.Drawing.Size(180, 0);
            this.c_ExamGroupNameLbl.MinimumSize = new System.Drawing.Size(100, 0);
            this.c_ExamGroupNameLbl.Name = "c_ExamGroupNameLbl";
            this.c_ExamGroupNameLbl.ReadOnly = true;
            this.c_ExamGroupNameLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamGroupNameLbl.ShowMouseFocus = true;
            this.c_ExamGroupNameLbl.Size = new System.Drawing.Size(100, 0);
            this.c_ExamGroupNameLbl.TabIndex = 1;
            this.c_ExamGroupNameLbl.Tag = "Label_ExamGroupName,General_Colon";
            this.c_ExamGroupNameLbl.Text = "name:";
            // 
            // c_ExamGroupTeacherLbl
            // 
            this.c_ExamGroupTeacherLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_ExamGroupTeacherLbl.AutoSize = true;
            this.c_ExamGroupTeacherLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamGroupTeacherLbl.ForeColor = System.Drawing.Color.White;
            this.c_ExamGroupTeacherLbl.IsLink = false;
            this.c_ExamGroupTeacherLbl.Location = new System.Drawing.Point(3, 86);
            this.c_ExamGroupTeacherLbl.MaximumSize = new System.Drawing.Size(180, 0);
            this.c_ExamGroupTeacherLbl.MinimumSize = new System.Drawing.Size(100, 0);
            this.c_ExamGroupTeacherLbl.Name = "c_ExamGroupTeacherLbl";
            this.c_ExamGroupTeacherLbl.ReadOnly = true;
            this.c_ExamGroupTeacherLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamGroupTeacherLbl.ShowMouseFocus = true;
            this.c_ExamGroupTeacherLbl.Size = new System.Drawing.Size(100, 0);
            this.c_ExamGroupTeacherLbl.TabIndex = 3;
            this.c_ExamGroupTeacherLbl.Tag = "Label_ExamGroupTeacher,General_Colon";
            this.c_ExamGroupTeacherLbl.Text = "teacher:";
            // 
            // c_ExamGroupName
            // 
            this.c_ExamGroupName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_ExamGroupName.AutoSize = true;
            this.c_ExamGroupName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamGroupPanel.SetColumnSpan(this.c_ExamGroupName, 2);
            this.c_ExamGroupName.ForeColor = System.Drawing.Color.White;
            this.c_ExamGroupName.IsLink = false;
            this.c_ExamGroupName.Location = new System.Drawing.Point(109, 46);
            this.c_ExamGroupName.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ExamGroupName.Name = "c_ExamGroupName";
            this.c_ExamGroupName.ReadOnly = true;
            this.c_ExamGroupName.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamGroupName.ShowMouseFocus = true;
            this.c_ExamGroupName.Size = new System.Drawing.Size(200, 21);
            this.c_ExamGroupName.TabIndex = 2;
            this.c_ExamGroupName.Text = "group a";
            // 
            // c_ExamGroupTeacher
            // 
            this.c_ExamGroupTeacher.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_ExamGroupTeacher.AutoSize = true;
            this.c_ExamGroupTeacher.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamGroupPanel.SetColumnSpan(this.c_ExamGroupTeacher, 2);
            this.c_ExamGroupTeacher.ForeColor = System.Drawing.Color.White;
            this.c_ExamGroupTeacher.IsLink = false;
            this.c_ExamGroupTeacher.Location = new System.Drawing.Point(109, 76);
            this.c_ExamGroupTeacher.MinimumSize = new System.Drawing.Size(200, 0);
            this.c_ExamGroupTeacher.Name = "c_ExamGroupTeacher";
            this.c_ExamGroupTeacher.ReadOnly = true;
            this.c_ExamGroupTeacher.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamGroupTeacher.ShowMouseFocus = true;
            this.c_ExamGroupTeacher.Size = new System.Drawing.Size(200, 21);
            this.c_ExamGroupTeacher.TabIndex = 4;
            this.c_ExamGroupTeacher.Text = "teacher a";
            // 
            // c_PaymentPanel
            // 
            this.c_PaymentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_PaymentPanel.BackColor = System.Drawing.Color.DarkGreen;
            this.c_PaymentPanel.ColumnCount = 3;
            this.c_PaymentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.28302F));
            this.c_PaymentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.71698F));
            this.c_PaymentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 236F));
            this.c_PaymentPanel.Controls.Add(this.c_PaymentHdr, 0, 0);
            this.c_PaymentPanel.Controls.Add(this.c_PaymentSeparator, 0, 1);
            this.c_PaymentPanel.Controls.Add(this.c_EditPaymentPic, 2, 0);
            this.c_PaymentPanel.Controls.Add(this.c_PaymentLbl, 0, 2);
            this.c_PaymentPanel.Location = new System.Drawing.Point(406, 71);
            this.c_PaymentPanel.Name = "c_PaymentPanel";
            this.c_PaymentPanel.RowCount = 3;
            this.c_PaymentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.c_PaymentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_PaymentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.c_PaymentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.c_PaymentPanel.Size = new System.Drawing.Size(400, 86);
            this.c_PaymentPanel.TabIndex = 4;
            // 
            // c_PaymentHdr
            // 
            this.c_PaymentHdr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.c_PaymentHdr.AutoSize = true;
            this.c_PaymentHdr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_PaymentPanel.SetColumnSpan(this.c_PaymentHdr, 2);
            this.c_PaymentHdr.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_PaymentHdr.ForeColor = System.Drawing.Color.White;
            this.c_PaymentHdr.IsLink = true;
            this.c_PaymentHdr.Location = new System.Drawing.Point(3, 14);
            this.c_PaymentHdr.Name = "c_PaymentHdr";
            this.c_PaymentHdr.ReadOnly = true;
            this.c_PaymentHdr.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_PaymentHdr.ShowMouseFocus = false;
            this.c_PaymentHdr.Size = new System.Drawing.Size(157, 21);
            this.c_PaymentHdr.TabIndex = 0;
            this.c_PaymentHdr.Tag = "Label_PaymentMethod";
            this.c_PaymentHdr.Text = "payment method";
            this.c_PaymentHdr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_PaymentHdr_KeyDown);
            // 
            // c_PaymentSeparator
            // 
            this.c_PaymentSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_PaymentSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.c_PaymentPanel.SetColumnSpan(this.c_PaymentSeparator, 3);
            this.c_PaymentSeparator.Location = new System.Drawing.Point(3, 38);
            this.c_PaymentSeparator.Name = "c_PaymentSeparator";
            this.c_PaymentSeparator.Size = new System.Drawing.Size(394, 1);
            this.c_PaymentSeparator.TabIndex = 0;
            // 
            // c_EditPaymentPic
            // 
            this.c_EditPaymentPic.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.c_EditPaymentPic.Image = global::Obvorix.UI.Controls.Properties.Resources.EditPencil;
            this.c_EditPaymentPic.Location = new System.Drawing.Point(363, 3);
            this.c_EditPaymentPic.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.c_EditPaymentPic.Name = "c_EditPaymentPic";
            this.c_EditPaymentPic.Size = new System.Drawing.Size(32, 34);
            this.c_EditPaymentPic.TabIndex = 16;
            this.c_EditPaymentPic.TabStop = false;
            this.c_EditPaymentPic.Click += new System.EventHandler(this.c_EditPaymentPic_Click);
            this.c_EditPaymentPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_EditPaymentPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_PaymentLbl
            // 
            this.c_PaymentLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_PaymentLbl.AutoSize = true;
            this.c_PaymentLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_PaymentPanel.SetColumnSpan(this.c_PaymentLbl, 3);
            this.c_PaymentLbl.ForeColor = System.Drawing.Color.White;
            this.c_PaymentLbl.IsLink = false;
            this.c_PaymentLbl.Location = new System.Drawing.Point(3, 54);
            this.c_PaymentLbl.Name = "c_PaymentLbl";
            this.c_PaymentLbl.ReadOnly = true;
            this.c_PaymentLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_PaymentLbl.ShowMouseFocus = true;
            this.c_PaymentLbl.Size = new System.Drawing.Size(160, 21);
            this.c_PaymentLbl.TabIndex = 1;
            this.c_PaymentLbl.Text = "inventory/license";
            // 
            // c_ExamInfoPanel
            // 
            this.c_ExamInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.c_ExamInfoPanel.ColumnCount = 6;
            this.c_ExamInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.81481F));
            this.c_ExamInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.55556F));
            this.c_ExamInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.74074F));
            this.c_ExamInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12.09877F));
            this.c_ExamInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.08642F));
            this.c_ExamInfoPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.58025F));
            this.c_ExamInfoPanel.Controls.Add(this.c_StatusLbl, 0, 2);
            this.c_ExamInfoPanel.Controls.Add(this.c_ExamName, 0, 0);
            this.c_ExamInfoPanel.Controls.Add(this.c_ExamInfoSeparator, 0, 1);
            this.c_ExamInfoPanel.Controls.Add(this.c_DurationLbl, 4, 2);
            this.c_ExamInfoPanel.Controls.Add(this.c_LanguageLbl, 2, 2);
            this.c_ExamInfoPanel.Controls.Add(this.c_Status, 1, 2);
            this.c_ExamInfoPanel.Controls.Add(this.c_Language, 3, 2);
            this.c_ExamInfoPanel.Controls.Add(this.c_Duration, 5, 2);
            this.c_ExamInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.c_ExamInfoPanel.Name = "c_ExamInfoPanel";
            this.c_ExamInfoPanel.RowCount = 3;
            this.c_ExamInfoPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.c_ExamInfoPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.c_ExamInfoPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.c_ExamInfoPanel.Size = new System.Drawing.Size(810, 70);
            this.c_ExamInfoPanel.TabIndex = 0;
            // 
            // c_StatusLbl
            // 
            this.c_StatusLbl.AutoSize = true;
            this.c_StatusLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_StatusLbl.ForeColor = System.Drawing.Color.White;
            this.c_StatusLbl.IsLink = false;
            this.c_StatusLbl.Location = new System.Drawing.Point(3, 43);
            this.c_StatusLbl.Name = "c_StatusLbl";
            this.c_StatusLbl.ReadOnly = true;
            this.c_StatusLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_StatusLbl.ShowMouseFocus = true;
            this.c_StatusLbl.Size = new System.Drawing.Size(92, 21);
            this.c_StatusLbl.TabIndex = 1;
            this.c_StatusLbl.Tag = "Label_ConfirmPathway_Program_Status,General_Colon";
            this.c_StatusLbl.Text = "status: ";
            // 
            // c_ExamName
            // 
            this.c_ExamName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.c_ExamName.AutoSize = true;
            this.c_ExamName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ExamInfoPanel.SetColumnSpan(this.c_ExamName, 5);
            this.c_ExamName.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ExamName.ForeColor = System.Drawing.Color.White;
            this.c_ExamName.IsLink = false;
            this.c_ExamName.Location = new System.Drawing.Point(3, 3);
            this.c_ExamName.Name = "c_ExamName";
            this.c_ExamName.ReadOnly = true;
            this.c_ExamName.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_ExamName.ShowMouseFocus = true;
            this.c_ExamName.Size = new System.Drawing.Size(145, 24);
            this.c_ExamName.TabIndex = 0;
            this.c_ExamName.Text = "exam name";
            // 
            // c_ExamInfoSeparator
            // 
            this.c_ExamInfoSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ExamInfoSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.c_ExamInfoPanel.SetColumnSpan(this.c_ExamInfoSeparator, 6);
            this.c_ExamInfoSeparator.Location = new System.Drawing.Point(3, 30);
            this.c_ExamInfoSeparator.Name = "c_ExamInfoSeparator";
            this.c_ExamInfoSeparator.Size = new System.Drawing.Size(804, 1);
            this.c_ExamInfoSeparator.TabIndex = 0;
            // 
            // c_DurationLbl
            // 
            this.c_DurationLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_DurationLbl.AutoSize = true;
            this.c_DurationLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_DurationLbl.ForeColor = System.Drawing.Color.White;
            this.c_DurationLbl.IsLink = false;
            this.c_DurationLbl.Location = new System.Drawing.Point(596, 43);
            this.c_DurationLbl.Name = "c_DurationLbl";
            this.c_DurationLbl.ReadOnly = true;
            this.c_DurationLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_DurationLbl.ShowMouseFocus = true;
            this.c_DurationLbl.Size = new System.Drawing.Size(100, 21);
            this.c_DurationLbl.TabIndex = 5;
            this.c_DurationLbl.Tag = "General_Duration,General_Colon";
            this.c_DurationLbl.Text = "duration: ";
            // 
            // c_LanguageLbl
            // 
            this.c_LanguageLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_LanguageLbl.AutoSize = true;
            this.c_LanguageLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_LanguageLbl.ForeColor = System.Drawing.Color.White;
            this.c_LanguageLbl.IsLink = false;
            this.c_LanguageLbl.Location = new System.Drawing.Point(411, 43);
            this.c_LanguageLbl.Name = "c_LanguageLbl";
            this.c_LanguageLbl.ReadOnly = true;
            this.c_LanguageLbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_LanguageLbl.ShowMouseFocus = true;
            this.c_LanguageLbl.Size = new System.Drawing.Size(81, 21);
            this.c_LanguageLbl.TabIndex = 3;
            this.c_LanguageLbl.Tag = "General_Language,General_Colon";
            this.c_LanguageLbl.Text = "language: ";
            // 
            // c_Status
            // 
            this.c_Status.AutoSize = true;
            this.c_Status.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_Status.ForeColor = System.Drawing.Color.White;
            this.c_Status.IsLink = false;
            this.c_Status.Location = new System.Drawing.Point(123, 43);
            this.c_Status.Name = "c_Status";
            this.c_Status.ReadOnly = true;
            this.c_Status.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Status.ShowMouseFocus = true;
            this.c_Status.Size = new System.Drawing.Size(117, 21);
            this.c_Status.TabIndex = 2;
            this.c_Status.Text = "not started";
            // 
            // c_Language
            // 
            this.c_Language.AutoSize = true;
            this.c_Language.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_Language.ForeColor = System.Drawing.Color.White;
            this.c_Language.IsLink = false;
            this.c_Language.Location = new System.Drawing.Point(498, 43);
            this.c_Language.Name = "c_Language";
            this.c_Language.ReadOnly = true;
            this.c_Language.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Language.ShowMouseFocus = true;
            this.c_Language.Size = new System.Drawing.Size(92, 21);
            this.c_Language.TabIndex = 4;
            this.c_Language.Text = "english";
            // 
            // c_Duration
            // 
            this.c_Duration.AutoSize = true;
            this.c_Duration.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_Duration.ForeColor = System.Drawing.Color.White;
            this.c_Duration.IsLink = false;
            this.c_Duration.Location = new System.Drawing.Point(702, 43);
            this.c_Duration.Name = "c_Duration";
            this.c_Duration.ReadOnly = true;
            this.c_Duration.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Duration.ShowMouseFocus = true;
            this.c_Duration.Size = new System.Drawing.Size(105, 21);
            this.c_Duration.TabIndex = 6;
            this.c_Duration.Text = "50 minutes";
            // 
            // c_AddressPanel
            // 
            this.c_AddressPanel.BackColor = System.Drawing.Color.DarkGreen;
            this.c_AddressPanel.ColumnCount = 3;
            this.c_AddressPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.c_AddressPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_AddressPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 218F));
            this.c_AddressPanel.Controls.Add(this.c_AddressHdr, 0, 0);
            this.c_AddressPanel.Controls.Add(this.c_CandidateSeparator, 0, 1);
            this.c_AddressPanel.Controls.Add(this.c_EditAddressPic, 2, 0);
            this.c_AddressPanel.Controls.Add(this.c_Address1Lbl, 1, 2);
            this.c_AddressPanel.Controls.Add(this.c_Address2Lbl, 1, 3);
            this.c_AddressPanel.Controls.Add(this.c_Address3Lbl, 1, 4);
            this.c_AddressPanel.Controls.Add(this.c_Address4Lbl, 1, 5);
            this.c_AddressPanel.Controls.Add(this.c_Address5Lbl, 1, 6);
            this.c_AddressPanel.Location = new System.Drawing.Point(0, 71);
            this.c_AddressPanel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.c_AddressPanel.Name = "c_AddressPanel";
            this.c_AddressPanel.RowCount = 7;
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.c_AddressPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.c_AddressPanel.Size = new System.Drawing.Size(400, 194);
            this.c_AddressPanel.TabIndex = 1;
            // 
            // c_AddressHdr
            // 
            this.c_AddressHdr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.c_AddressHdr.AutoSize = true;
            this.c_AddressHdr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AddressPanel.SetColumnSpan(this.c_AddressHdr, 2);
            this.c_AddressHdr.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_AddressHdr.ForeColor = System.Drawing.Color.White;
            this.c_AddressHdr.IsLink = true;
            this.c_AddressHdr.Location = new System.Drawing.Point(3, 14);
            this.c_AddressHdr.Name = "c_AddressHdr";
            this.c_AddressHdr.ReadOnly = true;
            this.c_AddressHdr.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_AddressHdr.ShowMouseFocus = false;
            this.c_AddressHdr.Size = new System.Drawing.Size(157, 21);
            this.c_AddressHdr.TabIndex = 0;
            this.c_AddressHdr.Tag = "Label_ConfirmPathway_Header_MailingAddress";
            this.c_AddressHdr.Text = "mailing address";
            this.c_AddressHdr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.c_AddressHdr_KeyDown);
            // 
            // c_CandidateSeparator
            // 
            this.c_CandidateSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_CandidateSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.c_AddressPanel.SetColumnSpan(this.c_CandidateSeparator, 3);
            this.c_CandidateSeparator.Location = new System.Drawing.Point(3, 38);
            this.c_CandidateSeparator.Name = "c_CandidateSeparator";
            this.c_CandidateSeparator.Size = new System.Drawing.Size(394, 1);
            this.c_CandidateSeparator.TabIndex = 1;
            // 
            // c_EditAddressPic
            // 
            this.c_EditAddressPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.c_EditAddressPic.Image = global::Obvorix.UI.Controls.Properties.Resources.EditPencil;
            this.c_EditAddressPic.Location = new System.Drawing.Point(363, 3);
            this.c_EditAddressPic.Margin = new System.Windows.Forms.Padding(0, 3, 5, 0);
            this.c_EditAddressPic.Name = "c_EditAddressPic";
            this.c_EditAddressPic.Size = new System.Drawing.Size(32, 34);
            this.c_EditAddressPic.TabIndex = 10;
            this.c_EditAddressPic.TabStop = false;
            this.c_EditAddressPic.Click += new System.EventHandler(this.c_EditAddressPic_Click);
            this.c_EditAddressPic.MouseEnter += new System.EventHandler(this.Link_MouseEnter);
            this.c_EditAddressPic.MouseLeave += new System.EventHandler(this.Link_MouseLeave);
            // 
            // c_Address1Lbl
            // 
            this.c_Address1Lbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.c_Address1Lbl.AutoSize = true;
            this.c_Address1Lbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AddressPanel.SetColumnSpan(this.c_Address1Lbl, 2);
            this.c_Address1Lbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_Address1Lbl.ForeColor = System.Drawing.Color.White;
            this.c_Address1Lbl.IsLink = false;
            this.c_Address1Lbl.Location = new System.Drawing.Point(10, 46);
            this.c_Address1Lbl.Name = "c_Address1Lbl";
            this.c_Address1Lbl.ReadOnly = true;
            this.c_Address1Lbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Address1Lbl.ShowMouseFocus = true;
            this.c_Address1Lbl.Size = new System.Drawing.Size(57, 21);
            this.c_Address1Lbl.TabIndex = 1;
            this.c_Address1Lbl.Text = "a1";
            // 
            // c_Address2Lbl
            // 
            this.c_Address2Lbl.AutoSize = true;
            this.c_Address2Lbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AddressPanel.SetColumnSpan(this.c_Address2Lbl, 2);
            this.c_Address2Lbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_Address2Lbl.ForeColor = System.Drawing.Color.White;
            this.c_Address2Lbl.IsLink = false;
            this.c_Address2Lbl.Location = new System.Drawing.Point(10, 73);
            this.c_Address2Lbl.Name = "c_Address2Lbl";
            this.c_Address2Lbl.ReadOnly = true;
            this.c_Address2Lbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Address2Lbl.ShowMouseFocus = true;
            this.c_Address2Lbl.Size = new System.Drawing.Size(59, 21);
            this.c_Address2Lbl.TabIndex = 2;
            this.c_Address2Lbl.Text = "a2";
            // 
            // c_Address3Lbl
            // 
            this.c_Address3Lbl.AutoSize = true;
            this.c_Address3Lbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AddressPanel.SetColumnSpan(this.c_Address3Lbl, 2);
            this.c_Address3Lbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_Address3Lbl.ForeColor = System.Drawing.Color.White;
            this.c_Address3Lbl.IsLink = false;
            this.c_Address3Lbl.Location = new System.Drawing.Point(10, 100);
            this.c_Address3Lbl.Name = "c_Address3Lbl";
            this.c_Address3Lbl.ReadOnly = true;
            this.c_Address3Lbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Address3Lbl.ShowMouseFocus = true;
            this.c_Address3Lbl.Size = new System.Drawing.Size(59, 21);
            this.c_Address3Lbl.TabIndex = 3;
            this.c_Address3Lbl.Text = "a3";
            // 
            // c_Address4Lbl
            // 
            this.c_Address4Lbl.AutoSize = true;
            this.c_Address4Lbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AddressPanel.SetColumnSpan(this.c_Address4Lbl, 2);
            this.c_Address4Lbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_Address4Lbl.ForeColor = System.Drawing.Color.White;
            this.c_Address4Lbl.IsLink = false;
            this.c_Address4Lbl.Location = new System.Drawing.Point(10, 127);
            this.c_Address4Lbl.Name = "c_Address4Lbl";
            this.c_Address4Lbl.ReadOnly = true;
            this.c_Address4Lbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Address4Lbl.ShowMouseFocus = true;
            this.c_Address4Lbl.Size = new System.Drawing.Size(60, 21);
            this.c_Address4Lbl.TabIndex = 4;
            this.c_Address4Lbl.Text = "a4";
            // 
            // c_Address5Lbl
            // 
            this.c_Address5Lbl.AutoSize = true;
            this.c_Address5Lbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_AddressPanel.SetColumnSpan(this.c_Address5Lbl, 2);
            this.c_Address5Lbl.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_Address5Lbl.ForeColor = System.Drawing.Color.White;
            this.c_Address5Lbl.IsLink = false;
            this.c_Address5Lbl.Location = new System.Drawing.Point(10, 154);
            this.c_Address5Lbl.Name = "c_Address5Lbl";
            this.c_Address5Lbl.ReadOnly = true;
            this.c_Address5Lbl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.c_Address5Lbl.ShowMouseFocus = true;
            this.c_Address5Lbl.Size = new System.Drawing.Size(59, 21);
            this.c_Address5Lbl.TabIndex = 5;
            this.c_Address5Lbl.Text = "a5";
            // 
            // c_ProctorAuthorizationPanel
            // 
            this.c_ProctorAuthorizationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ProctorAuthorizationPanel.BackColor = System.Drawing.Color.Transparent;
            this.c_ProctorAuthorizationPanel.ColumnCount = 3;
            this.c_ProctorAuthorizationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.c_ProctorAuthorizationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.34247F));
            this.c_ProctorAuthorizationPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.65753F));
            this.c_ProctorAuthorizationPanel.Controls.Add(this.c_ProctorPasswordLbl, 0, 4);
            this.c_ProctorAuthorizationPanel.Controls.Add(this.c_ProctorPassword, 1, 4);
            this.c_ProctorAuthorizationPanel.Controls.Add(this.c_ProctorUsernameLbl, 0, 2);
            this.c_ProctorAuthorizationPanel.Controls.Add(this.c_ProctorVerifiedChk, 0, 1);
            this.c_ProctorAuthorizationPanel.Controls.Add(this.c_ProctorUsername, 1, 2);
            this.c_ProctorAuthorizationPanel.Location = new System.Drawing.Point(3, 538);
            this.c_ProctorAuthorizationPanel.Name = "c_ProctorAuthorizationPanel";
            this.c_ProctorAuthorizationPanel.RowCount = 5;
            this.c_ProctorAuthorizationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.c_ProctorAuthorizationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ProctorAuthorizationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ProctorAuthorizationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ProctorAuthorizationPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.c_ProctorAuthorizationPanel.Size = new System.Drawing.Size(783, 114);
            this.c_ProctorAuthorizationPanel.TabIndex = 1;
            // 
            // c_ProctorPasswordLbl
            // 
            this.c_ProctorPasswordLbl.AutoSize = true;
            this.c_ProctorPasswordLbl.Location = new System.Drawing.Point(3, 74);
            this.c_ProctorPasswordLbl.Name = "c_ProctorPasswordLbl";
            this.c_ProctorPasswordLbl.Size = new System.Drawing.Size(132, 21);
            this.c_ProctorPasswordLbl.TabIndex = 5;
            this.c_ProctorPasswordLbl.Tag = "Label_ProctorPassword,General_Colon";
            this.c_ProctorPasswordLbl.Text = "proctor password:";
            // 
            // c_ProctorPassword
            // 
            this.c_ProctorPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ProctorPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ProctorPassword.Location = new System.Drawing.Point(143, 77);
            this.c_ProctorPassword.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ProctorPassword.Name = "c_ProctorPassword";
            this.c_ProctorPassword.Size = new System.Drawing.Size(200, 22);
            this.c_ProctorPassword.TabIndex = 6;
            this.c_ProctorPassword.UseSystemPasswordChar = true;
            // 
            // c_ProctorUsernameLbl
            // 
            this.c_ProctorUsernameLbl.AutoSize = true;
            this.c_ProctorUsernameLbl.Location = new System.Drawing.Point(3, 46);
            this.c_ProctorUsernameLbl.Name = "c_ProctorUsernameLbl";
            this.c_ProctorUsernameLbl.Size = new System.Drawing.Size(134, 21);
            this.c_ProctorUsernameLbl.TabIndex = 3;
            this.c_ProctorUsernameLbl.Tag = "Label_ProctorUsername,General_Colon";
            this.c_ProctorUsernameLbl.Text = "proctor username:";
            // 
            // c_ProctorVerifiedChk
            // 
            this.c_ProctorVerifiedChk.AutoSize = true;
            this.c_ProctorAuthorizationPanel.SetColumnSpan(this.c_ProctorVerifiedChk, 3);
            this.c_ProctorVerifiedChk.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c_ProctorVerifiedChk.Location = new System.Drawing.Point(3, 18);
            this.c_ProctorVerifiedChk.MaximumSize = new System.Drawing.Size(750, 0);
            this.c_ProctorVerifiedChk.MinimumSize = new System.Drawing.Size(750, 0);
            this.c_ProctorVerifiedChk.Name = "c_ProctorVerifiedChk";
            this.c_ProctorVerifiedChk.Size = new System.Drawing.Size(750, 25);
            this.c_ProctorVerifiedChk.TabIndex = 2;
            this.c_ProctorVerifiedChk.Tag = "Proctor_VerificationText";
            this.c_ProctorVerifiedChk.Text = "proctor verification check";
            this.c_ProctorVerifiedChk.UseVisualStyleBackColor = true;
            this.c_ProctorVerifiedChk.CheckedChanged += new System.EventHandler(this.c_ProctorVerifiedChk_CheckedChanged);
            // 
            // c_ProctorUsername
            // 
            this.c_ProctorUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_ProctorUsername.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c_ProctorUsername.Location = new System.Drawing.Point(143, 49);
            this.c_ProctorUsername.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ProctorUsername.Name = "c_ProctorUsername";
            this.c_ProctorUsername.Size = new System.Drawing.Size(200, 22);
            this.c_ProctorUsername.TabIndex = 4;
            // 
            // ConfirmPathwayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.c_MainPnl);
            this.Controls.Add(this.c_ProctorAuthorizationPanel);
            this.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.Name = "ConfirmPathwayControl";
            this.Size = new System.Drawing.Size(810, 753);
            this.c_MainPnl.ResumeLayout(false);
            this.c_MainPnl.PerformLayout();
            this.c_ReqProcPanel.ResumeLayout(false);
            this.c_ReqProcPanel.PerformLayout();
            this.c_ExamRequirementsPanel.ResumeLayout(false);
            this.c_ExamRequirementsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_ExamGroupPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditRegisterProgramPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditAcceptNDAPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditVerifyAddressPic)).EndInit();
            this.c_TabPanel.ResumeLayout(false);
            this.c_TabPanel.PerformLayout();
            this.c_ExamGroupPanel.ResumeLayout(false);
            this.c_ExamGroupPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditExamGroupPic)).EndInit();
            this.c_PaymentPanel.ResumeLayout(false);
            this.c_PaymentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditPaymentPic)).EndInit();
            this.c_ExamInfoPanel.ResumeLayout(false);
            this.c_ExamInfoPanel.PerformLayout();
            this.c_AddressPanel.ResumeLayout(false);
            this.c_AddressPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_EditAddressPic)).EndInit();
            this.c_ProctorAuthorizationPanel.ResumeLayout(false);
            this.c_ProctorAuthorizationPanel.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
