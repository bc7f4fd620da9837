/*
 * A base window that wraps a subclass's content in a fixed 1024x768 frame, with a header (logo,
 * user dropdown) and a footer of icon buttons (settings, help, LAN status, update service, home,
 * test-center dropdown, back, next). Subclasses set the protected flags in their constructor. Each
 * setter pushes its flag to the matching control, and the Load handler reapplies the flags, builds
 * the user menu, picks the status icon and fills the center list. On Shown, a control named
 * "c_ContentPnl" is moved into the content row. Dropdown choices and footer clicks close the form
 * or raise framework-wide events, while a BackgroundWorker keeps the update-service icon current
 * until the form closes.
 */
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.UI.Controls;
using Obvorix.UI.Controls.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using static Obvorix.UI.Controls.DropDownLabel;

namespace EllaRen.UI
{
    public class ModernUiFrm : BaseForm
    {
        /// <summary>
        /// Load copies CanMinimize and CanMaximize into MinimizeBox and MaximizeBox, so they must
        /// be set before Load runs. CanClose is checked in FormClosing; when it is false, every
        /// close is cancelled, including those from HomeHandler and the dropdown menus.
        /// </summary>
        protected bool CanMinimize;
        protected bool CanMaximize;
        protected bool CanClose;

        /// <summary>
        /// Backing fields for the flag properties. The constructor writes _showBack and _showNext
        /// directly, skipping the setters, and Load then applies them to the arrow icons.
        /// </summary>
        bool _showSettings = false, _showHome = false, _showHelp = false, _allowLogout = false, _allowCenterChange = false, _showBack = false, _showNext = false, _showStatus = false;

        /// <summary>
        /// Holds the user dropdown's colour while it has focus, so Leave can restore what Enter
        /// replaced.
        /// </summary>
        Color _dropdownBackColor;

        /// <summary>
        /// Kept so OnFormClosed can ask the polling loop to stop.
        /// </summary>
        BackgroundWorker _serviceWorker;

        private IContainer components;
        private TableLayoutPanel c_MainPnl;
        private PictureBox c_LogoImg;
        private TableLayoutPanel c_UserIconPnl;
        private Label c_UsageLbl;
        private TableLayoutPanel c_FooterPnl;
        private TELBEZOPictureBoxLink c_SettingsBox;
        private TELBEZOPictureBoxLink c_HomeBox;
        private DropDownLabel c_UserDropdown;
        private DropDownLabel c_CenterInfoLst;
        private ClearTypeLabel LabelCtrl;
        private TableLayoutPanel c_MainPnlContainerPnl;
        private Panel c_MainPnlScrollingContainer;
        private TELBEZOPictureBoxLink c_HelpImg;
        private TELBEZOPictureBoxLink c_BackImg;
        private TELBEZOPictureBoxLink c_NextImg;
        private TELBEZOPictureBoxLink c_StatusBox;
        private TELBEZOPictureBoxLink c_ServiceBox;

        /// <summary>
        /// One flag drives both the settings cog and the update-service icon. Load later reapplies
        /// only the cog's visibility.
        /// </summary>
        protected bool ShowSettings
        {
            get { return _showSettings; }
            set
            {
                _showSettings = value;

                if (c_SettingsBox != null)
                {
                    c_SettingsBox.Visible = c_ServiceBox.Visible = _showSettings;
                }
            }
        }

        public bool ShowHome
        {
            get { return _showHome; }
            set
            {
                _showHome = value;

                if (c_HomeBox != null)
                {
                    c_HomeBox.Visible = _showHome;
                }
            }
        }

        protected bool ShowHelp
        {
            get { return _showHelp; }
            set
            {
                _showHelp = value;

                if (c_HelpImg != null)
                {
                    c_HelpImg.Visible = _showHelp;
                }
            }
        }

        /// <summary>
        /// Besides enabling the user dropdown, CreateLoginLogoutMenu reads this flag at Load time
        /// to drop the keyboard and focus handlers when logout is not allowed.
        /// </summary>
        protected bool AllowLogout
        {
            get { return _allowLogout; }
            set
            {
                _allowLogout = value;

                if (c_UserDropdown != null)
                {
                    c_UserDropdown.ShowDropDown = _allowLogout;
                }
            }
        }

        /// <summary>
        /// The constructor sets this to false. LoadTestCenterInfo forces the center dropdown closed
        /// whenever this is false at Load, overriding its own admin check, so a subclass must set
        /// it to true before Load.
        /// </summary>
        protected bool AllowCenterChange
        {
            get { return _allowCenterChange; }
            set
            {
                _allowCenterChange = value;

                if (c_CenterInfoLst != null)
                {
                    c_CenterInfoLst.ShowDropDown = _allowCenterChange;
                }
            }
        }

        protected bool ShowBack
        {
            get { return _showBack; }
            set
            {
                _showBack = value;

                if (c_BackImg != null)
                {
                    c_BackImg.Visible = _showBack;
                }
            }
        }

        protected bool ShowNext
        {
            get { return _showNext; }
            set
            {
                _showNext = value;

                if (c_NextImg != null)
                {
                    c_NextImg.Visible = _showNext;
                }
            }
        }

        /// <summary>
        /// Neither the constructor nor Load assigns this. The status icon keeps its initial
        /// visibility unless a subclass sets the property.
        /// </summary>
        protected bool ShowStatus
        {
            get { return _showStatus; }
            set
            {
                _showStatus = value;

                if (c_StatusBox != null)
                {

                    c_StatusBox.Visible = _showStatus;
                }
            }
        }

        /// <summary>
        /// Header height including bridator top and bottom padding.
        /// </summary>
        protected int UserPanelHeight
        {
            get
            {
                // With the header panel's initial height of 61 and no padding set, this gives 61 +
                // 0 + 0 = 61. Auto-sizing can change the height at run time.
                return c_UserIconPnl.Size.Height + c_UserIconPnl.Padding.Bottom + c_UserIconPnl.Padding.Top;
            }
        }

