/*
 * A settings page, hosted through IConsoleExplorerContent, with a navigation column and one
 * sub-page shown at a time in its content panel. Switching sub-pages first offers to save the
 * current one, then disposes the old control and raises load-started, layout, localization and
 * load-completed events in that order. Ok saves without asking and closes only on success; back
 * and cancel close without saving.
 */
using System;
using System.Windows.Forms;
using Obvorix.Common;
using EllaRen.UI;
using EllaRen.Common;

namespace EllaRen.Controls
{
    public partial class ConsoleSettingsControl : UserControl, IConsoleExplorerContent
    {
        private enum SettingsControlTypes
        {
            Connections,
        }

        /// <summary>
        /// Null until a loaded control implements IConsoleExplorerSubContent; SaveCurrentSettings
        /// saves through it.
        /// </summary>
        private IConsoleExplorerSubContent _CurrentContent { get; set; }

        /// <summary>
        /// The page has bridator own back button, title and ok/cancel row.
        /// </summary>
        public bool ShowHeader { get { return false; } }
        public bool ShowFooter { get { return false; } }

        public event Action<IConsoleExplorerContent> OnClose;
        public event Action<IConsoleExplorerContent> OnLayoutChanged;
        public event Action<IConsoleExplorerContent> OnLocalizationNeeded;
        public event Action<IConsoleExplorerContent> OnLoadStarted;
        public event Action<IConsoleExplorerContent> OnLoadCompleted;

        public ConsoleSettingsControl()
        {
            InitializeComponent();
        }

        private void c_SettingsBackBtn_Click(object sender, EventArgs e)
        {
            OnCloseRequested();
        }

        private void c_ConnectionLbl_Click(object sender, EventArgs e)
        {
            // Runs even when connections is already shown, so the user is asked to save and a
            // fresh control replaces the current one.
            LoadUserControl(SettingsControlTypes.Connections);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // _CurrentContent is still null here, so no save prompt appears before the first page
            // loads.
            LoadUserControl(SettingsControlTypes.Connections);
        }

        private void c_OkBtn_Click(object sender, EventArgs e)
        {
            var OpResult = SaveCurrentSettings(false);
            // A null or failed save result keeps the page open.
            if (OpResult.IsNullOrFailed()) return;

            OnCloseRequested();
        }

        private void c_CancelBtn_Click(object sender, EventArgs e)
        {
            OnCloseRequested();
        }

        private void OnCloseRequested()
        {
            // Closing is left to the host; with no subscriber nothing happens.
            if (OnClose != null)
            {
                OnClose(this);
            }
        }

        private void LoadUserControl(SettingsControlTypes ControlType)
        {
            UserControl _Content = null;

            var OpResult = SaveCurrentSettings(true);
            // Answering anything but Yes returns a failed result, so the switch is abandoned and
            // the current sub-page stays.
            if (OpResult.IsNullOrFailed()) return;

            switch (ControlType)
            {
                case SettingsControlTypes.Connections:
                    _Content = new ConsoleSettingsConnectionControl();
                    break;
            }

            // Only enum values handled by the switch produce a control; any other value leaves the
            // page unchanged and raises no events.
            if (_Content != null)
            {
                if (OnLoadStarted != null)
                {
                    OnLoadStarted(this);
                }

                // Removing and disposing the previous control first keeps exactly one sub-page in
                // the panel.
                var OldContent = _CurrentContent as Control;
                if (OldContent != null)
                {
                    c_ContentPnl.Controls.Remove(OldContent);
                    OldContent.Dispose();
                    _CurrentContent = null;
                }

                c_ContentPnl.Controls.Add(_Content);
                _Content.Dock = DockStyle.Fill;

                // Raised after the new control is docked, so the host measures the final layout.
                if (OnLayoutChanged != null)
                {
                    OnLayoutChanged(this);
                }

                // Controls without this interface are shown but never tracked, so later saves skip
                // them.
                if (_Content is IConsoleExplorerSubContent)
                {
                    (_Content as IConsoleExplorerSubContent).InitializeContent();
                    _CurrentContent = (_Content as IConsoleExplorerSubContent);
                }

                if (OnLocalizationNeeded != null)
                {
                    OnLocalizationNeeded(this);
                }

                if (OnLoadCompleted != null)
                {
                    OnLoadCompleted(this);
                }
            }
        }

        private OperationResult SaveCurrentSettings(bool PromptForSave)
        {
            // With no sub-page the result is success, so Ok can close immediately.
            if (_CurrentContent != null)
            {
                if (PromptForSave)
                {
                    var Result = TELBEZOCommonUIBusinessFunctionality.ShowMessageBox(Obvorix.Common.LocalizationManager.localStrings.General_Save_PromptSaveChanges, "", EllaRen.UI.MessageBox.MessageTypes.INFORMATION, EllaRen.UI.MessageBox.MessageButtonOptions.YES_NO, this);
                    if (Result != System.Windows.Forms.DialogResult.Yes)
                    {
                        return Obvorix.Common.OperationResult.CreateFailedResult(false);
                    }
                }

                // The sub-page's own result decides whether navigation or closing goes ahead.
                return _CurrentContent.SaveContent();
            }

            return Obvorix.Common.OperationResult.CreateSuccessResult(true);
        }
    }
}
