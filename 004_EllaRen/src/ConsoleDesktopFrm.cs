/*
 * Drives the main tile desktop: it decides which home and admin tiles the signed-in user can see
 * and click, then routes tile clicks to portal pages, a pathway wizard or an inline diagnostics
 * view. When the form is shown, SetInitialTileConfiguration sets panel visibility and the LAN role
 * and wires the tile handlers. ApplyPanelConfiguration then computes each tile's enabled state
 * from role, offline mode, internet access and LAN role, and ShowServiceStatus puts the
 * pending-package count on the updates tile. The updates, exams, import/export and offline actions
 * each start a background service check that is never awaited, then open their page. A
 * framework-wide event, subscribed on Load and removed on FormClosed, lets other screens open the
 * pathway in certify mode.
 */
#region .Net Namespace References
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Obvorix.Common;
using Obvorix.BusinessLogic;
using Obvorix.Data;
using Obvorix.Data.Enums;
using EllaRen.UI;
using Newtonsoft.Json;
using Obvorix.UI.Controls.PathwayControls;
#endregion

namespace EllaRen
{
    public partial class ConsoleDesktopFrm : ModernUiFrm
    {
        #region Properties

        /// <summary>
        /// Set true only when the LAN configuration's type is Node. Together with NeedsUpdates it
        /// makes OnShown hide the form, and it blocks the updates and exams tiles.
        /// </summary>
        public bool IsLanClient
        {
            get;
            set;
        }

        public bool IsServer
        {
            get;
            set;
        }

        /// <summary>
        /// Read in OnShown. When IsLanClient is also true, the form is hidden right after it
        /// appears.
        /// </summary>
        public bool NeedsUpdates
        {
            get;
            set;

        }

        public bool ServerIsUpdating
        {
            get;
            set;
        }

        public ConfigUpdateInstructions Instructions
        {
            get;
            set;
        }

        /// <summary>
        /// Sampled once in the constructor and never refreshed, so later connectivity changes do
        /// not alter tile states.
        /// </summary>
        public bool IsConnectedToInternet
        {
            get;
            set;
        }

        #endregion

        #region Data Members

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(ConsoleDesktopFrm));
        private static readonly object FileLock = new object();

        /// <summary>
        /// A struct held in a field, so assignments such as
        /// _currentConfiguration.IsUserAdministrator change the stored value in place. Its role
        /// flags are reassigned on every ApplyPanelConfiguration call.
        /// </summary>
        private ConsolePanelConfiguration _currentConfiguration;
        /// <summary>
        /// Holds the last update-count JSON, deserialized as a dynamic object. Its packagecount
        /// member is resolved at runtime, so a missing member or wrong type only fails when it is
        /// accessed.
        /// </summary>
        private dynamic Updates { get; set; }

        #endregion

        #region Constructor

        public ConsoleDesktopFrm()
        {
            // Taken before InitializeComponent so the value is ready before any tile logic reads
            // it.
            IsConnectedToInternet = WebUtilities.IsConnectedToInternet();

            InitializeComponent();

            ShowHome = false;
            AllowCenterChange = true;
            AllowLogout = true;

            // Creating the struct with new gives all flags false and all colors empty until
            // ApplyPanelConfiguration fills them.
            _currentConfiguration = new ConsolePanelConfiguration();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Order matters here. SetInitialTileConfiguration must set the LAN flags and wire the
        /// handlers before ApplyPanelConfiguration reads IsLanClient, and the status badge is set
        /// last so it lands on the configured updates tile.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SetInitialTileConfiguration();
            if (IsLanClient && NeedsUpdates)
            {
                // Update repaints any invalidated regions synchronously before Hide. Configuration
                // below still runs on the hidden form.
                this.Update();
                this.Hide();
            }
            ApplyPanelConfiguration();
            ShowServiceStatus();

            this.Activate();
            this.BringToFront();
        }

        protected override void OnPostLocalization()
        {
            base.OnPostLocalization();

            //Bring our main form forward just in case....
            if (System.Windows.Forms.Application.OpenForms[this.Name] != null)
            {
                // Looks up the first open form whose Name matches this form's and gives it focus.
                System.Windows.Forms.Application.OpenForms[this.Name].Focus();
            }

            // Runs after the base localization step, so the accessible name takes whatever text
            // the home label holds at that point.
            AccessibleName = c_MyObvorixHomeLbl.Text;

        }

        #endregion