        public ModernUiFrm()
        {
            // Must run first so the property setters below find their controls.
            this.InitializeComponent();
            this.DoubleBuffered = true;

            CanMinimize = true;
            CanMaximize = true;
            CanClose = true;
            ShowSettings = true;
            ShowHome = true;

            // Help is hidden only when settings are initialized, offline mode is enabled and no
            // internet connection is found. The connection is checked once, here.
            ShowHelp = TELBEZOApplicationSettings.Instance.IsInitialized == false
                        || (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled || WebUtilities.IsConnectedToInternet());


            _showBack = false;
            _showNext = false;

            AllowCenterChange = false;
            AllowLogout = true;
            // Keeps the absolute pixel layout from being rescaled for the system font or DPI.
            this.AutoScaleMode = AutoScaleMode.None;

            this.KeyDown += new KeyEventHandler(TELBEZOFrameworkModernUIFrm_KeyDown);
            this.KeyUp += new KeyEventHandler(TELBEZOFrameworkModernUIFrm_KeyUp);
        }

        /// <summary>
        /// Both hooks do nothing by default. They are called from the arrow icons and
        /// Alt+Left/Alt+Right; Next is also called by Enter once the proctor has authorized the
        /// exam.
        /// </summary>
        protected virtual void OnBackClicked() { }

        protected virtual void OnNextClicked() { }

        /// <summary>
        /// Label format is "Name (ID)". The name comes from the user's own role for the same
        /// CustomerID, falling back to the center's own name. The ID falls back to CustomerID when
        /// ObvorixID is null, e.g. "North Hall (42)".
        /// </summary>
        private void LoadTestCenterInfo()
        {
            // Counts the administered centers other than the current one. Together with the admin
            // check below, this decides whether the dropdown may open.
            int otherCenters = 0;

            Obvorix.Data.TELBEZORole currentTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;

            if (currentTestCenter != null)
            {
                c_CenterInfoLst.TabStop = false;
                // The role lookup takes the first role matching the CustomerID. The
                // null-conditional chain falls back to the center's own name when there is no
                // user, no role list or no matching role.
                this.c_CenterInfoLst.LabelCtrl.Text = string.Format("{0} ({1})",
                    TELBEZOApplicationSettings.Instance.AuthenticatedUser?.RoleInfo?.FirstOrDefault(role => role.CustomerID == currentTestCenter.CustomerID)?.CustomerName ?? currentTestCenter.CustomerName,
                    currentTestCenter.ObvorixID ?? currentTestCenter.CustomerID
                    );
                c_CenterInfoLst.AccessibleName = c_CenterInfoLst.LabelCtrl.Text;

                if (TELBEZOApplicationSettings.Instance.AuthenticatedUser != null && TELBEZOApplicationSettings.Instance.AuthenticatedUser.RoleInfo != null)
                {
                    foreach (Obvorix.Data.TELBEZORole role in TELBEZOApplicationSettings.Instance.AuthenticatedUser.RoleInfo)
                    {
                        if (TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsAdministrator(role.CustomerID))
                        {
                            // Items read "Name- ObvorixID" and carry the CustomerID as their
                            // value, which the selection handler matches against RoleInfo. The
                            // current center is listed too, but it is not counted.
                            c_CenterInfoLst.AddListItem(string.Format("{0}- {1}", role.CustomerName, role.ObvorixID), role.CustomerID, false);
                            if (role.CustomerID != currentTestCenter.CustomerID)
                            {
                                otherCenters = otherCenters + 1;
                            }
                        }
                    }
                }

                // The value "-1" matches no role, so choosing this item makes the selection
                // handler pass null to UpdateCurrentTestCenter.
                c_CenterInfoLst.AddListItem(LocalizationManager.localStrings.General_Clear, "-1", false);
            }

            // Attached on every call. The only caller is the Load handler.
            c_CenterInfoLst.DropDownLabelEvent += new DropDownLabelDelegate(c_CenterInfoLst_DropDownLabelEvent);
            c_CenterInfoLst.ShowDropDown = false;

            if (TELBEZOApplicationSettings.Instance.AuthenticatedUser!=null && currentTestCenter !=null)
            {
                // Example: a user who administers centers A (current) and B gets otherCenters = 1,
                // so the dropdown opens even if they were not an admin of A. A user with no admin
                // roles gets 0 and stays closed.
                if (TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsAdministrator(currentTestCenter.CustomerID) || otherCenters > 0)
                {
                    c_CenterInfoLst.ShowDropDown = true;
                }
            }

            // Final gate, applied after the admin check.
            if (!AllowCenterChange)
            {
                c_CenterInfoLst.ShowDropDown = false;
            }
        }

        private void TELBEZOFrameworkModernUIFrm_KeyDown(object sender, KeyEventArgs e)
        {
            // These shortcuts fire whether or not the Home, Back and Next icons are visible.
            if (e.Alt && e.KeyCode == Keys.H)
            {
                HomeHandler();
            }

            if (e.Alt && e.KeyCode == Keys.Right)
            {
                OnNextClicked();
            }

            if (e.Alt && e.KeyCode == Keys.Left)
            {
                OnBackClicked();
            }
        }

        void TELBEZOFrameworkModernUIFrm_KeyUp(object sender, KeyEventArgs e)
        {
            // Handled on key-up and only once the proctor has authorized the exam.
            if (e.KeyCode == Keys.Return
            && TELBEZOApplicationSettings.Instance.ProctorHasAuthorizedExam)
            {
                OnNextClicked();
            }
        }

