/*
 * Runs a step-by-step install wizard whose current page is held in a WizardStep value. Next and
 * Back add or subtract one from that value, and SetWizardStep hides every page, shows the matching
 * one and sets which navigation buttons are visible. When the progress page becomes visible, its
 * VisibleChanged handler starts a background Task. That Task merges the configuration, runs the
 * install helper, and then moves the wizard to Finish or Error. SetWizardStep, HidePanels,
 * SetPanel and UpdatePercentage re-invoke themselves on the UI thread, so the Task can call them
 * directly. Choosing a language writes it to the configuration, reloads settings and re-applies
 * all localized texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.Data.Enums;
using Obvorix.InstallerFramework.Common;
using CompassLocal.Installer.Controls;

namespace CompassLocal.Installer
{
    public partial class InstallForm : Form
    {
        /// <summary>
        /// Used only when the parsed arguments supply no installation path.
        /// </summary>
        private const string DefaultPath = @"C:\Obvorix\Compass";

        /// <summary>
        /// The declared order matters, because Next and Back move by one value. Welcome leads to
        /// FileSelect and then Progress, while Finish and Error are set only by the install task.
        /// </summary>
        enum WizardStep
        {
            Welcome,
            FileSelect,
            Progress,
            Finish,
            Error
        }

        /// <summary>
        /// Changed only inside SetWizardStep.
        /// </summary>
        private WizardStep _currentStep = WizardStep.Welcome;
        private ArgumentParser Instructions { get; set; }

        public InstallForm(ArgumentParser instructions)
        {
            // The designer controls must exist before the languages are loaded and before handlers
            // are attached to them.
            InitializeComponent();
            Instructions = instructions;
            // Settings are loaded from the installer's directory first, because SetLanguage,
            // called from LoadLanguages, uses their configuration manager.
            TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(
                ReflectionUtilities.GetCurrentExecutingDirectory(), true);
            LoadLanguages();
            // The progress page becoming visible is what triggers the install. There is no
            // explicit start call.
            c_ProgressCntrl.VisibleChanged += c_ProgressCntrl_VisibleChanged;
            c_WelcomeCntrl.LanguageChanged += c_WelcomeCntrl_LanguageChanged;
            c_FileSelectCntrl.PathValue = Instructions.InstallationPath ?? DefaultPath;
            // Also hides Back and Finish for the first page.
            SetWizardStep(WizardStep.Welcome);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Splash.Splash.CloseSplashScreen();
            Icon = Properties.Resources.Icon;
        }

        private void c_BackBtn_Click(object sender, EventArgs e)
        {
            // Back is shown only on FileSelect, so in practice this returns to Welcome.
            SetWizardStep(_currentStep - 1);
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            // Cancel is visible only on Welcome and FileSelect, so a running install cannot be
            // cancelled from here.
            var result = MessageBox.Show(this, LocalizationManager.localStrings.Installer_CancelInstall,
                LocalizationManager.localStrings.General_Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            if (result == DialogResult.Yes)
                Close();
        }

        /// <summary>
        /// Finish is shown on both the Finish and Error pages and simply closes the form.
        /// </summary>
        private void c_FinishBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Draws a dark grey separator along the top of the button bar, inset 5 pixels at each end
        /// and 1 pixel down.
        /// </summary>
        private void c_NavigationPnl_Paint(object sender, PaintEventArgs e)
        {
            using (var g = c_NavigationPnl.CreateGraphics())
            {
                var rect = c_NavigationPnl.DisplayRectangle;
                var pointStart = new Point(rect.Left + 5, rect.Top + 1);
                var pointEnd = new Point(rect.Right - 5, rect.Top + 1);
                var pen = new Pen(Color.DarkGray);
                g.DrawLine(pen, pointStart, pointEnd);
            }
        }

        private void c_NextBtn_Click(object sender, EventArgs e)
        {
            // Moving from FileSelect lands on Progress, which starts the install through the
            // visibility handler.
            SetWizardStep(_currentStep + 1);
        }

        private void c_ProgressCntrl_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when HidePanels hides this page, so the install starts
            // only on the change to visible.
            if (c_ProgressCntrl.Visible)
            {
                // Repaints synchronously so the progress page is drawn before the install work
                // starts.
                Refresh();
                // The path is captured on the UI thread before the task is created.
                var installPath = c_FileSelectCntrl.PathValue;
                var task = new Task(() =>
                {
                    Instructions.InstallationPath = installPath;
                    try
                    {
                        // The configuration is merged into the target before the install runs. An
                        // exception from either step skips Finish and goes to the catch.
                        ConfigHandler.MergeConfigFiles(installPath);
                        InstallConsole();
                        SetWizardStep(WizardStep.Finish);
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                        if (!message.IsNullOrEmptyTrim())
                        {
                            if (message.Contains(")"))
                            {
                                // Keeps only the text after the last ')'. For example, "Copy
                                // failed (code 5) Access denied" becomes " Access denied".
                                message = message.Substring(message.LastIndexOf(')') + 1);
                            }

                            // ErrorText belongs to a UI control, so it is set through Invoke from
                            // the task thread.
                            Invoke((Action) (() => { c_ErrorCntrl.ErrorText = message; }));
                        }
                        else
                        {
                            Invoke((Action) (() => { c_ErrorCntrl.ErrorText = LocalizationManager.localStrings.Installer_GeneralError; }));
                        }

                        // SetWizardStep marshals itself, so it is called directly from the task.
                        SetWizardStep(WizardStep.Error);
                    }
                });
                task.Start();
            }
        }

        private void c_WelcomeCntrl_LanguageChanged(object sender, EventArgs e)
        {
            // SelectedLanguage holds either a value from the language dictionary or the string
            // "ENU", as set by LoadLanguages. Its string form is passed on as the language code.
            var language = c_WelcomeCntrl.SelectedLanguage.ToString();
            SetLanguage(language);
            LocalizeForm();
        }

        private void SetLanguage(string languageCode)
        {
            // The configuration is saved only when UpdateLanguage returns a result that is neither
            // null nor failed. The reload below runs in both cases.
            if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.UpdateLanguage(languageCode)
                .IsNullOrFailed() == false)
            {
                TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
            }

            TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(
                ReflectionUtilities.GetCurrentExecutingDirectory(),
                false);
        }

        private void LocalizeForm()
        {
            // Re-applies every visible text after a language change. Next and Back get their arrow
            // characters appended here.
            Text = LocalizationManager.localStrings.Installer_Wizard_MainForm_Header;
            c_FinishBtn.Text = LocalizationManager.localStrings.General_Finish;
            c_CancelBtn.Text = LocalizationManager.localStrings.General_Cancel;
            c_NextBtn.Text = LocalizationManager.localStrings.General_Next + " >";
            c_BackBtn.Text = "< " + LocalizationManager.localStrings.General_Back;
            c_WelcomeCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_Welcome_Header;
            c_WelcomeCntrl.BodyText = LocalizationManager.localStrings.Installer_Wizard_Welcome_Body + " " +
                                      LocalizationManager.localStrings.Installer_Wizard_Welcome_SelectLanguageInstruction;
            // Nested controls are found by name. If "panelMain" or "groupBoxLanguage" is not
            // present, the indexer yields null and this line throws.
            c_WelcomeCntrl.Controls["panelMain"].Controls["groupBoxLanguage"].Text =
                LocalizationManager.localStrings.Installer_Wizard_Welcome_SelectLanguage;
            c_FinishCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_Finish_Header;
            c_FinishCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_Finish_SubHeader;
            c_FinishCntrl.BodyText = LocalizationManager.localStrings.Installer_Wizard_Finish_Body;
            c_FileSelectCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_FileSelect_Header;
            c_FileSelectCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_FileSelect_SubHeader;
            c_FileSelectCntrl.PathText = LocalizationManager.localStrings.Installer_Wizard_FileSelect_Path + ":";
            c_FileSelectCntrl.Controls["panelMain"].Controls["groupBoxSelectPath"].Text =
                LocalizationManager.localStrings.Installer_Wizard_FileSelect_SelectPath;
            c_ErrorCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_ErrorCntrl_Header;
            c_ErrorCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_ErrorCntrl_SubHeader;
            c_ProgressCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_Progress_Header;
            c_ProgressCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_Progress_SubHeader;
            c_ProgressCntrl.ProgressText = LocalizationManager.localStrings.Installer_Wizard_Progress_Progress + ":";
        }

        /// <summary>
        /// The sender must be an InstallHelper. The event arrives on the install task's thread, and
        /// UpdatePercentage marshals it.
        /// </summary>
        private void helper_OnPercentUpdated(object sender, EventArgs e)
        {
            UpdatePercentage(((InstallHelper) sender).PercentComplete);
        }

        /// <summary>
        /// All five pages are undocked and hidden, so only the page SetPanel docks fills the main
        /// panel.
        /// </summary>
        private void HidePanels()
        {
            if (InvokeRequired)
            {
                Invoke((Action) (() => { HidePanels(); }));
                return;
            }

            c_WelcomeCntrl.Dock = DockStyle.None;
            c_WelcomeCntrl.Visible = false;
            c_ProgressCntrl.Dock = DockStyle.None;
            c_ProgressCntrl.Visible = false;
            c_FileSelectCntrl.Dock = DockStyle.None;
            c_FileSelectCntrl.Visible = false;
            c_FinishCntrl.Dock = DockStyle.None;
            c_FinishCntrl.Visible = false;
            c_ErrorCntrl.Dock = DockStyle.None;
            c_ErrorCntrl.Visible = false;
        }

        private void InstallConsole()
        {
            // The helper installs into the path currently shown in the file-select page.
            var helper = new CompassInstallHelper(c_FileSelectCntrl.PathValue);
            helper.OnPercentUpdated += helper_OnPercentUpdated;
            // Runs synchronously on the install task, so percentage events arrive on that thread. A
            // failed step ends on the error page through the task's catch.
            var result = helper.PerformInstall("CompassLocal.Installer");
            // A failed result becomes an exception carrying ResultValue when it is a string,
            // otherwise an empty message. The task's catch then shows the general error text for
            // an empty message.
            if (result.Failed)
                throw new Exception(result.ResultValue as string ?? string.Empty);
        }

        private void LoadLanguages()
        {
            // Dictionary keys are language display texts. The current culture's code is turned
            // into such a text and looked up.
            Dictionary<string, object> dict = LocalizationManager.GetLanguageList();
            c_WelcomeCntrl.LanguageOptions = dict;
            Languages languageCode = LocalizationManager.GetCurrentCultureLanguageCode();
            string key = LocalizationManager.GetLanguageTextFromLanguageCode(languageCode);
            // If the culture's language is not in the list, English (ENU) is both selected and
            // applied.
            if (!(dict.ContainsKey(key)))
            {
                c_WelcomeCntrl.SelectedLanguage = Languages.ENU.ToString();
                SetLanguage(Languages.ENU.ToString());
            }
            else
            {
                c_WelcomeCntrl.SelectedLanguage = dict[key];
                SetLanguage(languageCode.ToString());
            }

            // Runs after SetLanguage so the texts come from the newly applied language.
            LocalizeForm();
        }

        private void SetPanel(Control control)
        {
            if (InvokeRequired)
            {
                Invoke((Action) (() => { SetPanel(control); }));
                return;
            }

            // BringToFront before Fill puts this page on top of the other pages inside the main
            // panel.
            control.BringToFront();
            control.Dock = DockStyle.Fill;
            control.Visible = true;
        }

        private void SetWizardStep(WizardStep wizardStep)
        {
            if (InvokeRequired)
            {
                // Re-enters on the UI thread with the same step and returns, so the body below
                // always runs on the UI thread.
                Invoke((Action) (() => { SetWizardStep(wizardStep); }));
                return;
            }

            _currentStep = wizardStep;
            // Layout is suspended while the pages and buttons change and resumed once the new page
            // is set.
            SuspendLayout();
            HidePanels();
            Control panel;
            switch (wizardStep)
            {
                case WizardStep.Welcome:
                    panel = c_WelcomeCntrl;
                    c_BackBtn.Visible = false;
                    c_CancelBtn.Visible = true;
                    c_NextBtn.Visible = true;
                    c_FinishBtn.Visible = false;
                    break;
                case WizardStep.FileSelect:
                    panel = c_FileSelectCntrl;
                    c_BackBtn.Visible = true;
                    c_CancelBtn.Visible = true;
                    c_NextBtn.Visible = true;
                    c_FinishBtn.Visible = false;
                    break;
                case WizardStep.Progress:
                    panel = c_ProgressCntrl;
                    c_BackBtn.Visible = false;
                    c_CancelBtn.Visible = false;
                    c_NextBtn.Visible = false;
                    c_FinishBtn.Visible = false;
                    break;
                case WizardStep.Finish:
                    panel = c_FinishCntrl;
                    c_BackBtn.Visible = false;
                    c_CancelBtn.Visible = false;
                    c_NextBtn.Visible = false;
                    c_FinishBtn.Visible = true;
                    // Enter now triggers Finish, which closes the form.
                    AcceptButton = c_FinishBtn;
                    break;
                case WizardStep.Error:
                    panel = c_ErrorCntrl;
                    c_BackBtn.Visible = false;
                    c_CancelBtn.Visible = false;
                    c_NextBtn.Visible = false;
                    c_FinishBtn.Visible = true;
                    AcceptButton = c_BackBtn;
                    break;
                // Covers values outside the five named steps. It shows the error page and relabels
                // Finish as Close.
                default:
                    panel = c_ErrorCntrl;
                    c_BackBtn.Visible = false;
                    c_CancelBtn.Visible = false;
                    c_NextBtn.Visible = false;
                    c_FinishBtn.Visible = true;
                    c_FinishBtn.Text = LocalizationManager.localStrings.General_Close;
                    AcceptButton = c_FinishBtn;
                    break;
            }

            SetPanel(panel);
            ResumeLayout();
        }

        private void UpdatePercentage(int percentage)
        {
            // Checks and invokes on the progress control itself, because percentage events arrive
            // from the install task.
            if (c_ProgressCntrl.InvokeRequired)
            {
                c_ProgressCntrl.Invoke((Action) (() => { UpdatePercentage(percentage); }));
                return;
            }

            c_ProgressCntrl.InstallPercentage = percentage;
        }
    }
}