        private void SetInitialTileConfiguration()
        {
            if (TELBEZOApplicationSettings.Instance.AuthenticatedUser != null)
            {
                // The home label and tiles show only for test candidates. The chained assignment
                // gives both controls the same value.
                c_MyObvorixHomeLbl.Visible = c_MyObvorixTilesPnl.Visible = TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsTestCandidate();

                var CurrentTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;

                bool isUserAdministratorInCurrentCenter = false;

                // With no current test center, admin visibility stays false even for a user who
                // administers other centers.
                if (CurrentTestCenter != null)
                {
                    //If the user is an admin via any of the org roles, then enable admin stuffs
                    isUserAdministratorInCurrentCenter = TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsAdministrator(CurrentTestCenter.CustomerID);
                }

                // The admin heading and panel follow admin rights for the current center's
                // CustomerID.
                c_CenterAdminLbl.Visible = c_AdminTilesPnl.Visible = isUserAdministratorInCurrentCenter;
            }
            else 
            {
                // Without a signed-in user both panels are hidden. ApplyPanelConfiguration later
                // returns before touching any tile state.
                c_MyObvorixHomeLbl.Visible = c_MyObvorixTilesPnl.Visible = false;
                c_CenterAdminLbl.Visible = c_AdminTilesPnl.Visible = false;
            }

            var lanConfig = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration;
            if (lanConfig != null)
            {
                // Only Node and Server change the flags. Any other LAN type, or no LAN
                // configuration, leaves IsLanClient and IsServer as they were.
                if (lanConfig.LANType == LanType.Node)
                {
                    IsLanClient = true;
                    IsServer = false;
                }
                if (lanConfig.LANType == LanType.Server)
                {
                    IsServer = true;
                    IsLanClient = false;
                }
            }
            // Handlers are attached here with +=, so every call adds another subscription. This
            // path runs from OnShown.
            PerformTileWireups();           
        }

        /// <summary>
        /// Subscribes each tile's click handler and replaces the designer configurations. The
        /// pathway tile gets a green configuration and every other tile gets one blue
        /// configuration.
        /// </summary>
        private void PerformTileWireups()
        {
            c_HomePathwayTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_HomePathwayTile_ModernUITileEvent);
            c_HomePathwayTile.Configuration = new ModernUITile.ModernUITileConfiguration()
            {
                EnabledFontColor = Color.White,
                EnabledTileColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Green
            };

            var defBlueConfig = new ModernUITile.ModernUITileConfiguration()
            {
                EnabledFontColor = Color.White,
                EnabledTileColor = ObvorixTestCenterFrameworkDefines.ModernUI_Tile_Blue
            };