        void c_CenterInfoLst_DropDownLabelEvent(DropDownLabelEventType type, object obj)
        {
            if (type == DropDownLabelEventType.ItemSelected)
            {
                // Cancel leaves the configuration untouched.
                if (ShowMessageBox(LocalizationManager.localStrings.General_ChangesRequireRestartNeedLogout, MessageBox.MessageButtonOptions.OK_CANCEL) == DialogResult.Cancel)
                    return;

                //change the test center in the configuration manager...
                string customerId = obj.ToString();
                dynamic currentTestCenter = null;
                // Takes the first role with the chosen CustomerID. If none matches, such as the
                // "-1" Clear item, currentTestCenter stays null.
                foreach (Obvorix.Data.TELBEZORole role in TELBEZOApplicationSettings.Instance.AuthenticatedUser.RoleInfo)
                {
                    if (role.CustomerID == customerId)
                    {
                        currentTestCenter = role;
                        break;
                    }
                }
                // The order matters: the configuration is updated and saved before the form closes
                // and TestCenterChanged is raised.
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.UpdateCurrentTestCenter(currentTestCenter);

                //save the configuration
                TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();

                //close the dialog...
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
                //log out...
                ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.TestCenterChanged);
            }
        }

        /// <summary>
        /// Default Home behaviour closes the form with OK; subclasses may override it. It is
        /// reached from the home icon and Alt+H.
        /// </summary>
        protected virtual void HomeHandler()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs after Load, so a subclass's content panel already exists when it is moved into the
        /// frame.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            PrepareContentPanel();
            TopMost = false;
            base.OnShown(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Only signals cancellation. The polling loop sees it after its current 5-second sleep
            // at most.
            _serviceWorker?.CancelAsync();
            base.OnFormClosed(e);
        }

        protected override void OnPostLocalization()
        {
            base.OnPostLocalization();
        }

