/*
 * Runs a five-step install wizard whose step panels are stacked inside the main panel, with one
 * shown at a time. SetWizardStep is the single place that changes the step: it hides every panel
 * through HidePanels, picks the buttons for the step, and docks the chosen panel through SetPanel.
 * The constructor loads settings and languages, fills in the install path and opens at Welcome.
 * When the progress panel becomes visible, the install runs on a background Task. That task, its
 * fault continuation and the percentage callback reach the UI only through Invoke or through
 * methods that re-invoke themselves on the UI thread.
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
using EllaRen.UI.Installer;

using ConsoleInstaller.Properties;

namespace ConsoleInstaller
{
    public partial class InstallForm : Form
    {
        /// <summary>
        /// Back and Next add or subtract one from the current step, so these integer values set the
        /// wizard order: Next from FileSelect (1) gives Progress (2), which starts the install.
        /// </summary>
        private enum WizardStep
        {
            Welcome = 0,
            FileSelect = 1,
            Progress = 2,
            Finish = 3,
            Error = 4
        }

        /// <summary>
        /// Used only when the parsed instructions carry no installation path.
        /// </summary>
        private const string DefaultPath = @"C:\Obvorix\Console";

        /// <summary>
        /// Written only by SetWizardStep on the UI thread; Back and Next read it to compute the
        /// neighbouring step.
        /// </summary>
        private WizardStep _currentStep;

        public InstallForm(ArgumentParser instructions)
        {
            // Must come first, because every later step uses the controls created by the designer
            // code.
            this.InitializeComponent();

            this.Instructions = instructions;

            // Settings must be initialized before LoadLanguages, because SetLanguage updates and
            // saves through this same instance.
            TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(ReflectionUtilities.GetCurrentExecutingDirectory(), true);

            // Also runs LocalizeForm, so the controls are relabelled before the form is first
            // shown.
            this.LoadLanguages();

            // The install is started from this handler, not from the Next button itself.
            this.c_ProgressCntrl.VisibleChanged += this.c_ProgressCntrl_VisibleChanged;
            this.c_WelcomeCntrl.LanguageChanged += this.c_WelcomeCntrl_LanguageChanged;

            // A path from the instructions takes priority; otherwise the default path is offered.
            this.c_FileSelectCntrl.PathValue = this.Instructions.InstallationPath ?? DefaultPath;

            this.SetWizardStep(WizardStep.Welcome);
        }

        private ArgumentParser Instructions { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The splash stays up through the constructor's settings and language work and closes
            // only once the form loads.
            Splash.Splash.CloseSplashScreen();

            this.Icon = Resources.Icon;
        }

        private void c_BackBtn_Click(object sender, EventArgs e)
        {
            // Back is visible only on FileSelect, so in practice this goes from FileSelect (1) to
            // Welcome (0).
            this.SetWizardStep(this._currentStep - 1);
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            // Answering No leaves the wizard on its current step.
            if (MessageBox.Show(this, LocalizationManager.localStrings.Installer_CancelInstall, LocalizationManager.localStrings.General_Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                this.Close();
            }
        }

        private void c_FinishBtn_Click(object sender, EventArgs e)
        {
            // The Finish button is shown on both the Finish and Error steps, so it closes the form
            // after either outcome.
            this.Close();
        }

        private void c_NavigationPnl_Paint(object sender, PaintEventArgs e)
        {
            // Draws a dark grey separator 1 px below the strip's top edge, inset 5 px at each end;
            // for the designer width of 591 it runs from x=5 to x=586.
            using (Graphics graphics = this.c_NavigationPnl.CreateGraphics())
            {
                var displayRect = this.c_NavigationPnl.DisplayRectangle;

                var p1 = new Point(displayRect.Left + 5, displayRect.Top + 1);
                var p2 = new Point(displayRect.Right - 5, displayRect.Top + 1);

                var pen = new Pen(Color.DarkGray);

                graphics.DrawLine(pen, p1, p2);
            }
        }

        private void c_NextBtn_Click(object sender, EventArgs e)
        {
            // Welcome (0) goes to FileSelect (1); FileSelect goes to Progress (2). Next is hidden
            // on every later step.
            this.SetWizardStep(this._currentStep + 1);
        }

        private void c_ProgressCntrl_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the panel is hidden; only showing it starts the
            // install.
            if (this.c_ProgressCntrl.Visible)
            {
                // Paints the progress panel before the worker begins.
                this.Refresh();

                // This body runs off the UI thread, so every control write inside it goes through
                // Invoke or through a method that marshals itself.
                var installerTask = new Task(() =>
                    {
                        // The chosen path is stored in the shared instructions before the config
                        // merge and the install, so both use it.
                        this.Instructions.InstallationPath = this.c_FileSelectCntrl.PathValue;

                        //merge config files first
                        ConfigHandler.MergeConfigFiles(this.c_FileSelectCntrl.PathValue);

                        // Blocks this worker until the install ends; percentages arrive meanwhile
                        // through helper_OnPercentUpdated.
                        OperationResult installResult = this.InstallConsole();

                        if (installResult.Succeeded)
                        {
                            this.SetWizardStep(WizardStep.Finish);
                        }
                        else
                        {
                            // The as-cast yields null when ResultValue is not a string.
                            var errorMessage = installResult.ResultValue as string;

                            if (!errorMessage.IsNullOrEmptyTrim())
                            {
                                // Keeps only the text after the last ')': for example, "(E12) Disk
                                // full" becomes " Disk full", leading space included.
                                if (errorMessage.Contains(")"))
                                {
                                    errorMessage = errorMessage.Substring(errorMessage.LastIndexOf(')') + 1);
                                }
                                this.Invoke(new Action(() => this.c_ErrorCntrl.ErrorText = errorMessage));
                            }
                            else
                            {
                                this.Invoke(new Action(() => this.c_ErrorCntrl.ErrorText = LocalizationManager.localStrings.Installer_GeneralError));
                            }

                            this.SetWizardStep(WizardStep.Error);
                        }
                    });

                // Runs only when the task ends with an unhandled exception; it shows the general
                // error text and switches to the Error step.
                installerTask.ContinueWith(t =>
                    {
                        var taskError = t.Exception;
                        this.Invoke(new Action(() => this.c_ErrorCntrl.ErrorText = LocalizationManager.localStrings.Installer_GeneralError));
                        this.SetWizardStep(WizardStep.Error);
                    }, TaskContinuationOptions.OnlyOnFaulted);

                // The task was created unstarted; Start schedules it after the continuation is
                // attached.
                installerTask.Start();
            }
        }

        private void c_WelcomeCntrl_LanguageChanged(object sender, EventArgs e)
        {
            // The selected option's ToString must yield the language code that SetLanguage
            // expects.
            var languageCode = this.c_WelcomeCntrl.SelectedLanguage.ToString();

            SetLanguage(languageCode);

            LocalizeForm();
        }

        private void SetLanguage(string languageCode)
        {
            // The settings are saved only if the update result is neither null nor failed; the
            // reinitialization below runs either way.
            if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.UpdateLanguage(languageCode).IsNullOrFailed())
            {
                TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
            }

            TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(ReflectionUtilities.GetCurrentExecutingDirectory(), false);
        }

        private void LocalizeForm()
        {
            //MAIN FORM
            this.Text = LocalizationManager.localStrings.Installer_Wizard_MainForm_Header;
            this.c_FinishBtn.Text = LocalizationManager.localStrings.General_Finish;
            this.c_CancelBtn.Text = LocalizationManager.localStrings.General_Cancel;
            // The arrows are added outside the localized text, so they look the same in every
            // language.
            this.c_NextBtn.Text = LocalizationManager.localStrings.General_Next + " >";
            this.c_BackBtn.Text = "< " + LocalizationManager.localStrings.General_Back;

            //WELCOME CONTROL
            this.c_WelcomeCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_Welcome_Header;
            this.c_WelcomeCntrl.BodyText = LocalizationManager.localStrings.Installer_Wizard_Welcome_Body + " " + LocalizationManager.localStrings.Installer_Wizard_Welcome_SelectLanguageInstruction;

            //grab group box for choosing language
            GroupBox welconControlGroupBox = (GroupBox)this.c_WelcomeCntrl.Controls["panelMain"].Controls["groupBoxLanguage"];
            // The lookups above go by child control name; a name that is not found returns null,
            // and the next member access throws.
            welconControlGroupBox.Text = LocalizationManager.localStrings.Installer_Wizard_Welcome_SelectLanguage;

            //FINISH CONTROL
            this.c_FinishCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_Finish_Header;
            this.c_FinishCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_Finish_SubHeader;
            this.c_FinishCntrl.BodyText = LocalizationManager.localStrings.Installer_Wizard_Finish_Body;

            //FILESELECT CONTROL
            this.c_FileSelectCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_FileSelect_Header;
            this.c_FileSelectCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_FileSelect_SubHeader;
            // The colon is added here rather than taken from the localized string.
            this.c_FileSelectCntrl.PathText = LocalizationManager.localStrings.Installer_Wizard_FileSelect_Path + ":";

            //grab group box for selecting path
            GroupBox fileSelectGroupBox = (GroupBox)this.c_FileSelectCntrl.Controls["panelMain"].Controls["groupBoxSelectPath"];
            fileSelectGroupBox.Text = LocalizationManager.localStrings.Installer_Wizard_FileSelect_SelectPath;

            //ERROR CONTROL
            this.c_ErrorCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_ErrorCntrl_Header;
            this.c_ErrorCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_ErrorCntrl_SubHeader;

            //PROGRESS CONTROL
            this.c_ProgressCntrl.HeaderText = LocalizationManager.localStrings.Installer_Wizard_Progress_Header;
            this.c_ProgressCntrl.SubHeaderText = LocalizationManager.localStrings.Installer_Wizard_Progress_SubHeader;
            this.c_ProgressCntrl.ProgressText = LocalizationManager.localStrings.Installer_Wizard_Progress_Progress + ":";
        }

        private void helper_OnPercentUpdated(object sender, EventArgs e)
        {
            // The sender must be an InstallHelper or the cast throws; the event can arrive off the
            // UI thread, which UpdatePercentage handles.
            var helper = (InstallHelper)sender;
            this.UpdatePercentage(helper.PercentComplete);
        }

        private void HidePanels()
        {
            // If called off the UI thread, this re-runs itself synchronously on the UI thread and
            // returns. SetPanel, SetWizardStep and UpdatePercentage follow the same pattern.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                    {
                        this.HidePanels();
                    }));

                return;
            }

            // Each panel is undocked as well as hidden, so the Fill dock set in SetPanel applies
            // to one panel only.
            this.c_WelcomeCntrl.Dock = DockStyle.None;
            this.c_WelcomeCntrl.Visible = false;

            this.c_ProgressCntrl.Dock = DockStyle.None;
            this.c_ProgressCntrl.Visible = false;

            this.c_FileSelectCntrl.Dock = DockStyle.None;
            this.c_FileSelectCntrl.Visible = false;

            this.c_FinishCntrl.Dock = DockStyle.None;
            this.c_FinishCntrl.Visible = false;

            this.c_ErrorCntrl.Dock = DockStyle.None;
            this.c_ErrorCntrl.Visible = false;
        }

        private OperationResult InstallConsole()
        {
            // A new helper is built for the chosen path; it is subscribed before PerformInstall,
            // so no percentage update is missed.
            ConsoleInstallHelper helper = new ConsoleInstallHelper(this.c_FileSelectCntrl.PathValue);

            helper.OnPercentUpdated += this.helper_OnPercentUpdated;
            return helper.PerformInstall("ConsoleInstaller");
        }

        private void LoadLanguages()
        {
            // Keys are the display texts and values are the selectable options; the current
            // culture's text is looked up by key below.
            Dictionary<String, object> languageList = LocalizationManager.GetLanguageList();

            this.c_WelcomeCntrl.LanguageOptions = languageList;

            Languages languageCode = LocalizationManager.GetCurrentCultureLanguageCode();
            String currentLanguage = LocalizationManager.GetLanguageTextFromLanguageCode(languageCode);

            // Falls back to ENU when the current culture's language is not in the list.
            if (!languageList.ContainsKey(currentLanguage))
            {
                this.c_WelcomeCntrl.SelectedLanguage = Languages.ENU.ToString();
                SetLanguage(Languages.ENU.ToString());
            }
            else
            {
                this.c_WelcomeCntrl.SelectedLanguage = languageList[currentLanguage];
                // SetLanguage gets the enum's code name, while the welcome control gets the
                // dictionary's option value.
                SetLanguage(languageCode.ToString());
            }

            LocalizeForm();
        }

        private void SetPanel(Control control)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    this.SetPanel(control);
                }));

                return;
            }

            // BringToFront lifts this control above its stacked siblings in the main panel before
            // it fills the panel.
            control.BringToFront();
            control.Dock = DockStyle.Fill;
            control.Visible = true;
        }

        private void SetWizardStep(WizardStep wizardStep)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    this.SetWizardStep(wizardStep);
                }));

                return;
            }

            // Stored first so that the next Back or Next counts from this step.
            this._currentStep = wizardStep;

            // Layout is suspended while panels and buttons change and resumed only after the new
            // panel is docked.
            this.SuspendLayout();
            this.HidePanels();

            Control control = null;

            switch (wizardStep)
            {
                case WizardStep.Welcome:
                    control = this.c_WelcomeCntrl;

                    this.c_BackBtn.Visible = false;
                    this.c_CancelBtn.Visible = true;
                    this.c_NextBtn.Visible = true;
                    this.c_FinishBtn.Visible = false;

                    break;

                case WizardStep.FileSelect:
                    control = this.c_FileSelectCntrl;

                    this.c_BackBtn.Visible = true;
                    this.c_CancelBtn.Visible = true;
                    this.c_NextBtn.Visible = true;
                    this.c_FinishBtn.Visible = false;

                    break;

                // All buttons are hidden while the install runs, so the user cannot navigate or
                // cancel during it.
                case WizardStep.Progress:
                    control = this.c_ProgressCntrl;

                    this.c_BackBtn.Visible = false;
                    this.c_CancelBtn.Visible = false;
                    this.c_NextBtn.Visible = false;
                    this.c_FinishBtn.Visible = false;

                    break;

                case WizardStep.Finish:
                    control = this.c_FinishCntrl;

                    this.c_BackBtn.Visible = false;
                    this.c_CancelBtn.Visible = false;
                    this.c_NextBtn.Visible = false;
                    this.c_FinishBtn.Visible = true;

                    // Enter now triggers Finish instead of the designer's default, Next.
                    this.AcceptButton = this.c_FinishBtn;
                    break;

                case WizardStep.Error:
                    control = this.c_ErrorCntrl;

                    this.c_BackBtn.Visible = false;
                    this.c_CancelBtn.Visible = false;
                    this.c_NextBtn.Visible = false;
                    this.c_FinishBtn.Visible = true;

                    this.AcceptButton = this.c_FinishBtn;
                    break;

                // Reached for any value outside the five named steps, for example 4 + 1 = 5; this
                // case also relabels Finish to the localized Close text.
                default:
                    control = this.c_ErrorCntrl;

                    this.c_BackBtn.Visible = false;
                    this.c_CancelBtn.Visible = false;
                    this.c_NextBtn.Visible = false;
                    this.c_FinishBtn.Visible = true;

                    this.c_FinishBtn.Text = LocalizationManager.localStrings.General_Close;
                    this.AcceptButton = this.c_FinishBtn;
                    break;
            }

            // Runs after HidePanels, so exactly one control is visible and docked.
            this.SetPanel(control);
            this.ResumeLayout();
        }

        private void UpdatePercentage(int percentage)
        {
            // Checks against the progress control's own thread and marshals through that control,
            // then returns after the re-invoked call.
            if (this.c_ProgressCntrl.InvokeRequired)
            {
                this.c_ProgressCntrl.Invoke(new Action(() =>
                {
                    this.UpdatePercentage(percentage);
                }));

                return;
            }

            this.c_ProgressCntrl.InstallPercentage = percentage;
        }
    }
}