            c_HomeTCSupportTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_HomeTCSupportTile_ModernUITileEvent);
            c_HomeTCSupportTile.Configuration = defBlueConfig; 

            c_HomeMOS2013DemoTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_HomeMOS2013DemoTile_ModernUITileEvent);
            c_HomeMOS2013DemoTile.Configuration = defBlueConfig;
            // The demo tile puts its image beside the title, so its label fills the remaining
            // space and is left-aligned.
            c_HomeMOS2013DemoTile.LabelCtrl.TextAlign = ContentAlignment.MiddleLeft;
            c_HomeMOS2013DemoTile.LabelCtrl.Dock = DockStyle.Fill;

            c_AdminUpdatesTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_AdminUpdatesPnl_Click);
            c_AdminUpdatesTile.Configuration = defBlueConfig;

            c_AdminExamsTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_AdminExamsPnl_Click);
            c_AdminExamsTile.Configuration = defBlueConfig;

            c_ImportExportTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_ImportExportPnl_Click);
            c_ImportExportTile.Configuration = defBlueConfig;

            c_AdminInventoryTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_AdminInventoryTile_ModernUITileEvent);
            c_AdminInventoryTile.Configuration = defBlueConfig;

            c_AdminExamPoliciesTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_AdminExamPoliciesTile_ModernUITileEvent);
            c_AdminExamPoliciesTile.Configuration = defBlueConfig;

            c_AdminSupportTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_AdminSupportTile_ModernUITileEvent);
            c_AdminSupportTile.Configuration = defBlueConfig;

            c_AdminDiagnosticsTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_AdminDiagnosticsTile_ModernUITileEvent);
            c_AdminDiagnosticsTile.Configuration = defBlueConfig;

            c_OfflineTile.ModernUITileEvent += new ModernUITile.ModernUITileDelegate(c_OfflineTile_ModernUITileEvent);
            c_OfflineTile.Configuration = defBlueConfig;
        }

        /// <summary>
        /// Works in three stages. It snapshots the user's roles, computes a candidate enabled flag
        /// per tile, then writes those flags to the tiles through one of three branches chosen by
        /// offline mode and admin rights.
        /// </summary>
        private void ApplyPanelConfiguration()
        {

            //Check the validity of the candidate
            if (TELBEZOApplicationSettings.Instance.AuthenticatedUser != null)
            {

                var currentTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
                // Reset first, so a missing current test center leaves the user as non-admin.
                _currentConfiguration.IsUserAdministrator = false;
                if (currentTestCenter != null)
                {
                    _currentConfiguration.IsUserAdministrator = TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsAdministrator(currentTestCenter.CustomerID);
                }
                User user = TELBEZOApplicationSettings.Instance.AuthenticatedUser;
                _currentConfiguration.IsUserTestCandidate = user.IsTestCandidate();
                _currentConfiguration.IsExamDeliveryAllowed = user.AllowExamDelivery;
                _currentConfiguration.IsUserAuthenticated = true;
            }
            else
            {
                _currentConfiguration.IsUserAuthenticated = false;
                _currentConfiguration.IsUserAdministrator = false;
                _currentConfiguration.IsUserTestCandidate = false;
                _currentConfiguration.IsExamDeliveryAllowed = false;
            }

            // Uses 50 percent alpha (128 of 255) over a grey-blue base.
            _currentConfiguration.DisabledPanelColor = Color.FromArgb(128, Color.FromArgb(97, 126, 149));

            // Stores each tile's current BackColor in the snapshot; nothing here applies these
            // colors.
            _currentConfiguration.AdminSupportTileColorOriginal = c_AdminSupportTile.BackColor;
            _currentConfiguration.AdminInventoryTileColorOriginal = c_AdminInventoryTile.BackColor;
            _currentConfiguration.AdminExamPoliciesTileColorOriginal = c_AdminExamPoliciesTile.BackColor;
            _currentConfiguration.AdminImportExportTileColorOriginal = c_AdminUpdatesTile.BackColor;
            _currentConfiguration.AdminExamsTileColorOriginal = c_AdminUpdatesTile.BackColor;
            _currentConfiguration.AdminUpdatesTileColorOriginal = c_AdminUpdatesTile.BackColor;
            _currentConfiguration.AdminDiagnosticsTileColorOriginal = c_AdminDiagnosticsTile.BackColor;

            _currentConfiguration.HomePathwayTileColorOriginal = c_HomePathwayTile.BackColor;
            _currentConfiguration.HomeTcSupportTileColorOriginal = c_HomeTCSupportTile.BackColor;
            _currentConfiguration.HomeMos2013DemoTileColorOriginal = c_HomeMOS2013DemoTile.BackColor;

            // Every tile starts disabled, and each flag below switches on only when its rule
            // passes.
            bool c_AdminUpdatesTileEnable = false;
            bool c_HomePathwayTileEnable = false;
            bool c_HomeTCSupportTileEnable = false;
            bool c_HomeTCMOS2013DemoTileEnable = false;
            bool c_AdminInventoryTileEnable = false;
            bool c_AdminExamPoliciesTileEnable = false;
            bool c_AdminSupportTileEnable = false;
            bool c_AdminDiagnosticsTileEnable = false;
            bool c_AdminExamsTileEnable = false;
            bool c_OfflineEnabled = false;

            // Hidden up front so the offline tile stays hidden on the early return below.
            c_OfflineTile.Visible = c_OfflineEnabled;

            // Unauthenticated users get no TileEnabled changes at all.
            if (!_currentConfiguration.IsUserAuthenticated)
                return;

            bool canLaunchLan = false;

            // With required updates pending, only the updates tile can be enabled, and only for
            // admins when automatic updates are off. Non-admins get an error message. canLaunchLan
            // stays false, so the whole enabling block below is skipped.
            if (_currentConfiguration.SystemHasRequiredUpdates)
            {
                if (_currentConfiguration.IsUserAdministrator)
                {
                    //Enable updates for admins when automatic updates are off
                    if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SchedulingConfig.AutoUpdate)
                        c_AdminUpdatesTileEnable = true;
                        
                    canLaunchLan = false;
                }
                else
                {
                    ShowMessageBox(LocalizationManager.localStrings.Error_UpdateServices_RequiredUpdatesNonAdmin);
                    canLaunchLan = false;
                }
            }
            else
            {
                canLaunchLan = true;
            }
            // LAN clients never get the updates tile, whatever the branch above decided.
            if (IsLanClient)
                c_AdminUpdatesTileEnable = false;
            

            if (canLaunchLan)
            {
                // A missing current test center counts as offline disabled.
                c_OfflineEnabled = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter?.OfflineEnabled ?? false;
                c_OfflineTile.Visible = c_OfflineEnabled;
                // Exams and updates share one rule: admin, not a LAN client, and either offline
                // off or internet present. Example: an admin who is not a LAN client, with offline
                // on and no internet, gets true && true && (false || false) = false.
                c_AdminExamsTileEnable = c_AdminUpdatesTileEnable = _currentConfiguration.IsUserAdministrator && !IsLanClient && (!c_OfflineEnabled || (c_OfflineEnabled && IsConnectedToInternet));

                //Disable the ability to launch pathway for Admins with Online Branch Access if they aren't system tested 
                //or aren't allowed to run online exams
                if (_currentConfiguration.IsExamDeliveryAllowed)
                {
                    // The pathway never opens on a LAN server. Elsewhere it needs either offline
                    // mode or the candidate role. A missing LAN configuration counts as not a
                    // server.
                    c_HomePathwayTileEnable = (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration?.LANType != LanType.Server && (c_OfflineEnabled || _currentConfiguration.IsUserTestCandidate));

                    // Example: with the candidate role false but offline on, this gives true. The
                    // offline branch below still forces the support and demo tiles off.
                    c_HomeTCSupportTileEnable = c_OfflineEnabled || _currentConfiguration.IsUserTestCandidate;
                    c_HomeTCMOS2013DemoTileEnable = c_OfflineEnabled || _currentConfiguration.IsUserTestCandidate;
                }

                // These three portal tiles need admin rights and are withheld when offline mode is
                // on.
                c_AdminInventoryTileEnable = _currentConfiguration.IsUserAdministrator && !c_OfflineEnabled;
                c_AdminExamPoliciesTileEnable = _currentConfiguration.IsUserAdministrator && !c_OfflineEnabled;
                c_AdminSupportTileEnable = _currentConfiguration.IsUserAdministrator && !c_OfflineEnabled;
                // Diagnostics ignores offline mode. It needs admin rights plus config exams that
                // ProgramManager reports as available.
                c_AdminDiagnosticsTileEnable = _currentConfiguration.IsUserAdministrator && ProgramManager.Instance.ConfigExamsAvailable();
            }

            // Offline off: flags are applied as computed, import/export follows the exams flag,
            // and the offline tile is disabled and hidden.
            if (!c_OfflineEnabled)
            {
                c_AdminUpdatesTile.TileEnabled = c_AdminUpdatesTileEnable;
                c_AdminExamsTile.TileEnabled = c_AdminExamsTileEnable;
                c_ImportExportTile.TileEnabled = c_AdminExamsTileEnable;

                c_HomePathwayTile.TileEnabled = c_HomePathwayTileEnable;
                c_HomeMOS2013DemoTile.TileEnabled = c_HomeTCMOS2013DemoTileEnable;
                c_HomeTCSupportTile.TileEnabled = c_HomeTCSupportTileEnable;

                c_AdminInventoryTile.TileEnabled = c_AdminInventoryTileEnable;
                c_AdminExamPoliciesTile.TileEnabled = c_AdminExamPoliciesTileEnable;
                c_AdminSupportTile.TileEnabled = c_AdminSupportTileEnable;
                c_AdminDiagnosticsTile.TileEnabled = c_AdminDiagnosticsTileEnable;
                // Chained assignment: TileVisible is set to false, and that value is then assigned
                // to TileEnabled.
                c_OfflineTile.TileEnabled = c_OfflineTile.TileVisible = false;
            }
            else 
            {
                // Offline on, admin: exams, updates, import/export and diagnostics keep their
                // computed flags, the portal tiles go off, and the offline tile is shown and
                // enabled.
                if (_currentConfiguration.IsUserAdministrator)
                {
                    c_AdminUpdatesTile.TileEnabled = c_AdminUpdatesTileEnable;
                    c_AdminExamsTile.TileEnabled = c_AdminExamsTileEnable;

                    // In offline mode the pathway opens only when exam delivery is allowed and
                    // there is no internet. Example: allowed but online gives true && false =
                    // false.
                    c_HomePathwayTile.TileEnabled = _currentConfiguration.IsExamDeliveryAllowed && !IsConnectedToInternet;
                    c_HomeMOS2013DemoTile.TileEnabled = false;
                    c_HomeTCSupportTile.TileEnabled = false;

                    c_AdminInventoryTile.TileEnabled = false;
                    c_AdminExamPoliciesTile.TileEnabled = false;
                    c_AdminSupportTile.TileEnabled = false;

                    c_ImportExportTile.TileEnabled = c_AdminExamsTileEnable;
                    c_AdminDiagnosticsTile.TileEnabled = c_AdminDiagnosticsTileEnable;
                    c_OfflineTile.TileEnabled = c_OfflineTile.TileVisible = true;
                }
                else 
                {
                    //Online Only should be here be default
                    c_AdminUpdatesTile.TileEnabled = false;
                    // Offline on, non-admin: only the pathway can be enabled, by the same
                    // no-internet rule.
                    c_AdminExamsTile.TileEnabled = false;

                    c_HomePathwayTile.TileEnabled = _currentConfiguration.IsExamDeliveryAllowed && !IsConnectedToInternet;
                    c_HomeMOS2013DemoTile.TileEnabled = false;
                    c_HomeTCSupportTile.TileEnabled = false;

                    c_AdminInventoryTile.TileEnabled = false;
                    c_AdminExamPoliciesTile.TileEnabled = false;
                    c_AdminSupportTile.TileEnabled = false;
                    c_AdminDiagnosticsTile.TileEnabled = false;

                    c_ImportExportTile.TileEnabled = false;
                    c_OfflineTile.TileEnabled = c_OfflineTile.TileVisible = false;
                }
            }

            //Ensure that when we closeout the item that we get back to the main form! Just in case!
            BringToFront();

        }

        #region Control Events
        /// <summary>
        /// Subscribes to the static framework event. The removal in FormClosed is its pair, so the
        /// static event stops referencing this form.
        /// </summary>
        private void ConsoleDesktopFrm_Load(object sender, EventArgs e)
        {
            ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkGlobalEvent += new ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventDelegate(ObvorixTestCenterFrameworkDefines_TELBEZOFrameworkGlobalEvent);
        }

        private void ConsoleDesktopFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate for the same method and target compares equal to the one added on
            // Load, so this removes that subscription.
            ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkGlobalEvent -= new ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventDelegate(ObvorixTestCenterFrameworkDefines_TELBEZOFrameworkGlobalEvent);
        }

       

        /// <summary>
        /// Only HomeCertificationTrackClicked is handled. Other types are ignored here, including
        /// the HelpTileClicked that this form's support tile raises.
        /// </summary>
        void ObvorixTestCenterFrameworkDefines_TELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType type, object obj)
        {
            if (type == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.HomeCertificationTrackClicked)
            {
                ShowHomePathway(ObvorixTestCenterFrameworkDefines.PathwayModes.Certify);
            }
        }

        private void c_HomePathwayTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            // Opens the pathway in default mode, unlike the certify mode the framework event uses.
            ShowHomePathway(ObvorixTestCenterFrameworkDefines.PathwayModes.Default);
            ResetLoginMenu();
        }

        /// <summary>
        /// Hides the console, refreshes the program from the manifest, opens the pathway wizard and
        /// hooks its closing callback. That callback decides whether this form is shown again or
        /// closed.
        /// </summary>
        void ShowHomePathway(ObvorixTestCenterFrameworkDefines.PathwayModes pathwayMode)
        {
            PathwayWizardFrm pathwayFrm = null;
            try
            {
                Log.Info("Hiding the ConsoleDesktopFrm from the User");
                // Hidden before the manifest refresh and the wizard's construction, so a failure
                // in either leaves it hidden until the finally block runs.
                ShowHideForm(false);

                //Needed to ensure that the pathway updates against the latest manifest
                ProgramManager.Instance.UpdateProgramFromManifest(true);

                pathwayFrm = new PathwayWizardFrm(pathwayMode);
                pathwayFrm.WindowState = FormWindowState.Maximized;
                pathwayFrm.Show();
                // Assigned after Show. The callback runs when the wizard closes.
                pathwayFrm.PathwayClosing = ((object sender, FormClosingEventArgs e) =>
                {
                    // Closes the console when a candidate exam result exists and the program ID is
                    // not 5. The null-conditional chain treats any missing link as no result.
                    if (TELBEZOApplicationSettings.Instance?.CandidateExamData?.CandidateExamResult != null && (TELBEZOApplicationSettings.Instance?.CandidateExamData?.Program?.ID != 5))
                    {
                        DialogResult = DialogResult.Cancel;
                        Log.Info("Closing the ConsoleDesktopFrm just cause we're done.");
                        this.Close();
                    }

                    Log.Info("Showing the ConsoleDesktopFrm to the User");
                    // Shown again minimized, then closed with Cancel unless the wizard ended with
                    // OK.
                    this.WindowState = FormWindowState.Minimized;
                    ShowHideForm(true);

                    if (pathwayFrm.DialogResult != DialogResult.OK)
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }
                });
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller is never told.
                Log.Error("There was an error in the ShowHomePathway method.", ex);
            }
            finally
            {
                // The ?? true makes a null wizard, meaning its constructor threw, count as
                // disposed, so the console is shown again. A live wizard leaves re-showing to its
                // closing callback.
                if (pathwayFrm?.IsDisposed??true)
                {
                    Log.Info("Showing the ConsoleDesktopFrm to the User");
                    ShowHideForm(true);
                }
            }
        }

        private void c_HomeTCSupportTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            OnHomeTcSupportClicked();
        }

        void OnHomeTcSupportClicked()
        {
            // Opens a fixed portal page in the embedded web form for the current user.
            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, "https://portal.example/CATCs/Using-your-Test-Candidate-profile", TELBEZOApplicationSettings.Instance.AuthenticatedUser);
        }

        
        private void c_HomeMOS2013DemoTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            OnHomeMos2013DemoClicked();
        }

        void OnHomeMos2013DemoClicked()
        {
            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, "https://portal.example/Educator-resources/Exam-details/Exam-tutorials", TELBEZOApplicationSettings.Instance.AuthenticatedUser);
        }

        
        private void c_AdminExamPoliciesTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            // Same pattern as the other portal tiles: a fixed page for the current user.
            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, "https://portal.example/Educator-resources/Exam-policies", TELBEZOApplicationSettings.Instance.AuthenticatedUser);
        }

        
        private void c_AdminInventoryTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            OnAdminInventoryClicked();
        }

        void OnAdminInventoryClicked()
        {
            // The target page comes from a framework constant.
            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, ObvorixTestCenterFrameworkDefines.URL_OrgAdminInventoryTarget, TELBEZOApplicationSettings.Instance.AuthenticatedUser);
        }

        
        private void c_AdminSupportTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            OnAdminSupportClicked();
        }

        void OnAdminSupportClicked()
        {
            // Raises the global framework event instead of handling help locally, so whatever
            // listeners are subscribed decide what help is shown.
            ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.HelpTileClicked);
        }

        private void c_AdminUpdatesPnl_Click(ModernUITile.ModernUITileEventType eventType, object obj)
        {
            // Acts only when a sender is passed and it reports TileEnabled, so clicks on a
            // disabled tile do nothing.
            if (obj != null)
            {
                //Lets Validate that the expected object is coming back
                if ((obj as ModernUITile).TileEnabled)
                {
                    OnAdminUpdatesClicked();
                }
            }
        }

        private void c_AdminExamsPnl_Click(ModernUITile.ModernUITileEventType eventType, object obj)
        {
            if (obj != null)
            {
                //Lets Validate that the expected object is coming back
                if ((obj as ModernUITile).TileEnabled)
                {
                    OnAdminExamsClicked();
                }
            }
        }

        private void c_ImportExportPnl_Click(ModernUITile.ModernUITileEventType eventType, object obj)
        {
            if (obj != null)
            {
                //Lets Validate that the expected object is coming back
                if ((obj as ModernUITile).TileEnabled)
                {
                    OnImportExportClicked();
                }
            }
        }

        /// <summary>
        /// Clears the badge first so an old count does not linger, then shows the pending-package
        /// count when it is non-zero. Example: packagecount 3 sets an info badge reading "3". Any
        /// exception, such as an unreachable service or an unparseable reply, leaves a critical
        /// "Service not available" badge.
        /// </summary>
        public void ShowServiceStatus()
        {
            try
            {
                c_AdminUpdatesTile.SetNotification(ModernUITile.NotificationOptions.Off, ModernUITile.NotificationTypes.Info, "", "");
                Updates = JsonConvert.DeserializeObject(Obvorix.Common.Web.Services.UpdateServicesAPI.GetUpdatesCount());

                if (Updates.packagecount != 0)
                {
                    c_AdminUpdatesTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Info, Updates.packagecount.ToString(), Updates.packagecount.ToString());
                }
            }
            catch (Exception )
            {
                c_AdminUpdatesTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Critical, "Service not available", "");
            }
        }

        #region Admin Updates    
        /// <summary>
        /// Service validation runs on bridator own thread and is never awaited. The portal opens
        /// whatever the result is.
        /// </summary>
        private void OnAdminUpdatesClicked()
        {
            // Validation runs on a separate thread that is started and never joined. The portal
            // opens without waiting for it, and its outcome does not affect this method.
            var validateServiceThread = new Thread(delegate ()
            {
                UpdateServiceHandler.ValidateService();
            });

            validateServiceThread.Start();

            try
            {


                //Launch Update Portal
                TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, $"{ServerHost.ConsoleUri.AbsoluteUri}ui/Index.html?updates");

                // Fetches the raw count reply. The null check decides whether to refresh the
                // badge, and the reply is requested again for deserialization.
                dynamic updatesCount = Obvorix.Common.Web.Services.UpdateServicesAPI.GetUpdatesCount();
                if (updatesCount != null)
                {
                    Updates = JsonConvert.DeserializeObject(Obvorix.Common.Web.Services.UpdateServicesAPI.GetUpdatesCount());
                    // Compared as dynamic. The badge updates only for a positive count, so a zero
                    // count leaves the previous badge unchanged.
                    if (Updates?.packagecount != null && Updates?.packagecount > 0)
                    {
                        c_AdminUpdatesTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Info, Updates.packagecount.ToString(), Updates.packagecount.ToString());
                    }
                }
                // Reloads programs with false, where ShowHomePathway passes true. Diagnostics is
                // then re-evaluated because the available config exams may have changed.
                ProgramManager.Instance.UpdateProgramFromManifest(false);
                c_AdminDiagnosticsTile.TileEnabled = ProgramManager.Instance.ConfigExamsAvailable();
                this.Refresh();
            }
            catch (Exception )
            {
                // Any failure in this block, the web form call included, ends in this fixed
                // message.
                ShowMessageBox("Service not running");

            }
        }
        #endregion

        #region Admin Exams
        /// <summary>
        /// Same flow as updates; service errors show a message instead of reaching the caller.
        /// </summary>
        private void OnAdminExamsClicked()
        {
            var validateServiceThread = new Thread(delegate ()
            {
                UpdateServiceHandler.ValidateService();
            });

            validateServiceThread.Start();

            try
            {
            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, $"{ServerHost.ConsoleUri.AbsoluteUri}ui/Index.html?exams");

            dynamic updatesCount = Obvorix.Common.Web.Services.UpdateServicesAPI.GetUpdatesCount();
            if (updatesCount != null)
            {
                // Unlike the updates flow, the first reply is deserialized directly rather than
                // requested a second time.
                Updates = JsonConvert.DeserializeObject(updatesCount);

                if (Updates?.packagecount != null && Updates?.packagecount > 0)
                {
                    c_AdminUpdatesTile.SetNotification(ModernUITile.NotificationOptions.On, ModernUITile.NotificationTypes.Info, Updates.packagecount.ToString(), Updates.packagecount.ToString());
                }
            }
            ProgramManager.Instance.UpdateProgramFromManifest(false);
            c_AdminDiagnosticsTile.TileEnabled = ProgramManager.Instance.ConfigExamsAvailable();
            this.Refresh();
            }
            catch (Exception )
            {
                ShowMessageBox("Service not running");
            }
        }
        #endregion

        #region Import Export
        /// <summary>
        /// Has no exception handling and no badge or program refresh, unlike the updates and exams
        /// flows.
        /// </summary>
        private void OnImportExportClicked()
        {
            var validateServiceThread = new Thread(delegate ()
            {
                UpdateServiceHandler.ValidateService();
            });

            validateServiceThread.Start();

            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, $"{ServerHost.ConsoleUri.AbsoluteUri}ui/Index.html?importexport");

            this.Refresh();
        }
        #endregion

        private void OnAdminHelpClicked()
        {
            ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.HelpTileClicked);
        }
        #endregion

        #region Offline Specific Events
        private void c_AdminDiagnosticsTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            OnAdminDiagnosticsClicked();
        }
        private void c_OfflineTile_ModernUITileEvent(ModernUITile.ModernUITileEventType type, object obj)
        {
            OnOfflineClicked();
        }
        #region Admin Diagnosics
        private void OnAdminDiagnosticsClicked()
        {

            // Each click lays a new host grid over c_ContentPnl.
            TableLayoutPanel hostContainer = CreateControlHostContentControl(c_ContentPnl);
            var diagnosticsControl = new TELBEZODiagnosticsControl();
            hostContainer.Controls.Add(diagnosticsControl, 1, 1);
            // ColumnCount is 3, so the control spans 2 columns from column 1, covering the arrow
            // and content columns.
            hostContainer.SetColumnSpan(diagnosticsControl, hostContainer.ColumnCount - 1);

            var gui = new TELBEZOPictureBoxLink();
            gui.Size = new Size(40, 40);
            gui.SizeMode = PictureBoxSizeMode.Zoom;
            gui.Image = Properties.Resources.ModernUILeftArrow;

            hostContainer.Controls.Add(gui, 1, 0);

            //Add label of the content area....
            var pnlTitleLbl = new ClearTypeLabel
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                AutoSize = true,
                Font = TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetFont("Segoe UI Semilight", FontStyle.Regular, 16),
                ForeColor = c_AdminDiagnosticsTile.LabelCtrl.ForeColor,
                Text = LocalizationManager.localStrings.Tiles_Title_Diagnostics
            };
            hostContainer.Controls.Add(pnlTitleLbl, 2, 0);
            // The back arrow only hides the host, which stays a child of c_ContentPnl. Nulling the
            // captured variable only drops the closure's reference to it.
            gui.Click += (sender, e) =>
            {
                hostContainer.Visible = false;
                hostContainer = null;
            };
        }
        #endregion
        #region Admin Offline
        private void OnOfflineClicked()
        {
            // Same unawaited validation thread as the other service actions.
            var validateServiceThread = new Thread(delegate ()
            {
                UpdateServiceHandler.ValidateService();
            });

            validateServiceThread.Start();


            // Asks the update service to clear sync state before the offline page opens. There is
            // no try block, so an exception here propagates to the tile event.
            Obvorix.Common.Web.Services.ConsoleAPI.PostToOffline(RegistryUtilities.UpdateServiceUrl, "ClearSyncState", 0, "/offline/sync/");

            TELBEZOCommonUIBusinessFunctionality.ShowWebForm(this, $"{ServerHost.ConsoleUri.AbsoluteUri}ui/Index.html?offline");
        }

        #endregion

        /// <summary>
        /// Builds a 3×2 grid: a 50-pixel gutter, an auto-sized arrow column and a filling content
        /// column, over an auto-sized title row and a filling body row. The grid is placed at (1,1)
        /// of the target panel and spans bridator full column and row counts.
        /// </summary>
        private TableLayoutPanel CreateControlHostContentControl(TableLayoutPanel panelToTakeOver)
        {
            TableLayoutPanel hostContainer = new TableLayoutPanel();
            hostContainer.Dock = DockStyle.Fill;
            // Copies the target panel's background so the overlay matches it.
            hostContainer.BackColor = panelToTakeOver.BackColor;
            hostContainer.ColumnCount = 3;
            hostContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
            hostContainer.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            hostContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            hostContainer.Location = new Point(0, 0);
            hostContainer.RowCount = 2;
            hostContainer.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            hostContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            panelToTakeOver.Controls.Add(hostContainer, 1, 1);
            panelToTakeOver.SetColumnSpan(hostContainer, panelToTakeOver.ColumnCount);
            panelToTakeOver.SetRowSpan(hostContainer, panelToTakeOver.RowCount);

            return hostContainer;
        }

        #endregion

        /// <summary>
        /// Holds the role flags and original tile colors that ApplyPanelConfiguration fills. As a
        /// struct, its default has every flag false.
        /// </summary>
        private struct ConsolePanelConfiguration
        {
            public bool IsUserAdministrator;
            public bool IsUserTestCandidate;
            public bool IsUserAuthenticated;
            /// <summary>
            /// When false, ApplyPanelConfiguration goes straight to the enabling path with
            /// canLaunchLan true.
            /// </summary>
            public bool SystemHasRequiredUpdates;
            public bool IsExamDeliveryAllowed;
            public Color DisabledPanelColor;
            public Color AdminSupportTileColorOriginal;
            public Color AdminInventoryTileColorOriginal;
            public Color AdminExamPoliciesTileColorOriginal;
            public Color AdminUpdatesTileColorOriginal;
            public Color AdminExamsTileColorOriginal;
            public Color AdminImportExportTileColorOriginal;
            public Color AdminDiagnosticsTileColorOriginal;
            public Color HomeTcSupportTileColorOriginal;
            public Color HomePathwayTileColorOriginal;
            public Color HomeMos2013DemoTileColorOriginal;
        }
    }
}
