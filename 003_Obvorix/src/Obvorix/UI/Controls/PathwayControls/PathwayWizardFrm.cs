/*
 * Runs a step-by-step wizard that picks an activity, program, suite and product, stores that
 * choice for the signed-in candidate, and then confirms and launches an exam. On load it tries to
 * skip steps: when a level has only one option it selects it and moves down, and otherwise it
 * shows that level's page. Every page change goes through SetCurrentPage, which recolors the
 * left-hand step headers, puts a newly built page control into the tile panel and records the
 * current page. Tile selections arrive as events from the page controls and are debounced by a 500
 * ms timer through _ProcessingLastClick. Once a product is chosen, the selection goes into the
 * application-wide CandidateExam and the candidate's exam association is fetched from the server,
 * after which the Next button drives the Confirm and Launch pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using log4net;

using Obvorix.BusinessLogic;
using Obvorix.Common;
using EllaRen.UI;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Enums;
using Obvorix.Data.Exams;
using Obvorix.Common.Web.Services;

namespace Obvorix.UI.Controls.PathwayControls
{
    /// <summary>
    /// Wizard that leads the user through choosing and launching an exam.
    /// </summary>
    public class PathwayWizardFrm : ModernUiFrm
    {
        #region Members

        /// <summary>
        /// One logger shared by every instance of the wizard; it records the launch step and each
        /// stage of fetching candidate exam data.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PathwayWizardFrm));

        /// <summary>
        /// Points at the most recently constructed wizard, because the constructor overwrites it
        /// each time. Nothing in this class sets it back to null after the form closes.
        /// </summary>
        public static PathwayWizardFrm Instance = null;

        #endregion Members

        #region Form Events

        /// <summary>
        ///     This is used by the Health Check / Diagnostic Process to determine if it should
        ///     continue to the next process step
        /// </summary>
        public FormClosingEventHandler PathwayClosing
        {
            // Set-only property: each assignment adds one more FormClosing handler, so assigning
            // twice makes the handler run twice. It cannot be used to remove a handler.
            set { FormClosing += value; }
        }

        /// <summary>
        /// The mode defaults to Normal. ConfigTest changes which certification products count as
        /// available, the header text and the mode passed to every page control.
        /// </summary>
        public PathwayWizardFrm(ObvorixTestCenterFrameworkDefines.PathwayModes PathwayMode = ObvorixTestCenterFrameworkDefines.PathwayModes.Normal)
        {
            InitializeComponent();

            // The click guard starts cleared, so the first tile click is always processed.
            _ProcessingLastClick = false;
            _PathwayMode = PathwayMode;
            // Publishes this form through the static Instance as soon as its controls exist,
            // before it is loaded or shown.
            Instance = this;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Let the base form finish its own load handling before the wizard picks its first
            // page.
            base.OnLoad(e);

            // The debounce timer is created here and not in the constructor. Anything that calls
            // EnableOrDisableTileClickWaitTimer must therefore run after this line, and
            // SetDefaultActivity below can do so through SelectSuite.
            _TileClickWaitTimer = new Timer();
            _TileClickWaitTimer.Tick += _TileClickWaitTimer_Tick;
            // Automatic selection runs only when no activity has been chosen yet. Otherwise the
            // wizard keeps whatever state it already has.
            if (_SelectedActivity == PathwayActivities.NA)
            {
                SetDefaultActivity();
            }

            // In ConfigTest mode the header shows "<wizard header> - <configuration test title>".
            // Any other mode shows only the wizard header.
            if( _PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigTest )
            {
                c_HeaderLbl.Text = string.Format("{0} - {1}", LocalizationManager.localStrings.Label_PathwayWizard_Header, LocalizationManager.localStrings.Label_Diagnostics_Section_SystemVerification_ConfigurationTest_Title);
            }
            else
            {
                c_HeaderLbl.Text = LocalizationManager.localStrings.Label_PathwayWizard_Header;
            }
        }

        /// <summary>
        /// Attempt to detect the best available programs default activity
        /// </summary>
        private void SetDefaultActivity()
        {
            // Practice programs are used exactly as ProgramManager returns them. Only the
            // certification list below is filtered.
            var practicePrograms = ProgramManager.Instance.PracticePrograms;

            // Keeps a certification program only if at least one of its suites has an installed
            // product that is visible and whose ConfigTest flag matches the mode. For example, a
            // program whose only visible product has ConfigTest true is dropped in Normal mode but
            // kept in ConfigTest mode.
            var certificationPrograms = ProgramManager.Instance.CertifyPrograms.Where(program => program.Suites.Any(suite => suite.InstalledProducts.Any(product => product.Visible && (_PathwayMode == ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigTest ? product.ConfigTest : !product.ConfigTest)))).ToList();

            // When both kinds of program exist, the user must pick the activity, except in
            // ConfigTest mode. Example: 2 practice and 1 certification program in Normal mode
            // shows the Activity page. The same data in ConfigTest mode jumps to Certify, and with
            // a single program it skips the Program page as well.
            if(practicePrograms != null && practicePrograms.Any() && certificationPrograms != null && certificationPrograms.Any() && _PathwayMode != ObvorixTestCenterFrameworkDefines.PathwayModes.ConfigTest )
            {
                // Shows the Activity page so the user picks between Practice and Certify.
                SetCurrentPage(PathwayPages.Activity);
            }
            else if (certificationPrograms != null && certificationPrograms.Any())
            {
                // The activity is set before a program is chosen because SetCandidateData and the
                // page controls read _SelectedActivity later.
                _SelectedActivity = PathwayActivities.Certify;
                SelectProgram(certificationPrograms);
            }
            else if (practicePrograms != null && practicePrograms.Any())
            {
                _SelectedActivity = PathwayActivities.Practice;
                SelectProgram(practicePrograms);
            }
            else
            {
                // With no programs of either kind, the user still lands on the Activity page.
                SetCurrentPage(PathwayPages.Activity);
            }
        }

        /// <summary>
        /// Since there was only 1 program avaialble select it or move onto a screen with multiple program available for selection
        /// </summary>
        /// <param name="programs"></param>
        private void SelectProgram(List<Program> programs)
        {
            // Example: 3 programs shows the Program page, while 1 program is selected
            // automatically. Callers pass only non-empty lists, so FirstOrDefault below always
            // finds a program.
            if (programs.Count > 1)
            {
                SetCurrentPage(PathwayPages.Program);
            }
            else
            {
                _SelectedProgram = programs.FirstOrDefault();

                SelectSuite();
            }
        }

        private void SelectSuite()
        {
            // Auto-selects when the program bypasses suites or has exactly one visible suite.
            // Example: 3 suites with only 1 visible picks that one. With ByPassSuite the first
            // visible suite is taken however many there are, and First throws if there are none.
            if (_SelectedProgram.ByPassSuite || (_SelectedProgram.Suites.Where(m => m.Visible).Count()) == 1)
            {
                // Starts the 500 ms guard so a quick click on the next page's tiles is ignored
                // while the wizard is still stepping ahead on its own.
                EnableOrDisableTileClickWaitTimer(true);
                _SelectedSuite = _SelectedProgram.Suites.First(m => m.Visible);

                // Calls the parameterless overload, which chooses the product within the selected
                // suite.
                SelectProgram();
            }
            else
            {
                SetCurrentPage(PathwayPages.Suite);
            }
        }

        private void SelectProgram()
        {
            // Only visible installed products of the chosen suite are candidates for automatic
            // selection.
            var aListOfVisibleProducts = _SelectedSuite.InstalledProducts.Where(product => product.Visible).ToList();

            // Exactly one visible product skips the Product page. Its own exam version is used,
            // because no page exists where the user could pick another.
            if (aListOfVisibleProducts.Count == 1)
            {
                _SelectedProduct = aListOfVisibleProducts.FirstOrDefault();
                _SelectedExamVersion = _SelectedProduct.ExamVersionObj;

                // SetCandidateData stores the selection, fetches the candidate's association and
                // shows Confirm.
                SetCandidateData();

                SetCurrentPage(PathwayPages.Confirm);
            }
            else
            {
                // Zero or several visible products send the user to the Product page to choose.
                SetCurrentPage(PathwayPages.Product);
            }
        }

        private void c_ActivityHeaderLbl_Click(object sender, EventArgs e)
        {
            // There may be cases of hiding labels for roles/centers which don't have 
            // allowed activities.  If the label is visible, allow the user to click on it.
            if( IsLabelLinkActive((Control)sender) == true )
            {
                // Header navigation is locked once the Results page is showing, so a finished exam
                // cannot be re-entered from the side menu.
                if (_CurrentPage != PathwayPages.Results)
                {
                    SetCurrentPage(PathwayPages.Activity);
                }
            }
        }

        private void c_ProductHeaderLbl_Click(object sender, EventArgs e)
        {
            // There may be cases of hiding labels for roles/centers which don't have 
            // allowed activities.  If the label is visible, allow the user to click on it.
            if (IsLabelLinkActive((Control)sender) == true)
            {
                if (_CurrentPage != PathwayPages.Results)
                {
                    SetCurrentPage(PathwayPages.Product);
                }
            }
        }

        private void c_ProgramHeaderLbl_Click(object sender, EventArgs e)
        {
            // There may be cases of hiding labels for roles/centers which don't have 
            // allowed activities.  If the label is visible, allow the user to click on it.
            if (IsLabelLinkActive((Control)sender) == true)
            {
                if (_CurrentPage != PathwayPages.Results)
                {
                    SetCurrentPage(PathwayPages.Program);
                }
            }
        }

        private void c_SuiteHeaderLbl_Click(object sender, EventArgs e)
        {
            // There may be cases of hiding labels for roles/centers which don't have 
            // allowed activities.  If the label is visible, allow the user to click on it.
            if (IsLabelLinkActive((Control)sender) == true)
            {
                if (_CurrentPage != PathwayPages.Results)
                {
                    SetCurrentPage(PathwayPages.Suite);
                }
            }
        }

        private void c_ConfirmHeaderLbl_Click(object sender, EventArgs e)
        {
            // There may be cases of hiding labels for roles/centers which don't have 
            // allowed activities.  If the label is visible, allow the user to click on it.
            if (IsLabelLinkActive((Control)sender) == true)
            {
                if( _CurrentPage != PathwayPages.Results)
                {
                    SetCurrentPage(PathwayPages.Confirm);
                }
            }
        }

        private void c_LaunchHeaderLbl_Click(object sender, EventArgs e)
        {
            // There may be cases of hiding labels for roles/centers which don't have 
            // allowed activities.  If the label is visible, allow the user to click on it.
            if (IsLabelLinkActive((Control)sender) == true)
            {
                if (_CurrentPage != PathwayPages.Results)
                {
                    SetCurrentPage(PathwayPages.Launch);
                }
            }
        }

        /// <summary>
        /// Has no effect, so the Results header can never be used to navigate.
        /// </summary>
        private void c_ResultsHeaderLbl_Click(object sender, EventArgs e)
        {
            // Clicking the Results label does nothing
        }

        #endregion Form Events

        #region WizardPages

        /// <summary>
        /// User Clicked one of the available suites
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TELBEZOPathwayWizardFrm_SuiteChosen(object sender, EventArgs e)
        {
            // Drops the click while the previous tile click's 500 ms window is still open. This
            // keeps a double click from selecting a tile on the page that replaces this one.
            if (_ProcessingLastClick)
            {
                return;
                
            }

            // The guard is started before the page changes, so the new page is covered too.
            EnableOrDisableTileClickWaitTimer(true);

            // The event comes from the SuitePathwayControl that ShowPage created for the Suite
            // page, so _CurrentControl is that control when this handler runs.
            _SelectedSuite = (_CurrentControl as SuitePathwayControl).SelectedSuite;

            // Always moves to the Product page, even when the suite has only one visible product.
            SetCurrentPage(PathwayPages.Product);
        }

        /// <summary>
        /// We have detected that we needed a a small delay in clicking tiles so no accidental double click
        /// is registered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _TileClickWaitTimer_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot in effect: its first tick stops it and reopens the click
            // guard.
            EnableOrDisableTileClickWaitTimer(false);
        }

        /// <summary>
        /// User Clicked one of the available programs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TELBEZOPathwayWizardFrm_OnProgramSelected(object sender, EventArgs e)
        {

            // Same debounce check as the other tile handlers.
            if ( _ProcessingLastClick )
            {
                return;
            }

            EnableOrDisableTileClickWaitTimer(true);
            
            // Reads the chosen program from the ProgramPathwayControl that raised the event.
            _SelectedProgram = (_CurrentControl as ProgramPathwayControl).Program;

            // Go to next wizard page
            SetCurrentPage(PathwayPages.Suite);

            // User Clicked one of the available programs
            //Make sure the delay is executed for since for some reason the suites are being stepped over
            if (_SelectedProgram.ByPassSuite)
            {
                // For a program that bypasses suites, the Suite page just built is replaced at
                // once by the Product page within the same click, and the guard is started again
                // for the second page change.
                EnableOrDisableTileClickWaitTimer(true);
                // Takes the first visible suite; First throws if the program has none.
                _SelectedSuite = _SelectedProgram.Suites.First(m => m.Visible);
                SetCurrentPage(PathwayPages.Product);
            }
        }

        /// <summary>
        /// User Clicked one of the available Products
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TELBEZOPathwayWizardFrm_OnProductSelected(object sender, EventArgs e)
        {
            // Ignore repeated product clicks inside the debounce window.
            if (_ProcessingLastClick)
            {
                return;
            }

            EnableOrDisableTileClickWaitTimer(true);

            // Both the product and bridator exam version come from the Product page's current
            // selection.
            _SelectedProduct = (_CurrentControl as ProductPathwayControl).SelectedProduct;
            // The product and exam version are read from the same control, so they always describe
            // one user selection.
            _SelectedExamVersion = (_CurrentControl as ProductPathwayControl).SelectedExamVersion;

            SetCandidateData();
        }

        /// <summary>
        /// Stores the selected exam data for the candidate and moves on to the confirm screen
        /// </summary>
        private void SetCandidateData()
        {
            // Replaces any earlier CandidateExam in the shared settings. Going back and choosing
            // again therefore starts from a fresh object and not from stale association data.
            TELBEZOApplicationSettings.Instance.CandidateExamData = new CandidateExam();
            TELBEZOApplicationSettings.Instance.CandidateExamData.Candidate =
                TELBEZOApplicationSettings.Instance.AuthenticatedUser;
            TELBEZOApplicationSettings.Instance.CandidateExamData.ExamProduct = _SelectedProduct;
            TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion = _SelectedExamVersion;
            // The exam language comes from the configuration manager and overwrites whatever
            // language the selected exam version carried.
            TELBEZOApplicationSettings.Instance.CandidateExamData.ExamVersion.ExamLanguageID = 
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetLanguage();
            // Program and Candidate must be set before RetrieveTestCandidateData, which reads the
            // candidate ID and the program ID.
            TELBEZOApplicationSettings.Instance.CandidateExamData.Program = _SelectedProgram;
            TELBEZOApplicationSettings.Instance.CandidateExamData.Suite = _SelectedSuite;
            TELBEZOApplicationSettings.Instance.CandidateExamData.Activity = _SelectedActivity;

            // The fetch runs before Confirm is shown, so the Confirm page can see the association
            // when the server returned one.
            RetrieveTestCandidateData();
            
            // go to next wizard page
            SetCurrentPage(PathwayPages.Confirm);
        }

        /// <summary>
        /// User Clicked one of the available activities either Practice or Certify
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TELBEZOPathwayWizardFrm_OnActivitySelected(object sender, EventArgs e)
        {
            // Debounce check, identical to the suite, program and product handlers.
            if (_ProcessingLastClick)
            {
                return;

            }
            EnableOrDisableTileClickWaitTimer(true);
            // The activity chosen here filters the programs offered on the next page.
            _SelectedActivity = (_CurrentControl as ActivityPathwayControl).Activity;
            SetCurrentPage(PathwayPages.Program);
        }

        /// <summary>
        /// We should go back based on the current screen displayed
        /// </summary>
        protected override void OnBackClicked()
        {
            // The base class handles its own part of the Back click before the wizard steps back.
            base.OnBackClicked();

            // Activity and Results have no case, so Back does nothing on those pages.
            switch (_CurrentPage)
            {
                case PathwayPages.Program:
                    SetCurrentPage(PathwayPages.Activity);
                    break;

                case PathwayPages.Suite:
                    SetCurrentPage(PathwayPages.Program);
                    break;

                case PathwayPages.Product:
                    // Mirrors the forward path: a program that bypasses suites goes back to
                    // Program, because its Suite page was never really shown.
                    if (_SelectedProgram.ByPassSuite)
                    {
                        SetCurrentPage(PathwayPages.Program); 
                    }
                    else
                    {
                        SetCurrentPage(PathwayPages.Suite);
                    }
                    break;

                case PathwayPages.Confirm:
                    // Back from Confirm always shows the Product page, even when the product was
                    // selected automatically.
                    SetCurrentPage(PathwayPages.Product);
                    break;

                case PathwayPages.Launch:
                    SetCurrentPage(PathwayPages.Confirm);
                    break;
            }
        }

        /// <summary>
        /// We should go next based on the current screen displayed
        /// </summary>
        protected override void OnNextClicked()
        {
            // The base class handles its own part of the Next click first.
            base.OnNextClicked();

            switch (_CurrentPage)
            {
                case PathwayPages.Confirm:
                    // Moves to Launch only if the Confirm page accepts its own input. Otherwise
                    // the wizard stays on Confirm.
                    if ((_CurrentControl as ConfirmPathwayControl).OnNextValidate() == true)
                    {
                        SetCurrentPage(PathwayPages.Launch);
                    }
                    break;

                case PathwayPages.Launch:
                    // The Launch page decides whether launching may go ahead.
                    if ((_CurrentControl as LaunchPathwayControl).ShouldMoveNext() == true)
                    {
                        Log.Info("Next button was clicked and we are now launching exam.");
                        // OnLaunchExam runs through the base class's ExecuteWaitModeMethod, not
                        // directly.
                        ExecuteWaitModeMethod(OnLaunchExam);
                    }
                    break;
            }
        }

        #endregion WizardPages

        #region ScreenLabelControls

        private void MouseEnterEvent(object sender, EventArgs e)
        {
            // Uses the same visibility and color test as the header click handlers, so the hand
            // cursor appears only on headers that will respond to a click.
            if( IsLabelLinkActive((Control)sender) == true )
            {
                Cursor = Cursors.Hand;
            }
        }

        private void MouseLeaveEvent(object sender, EventArgs e)
        {
            // Always resets the cursor, whether or not the header was active.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Dectect if we need to wait for the timer to finish before letting the user click another screen
        /// </summary>
        /// <param name="Enable"></param>
        private void EnableOrDisableTileClickWaitTimer(bool Enable)
        {
            // Enabling sets the flag first, so a click that arrives at once is already rejected.
            if (Enable)
            {
                _ProcessingLastClick = true;
                // Each enable sets a fresh 500 ms window before starting the timer.
                _TileClickWaitTimer.Interval = 500; //Half a second delay
                _TileClickWaitTimer.Enabled = true;
                _TileClickWaitTimer.Start();
            }
            else
            {
                // The timer is stopped before the flag is cleared, so no further tick fires for
                // this window.
                _TileClickWaitTimer.Stop();
                _ProcessingLastClick = false;
            }
        }

        #endregion

        #region PathwayDataManagement

        /// <summary>
        /// Retrieve Test Candidate Data
        /// </summary>
        private void RetrieveTestCandidateData()
        {
            // Logs the full candidate exam as JSON before any server call. The null-conditional
            // here only protects this log line.
            Log.Debug($"Trying to get Test Candidate Data for {JsonConvert.SerializeObject(TELBEZOApplicationSettings.Instance?.CandidateExamData)}");                
            // If it is not an update, send candidate exam and details to the server.
            if (TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation == null)
            {
                Log.Debug($"Trying to get Test Center Configuration Data for {JsonConvert.SerializeObject(TELBEZOApplicationSettings.Instance?.TELBEZOConfigurationManager?.CurrentTestCenter)}");
                // A missing test center is sent to the server as customer ID -1 instead of
                // failing.
                TELBEZORole center = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
                // Query the Offline for candidate exam information.
                Log.Debug("Query the Offline Server for candidate exam information by candidate id.");
                // Sends the first UserInfo entry's CandidateID converted to int, the customer ID,
                // the selected program ID, a literal 5 and the system language code. UserInfo must
                // have at least one entry.
                APIResult apiResult = ConsoleAPI.GetCandidateExamInfoByCandidateID(Convert.ToInt32(TELBEZOApplicationSettings.Instance.CandidateExamData.Candidate.UserInfo[0].CandidateID), center == null ? -1 : Convert.ToInt32(center.CustomerID), TELBEZOApplicationSettings.Instance.CandidateExamData.Program.ID, 5, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
                // Success requires a response, ErrorCode 0 and a non-null Data payload. Any other
                // result takes the error branch.
                if (apiResult != null && apiResult.StatusInfo.ErrorCode == 0 && apiResult.Data != null)
                {
                    Log.Debug($"Offline has returned {apiResult.Data.ToString()}");
                    // Data is deserialized with Newtonsoft's ToObject into the association type,
                    // and the result is stored on the shared CandidateExam.
                    CandidateExamAssocation candidateExamAssociationData = apiResult.Data.ToObject<CandidateExamAssocation>();
                    Log.Debug($"Attempting to set the current candidateExamAssociationData to {JsonConvert.SerializeObject(candidateExamAssociationData)}");
                    TELBEZOApplicationSettings.Instance.CandidateExamData.CandidateExamAssociation = candidateExamAssociationData;
                }
                else
                {
                    // On failure the error is only logged: the association stays null and the
                    // wizard still goes on to Confirm. The null-conditional keeps the log line
                    // from throwing when there is no response.
                    Log.Error($"Unable to get Candidate Exam Info By Candidate ID.  Error Code: {apiResult?.StatusInfo.ErrorCode}");
                }
            }                                       
        }

        #endregion

        #region UtilityMethods

        /// <summary>
        /// Determine wether the link label is visible and active
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private bool IsLabelLinkActive(Control control)
        {
            // A header link counts as clickable only when it is visible and bridator ForeColor equals
            // Color.White, so clickability is carried by the colors ConfigureHeaderLabels assigns.
            // Color equality also compares named-color state, so an unnamed Color.FromArgb(255,
            // 255, 255) does not match Color.White here.
            return control.Visible && control.ForeColor == System.Drawing.Color.White;
        }

        /// <summary>
        /// set the current page based on input
        /// </summary>
        /// <param name="page"></param>
        /// <param name="errorresult"></param>
        public void SetCurrentPage(PathwayPages page, bool errorresult = false)
        {
            // Headers are recolored before the page is built, and _CurrentPage is updated only
            // after ShowPage returns.
            ConfigureHeaderLabels(page, errorresult);
            ShowPage(page);
            // Keep track of where we are now
            _CurrentPage = page;

            // Customize the navbar at bottom for the Results page
            if( page == PathwayPages.Results && TELBEZOApplicationSettings.Instance.CandidateExamData.Program.ID != 5 )
            {
                // On Results, unless the program ID is 5, the navigation bar allows only logout.
                // Nothing in this class turns these options back on.
                ShowSettings = false;      // Hide the settings
                ShowHome = false;          // Hide the home screen
                AllowLogout = true;        // Allow the user to logout
                AllowCenterChange = false; // Do not allow the user to change the center information
                ShowStatus = false;
                ShowHelp = false;
            }
        }

        /// <summary>
        /// Configures the header labelS
        /// </summary>
        /// <param name="CurrentPage"></param>
        private void ConfigureHeaderLabels(PathwayPages CurrentPage, bool errorresult)
        {
            // Default the entire header to be disabled
            c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
            // Every header starts in the disabled color, so only the switch below decides which
            // steps look enabled or current.
            c_ProductHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
            c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
            c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
            c_ConfirmHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
            c_LaunchHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
            c_ResultsHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;

            // All header links are disabled
            c_ActivityHeaderLbl.TabStop = false;
            // Only the current step's header gets a tab stop back; the others stay out of keyboard
            // navigation.
            c_ProductHeaderLbl.TabStop = false;
            c_ProgramHeaderLbl.TabStop = false;
            c_SuiteHeaderLbl.TabStop = false;
            c_ConfirmHeaderLbl.TabStop = false;
            c_LaunchHeaderLbl.TabStop = false;
            c_ResultsHeaderLbl.TabStop = false;

            // Steps before the current page get the enabled color, the current page gets the
            // current or high-contrast color, and later steps stay disabled. Whether a header is
            // clickable then depends on IsLabelLinkActive's check against white.
            switch (CurrentPage)
            {
                case PathwayPages.Activity:

                    if ( TELBEZOApplicationSettings.Instance.IsHighContrast )
                    {
                        // High contrast mode swaps the current-step color for the accessibility
                        // text color.
                        c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }
                    
                    // Only the current step is reachable with Tab.
                    c_ActivityHeaderLbl.TabStop = true;
                    // SetColors is called only on the current step's label, after its ForeColor
                    // has been set.
                    c_ActivityHeaderLbl.SetColors();
                    break;

                case PathwayPages.Program:
                    // Every step before Program is shown in the enabled color.
                    c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;

                    if (TELBEZOApplicationSettings.Instance.IsHighContrast)
                    {
                        c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }

                    c_ProgramHeaderLbl.TabStop = true;
                    c_ProgramHeaderLbl.SetColors();
                    break;

                case PathwayPages.Suite:
                    c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;

                    if (TELBEZOApplicationSettings.Instance.IsHighContrast)
                    {
                        c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }

                    c_SuiteHeaderLbl.TabStop = true;
                    c_SuiteHeaderLbl.SetColors();
                    break;

                case PathwayPages.Product:
                    c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;

                    if (TELBEZOApplicationSettings.Instance.IsHighContrast)
                    {
                        c_ProductHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_ProductHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }

                    c_ProductHeaderLbl.TabStop = true;
                    c_ProductHeaderLbl.SetColors();
                    break;

                case PathwayPages.Confirm:
                    
                    // Only change color of past levels if we aren't in the result of an error process
                    if( errorresult == false )
                    {
                        // When errorresult is true, the earlier steps keep the disabled color set
                        // above, so only the Confirm header stands out.
                        c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                        c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                        c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                        c_ProductHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    }

                    if (TELBEZOApplicationSettings.Instance.IsHighContrast)
                    {
                        c_ConfirmHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_ConfirmHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }

                    c_ConfirmHeaderLbl.TabStop = true;
                    c_ConfirmHeaderLbl.SetColors();
                    break;

                case PathwayPages.Launch:
                    c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_ProductHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;
                    c_ConfirmHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Enabled;

                    if (TELBEZOApplicationSettings.Instance.IsHighContrast)
                    {
                        c_LaunchHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_LaunchHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }

                    c_LaunchHeaderLbl.TabStop = true;
                    c_LaunchHeaderLbl.SetColors();
                    break;
                    
                case PathwayPages.Results:
                    // Results shows every earlier step as disabled and, unlike the other cases,
                    // sets no tab stop and calls no SetColors.
                    c_ActivityHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
                    c_ProgramHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
                    c_SuiteHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
                    c_ProductHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
                    c_ConfirmHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;
                    c_LaunchHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Disabled;

                    if (TELBEZOApplicationSettings.Instance.IsHighContrast)
                    {
                        c_ResultsHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Transparent_Label_Text;
                    }
                    else
                    {
                        c_ResultsHeaderLbl.ForeColor = ObvorixTestCenterFrameworkDefines.ModernUI_Color_Step_Current;
                    }
                  
                    break;
            }
        }

        #endregion

        #region Pages

        /// <summary>
        /// Wizard steps in the order of the left-hand header rows, top to bottom. Every transition
        /// in this class names its target page explicitly, so the numeric values of the members are
        /// never used.
        /// </summary>
        public enum PathwayPages
        {
            /// <summary>
            /// Activity = Practice or Certify
            /// </summary>
            Activity,

            /// <summary>
            /// Program
            /// </summary>
            Program,

            /// <summary>
            /// Suite
            /// </summary>
            Suite,

            /// <summary>
            /// Product
            /// </summary>
            Product,

            /// <summary>
            /// Confirm the exam
            /// </summary>
            Confirm,

            /// <summary>
            /// Launch the exam
            /// </summary>
            Launch,

            /// <summary>
            /// Show the results
            /// </summary>
            Results
        }

        /// <summary>
        /// Show the page based on the provided input
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public void ShowPage(PathwayPages page)
        {
            //Since the user can press exit on the diag window whil at screen is in a differnt thread
            //Make sure we run this on the UI for this frame if needed
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the page change. The return stops the
                // calling thread from touching the controls itself.
                Invoke(new MethodInvoker(() => ShowPage(page)));
                return;
            }

            // The previous page control is removed from the tile panel before the new one is
            // built, so only one page is hosted at a time.
            c_TilePnl.Controls.Clear();

            switch (page)
            {
                case PathwayPages.Activity:
                    // The Activity page hides Back and Next because the user moves on by clicking
                    // a tile.
                    _CurrentControl = new ActivityPathwayControl(_PathwayMode);
                    (_CurrentControl as ActivityPathwayControl).OnActivitySelected += TELBEZOPathwayWizardFrm_OnActivitySelected;
                    ShowBack = false;
                    ShowNext = false;
                    c_ActivityHeaderLbl.Focus();
                    break;

                case PathwayPages.Product:
                    // The Product page receives the program, suite and activity chosen so far.
                    _CurrentControl = new ProductPathwayControl(_PathwayMode, _SelectedProgram, _SelectedSuite, _SelectedActivity);
                    (_CurrentControl as ProductPathwayControl).OnProductSelected += TELBEZOPathwayWizardFrm_OnProductSelected;
                    ShowNext = false;
                    ShowBack = true;
                    c_ProductHeaderLbl.Focus();
                    break;

                case PathwayPages.Program:
                    // The Program page gets the activity both in its constructor and through
                    // CurrentActivity.
                    _CurrentControl = new ProgramPathwayControl(_PathwayMode, _SelectedActivity);
                    (_CurrentControl as ProgramPathwayControl).OnProgramSelected += TELBEZOPathwayWizardFrm_OnProgramSelected;
                    (_CurrentControl as ProgramPathwayControl).CurrentActivity = _SelectedActivity;
                    ShowBack = true;
                    ShowNext = false;
                    c_ProgramHeaderLbl.Focus();
                    break;

                case PathwayPages.Suite:
                    _CurrentControl = new SuitePathwayControl(_PathwayMode, _SelectedActivity, _SelectedProgram);
                    (_CurrentControl as SuitePathwayControl).SuiteChosen += TELBEZOPathwayWizardFrm_SuiteChosen;
                    ShowBack = true;
                    ShowNext = false;
                    c_SuiteHeaderLbl.Focus();
                    break;

                case PathwayPages.Confirm:
                    // Confirm and Launch subscribe to no selection event; the user moves past them
                    // with Next, through OnNextClicked.
                    _CurrentControl = new ConfirmPathwayControl(_PathwayMode);
                    ShowBack = true;
                    ShowNext = true;
                    c_ConfirmHeaderLbl.Focus();
                    break;

                case PathwayPages.Launch:
                    _CurrentControl = new LaunchPathwayControl(_PathwayMode);
                    ShowBack = true;
                    ShowNext = true;
                    c_LaunchHeaderLbl.Focus();
                    break;

                case PathwayPages.Results:
                    //The results page is shown maximized and without a border
                    FormBorderStyle = FormBorderStyle.None;
                    // The Results page switches the form to borderless and maximized and drops
                    // TopMost.
                    WindowState = FormWindowState.Maximized;
                    TopMost = false;
                    WindowState = FormWindowState.Maximized;

                    // Back and Next are hidden on Results, so the wizard cannot be navigated from
                    // here.
                    _CurrentControl = new ResultPathwayControl(_PathwayMode);
                    ShowBack = false;
                    ShowNext = false;
                    break;

                default:
                    // An unknown page leaves the tile panel empty, and the block below is skipped.
                    _CurrentControl = null;
                    break;
            }

            if ( _CurrentControl != null)
            {
                // all user controls should have the same color as the form to give to the impression of the same control
                _CurrentControl.BackColor = c_ContentPnl.BackColor;
                // Matching the content panel's color and docking to fill makes the page look like
                // part of the form.
                _CurrentControl.Dock = DockStyle.Fill;
                c_TilePnl.Controls.Add(_CurrentControl);
                // Localization runs after the control is added, and applies to each newly built
                // page.
                TELBEZOControlLocalizationManager.ControlLocalize(_CurrentControl);
            }

            // Scrolls the form back to the top after every page change.
            this.AutoScrollPosition = new System.Drawing.Point(0, 0);
        }

        #endregion

        #region Launch Exam

        /// <summary>
        /// Launch the exam we have obtained an access token and package.
        /// </summary>
        private OperationResult OnLaunchExam(object objData)
        {
            OperationResult Result;

            // Turns the Launch page's boolean result into an OperationResult for
            // ExecuteWaitModeMethod. On failure the Launch page stays in charge of what the user
            // sees next.
            if ((_CurrentControl as LaunchPathwayControl).LaunchExam() == true)
            {
                Result = OperationResult.CreateSuccessResult(true);
            }
            else
            {
                //Error occured, we let the page decide what happens next.
                Result = OperationResult.CreateFailedResult(false);
            }

            return Result;
        }

        /// <summary>
        ///     This method closes the form and sets the dialog result to OK
        /// </summary>
        private void FinishForm()
        {
            // DialogResult is set before Close so that a caller using ShowDialog receives OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion Launch Exam

        #region Form Control

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call, not when running
            // from the finalizer.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PathwayWizardFrm));
            this.c_ContentPnl = new TableLayoutPanel();
            this.c_HeaderLbl = new Label();
            this.c_GoldBorderPnl = new Panel();
            this.c_NavPnl = new TableLayoutPanel();
            this.c_ResultsHeaderLbl = new TransparentLabel();
            this.c_LaunchHeaderLbl = new TransparentLabel();
            this.c_ConfirmHeaderLbl = new TransparentLabel();
            this.c_ActivityHeaderLbl = new TransparentLabel();
            this.c_ProgramHeaderLbl = new TransparentLabel();
            this.c_SuiteHeaderLbl = new TransparentLabel();
            this.c_ProductHeaderLbl = new TransparentLabel();
            this.c_TilePnl = new Panel();
            this.c_ContentPnl.SuspendLayout();
            this.c_NavPnl.SuspendLayout();
            base.SuspendLayout();
            this.c_ContentPnl.BackColor = System.Drawing.Color.FromArgb(3, 61, 107);
            this.c_ContentPnl.ColumnCount = 3;
            this.c_ContentPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200f));
            this.c_ContentPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 2f));
            this.c_ContentPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 822f));
            this.c_ContentPnl.Controls.Add(this.c_HeaderLbl, 0, 1);
            this.c_ContentPnl.Controls.Add(this.c_GoldBorderPnl, 1, 3);
            this.c_ContentPnl.Controls.Add(this.c_NavPnl, 0, 3);
            this.c_ContentPnl.Controls.Add(this.c_TilePnl, 2, 2);
            this.c_ContentPnl.Dock = DockStyle.Fill;
            this.c_ContentPnl.Font = new System.Drawing.Font("Segoe UI Semilight", 16f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.c_ContentPnl.ForeColor = System.Drawing.Color.White;
            this.c_ContentPnl.Location = new System.Drawing.Point(0, 0);
            this.c_ContentPnl.Margin = new Padding(0);
            this.c_ContentPnl.MaximumSize = new System.Drawing.Size(1024, 647);
            this.c_ContentPnl.MinimumSize = new System.Drawing.Size(1024, 647);
            this.c_ContentPnl.Name = "c_ContentPnl";
            this.c_ContentPnl.RowCount = 4;
            this.c_ContentPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 16f));
            this.c_ContentPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 41f));
            this.c_ContentPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 5f));
            this.c_ContentPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 585f));
            this.c_ContentPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.c_ContentPnl.Size = new System.Drawing.Size(1024, 647);
            this.c_ContentPnl.TabIndex = 2;
            this.c_HeaderLbl.AutoSize = true;
            this.c_ContentPnl.SetColumnSpan(this.c_HeaderLbl, 3);
            this.c_HeaderLbl.Font = new System.Drawing.Font("Segoe UI Semilight", 22f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.c_HeaderLbl.Location = new System.Drawing.Point(3, 16);
            this.c_HeaderLbl.Name = "c_HeaderLbl";
            this.c_HeaderLbl.Size = new System.Drawing.Size(127, 41);
            this.c_HeaderLbl.TabIndex = 0;
            this.c_HeaderLbl.Tag = "Label_PathwayWizard_Header";
            this.c_HeaderLbl.Text = "pathway";
            this.c_GoldBorderPnl.BackColor = System.Drawing.Color.FromArgb(255, 192, 0);
            this.c_GoldBorderPnl.Dock = DockStyle.Fill;
            this.c_GoldBorderPnl.ForeColor = System.Drawing.Color.White;
            this.c_GoldBorderPnl.Location = new System.Drawing.Point(200, 62);
            this.c_GoldBorderPnl.Margin = new Padding(0, 0, 0, 35);
            this.c_GoldBorderPnl.Name = "c_GoldBorderPnl";
            this.c_GoldBorderPnl.Size = new System.Drawing.Size(2, 550);
            this.c_GoldBorderPnl.TabIndex = 2;
            this.c_NavPnl.AutoSize = true;
            this.c_NavPnl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.c_NavPnl.ColumnCount = 1;
            this.c_NavPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200f));
            this.c_NavPnl.Controls.Add(this.c_ResultsHeaderLbl, 0, 6);
            this.c_NavPnl.Controls.Add(this.c_LaunchHeaderLbl, 0, 5);
            this.c_NavPnl.Controls.Add(this.c_ConfirmHeaderLbl, 0, 4);
            this.c_NavPnl.Controls.Add(this.c_ActivityHeaderLbl, 0, 0);
            this.c_NavPnl.Controls.Add(this.c_ProgramHeaderLbl, 0, 1);
            this.c_NavPnl.Controls.Add(this.c_SuiteHeaderLbl, 0, 2);
            this.c_NavPnl.Controls.Add(this.c_ProductHeaderLbl, 0, 3);
            this.c_NavPnl.Dock = DockStyle.Fill;
            this.c_NavPnl.ForeColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.c_NavPnl.Location = new System.Drawing.Point(20, 62);
            this.c_NavPnl.Margin = new Padding(20, 0, 0, 0);
            this.c_NavPnl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_NavPnl.Name = "c_NavPnl";
            this.c_NavPnl.RowCount = 7;
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.RowStyles.Add(new RowStyle());
            this.c_NavPnl.Size = new System.Drawing.Size(180, 585);
            this.c_NavPnl.TabIndex = 3;
            this.c_ResultsHeaderLbl.AccessibleName = "link";
            this.c_ResultsHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_ResultsHeaderLbl.AutoSize = true;
            this.c_ResultsHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_ResultsHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_ResultsHeaderLbl.IsLink = true;
            this.c_ResultsHeaderLbl.Location = new System.Drawing.Point(3, 96);
            this.c_ResultsHeaderLbl.Margin = new Padding(3, 15, 3, 0);
            this.c_ResultsHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ResultsHeaderLbl.Name = "c_ResultsHeaderLbl";
            this.c_ResultsHeaderLbl.ReadOnly = true;
            this.c_ResultsHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_ResultsHeaderLbl.ShowMouseFocus = true;
            this.c_ResultsHeaderLbl.Size = new System.Drawing.Size(106, 0);
            this.c_ResultsHeaderLbl.TabIndex = 6;
            this.c_ResultsHeaderLbl.Tag = "Label_ConfirmPathway_Header_Results";
            this.c_ResultsHeaderLbl.Text = "results";
            this.c_ResultsHeaderLbl.Click += new EventHandler(this.c_ResultsHeaderLbl_Click);
            this.c_LaunchHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_LaunchHeaderLbl.AutoSize = true;
            this.c_LaunchHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_LaunchHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_LaunchHeaderLbl.IsLink = true;
            this.c_LaunchHeaderLbl.Location = new System.Drawing.Point(3, 81);
            this.c_LaunchHeaderLbl.Margin = new Padding(3, 15, 3, 0);
            this.c_LaunchHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_LaunchHeaderLbl.Name = "c_LaunchHeaderLbl";
            this.c_LaunchHeaderLbl.ReadOnly = true;
            this.c_LaunchHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_LaunchHeaderLbl.ShowMouseFocus = true;
            this.c_LaunchHeaderLbl.Size = new System.Drawing.Size(165, 0);
            this.c_LaunchHeaderLbl.TabIndex = 5;
            this.c_LaunchHeaderLbl.Tag = "Label_ConfirmPathway_Header_Launch";
            this.c_LaunchHeaderLbl.Text = "launch exam";
            this.c_LaunchHeaderLbl.Click += new EventHandler(this.c_LaunchHeaderLbl_Click);
            this.c_ConfirmHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_ConfirmHeaderLbl.AutoSize = true;
            this.c_ConfirmHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_ConfirmHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_ConfirmHeaderLbl.IsLink = true;
            this.c_ConfirmHeaderLbl.Location = new System.Drawing.Point(3, 66);
            this.c_ConfirmHeaderLbl.Margin = new Padding(3, 15, 3, 0);
            this.c_ConfirmHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ConfirmHeaderLbl.Name = "c_ConfirmHeaderLbl";
            this.c_ConfirmHeaderLbl.ReadOnly = true;
            this.c_ConfirmHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_ConfirmHeaderLbl.ShowMouseFocus = true;
            this.c_ConfirmHeaderLbl.Size = new System.Drawing.Size(175, 0);
            this.c_ConfirmHeaderLbl.TabIndex = 4;
            this.c_ConfirmHeaderLbl.Tag = "Label_ConfirmPathway_Header_Confirm";
            this.c_ConfirmHeaderLbl.Text = "confirm exam";
            this.c_ConfirmHeaderLbl.Click += new EventHandler(this.c_ConfirmHeaderLbl_Click);
            this.c_ActivityHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_ActivityHeaderLbl.AutoSize = true;
            this.c_ActivityHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_ActivityHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_ActivityHeaderLbl.IsLink = true;
            this.c_ActivityHeaderLbl.Location = new System.Drawing.Point(3, 3);
            this.c_ActivityHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ActivityHeaderLbl.Name = "c_ActivityHeaderLbl";
            this.c_ActivityHeaderLbl.ReadOnly = true;
            this.c_ActivityHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_ActivityHeaderLbl.ShowMouseFocus = true;
            this.c_ActivityHeaderLbl.Size = new System.Drawing.Size(111, 0);
            this.c_ActivityHeaderLbl.TabIndex = 0;
            this.c_ActivityHeaderLbl.Tag = "Label_PathwayWizard_Header_Activity";
            this.c_ActivityHeaderLbl.Text = "activity";
            this.c_ActivityHeaderLbl.Click += new EventHandler(this.c_ActivityHeaderLbl_Click);
            this.c_ProgramHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_ProgramHeaderLbl.AutoSize = true;
            this.c_ProgramHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_ProgramHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_ProgramHeaderLbl.IsLink = true;
            this.c_ProgramHeaderLbl.Location = new System.Drawing.Point(3, 21);
            this.c_ProgramHeaderLbl.Margin = new Padding(3, 15, 3, 0);
            this.c_ProgramHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ProgramHeaderLbl.Name = "c_ProgramHeaderLbl";
            this.c_ProgramHeaderLbl.ReadOnly = true;
            this.c_ProgramHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_ProgramHeaderLbl.ShowMouseFocus = true;
            this.c_ProgramHeaderLbl.Size = new System.Drawing.Size(129, 0);
            this.c_ProgramHeaderLbl.TabIndex = 1;
            this.c_ProgramHeaderLbl.Tag = "Label_PathwayWizard_Header_Program";
            this.c_ProgramHeaderLbl.Text = "program";
            this.c_ProgramHeaderLbl.Click += new EventHandler(this.c_ProgramHeaderLbl_Click);
            this.c_SuiteHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_SuiteHeaderLbl.AutoSize = true;
            this.c_SuiteHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_SuiteHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_SuiteHeaderLbl.IsLink = true;
            this.c_SuiteHeaderLbl.Location = new System.Drawing.Point(3, 36);
            this.c_SuiteHeaderLbl.Margin = new Padding(3, 15, 3, 0);
            this.c_SuiteHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_SuiteHeaderLbl.Name = "c_SuiteHeaderLbl";
            this.c_SuiteHeaderLbl.ReadOnly = true;
            this.c_SuiteHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_SuiteHeaderLbl.ShowMouseFocus = true;
            this.c_SuiteHeaderLbl.Size = new System.Drawing.Size(90, 0);
            this.c_SuiteHeaderLbl.TabIndex = 2;
            this.c_SuiteHeaderLbl.Tag = "Label_PathwayWizard_Header_Suite";
            this.c_SuiteHeaderLbl.Text = "suite";
            this.c_SuiteHeaderLbl.Click += new EventHandler(this.c_SuiteHeaderLbl_Click);
            this.c_ProductHeaderLbl.AccessibleRole = AccessibleRole.Link;
            this.c_ProductHeaderLbl.AutoSize = true;
            this.c_ProductHeaderLbl.BorderStyle = BorderStyle.None;
            this.c_ProductHeaderLbl.ForeColor = System.Drawing.Color.Yellow;
            this.c_ProductHeaderLbl.IsLink = true;
            this.c_ProductHeaderLbl.Location = new System.Drawing.Point(3, 51);
            this.c_ProductHeaderLbl.Margin = new Padding(3, 15, 3, 0);
            this.c_ProductHeaderLbl.MaximumSize = new System.Drawing.Size(200, 0);
            this.c_ProductHeaderLbl.Name = "c_ProductHeaderLbl";
            this.c_ProductHeaderLbl.ReadOnly = true;
            this.c_ProductHeaderLbl.ScrollBars = RichTextBoxScrollBars.None;
            this.c_ProductHeaderLbl.ShowMouseFocus = true;
            this.c_ProductHeaderLbl.Size = new System.Drawing.Size(121, 0);
            this.c_ProductHeaderLbl.TabIndex = 3;
            this.c_ProductHeaderLbl.Tag = "Label_PathwayWizard_Header_Product";
            this.c_ProductHeaderLbl.Text = "product";
            this.c_ProductHeaderLbl.Click += new EventHandler(this.c_ProductHeaderLbl_Click);
            this.c_TilePnl.Dock = DockStyle.Fill;
            this.c_TilePnl.Location = new System.Drawing.Point(202, 57);
            this.c_TilePnl.Margin = new Padding(0);
            this.c_TilePnl.Name = "c_TilePnl";
            this.c_ContentPnl.SetRowSpan(this.c_TilePnl, 2);
            this.c_TilePnl.Size = new System.Drawing.Size(822, 590);
            this.c_TilePnl.TabIndex = 6;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(1008, 729);
            this.ControlBox = false;
            this.Controls.Add(this.c_ContentPnl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.Name = "TELBEZOPathwayWizardFrm";
            base.Text = "TELBEZOPathwayWizardFrm";
            this.TopMost = false;
            this.WindowState = FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.c_ContentPnl, 0);
            this.c_ContentPnl.ResumeLayout(false);
            this.c_ContentPnl.PerformLayout();
            this.c_NavPnl.ResumeLayout(false);
            this.c_NavPnl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Current Page user is on, used for naviation
        /// </summary>
        private PathwayPages _CurrentPage { get; set; }
        /// <summary>
        /// Set only by the constructor. It is passed to every page control and to the certification
        /// filter in SetDefaultActivity.
        /// </summary>
        private ObvorixTestCenterFrameworkDefines.PathwayModes _PathwayMode { get; set; }

        /// <summary>
        /// Current control being displayed in the center tile space
        /// </summary>
        private TELBEZOFrameworkBaseControl _CurrentControl { get; set; }

        /// <summary>
        /// Thr activity selected by the user
        /// </summary>
        private PathwayActivities _SelectedActivity { get; set; }

        /// <summary>
        /// The program selected by the user
        /// </summary>
        private Program _SelectedProgram { get; set; }

        /// <summary>
        /// The suite selected by the user
        /// </summary>
        private Suite _SelectedSuite { get; set; }

        /// <summary>
        /// The product selected by the user
        /// </summary>
        private Product _SelectedProduct { get; set; }

        /// <summary>
        /// The exam version of the product selected by the user
        /// </summary>
        private ExamVersion _SelectedExamVersion { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// A timer used to add a millisecond delay between tile clickst
        /// </summary>
        private Timer _TileClickWaitTimer;

        /// <summary>
        /// Trigger to let us know we are processing the last click event
        /// </summary>
        private bool _ProcessingLastClick { get; set; }

        #endregion        

        #region Controls

        /// <summary>
        /// Container for designer components. Dispose checks it for null before disposing.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel c_ContentPnl;
        private Label c_HeaderLbl;
        private Panel c_GoldBorderPnl;
        private TableLayoutPanel c_NavPnl;
        /// <summary>
        /// The step headers double as navigation links: their ForeColor, set by
        /// ConfigureHeaderLabels, decides whether a click or hover does anything.
        /// </summary>
        private TransparentLabel c_ActivityHeaderLbl;
        private TransparentLabel c_ProgramHeaderLbl;
        private TransparentLabel c_SuiteHeaderLbl;
        private TransparentLabel c_ProductHeaderLbl;
        /// <summary>
        /// Hosts exactly one page control at a time, swapped by ShowPage.
        /// </summary>
        private Panel c_TilePnl;
        private TransparentLabel c_ConfirmHeaderLbl;
        private TransparentLabel c_LaunchHeaderLbl;
        private TransparentLabel c_ResultsHeaderLbl;

        #endregion
    }
}