        /// <summary>
        /// In design mode, the main panel is hidden and the menu, status and center-list setup is
        /// skipped. The service icon and the polling worker still start.
        /// </summary>
        void TELBEZOFrameworkModernUIFrm_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                CreateLoginLogoutMenu();
            }
            else
            {
                c_MainPnl.Visible = false;
            }

            // Sets the title to a single space.
            this.Text = " ";
            this.ControlBox = true;
            this.MinimizeBox = CanMinimize;
            this.MaximizeBox = CanMaximize;

            // Reapplies the flags, since _showBack and _showNext were set without touching their
            // controls.
            c_BackImg.Visible = ShowBack;
            c_NextImg.Visible = ShowNext;
            c_SettingsBox.Visible = ShowSettings;
            c_HomeBox.Visible = ShowHome;
            c_HelpImg.Visible = ShowHelp;

            this.Icon = Resources.ellaren_icon;

            if (!DesignMode)
            {
                SetStatus();
                LoadTestCenterInfo();
            }

            UpdateServiceIcon();
            SetupBackgroundWorker();
        }

        private void UpdateServiceIcon()
        {
            // Picks the running or stopped image. This call passes true, whereas the polling loop
            // passes false.
            if (UpdateServiceHandler.IsUpdateServiceRunning(true))
            {
                c_ServiceBox.Image = Resources.Service;
            }
            else
            {
                c_ServiceBox.Image = Resources.ServiceStop;
            }
        }

        private void SetupBackgroundWorker()
        {
            // The worker is started from Load on the UI thread, so the ProgressChanged event is
            // marshalled back to that thread and may touch controls.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
            _serviceWorker = backgroundWorker;
            backgroundWorker.RunWorkerAsync();
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A report can arrive after the form or the icon has been disposed, so the refresh is
            // skipped then.
            if (!IsDisposed && !c_ServiceBox.IsDisposed)
            {
                UpdateServiceIcon();
            }
        }

        /// <summary>
        /// Polls every 5 seconds until the form closes. The icon is redrawn on the UI thread only
        /// when the running state flips.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, EventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            // The starting state is captured before the first sleep, so only later changes are
            // reported. Example: running at start, stopped at the 10-second poll gives one report,
            // and further stopped polls give none.
            bool serviceRunning = UpdateServiceHandler.IsUpdateServiceRunning(false);
            bool newServiceRunning = serviceRunning;

            while (!worker.CancellationPending)
            {
                Thread.Sleep(5000);
                // Rechecks after waking so a cancelled loop does not poll one more time.
                if (worker.CancellationPending)
                {
                    break;
                }
                newServiceRunning = UpdateServiceHandler.IsUpdateServiceRunning(false);
                if (serviceRunning != newServiceRunning)
                {
                    serviceRunning = newServiceRunning;
                    worker.ReportProgress(0);
                }
            }
        }

        private void SetStatus()
        {
            // Chooses the icon from LANType. A null configuration or any other type leaves the
            // initial LAN_Status image.
            Obvorix.Data.LANConfig lanConfig = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration;
            if (lanConfig != null)
            {
                if (lanConfig.LANType == Obvorix.Data.Enums.LanType.SERVER)
                {
                    c_StatusBox.Image = Resources.LAN_Server;
                }
                else if (lanConfig.LANType == Obvorix.Data.Enums.LanType.CLIENT)
                {
                    c_StatusBox.Image = Resources.LAN_Client;
                }
                else if (lanConfig.LANType == Obvorix.Data.Enums.LanType.None)
                {
                    c_StatusBox.Image = Resources.StandAlone;
                }
            }
        }

        void PrepareContentPanel()
        {
            if (this.DesignMode)
            {
                return;
            }
            // Searches every nested control by name and takes the first match.
            Control ContentPanel = this.Controls.Find("c_ContentPnl", true).FirstOrDefault();

            // With no match, only the message is shown; the usage label stays in row 3 and the
            // colours are still applied.
            if (ContentPanel == null)
                System.Windows.Forms.MessageBox.Show("You haven't created a Content Panel!  You must do so to use this base control!");

            if (ContentPanel != null)
            {
                c_UsageLbl.Visible = false;
                // Hidden, it still holds row 3 in Mono's table layout, which would push the content panel out.
                this.c_MainPnl.Controls.Remove(c_UsageLbl);

                // Adding the panel here moves it out of bridator old parent. Row 3 is the 647-pixel
                // content row: 5 + 67 + 1 + 647 + 48 = 768, the main panel's fixed height.
                this.c_MainPnl.Controls.Add(ContentPanel, 0, 3);
                this.c_MainPnl.SetColumnSpan(ContentPanel, 1);
                // Anchor is cleared and Dock set to Fill, so the panel fills the whole 1024x647
                // content cell.
                ContentPanel.Anchor = AnchorStyles.None;
                ContentPanel.Dock = DockStyle.Fill;
                ContentPanel.Visible = true;
            }

            if (TELBEZOApplicationSettings.Instance.IsHighContrast)
            {
                // High-contrast mode colours the content area and the surround with separate
                // framework colours.
                c_MainPnl.BackColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Form_Background;

                if (ContentPanel != null)
                {
                    ContentPanel.BackColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Form_Background;
                }

                c_MainPnlScrollingContainer.BackColor = c_MainPnlContainerPnl.BackColor = this.BackColor = ObvorixTestCenterFrameworkDefines.ACC_HighContrast_Container_Background;
            }
            else
            {
                // Same dark grey as the form's initial background.
                c_MainPnlScrollingContainer.BackColor = c_MainPnlContainerPnl.BackColor = this.BackColor = Color.FromArgb(65, 65, 65);
            }
        }

        void c_SettingsBox_Click(object sender, EventArgs e)
        {
            // The settings event passes this form as an argument; the help event passes none.
            ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.SettingsVisible, this);
        }

        void c_HelpImg_Click(object sender, EventArgs e)
        {
            ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.HelpVisible);
        }

        private void c_StatusBox_Click(object sender, EventArgs e)
        {
            Obvorix.Data.LANConfig lanConfig = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration;

            // Only LAN clients have a server to test. Server and standalone setups ignore the
            // click.
            if (lanConfig != null && lanConfig.LANType == Obvorix.Data.Enums.LanType.CLIENT)
            {
                // Passes true, so a successful test is reported to the user as well.
                CanTalkToServer(lanConfig.LANServerAddress, lanConfig.LANServerPort, true);
            }
        }

        /// <summary>
        /// Checks to see that the test client can talk to the server using the IP and port provided
        /// </summary>
        /// <param name="ipAddress">The IP of the proposed test server</param>
        /// <param name="port">The proposed port</param>
        /// <param name="messageSuccess">Whether to show a message when the connection succeeds</param>
        /// <returns>True if you can talk to the address on the given port, false otherwise</returns>
        bool CanTalkToServer(string ipAddress, int port, bool messageSuccess)
        {
            // A null or empty active server IP counts as a failure. Both messages are formatted
            // with the address and port.
            if (string.IsNullOrEmpty(global::Common.LanHelper.GetActiveServerIP(ipAddress, port)))
            {
                ShowMessageBox(string.Format(LocalizationManager.localStrings.Error_LAN_ConnectFailure, ipAddress, port));
                return false;
            }
            else
            {
                if (messageSuccess)
                {
                    ShowMessageBox(string.Format(LocalizationManager.localStrings.General_LAN_ConnectSuccess, ipAddress, port));
                }

                return true;
            }
        }

        void c_HomeBox_Click(object sender, EventArgs e)
        {
            HomeHandler();
        }

        private void c_ServiceBox_Click(object sender, EventArgs e)
        {
            // Refreshes the icon at once instead of waiting up to 5 seconds for the polling loop.
            UpdateServiceHandler.ValidateService();
            UpdateServiceIcon();
        }

        void c_BackImg_Click(object sender, EventArgs e)
        {
            OnBackClicked();
        }

        void c_NextImg_Click(object sender, EventArgs e)
        {
            OnNextClicked();
        }

        /// <summary>
        /// When a close goes ahead, both dropdowns are disposed here, before FormClosed, so nothing
        /// may use them afterwards.
        /// </summary>
        void TELBEZOFrameworkModernUIFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CanClose)
            {
                e.Cancel = true;
            }
            else
            {
                c_CenterInfoLst.Dispose();
                c_UserDropdown.Dispose();
            }
        }

        /// <summary>
        /// Can run again through ResetLoginMenu, which is why each handler below is removed before
        /// it is added.
        /// </summary>
        private void CreateLoginLogoutMenu()
        {
            c_UserDropdown.MenuBackColor = Color.LightGray;
            c_UserDropdown.MenuTextColor = Color.Black;
            c_CenterInfoLst.MenuBackColor = Color.LightGray;
            c_CenterInfoLst.MenuTextColor = Color.Black;

            if (TELBEZOApplicationSettings.Instance.IsHighContrast)
            {
                c_UserDropdown.BackColor = Color.Black;
            }

            // Menu items depend on the form's Name. ConsoleDesktopFrm gets LOGOUT and Close,
            // TELBEZOPathwayWizardFrm gets Logout_Pathway and Close, and any other name gets no
            // items.
            if (this.Name == "ConsoleDesktopFrm")
            {
                c_UserDropdown.AddListItem(LocalizationManager.localStrings.General_Logout, "LOGOUT", false);
                c_UserDropdown.AddListItem(LocalizationManager.localStrings.General_Close, "Close Console", false);
            }
            else if (this.Name == "TELBEZOPathwayWizardFrm")
            {
                c_UserDropdown.AddListItem(LocalizationManager.localStrings.General_Logout, "Logout_Pathway", false);
                c_UserDropdown.AddListItem(LocalizationManager.localStrings.General_Close, "Close Console", false);
            }

            if (TELBEZOApplicationSettings.Instance.AuthenticatedUser?.UserCredentials != null)
            {
                // The label reads "First Last (username)", taken from the first UserInfo entry.
                c_UserDropdown.LabelCtrl.Text =
                   string.Format("{0} {1} ({2})",

                         TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserInfo[0].CandFirstName,
                         TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserInfo[0].CandLastName,
                         TELBEZOApplicationSettings.Instance.AuthenticatedUser.UserCredentials.Username);

                c_UserDropdown.Visible = true;
                c_CenterInfoLst.Visible = true;


                c_UserDropdown.TabStop = true;

                // Remove-then-add leaves exactly one subscription however many times the menu is
                // rebuilt.
                c_UserDropdown.KeyDown -= c_UserDropdown_KeyDown;
                c_UserDropdown.KeyDown += c_UserDropdown_KeyDown;

                c_UserDropdown.Enter -= c_UserDropdown_Enter;
                c_UserDropdown.Enter += new EventHandler(c_UserDropdown_Enter);

                c_UserDropdown.Leave -= c_UserDropdown_Leave;
                c_UserDropdown.Leave += new EventHandler(c_UserDropdown_Leave);

                c_UserDropdown.AccessibleName = string.Format("{0} {1}", c_UserDropdown.LabelCtrl.Text, LocalizationManager.localStrings.General_Logout);
            }
            else
            {
                // hide drop downs
                c_CenterInfoLst.Visible = false;
                c_UserDropdown.Visible = false;

                // reset label
                c_UserDropdown.LabelCtrl.Text = "";

                //remove event handlers
                c_UserDropdown.KeyDown -= c_UserDropdown_KeyDown;
                c_UserDropdown.Enter -= c_UserDropdown_Enter;
                c_UserDropdown.Leave -= c_UserDropdown_Leave;
            }

            // Strips the keyboard and focus handlers even if they were just added, so the label
            // cannot be tabbed to or opened.
            if (!AllowLogout)
            {
                c_UserDropdown.ShowDropDown = false;
                c_UserDropdown.TabStop = false;

                //remove event handlers
                c_UserDropdown.KeyDown -= c_UserDropdown_KeyDown;
                c_UserDropdown.KeyDown -= c_UserDropdown_KeyDown;
                c_UserDropdown.Enter -= c_UserDropdown_Enter;
                c_UserDropdown.Leave -= c_UserDropdown_Leave;
            }

            // Uses the same remove-then-add pattern, so one selection handler stays attached even
            // when no items were added.
            c_UserDropdown.DropDownLabelEvent -= new DropDownLabelDelegate(c_UserDropdown_DropDownLabelEvent);
            c_UserDropdown.DropDownLabelEvent += new DropDownLabelDelegate(c_UserDropdown_DropDownLabelEvent);

        }

        void c_UserDropdown_Leave(object sender, EventArgs e)
        {
            // Restores the colour saved by the Enter handler.
            c_UserDropdown.BackColor = _dropdownBackColor;
        }

        void c_UserDropdown_Enter(object sender, EventArgs e)
        {
            // While focused, the dropdown shows green as a visible focus cue.
            _dropdownBackColor = c_UserDropdown.BackColor;
            c_UserDropdown.BackColor = Color.Green;
        }

        void c_UserDropdown_KeyDown(object sender, KeyEventArgs e)
        {
            // Space and Return open the list as an arrow click would; Escape moves focus on by
            // sending Tab.
            if (e.KeyCode == Keys.Space)
            {
                c_UserDropdown.FakeArrowClick();
            }

            if (e.KeyCode == Keys.Escape)
            {
                SendKeys.Send("{TAB}");
            }

            if (e.KeyCode == Keys.Return)
            {
                c_UserDropdown.FakeArrowClick();
            }
        }

        /// <summary>
        /// Each value maps to a result: LOGOUT gives OK then LogOutTheProctor, Logout_Pathway gives
        /// LeaveObvorixPathway then OK, and Close Console gives Cancel then CloseTheConsole. The
        /// events are raised after Close returns, and unknown values are ignored.
        /// </summary>
        void c_UserDropdown_DropDownLabelEvent(DropDownLabelEventType type, object obj)
        {
            if (type == DropDownLabelEventType.ItemSelected)
            {
                if (obj.ToString() == "LOGOUT")
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                    ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.LogOutTheProctor);
                }
                else if (obj.ToString() == "Logout_Pathway")
                {
                    Close();
                    ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.LeaveObvorixPathway);
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else if (obj.ToString() == "Close Console")
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    Close();
                    ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.CloseTheConsole);
                }
            }
        }

        /// <summary>
        /// Only the user menu is cleared; the center list keeps its items.
        /// </summary>
        protected void ResetLoginMenu()
        {
            c_UserDropdown.ClearList();
            this.CreateLoginLogoutMenu();
        }

        /// <summary>
        /// Disposes the component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. An outer three-column table centres a fixed 1024-pixel column between
        /// two 50% columns, holding a scrolling panel and the 1024x768 main table. The main table's
        /// rows are 5, 67 (header), 1, 647 (content) and 48 (footer) pixels. Footer columns 1 to 8
        /// hold settings, help, status, service, home, center list, back and next.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ModernUiFrm));
            this.c_MainPnlContainerPnl = new TableLayoutPanel();
            this.c_MainPnlScrollingContainer = new Panel();
            this.c_MainPnl = new TableLayoutPanel();
            this.c_UsageLbl = new Label();
            this.c_UserIconPnl = new TableLayoutPanel();
            this.c_LogoImg = new PictureBox();
            this.c_UserDropdown = new DropDownLabel();
            this.c_FooterPnl = new TableLayoutPanel();
            this.c_StatusBox = new TELBEZOPictureBoxLink();
            this.c_SettingsBox = new TELBEZOPictureBoxLink();
            this.c_HomeBox = new TELBEZOPictureBoxLink();
            this.c_ServiceBox = new TELBEZOPictureBoxLink();
            this.c_CenterInfoLst = new DropDownLabel();
            this.c_HelpImg = new TELBEZOPictureBoxLink();
            this.c_BackImg = new TELBEZOPictureBoxLink();
            this.c_NextImg = new TELBEZOPictureBoxLink();
            this.LabelCtrl = new ClearTypeLabel();
            this.c_MainPnlContainerPnl.SuspendLayout();
            this.c_MainPnlScrollingContainer.SuspendLayout();
            this.c_MainPnl.SuspendLayout();
            this.c_UserIconPnl.SuspendLayout();
            ((ISupportInitialize)(this.c_LogoImg)).BeginInit();
            this.c_FooterPnl.SuspendLayout();
            ((ISupportInitialize)(this.c_StatusBox)).BeginInit();
            ((ISupportInitialize)(this.c_SettingsBox)).BeginInit();
            ((ISupportInitialize)(this.c_HomeBox)).BeginInit();
            ((ISupportInitialize)(this.c_ServiceBox)).BeginInit();
            ((ISupportInitialize)(this.c_HelpImg)).BeginInit();
            ((ISupportInitialize)(this.c_BackImg)).BeginInit();
            ((ISupportInitialize)(this.c_NextImg)).BeginInit();
            this.SuspendLayout();
            // 
            // c_MainPnlContainerPnl
            // 
            this.c_MainPnlContainerPnl.ColumnCount = 3;
            this.c_MainPnlContainerPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.c_MainPnlContainerPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1024F));
            this.c_MainPnlContainerPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.c_MainPnlContainerPnl.Controls.Add(this.c_MainPnlScrollingContainer, 1, 0);
            this.c_MainPnlContainerPnl.Dock = DockStyle.Fill;
            this.c_MainPnlContainerPnl.Location = new Point(0, 0);
            this.c_MainPnlContainerPnl.Margin = new Padding(0);
            this.c_MainPnlContainerPnl.MinimumSize = new Size(1024, 768);
            this.c_MainPnlContainerPnl.Name = "c_MainPnlContainerPnl";
            this.c_MainPnlContainerPnl.RowCount = 2;
            this.c_MainPnlContainerPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 768F));
            this.c_MainPnlContainerPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.c_MainPnlContainerPnl.Size = new Size(1024, 768);
            this.c_MainPnlContainerPnl.TabIndex = 2;
            // 
            // c_MainPnlScrollingContainer
            // 
            this.c_MainPnlScrollingContainer.AutoScroll = true;
            this.c_MainPnlScrollingContainer.Controls.Add(this.c_MainPnl);
            this.c_MainPnlScrollingContainer.Dock = DockStyle.Fill;
            this.c_MainPnlScrollingContainer.Location = new Point(0, 0);
            this.c_MainPnlScrollingContainer.Margin = new Padding(0);
            this.c_MainPnlScrollingContainer.MinimumSize = new Size(1024, 768);
            this.c_MainPnlScrollingContainer.Name = "c_MainPnlScrollingContainer";
            this.c_MainPnlScrollingContainer.Size = new Size(1024, 768);
            this.c_MainPnlScrollingContainer.TabIndex = 0;
            // 
            // c_MainPnl
            // 
            this.c_MainPnl.AutoScroll = true;
            this.c_MainPnl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.c_MainPnl.BackColor = Color.FromArgb(3, 61, 107);
            this.c_MainPnl.ColumnCount = 1;
            this.c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1024F));
            this.c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.c_MainPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.c_MainPnl.Controls.Add(this.c_UsageLbl, 0, 3);
            this.c_MainPnl.Controls.Add(this.c_UserIconPnl, 0, 1);
            this.c_MainPnl.Controls.Add(this.c_FooterPnl, 0, 4);
            this.c_MainPnl.Location = new Point(0, 0);
            this.c_MainPnl.Margin = new Padding(0);
            this.c_MainPnl.MaximumSize = new Size(1024, 768);
            this.c_MainPnl.MinimumSize = new Size(1024, 768);
            this.c_MainPnl.Name = "c_MainPnl";
            this.c_MainPnl.RowCount = 5;
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 67F));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 647F));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 48F));
            this.c_MainPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.c_MainPnl.Size = new Size(1024, 768);
            this.c_MainPnl.TabIndex = 1;
            // 
            // c_UsageLbl
            // 
            this.c_UsageLbl.AutoSize = true;
            this.c_UsageLbl.Dock = DockStyle.Fill;
            this.c_UsageLbl.Enabled = false;
            this.c_UsageLbl.Location = new Point(3, 73);
            this.c_UsageLbl.Name = "c_UsageLbl";
            this.c_UsageLbl.Size = new Size(1018, 647);
            this.c_UsageLbl.TabIndex = 1;
            this.c_UsageLbl.Visible = false;
            // 
            // c_UserIconPnl
            // 
            this.c_UserIconPnl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.c_UserIconPnl.AutoSize = true;
            this.c_UserIconPnl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.c_UserIconPnl.ColumnCount = 3;
            this.c_MainPnl.SetColumnSpan(this.c_UserIconPnl, 2);
            this.c_UserIconPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.c_UserIconPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 358F));
            this.c_UserIconPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 656F));
            this.c_UserIconPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.c_UserIconPnl.Controls.Add(this.c_LogoImg, 1, 0);
            this.c_UserIconPnl.Controls.Add(this.c_UserDropdown, 2, 0);
            this.c_UserIconPnl.Location = new Point(3, 8);
            this.c_UserIconPnl.Name = "c_UserIconPnl";
            this.c_UserIconPnl.RowCount = 1;
            this.c_UserIconPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 67F));
            this.c_UserIconPnl.Size = new Size(1018, 61);
            this.c_UserIconPnl.TabIndex = 8;
            // 
            // c_LogoImg
            // 
            this.c_LogoImg.Image = ((Image)(resources.GetObject("c_LogoImg.Image")));
            this.c_LogoImg.Location = new Point(10, 0);
            this.c_LogoImg.Margin = new Padding(0, 0, 3, 0);
            this.c_LogoImg.Name = "c_LogoImg";
            this.c_LogoImg.Size = new Size(355, 67);
            this.c_LogoImg.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_LogoImg.TabIndex = 2;
            this.c_LogoImg.TabStop = false;
            // 
            // c_UserDropdown
            // 
            this.c_UserDropdown.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.c_UserDropdown.AutoSize = true;
            this.c_UserDropdown.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.c_UserDropdown.ControlAnchor = AnchorStyles.Right;
            this.c_UserDropdown.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_UserDropdown.LabelCtrl.Anchor = AnchorStyles.Right;
            this.c_UserDropdown.LabelCtrl.AutoEllipsis = true;
            this.c_UserDropdown.LabelCtrl.AutoSize = true;
            this.c_UserDropdown.LabelCtrl.BackColor = Color.Transparent;
            this.c_UserDropdown.LabelCtrl.Font = new Font("Microsoft Sans Serif", 16F);
            this.c_UserDropdown.LabelCtrl.ForeColor = Color.White;
            this.c_UserDropdown.LabelCtrl.Location = new Point(573, 3);
            this.c_UserDropdown.LabelCtrl.Margin = new Padding(3);
            this.c_UserDropdown.LabelCtrl.MaximumSize = new Size(0, 100);
            this.c_UserDropdown.LabelCtrl.Name = "LabelCtrl";
            this.c_UserDropdown.LabelCtrl.Size = new Size(54, 26);
            this.c_UserDropdown.LabelCtrl.TabIndex = 1;
            this.c_UserDropdown.LabelCtrl.Text = "user";
            this.c_UserDropdown.LabelCtrl.TextAlign = ContentAlignment.MiddleCenter;
            this.c_UserDropdown.Location = new Point(371, 16);
            this.c_UserDropdown.Margin = new Padding(3, 0, 3, 3);
            this.c_UserDropdown.MaximumSize = new Size(0, 100);
            this.c_UserDropdown.Name = "c_UserDropdown";
            this.c_UserDropdown.Size = new Size(650, 32);
            this.c_UserDropdown.TabIndex = 4;
            // 
            // c_FooterPnl
            // 
            this.c_FooterPnl.ColumnCount = 11;
            this.c_MainPnl.SetColumnSpan(this.c_FooterPnl, 2);
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 41F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 41F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 650F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 31F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 31F));
            this.c_FooterPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.c_FooterPnl.Controls.Add(this.c_StatusBox, 3, 0);
            this.c_FooterPnl.Controls.Add(this.c_SettingsBox, 1, 0);
            this.c_FooterPnl.Controls.Add(this.c_HomeBox, 5, 0);
            this.c_FooterPnl.Controls.Add(this.c_ServiceBox, 4, 0);
            this.c_FooterPnl.Controls.Add(this.c_CenterInfoLst, 6, 0);
            this.c_FooterPnl.Controls.Add(this.c_HelpImg, 2, 0);
            this.c_FooterPnl.Controls.Add(this.c_BackImg, 7, 0);
            this.c_FooterPnl.Controls.Add(this.c_NextImg, 8, 0);
            this.c_FooterPnl.Dock = DockStyle.Fill;
            this.c_FooterPnl.Location = new Point(0, 720);
            this.c_FooterPnl.Margin = new Padding(0, 0, 0, 3);
            this.c_FooterPnl.Name = "c_FooterPnl";
            this.c_FooterPnl.RowCount = 1;
            this.c_FooterPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 41F));
            this.c_FooterPnl.Size = new Size(1024, 45);
            this.c_FooterPnl.TabIndex = 9;
            // 
            // c_StatusBox
            // 
            this.c_StatusBox.Cursor = Cursors.Default;
            this.c_StatusBox.Image = Resources.LAN_Status;
            this.c_StatusBox.Location = new Point(102, 5);
            this.c_StatusBox.Margin = new Padding(10, 5, 3, 3);
            this.c_StatusBox.MaximumSize = new Size(32, 32);
            this.c_StatusBox.MinimumSize = new Size(32, 32);
            this.c_StatusBox.Name = "c_StatusBox";
            this.c_StatusBox.Size = new Size(32, 32);
            this.c_StatusBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_StatusBox.TabIndex = 13;
            this.c_StatusBox.TabStop = false;
            this.c_StatusBox.Click += new EventHandler(this.c_StatusBox_Click);
            // 
            // c_SettingsBox
            // 
            this.c_SettingsBox.Image = Resources.ModernUICog;
            this.c_SettingsBox.Location = new Point(13, 0);
            this.c_SettingsBox.Margin = new Padding(3, 0, 3, 3);
            this.c_SettingsBox.MaximumSize = new Size(41, 41);
            this.c_SettingsBox.MinimumSize = new Size(41, 41);
            this.c_SettingsBox.Name = "c_SettingsBox";
            this.c_SettingsBox.Size = new Size(41, 41);
            this.c_SettingsBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_SettingsBox.TabIndex = 8;
            this.c_SettingsBox.TabStop = false;
            this.c_SettingsBox.Click += new EventHandler(this.c_SettingsBox_Click);
            // 
            // c_HomeBox
            // 
            this.c_HomeBox.Image = Resources.Home1;
            this.c_HomeBox.Location = new Point(187, 0);
            this.c_HomeBox.Margin = new Padding(15, 0, 3, 3);
            this.c_HomeBox.MaximumSize = new Size(41, 41);
            this.c_HomeBox.MinimumSize = new Size(41, 41);
            this.c_HomeBox.Name = "c_HomeBox";
            this.c_HomeBox.Size = new Size(41, 41);
            this.c_HomeBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_HomeBox.TabIndex = 9;
            this.c_HomeBox.TabStop = false;
            this.c_HomeBox.Click += new EventHandler(this.c_HomeBox_Click);
            // 
            // c_ServiceBox
            // 
            this.c_ServiceBox.Image = Resources.Service;
            this.c_ServiceBox.Location = new Point(142, 0);
            this.c_ServiceBox.Margin = new Padding(25, 0, 3, 3);
            this.c_ServiceBox.MaximumSize = new Size(41, 41);
            this.c_ServiceBox.MinimumSize = new Size(41, 41);
            this.c_ServiceBox.Name = "c_ServiceBox";
            this.c_ServiceBox.Size = new Size(41, 41);
            this.c_ServiceBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_ServiceBox.TabIndex = 9;
            this.c_ServiceBox.TabStop = false;
            this.c_ServiceBox.Click += new EventHandler(this.c_ServiceBox_Click);
            // 
            // c_CenterInfoLst
            // 
            this.c_CenterInfoLst.AutoSize = true;
            this.c_CenterInfoLst.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.c_CenterInfoLst.BackColor = Color.Transparent;
            this.c_CenterInfoLst.ControlAnchor = AnchorStyles.Right;
            this.c_CenterInfoLst.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.c_CenterInfoLst.LabelCtrl.Anchor = AnchorStyles.Right;
            this.c_CenterInfoLst.LabelCtrl.AutoSize = true;
            this.c_CenterInfoLst.LabelCtrl.Font = new Font("Segoe UI", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.c_CenterInfoLst.LabelCtrl.ForeColor = Color.White;
            this.c_CenterInfoLst.LabelCtrl.Location = new Point(262, 10);
            this.c_CenterInfoLst.LabelCtrl.Margin = new Padding(4, 0, 4, 0);
            this.c_CenterInfoLst.LabelCtrl.MaximumSize = new Size(486, 50);
            this.c_CenterInfoLst.LabelCtrl.Name = "LabelCtrl";
            this.c_CenterInfoLst.LabelCtrl.Size = new Size(204, 30);
            this.c_CenterInfoLst.LabelCtrl.TabIndex = 1;
            this.c_CenterInfoLst.LabelCtrl.Tag = "";
            this.c_CenterInfoLst.LabelCtrl.Text = "I am a center label";
            this.c_CenterInfoLst.Location = new Point(267, 0);
            this.c_CenterInfoLst.Margin = new Padding(4, 0, 4, 5);
            this.c_CenterInfoLst.MaximumSize = new Size(500, 50);
            this.c_CenterInfoLst.MinimumSize = new Size(500, 50);
            this.c_CenterInfoLst.Name = "c_CenterInfoLst";
            this.c_CenterInfoLst.Padding = new Padding(0, 0, 10, 0);
            this.c_CenterInfoLst.Size = new Size(500, 50);
            this.c_CenterInfoLst.TabIndex = 0;
            // 
            // c_HelpImg
            // 
            this.c_HelpImg.Image = Resources.ModernSupportIcon;
            this.c_HelpImg.Location = new Point(61, 5);
            this.c_HelpImg.Margin = new Padding(10, 5, 3, 3);
            this.c_HelpImg.MaximumSize = new Size(32, 32);
            this.c_HelpImg.MinimumSize = new Size(32, 32);
            this.c_HelpImg.Name = "c_HelpImg";
            this.c_HelpImg.Size = new Size(32, 32);
            this.c_HelpImg.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_HelpImg.TabIndex = 10;
            this.c_HelpImg.TabStop = false;
            this.c_HelpImg.Click += new EventHandler(this.c_HelpImg_Click);
            // 
            // c_BackImg
            // 
            this.c_BackImg.Image = Resources.ModernUILeftArrow;
            this.c_BackImg.Location = new Point(916, 0);
            this.c_BackImg.Margin = new Padding(3, 0, 3, 3);
            this.c_BackImg.MaximumSize = new Size(41, 41);
            this.c_BackImg.MinimumSize = new Size(41, 41);
            this.c_BackImg.Name = "c_BackImg";
            this.c_BackImg.Size = new Size(41, 41);
            this.c_BackImg.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_BackImg.TabIndex = 11;
            this.c_BackImg.TabStop = false;
            this.c_BackImg.Click += new EventHandler(this.c_BackImg_Click);
            // 
            // c_NextImg
            // 
            this.c_NextImg.Image = Resources.ModernUIRightArrow;
            this.c_NextImg.Location = new Point(959, 0);
            this.c_NextImg.Margin = new Padding(3, 0, 3, 3);
            this.c_NextImg.MaximumSize = new Size(41, 41);
            this.c_NextImg.MinimumSize = new Size(41, 41);
            this.c_NextImg.Name = "c_NextImg";
            this.c_NextImg.Padding = new Padding(0, 0, 3, 0);
            this.c_NextImg.Size = new Size(41, 41);
            this.c_NextImg.SizeMode = PictureBoxSizeMode.Zoom;
            this.c_NextImg.TabIndex = 12;
            this.c_NextImg.TabStop = false;
            this.c_NextImg.Click += new EventHandler(this.c_NextImg_Click);
            // 
            // LabelCtrl
            // 
            this.LabelCtrl.Anchor = AnchorStyles.Right;
            this.LabelCtrl.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LabelCtrl.ForeColor = Color.White;
            this.LabelCtrl.Location = new Point(126, 11);
            this.LabelCtrl.Margin = new Padding(4, 0, 4, 0);
            this.LabelCtrl.MaximumSize = new Size(136, 0);
            this.LabelCtrl.Name = "LabelCtrl";
            this.LabelCtrl.Size = new Size(0, 0);
            this.LabelCtrl.TabIndex = 1;
            this.LabelCtrl.Tag = "";
            // 
            // ModernUiFrm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = Color.FromArgb(65, 65, 65);
            this.ClientSize = new Size(1008, 729);
            this.Controls.Add(this.c_MainPnlContainerPnl);
            this.Name = "ModernUiFrm";
            this.Opacity = 1D;
            this.Text = "TELBEZOFrameworkModernUIFrm";
            this.FormClosing += new FormClosingEventHandler(this.TELBEZOFrameworkModernUIFrm_FormClosing);
            this.Load += new EventHandler(this.TELBEZOFrameworkModernUIFrm_Load);
            this.c_MainPnlContainerPnl.ResumeLayout(false);
            this.c_MainPnlScrollingContainer.ResumeLayout(false);
            this.c_MainPnl.ResumeLayout(false);
            this.c_MainPnl.PerformLayout();
            this.c_UserIconPnl.ResumeLayout(false);
            this.c_UserIconPnl.PerformLayout();
            ((ISupportInitialize)(this.c_LogoImg)).EndInit();
            this.c_FooterPnl.ResumeLayout(false);
            this.c_FooterPnl.PerformLayout();
            ((ISupportInitialize)(this.c_StatusBox)).EndInit();
            ((ISupportInitialize)(this.c_SettingsBox)).EndInit();
            ((ISupportInitialize)(this.c_HomeBox)).EndInit();
            ((ISupportInitialize)(this.c_ServiceBox)).EndInit();
            ((ISupportInitialize)(this.c_HelpImg)).EndInit();
            ((ISupportInitialize)(this.c_BackImg)).EndInit();
            ((ISupportInitialize)(this.c_NextImg)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
