/*
 * Runs a Windows Forms window that hosts a web browser for test administration. It reads its
 * settings from params.dat beside the executable, builds a web-service query string from them, and
 * hands that to SecureConfiguration and BrowserHelper. On load it saves and overrides the current
 * user's SecureProtocols registry value. It then either starts security monitoring and launches
 * the browser with the downloaded configuration, or launches the browser straight from the start
 * URL. Security events arrive as custom window messages in WndProc and become server error posts,
 * localized message boxes, plugin notifications and, depending on configuration flags, shutdown.
 * CloseBrowser is the shared exit path: it undoes the registry changes, stops security, clears the
 * clipboard and ends the application.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using BRIDATOR;
using BRIDATOR.BrowsersInterface;
using BRIDATOR.SecurityConfiguration;

namespace BELDEZO
{
    /// <summary>
    /// The form's Handle is passed to SecureConfiguration both as WindowHandle and to
    /// StartSecurity. Both happen in SBrowser_Load, where the handle already exists. WndProc on
    /// this same window is where the custom WM_* messages below are acted on.
    /// </summary>
    public class SBrowser : Form
    {
        const int WM_SYSKEYDOWN = 260;
        const int WM_USER = 1024;
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;
        /// <summary>
        /// These message numbers lie above WM_USER (1024); 1281 is WM_USER + 257 and each following
        /// one adds one. WndProc matches them by exact value, so whoever posts them must use the
        /// same numbers.
        /// </summary>
        const int WM_SECURITY_VIOLATION = 1281;
        const int WM_NOTIFY_CTRL_ALT_DEL = 1282;
        const int WM_INVALID_DOMAIN = 1283;
        const int WM_CLOSE_BROWSER = 1284;
        const int WM_ZOOM_BROWSER = 1285;
        const int WM_UNLOCK_WINDOW = 1286;
        const int WM_REFRESH_WINDOW = 1287;
        const int WM_LOG = 1288;
        const int WM_EASE_OF_ACCESS = 1289;
        const int WM_PAUSED_PROCESS = 1290;
        const int WM_PAUSED_BLACKLIST = 1291;

        const int EXITLISTED = 1;
        const int BLACKLISTED = 2;
        const int UNPAUSED = 3;

        const int WM_FIRST_SECURE_MSG = 1281;
        const int WM_LAST_SECURE_MSG = 1285;
        /// <summary>
        /// These numbers also lie above WM_USER. WndProc reads a string pointer from WParam for
        /// WM_VERIFYDFSTATUS and WM_LAUNCH_APPLICATION.
        /// </summary>
        const int WM_INFORMATION = 2817;

        const int WM_VERIFYDFSTATUS = 2818;
        const int WM_LAUNCH_APPLICATION = 1536;
        /// <summary>
        /// Holds the blank forms Fullscreen creates, one per non-primary screen. Each Fullscreen
        /// call replaces the list with a new one.
        /// </summary>
        ArrayList _otherMonitorForms;

        private string _baseURL = string.Empty;
        private string _agentIdentifier = string.Empty;
        private long _programID = 0;
        private string _environment = string.Empty;
        private string _ipAddress = string.Empty;
        private long _institutionID = 0;
        private long _candidateID = 0;
        private string _language = string.Empty;
        /// <summary>
        /// Set to true only by SetInitialSecurity, when params.dat has InitialSecurity equal to
        /// "1". It is never reset to false. Together with a security-enabled plugin, it chooses the
        /// secured path in SBrowser_Load and the launch in ConfigurationDownloadCompleted.
        /// </summary>
        private bool _initialSecurity = false;
        private bool _browserinitilized = false;
        /// <summary>
        /// Holds the SecureProtocols value as it was before EnableTLS overwrote it. CloseBrowser
        /// writes it back only when it is non-empty.
        /// </summary>
        private string _tlsValue = string.Empty;
        /// <summary>
        /// These three flags are re-entry guards used by WndProc. Each is true only while its
        /// handler runs.
        /// </summary>
        private bool _informationCaptured = false;
        private bool _securityViolationCaptured = false;
        private bool _ctrlAltDeleteCaptured = false;
        private bool _isVirtualMachine = false;
        private bool _isAnRDPSession = false;
        private bool _isNetworkOnWiFi = false;
        private string _startURL = string.Empty;
        /// <summary>
        /// Folder that log() appends log.log to. It starts at this default and is replaced by
        /// SetLogPathtoPlugins once the configuration enables logging. Until that folder exists,
        /// nothing is written.
        /// </summary>
        private string _logpath = "C:\\temp\\BELDEZO\\";
        private bool _closeBrowser = false;
        private SecureConfiguration _secureConfiguration;
        private BrowserHelper _browser;
        /// <summary>
        /// Passed together with the query string to SCUtility.GenerateSCCode by GenerateScCode.
        /// </summary>
        private const string SALT = "SALT_PLACEHOLDER";
        private SecureConfiguration.BrowserState _browserState = default(SecureConfiguration.BrowserState);
        private bool _fullscreen = false;
        /// <summary>
        /// Starts empty and is replaced by BrowserHelper.GetPlugins in SBrowser_Load. An empty list
        /// counts as "all windowless", so the form goes full screen and user closing is blocked.
        /// </summary>
        private List<SBrowserPluginInterface> _plugins = new List<SBrowserPluginInterface>();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// startURL may be empty. GenerateURL then fills it from startupURL in params.dat when
        /// initial security is off, and ConfigurationDownloadCompleted can fill it from the
        /// configuration's StartUpURL.
        /// </summary>
        public SBrowser(string startURL)
        {
            InitializeComponent();
            _startURL = startURL;
        }

        private void SBrowser_Load(object sender, EventArgs e)
        {
            // The current SecureProtocols value must be read before EnableTLS overwrites it, or
            // CloseBrowser would have nothing to restore.
            _tlsValue = GetTLSValue();
            EnableTLS();
            // This must run before SecureConfiguration is constructed. GenerateURL is what fills
            // _agentIdentifier, _programID, _environment, _ipAddress, _institutionID,
            // _candidateID, _language and _initialSecurity from params.dat.
            string webServiceURL = GenerateWebServiceURL();
            SecureConfiguration.CallBacklog callbackLog = new SecureConfiguration.CallBacklog(log);
            _secureConfiguration = new SecureConfiguration(webServiceURL, _agentIdentifier, _programID, _environment, _ipAddress, _institutionID, _candidateID, callbackLog, null, _language, true);
            _secureConfiguration.CheckDowngrade = true;
            _secureConfiguration.WindowHandle = this.Handle;
            _secureConfiguration.ExitBrowserCallBack = new SecureConfiguration.ExitBrowserHandler(CloseBrowser);
            _secureConfiguration.RunAsAdminCallBack = new SecureConfiguration.RunAsAdminHandler(RunAsAdmin);
            _secureConfiguration.VersionUpdateCallback = new SecureConfiguration.DowngradeHandler(VersionUpdate);
            _secureConfiguration.GetMessagesCompletedCallback = new SecureConfiguration.GetMessagesCompletedHandler(GetMessagesCompleted);
            _browser = new BrowserHelper(webServiceURL);
            _browser.ISecurityConfiguration = _secureConfiguration;
            _browser.EnvironmentName = _environment;
            _browser.ProgramID = _programID;
            _browser.SBVersion = GetCurrentVersion();
            _browser.ParentForm = this;
            _browser.LanguageCode = _language;
            // The clipboard is emptied at start and again in CloseBrowser, so content does not
            // carry into or out of the session.
            Clipboard.Clear();
            _plugins = _browser.GetPlugins();
            // After filtering on SecurityEnabled, each selected value is true. The result is
            // therefore true when any plugin is security-enabled, and FirstOrDefault's false when
            // none is, including when the list is empty.
            var filterSecurePlugin = _plugins.Where(x => x.SecurityEnabled).Select(x => x.SecurityEnabled).FirstOrDefault();
            // Stays true unless at least one plugin has Windowless set to false. The same test is
            // repeated in SBrowser_FormClosing.
            var browserPluginWindow = true;
            foreach (var plugin in _plugins)
            {
                if (plugin.Windowless == false)
                {
                    browserPluginWindow = false;
                    break;
                }
            }

            // On the secured path the state becomes start and security starts on this window.
            // ConfigurationDownloadCompleted is then called directly, so it reads whatever
            // Configuration StartSecurity has left. CheckDowngrade is switched off only after that
            // call returns.
            if (_initialSecurity || filterSecurePlugin)
            {
                _browserState = SecureConfiguration.BrowserState.start;
                _secureConfiguration.StartSecurity(true, this.Handle);
                ConfigurationDownloadCompleted();
                _secureConfiguration.CheckDowngrade = false;
            }
            else
            {
                // Without security, LoadBrowser launches and navigates at once using _startURL
                // from the command line or params.dat.
                LoadBrowser();
            }
            if (browserPluginWindow)
            {
                Text = "BRIDATOR Secure Browser";
                Fullscreen();
            }
            else
            {

                // With a windowed plugin the form keeps its normal size and gets a control box.
                // The title shows the environment unless it is exactly "production"; for example,
                // "staging" gives "Download and Print Utility staging".
                this.ControlBox = true;
                if (_environment != "production")
                {
                    Text = "Download and Print Utility " + _environment;
                }
                else
                {
                    Text = "Download and Print Utility";
                }
            }


            this.Focus();
        }

        private void LoadBrowser()
        {
            _browser.ProgramID = _programID;
            // On this path, RDP and virtual-machine status are set to false rather than detected.
            // Only the WiFi state is queried.
            _browser.IsAnRDPSession = false;
            _browser.IsVirtualMachine = false;
            _browser.IsNetworkOnWiFi = _secureConfiguration.IsNetworkOnWiFi();
            _browser.DownloadXMLID = string.Empty;
            _browser.LanguageCode = _language;
            // After LaunchBrowser, the hosted control is sent to _startURL again, but only if
            // BrowserHelper has created _webBrowser.
            _browser.LaunchBrowser(this, _startURL, _baseURL);
            if (_browser != null && _browser._webBrowser != null)
            {
                _browser._webBrowser.Navigate(_startURL);
            }
        }
        private bool IsRDP()
        {
            bool isRDP = _secureConfiguration.IsRemoteDesktopEnabled();
            return isRDP;
        }

        private bool IsVirtualMachine()
        {
            string supporteVM = "";
            // The name IsVirtualMachine writes into supporteVM is discarded. Only the boolean
            // result is used.
            bool isvirtualMachine = _secureConfiguration.IsVirtualMachine(ref supporteVM);
            return isvirtualMachine;

        }
        private bool IsWiFI()
        {
            bool isWiFi = _secureConfiguration.IsNetworkOnWiFi();
            return isWiFi;
        }
        private void RunAsAdmin()
        {
            log("RunAsAdmin");
            // When the process already runs in the Administrators role, this does nothing and the
            // browser keeps running.
            if (!IsRunningAsAdministrator())
            {
                try
                {
                    // This uses the process's current working directory, which can differ from
                    // Application.StartupPath where params.dat is read. AppLauncher.exe must be
                    // present there.
                    string folderPath = Directory.GetCurrentDirectory();
                    string appLauncherPath = Path.Combine(folderPath, "AppLauncher.exe");
                    log("RunAsAdmin current directory: " + folderPath);
                    log("RunAsAdmin app launcher path: " + appLauncherPath);
                    ProcessStartInfo processInfo = new ProcessStartInfo();
                    // The executable path is wrapped in double quotes so a path containing spaces
                    // reaches AppLauncher.exe as a single argument.
                    processInfo.Arguments = ('"') + Application.ExecutablePath + ('"');
                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    processInfo.CreateNoWindow = true;
                    processInfo.FileName = appLauncherPath;
                    processInfo.WorkingDirectory = folderPath;
                    Process.Start(processInfo);
                    // The browser closes only after Process.Start returns. If starting fails, the
                    // catch shows and logs the error and this window stays open.
                    CloseBrowser();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    log("RunAsAdmin: " + ex.Message);
                }
            }
        }

        private bool IsRunningAsAdministrator()
        {
            // IsInRole checks the current token. A member of Administrators running without
            // elevation under UAC gets false here.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        private void VersionUpdate()
        {
            string message = "This version of secure browser is no longer valid!" + Environment.NewLine + Environment.NewLine + "Press OK to download and launch valid secure browser version.";
            // The box is owned by a new TopMost form so it appears above the full-screen browser
            // window.
            MessageBox.Show(new Form { TopMost = true }, message, "Version downgrade", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            string downloadURL = string.Empty;
            // The update runs only for a network-deployed app with a non-empty UpdateLocation.
            // Otherwise the user sees the message and nothing else happens.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed && System.Deployment.Application.ApplicationDeployment.CurrentDeployment != null && System.Deployment.Application.ApplicationDeployment.CurrentDeployment.UpdateLocation != null && (System.Deployment.Application.ApplicationDeployment.CurrentDeployment.UpdateLocation.OriginalString ?? "").Length > 0)
            {
                downloadURL = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.UpdateLocation.OriginalString;
                DeploymentUtils.InstallNewVersion(downloadURL);
            }
        }
        private void GetMessagesCompleted()
        {
            // ConfigurationDownloadCompleted copies the same Messages, so whichever of the two
            // runs last sets what the browser holds.
            _browser.Messages = _secureConfiguration.Messages;
        }
        /// <summary>
        /// Without a start URL from the command line, _startURL becomes the configuration's
        /// StartUpURL. The browser is launched here only on the secured path, because otherwise
        /// LoadBrowser has already done it.
        /// </summary>
        private void ConfigurationDownloadCompleted()
        {

            string pristineFilePath = string.Empty;
            if (_secureConfiguration.Configuration != null)
            {
                ConfigurationOptions configuration = _secureConfiguration.Configuration;
                // An empty or null _startURL takes the configuration's StartUpURL; any non-empty
                // _startURL is kept as it is.
                _startURL = string.IsNullOrEmpty(_startURL) ? configuration.StartUpURL : _startURL;
                pristineFilePath = configuration.PristineFilePath;
                // The emulation registry entry is written or removed on every configuration load,
                // so it follows the current ForceStandardMode setting.
                if (configuration.ForceStandardMode)
                {
                    SetForceStandardMode();
                }
                else
                {
                    RemoveForceStandardMode();
                }
                if (configuration.EnableLogging && !string.IsNullOrEmpty(_secureConfiguration.Configuration.LogPath))
                {
                    // BrowserHelper receives the folder with a trailing separator. For example,
                    // "D:\sb\run.txt" becomes "D:\sb\", while the plugins and this form get
                    // "D:\sb" without one.
                    _browser.Logpath = Path.GetDirectoryName(_secureConfiguration.Configuration.LogPath) + Path.DirectorySeparatorChar;
                    SetLogPathtoPlugins(_secureConfiguration.Configuration.LogPath);
                }
            }

            // Virtual-machine, RDP and WiFi detection runs here unconditionally, unlike
            // LoadBrowser, which forces the first two to false.
            bool isVirtualMachine = IsVirtualMachine();
            bool isRDP = IsRDP();
            bool isWiFi = IsWiFI();
            string downloadXMLId = string.Empty;
            if (_secureConfiguration != null && _secureConfiguration.Configuration != null)
            {
                downloadXMLId = _secureConfiguration.Configuration.DownloadXMLId;
            }
            // pristineFilePath stays empty when the configuration is null.
            _browser.PristineFilePath = pristineFilePath;
            _browser.DomainWhitelist = _secureConfiguration.Configuration.DomainWhitelist;
            _browser.URLBlackList = _secureConfiguration.Configuration.URLBlackList;
            // Invalid-domain reports from BrowserHelper go to the same OnInvalidDomain that
            // WndProc calls for WM_INVALID_DOMAIN.
            _browser.OnInvalidDomain = new BrowserHelper.InvalidDomainHandler(OnInvalidDomain);
            _browser.IsAnRDPSession = isRDP;
            _browser.IsVirtualMachine = isVirtualMachine;
            _browser.IsNetworkOnWiFi = isWiFi;
            _browser.DownloadXMLID = downloadXMLId;
            _browser.UseRenderingEngineUA = _secureConfiguration.Configuration.UseRenderingEngineUA;
            _browser.SBProperties = _secureConfiguration.Configuration.Properties;
            _browser.Messages = _secureConfiguration.Messages;
            var filterSecurePlugin = _plugins.Where(x => x.SecurityEnabled).Select(x => x.SecurityEnabled).FirstOrDefault();
            if (_initialSecurity || filterSecurePlugin)
            {
                _browser.LaunchBrowser(this, _startURL, _baseURL);
            }
        }
        private bool IsNewVersionAvailable(string minimumVersion)
        {
            bool isNewVersionAvailable = false;
            if (!string.IsNullOrEmpty(minimumVersion))
            {
                string secureBrowserVersion = GetClickOnceVersion();
                // When the app is not network-deployed, GetClickOnceVersion gives "0.0", so any
                // non-empty minimum above that counts as newer. A malformed version string makes
                // the Version constructor throw.
                Version currentVersion = new Version(secureBrowserVersion);
                Version newVersion = new Version(minimumVersion);
                if (currentVersion < newVersion)
                {
                    isNewVersionAvailable = true;
                }
            }
            return isNewVersionAvailable;
        }
        private void InstallUpdate()
        {
            System.Deployment.Application.UpdateCheckInfo info = null;
            // Outside a ClickOnce deployment there is nothing to check and the method returns
            // silently.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                System.Deployment.Application.ApplicationDeployment ad = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
                try
                {
                    // Each of the three failures below is logged and ends the method without
                    // updating.
                    info = ad.CheckForDetailedUpdate();
                }
                catch (System.Deployment.Application.DeploymentDownloadException dde)
                {
                    log("The new version of the application cannot be downloaded at this time. \n\nPlease check your network connection, or try again later. Error: " + dde.Message);
                    return;
                }
                catch (System.Deployment.Application.InvalidDeploymentException ide)
                {
                    log("Cannot check for a new version of the application. The ClickOnce deployment is corrupt. Please redeploy the application and try again. Error: " + ide.Message);
                    return;
                }
                catch (InvalidOperationException ioe)
                {
                    log("This application cannot be updated. It is likely not a ClickOnce application. Error: " + ioe.Message);
                    return;
                }
                if (info.UpdateAvailable)
                {
                    try
                    {
                        ad.Update();
                        // Restart starts a new instance after Update has installed the newer
                        // version.
                        System.Windows.Forms.Application.Restart();
                    }
                    catch (System.Deployment.Application.DeploymentDownloadException dde)
                    {
                        log("Cannot install the latest version of the application. \n\nPlease check your network connection, or try again later. Error: " + dde);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// GetDirectoryName turns a file path into bridator folder, for example "C:\logs\sb.log" into
        /// "C:\logs". That folder also becomes this form's own log folder.
        /// </summary>
        private void SetLogPathtoPlugins(string logPath)
        {
            _logpath = Path.GetDirectoryName(logPath);
            foreach (SBrowserPluginInterface plugin in _plugins)
            {
                plugin.SetLogPath(_logpath);
            }
        }
        private void SetForceStandardMode()
        {
            // The value is passed as a string but written as a DWord, so SetValue converts it to a
            // number. The entry is named after the executable, so it applies to this program only.
            string standardMode = "11001";
            string applicationName = GetApplicationName();
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\" + @"\" + "Microsoft\\" + @"\" + "Internet Explorer\\" + @"\" + "Main\\" + @"\" + "FeatureControl\\" + @"\" + "FEATURE_BROWSER_EMULATION");
            key.SetValue(applicationName, standardMode, RegistryValueKind.DWord);
        }
        private void RemoveForceStandardMode()
        {
            string applicationName = GetApplicationName();
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\" + @"\" + "Microsoft\\" + @"\" + "Internet Explorer\\" + @"\" + "Main\\" + @"\" + "FeatureControl\\" + @"\" + "FEATURE_BROWSER_EMULATION");
            // DeleteValue throws when the name is absent, hence the GetValue check first.
            if (key.GetValue(applicationName) != null)
                key.DeleteValue(applicationName);
        }
        private string GetApplicationName()
        {
            // FEATURE_BROWSER_EMULATION entries are keyed by executable file name, so this must
            // match the running executable's name.
            return Application.ProductName + ".exe";
        }
        public string GetCurrentVersion()
        {
            string version = this.GetClickOnceVersion().ToString();
            // "0.0" is what GetClickOnceVersion returns when the app is not network-deployed. In
            // that case the assembly's own version is reported instead.
            if (string.IsNullOrEmpty(version) || version == "0.0")
            {
                version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            return version;
        }
        private string GetClickOnceVersion()
        {
            // A parameterless Version prints as "0.0", which GetCurrentVersion and
            // IsNewVersionAvailable rely on.
            System.Version version = new System.Version();
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                version = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion;
            }
            return version.ToString();
        }
        private string GenerateWebServiceURL()
        {
            string baseURL = string.Empty;
            baseURL = GenerateURL();
            return baseURL;
        }

        private string GetConvertedUrl(string wsUrl, string sourcePageName, string destinationPageName)
        {
            return wsUrl.Replace(sourcePageName, destinationPageName);
        }

        private string GenerateScCode(string qs)
        {
            return BRIDATOR.SCUtility.SCUtility.GenerateSCCode(qs, SALT);
        }

        private string GenerateURL()
        {
            string url = string.Empty;

            string paramFilePath = Path.Combine(Application.StartupPath, "params.dat");
            string contents = string.Empty;
            // When params.dat is missing, contents stays empty and LoadXml throws on it, so Load
            // cannot continue past this point.
            if (File.Exists(paramFilePath))
            {
                contents = File.ReadAllText(paramFilePath);
            }
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(contents);
            XmlNodeList rootList = xmlDoc.GetElementsByTagName("Parameters");
            // "//Name" searches from the document root, not just under the first Parameters
            // element. If a node is missing, SelectSingleNode returns null and reading InnerText
            // throws a NullReferenceException.
            _baseURL = rootList.Item(0).SelectSingleNode("//BaseURL").InnerText;
            _agentIdentifier = rootList.Item(0).SelectSingleNode("//AgentIdentifier").InnerText;
            // A value that does not parse leaves the field at 0. For example, ProgramID "abc"
            // gives _programID 0.
            long.TryParse(rootList.Item(0).SelectSingleNode("//ProgramID").InnerText, out _programID);
            _environment = rootList.Item(0).SelectSingleNode("//Environment").InnerText;
            _ipAddress = rootList.Item(0).SelectSingleNode("//IPAddress").InnerText;
            long.TryParse(rootList.Item(0).SelectSingleNode("//InstitutionID").InnerText, out _institutionID);
            long.TryParse(rootList.Item(0).SelectSingleNode("//CandidateID").InnerText, out _candidateID);
            _language = rootList.Item(0).SelectSingleNode("//Language").InnerText;

            SetInitialSecurity(rootList);
            // With initial security on, the start URL comes later from the downloaded
            // configuration (StartUpURL), so startupURL is read only otherwise. A start URL from
            // the command line comes first.
            if (!_initialSecurity && string.IsNullOrEmpty(_startURL))
            {
                _startURL = rootList.Item(0).SelectSingleNode("//startupURL").InnerText;
            }


            // Values are concatenated without URL encoding. For example, BaseURL "B",
            // AgentIdentifier "A1" and ProgramID "7" start the string with
            // "B?AgentIdentifier=A1&ProgramId=7". The string always ends with "&Enc=1".
            url = _baseURL +
                   "?AgentIdentifier=" + _agentIdentifier
                   + "&ProgramId=" + _programID
                   + "&Environment=" + _environment
                   + "&IPAddress=" + _ipAddress
                   + "&InstitutionID=" + _institutionID
                   + "&CandidateID=" + _candidateID
                   + "&Language=" + _language
                   + "&Enc=1";
            return url;
        }
        private void SetInitialSecurity(XmlNodeList rootList)
        {
            // Only the exact text "1" turns security on. "true", " 1" or a missing element leave
            // _initialSecurity as it was.
            if (rootList.Item(0).SelectSingleNode("//InitialSecurity") != null)
            {
                if (rootList.Item(0).SelectSingleNode("//InitialSecurity").InnerText == "1")
                {
                    _initialSecurity = true;
                }
            }
        }
        private string GenerateErrorURL()
        {
            // This re-reads params.dat and overwrites every field GenerateURL sets, including
            // _startURL when it is empty.
            string url = GenerateURL();
            // The whole URL is lowercased before the replace, so query values lose their case too.
            // For example, "…/GetConfiguration.aspx?Language=EN" becomes
            // "…/errorurl.aspx?language=en".
            string urlErrorURL = url.ToLower().Replace("getconfiguration.aspx", "errorurl.aspx");
            return urlErrorURL;
        }
        private void Fullscreen()
        {
            if (_fullscreen == false)
            {
                // The current bounds are saved in _restore before the form is stretched borderless
                // over the primary screen's bounds.
                _restore.location = Location;
                _restore.width = this.Width;
                _restore.height = this.Height;
                this.TopMost = false;
                this.Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.Width = Screen.PrimaryScreen.Bounds.Width;
                this.Height = Screen.PrimaryScreen.Bounds.Height;
                // The SWP flags keep the size and position just set and do not activate the
                // window, so only its z-order changes.
                Program.SetWindowPos(Handle, new IntPtr(1), 0, 0, 0, 0, Program.SetWindowPosFlags.SWP_NOACTIVATE | Program.SetWindowPosFlags.SWP_NOSIZE | Program.SetWindowPosFlags.SWP_NOMOVE);
            }
            else
            {
                this.TopMost = false;
                this.Location = _restore.location;
                this.Width = _restore.width;
                this.Height = _restore.height;
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            }
            // Each non-primary screen gets a BlankForm built for that screen. The earlier list is
            // replaced, not disposed.
            _otherMonitorForms = new ArrayList();
            foreach (Screen sc in Screen.AllScreens)
            {
                if (!sc.Primary)
                {
                    BlankForm blankform = new BlankForm(sc);
                    _otherMonitorForms.Add(blankform);
                    blankform.Show();
                }
            }
        }
        /// <summary>
        /// Holds the window position and size that Fullscreen saves and restores.
        /// </summary>
        private struct _clientRect
        {
            public System.Drawing.Point location;
            public int width;
            public int height;
        };
        private _clientRect _restore;
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {

            switch (m.Msg)
            {
                case WM_SECURITY_VIOLATION:
                    // MessageBox runs a nested message loop on this thread, so the same message
                    // can arrive again while its handler is still showing a dialog. The flag makes
                    // that nested arrival be ignored.
                    if (_securityViolationCaptured == false)
                    {
                        _securityViolationCaptured = true;
                        OnSecurityViolation(m.WParam, m.LParam);
                        _securityViolationCaptured = false;
                    }
                    break;
                case WM_NOTIFY_CTRL_ALT_DEL:
                    if (_ctrlAltDeleteCaptured == false)
                    {
                        log("CTRL_ALT_DEL captured");
                        _ctrlAltDeleteCaptured = true;
                        NotifyCtrlAltDel();
                        _ctrlAltDeleteCaptured = false;
                    }
                    // CloseBrowser runs even when the guard skipped NotifyCtrlAltDel, so a nested
                    // Ctrl+Alt+Del message still shuts the browser.
                    CloseBrowser();
                    break;
                case WM_CLOSE_BROWSER:
                    log("WM_CLOSE_BROWSER captured");
                    CloseBrowser();
                    break;
                case WM_INVALID_DOMAIN:
                    // LParam holds the 0/1 kind that OnInvalidDomain maps to an error list. The
                    // domain argument is the text of WParam's numeric value.
                    OnInvalidDomain(Convert.ToInt32(m.LParam.ToString()), Convert.ToString(m.WParam.ToString()));
                    break;
                // These two messages are consumed without action and are not passed to the base
                // handler.
                case WM_UNLOCK_WINDOW:

                    break;
                case WM_REFRESH_WINDOW:

                    break;
                case WM_PAUSED_PROCESS:
                    // LParam carries the process id. OnSecurityViolation reads it the same way.
                    NotifyPausedProcess(Convert.ToInt32(m.LParam.ToString()));
                    break;
                case WM_PAUSED_BLACKLIST:
                    NotifyPausedBlacklist(Convert.ToInt32(m.LParam.ToString()));
                    break;
                case WM_EASE_OF_ACCESS:
                    NotifyEaseOfAccess();
                    break;
                case WM_INFORMATION:
                    if (_informationCaptured == false)
                    {
                        _informationCaptured = true;
                        ShowInformation();
                        _informationCaptured = false;
                    }
                    break;
                case WM_VERIFYDFSTATUS:
                    string result = m.LParam.ToString();
                    // WParam must point to a null-terminated string in this process's memory, and
                    // PtrToStringAuto reads up to the first null. The result is the text of
                    // LParam's numeric value.
                    string testName = Marshal.PtrToStringAuto(m.WParam);
                    ReturnVerifyDFStatus(testName, result);
                    break;
                case WM_LAUNCH_APPLICATION:
                    string application = Marshal.PtrToStringAuto(m.WParam);
                    _secureConfiguration.MonitorApplicationName(application);
                    break;
                // Only messages not listed above reach the default Form handling.
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        private void ReturnVerifyDFStatus(string testName, string result)
        {

            // Calls the page's verifyDFSStatus script with the test name and result as two string
            // arguments. The browser control and its document must already exist.
            HtmlDocument secureDoc = _browser._webBrowser.Document;
            string verifyfunction = "verifyDFSStatus";
            Object[] myArray = new string[] { testName, result };
            secureDoc.InvokeScript(verifyfunction, myArray);
        }

        private void ShowInformation()
        {
            long adjustableProgramID = _programID;
            if (_secureConfiguration != null)
            {
                // When a SecureConfiguration exists, its program and institution ids are shown
                // instead of the values read from params.dat.
                adjustableProgramID = _secureConfiguration.GetProgramID();
            }
            long institutionId = 0;

            if (_secureConfiguration != null)
            {
                institutionId = _secureConfiguration.GetInstitutionId();
            }
            string strCurrentUserAgent = _browser.UserAgentString;


            MessageBox.Show(new Form { TopMost = true }, String.Format(" The URL is - {0}\n The Program ID is - {1}\n The Institution ID is - {2} \n The Candidate ID is - {3} \n The Environment is - {4} \n The Language is - {5} \n The User Agent is - {6}",
                        _startURL, adjustableProgramID, institutionId, _candidateID, _environment, _language, strCurrentUserAgent),
                        "Hot Key Press Notification", MessageBoxButtons.OK);
        }
        private void NotifyCtrlAltDel()
        {


            string notExplorer = "You are not allowed to CTRL, ALT, DELETE during this test administration. The browser has been shut down and will need to be restarted. This security violation has been logged.";
            // A missing localized text falls back to the English sentence above.
            string message = _secureConfiguration.GetLanguageText("CtrlAltDelShutdown");
            if (string.IsNullOrEmpty(message))
            {
                message = notExplorer;
            }
            // The plugins get the resolved text. ShowMessage looks up the same key again by
            // itself.
            SendMessagetoPlugin(message);
            ShowMessage("CtrlAltDelShutdown", "You are not allowed to CTRL, ALT, DELETE during this test administration. The browser has been shut down and will need to be restarted. This security violation has been logged.");

            log("Ctrl_alt_delete alert shown");
            // The error is posted only when ExitCtrlAltDel is set, but the browser closes in
            // either case.
            if (_secureConfiguration.Configuration.ExitCtrlAltDel)
            {
                log("CTRL_ALT_DEL: Post error started");
                _secureConfiguration.PostErrorToServer("CTRL+ALT+DEL", SecureConfiguration.ErrorType.logOnly, SecureConfiguration.BrowserState.startedTest, SecureConfiguration.ErrorList.CannotRuleOut);
                log("CTRL_ALT_DEL: Post error completed");
            }
            CloseBrowser();

        }

        private void NotifyEaseOfAccess()
        {
            // The error is always posted with logOnly. Only a process in the Administrators role
            // keeps the browser open afterwards.
            _secureConfiguration.PostErrorToServer("EaseOfAccessDialog.exe", SecureConfiguration.ErrorType.logOnly, SecureConfiguration.BrowserState.startedTest, SecureConfiguration.ErrorList.CannotRuleOut);
            if (!IsRunningAsAdministrator())
            {
                CloseBrowser();
            }

        }


        private void NotifyPausedBlacklist(int pausedProcessId)
        {
            string processName = _secureConfiguration.GetProcessName(pausedProcessId);
            // logContinue reports the paused blacklisted process without closing anything.
            // NotifyPausedProcess does the same with the Unpaused list.
            _secureConfiguration.PostErrorToServer(processName, SecureConfiguration.ErrorType.logContinue, SecureConfiguration.BrowserState.startedTest, SecureConfiguration.ErrorList.Blacklist);

        }
        private void NotifyPausedProcess(int pausedProcessId)
        {
            string processName = _secureConfiguration.GetProcessName(pausedProcessId);
            _secureConfiguration.PostErrorToServer(processName, SecureConfiguration.ErrorType.logContinue, SecureConfiguration.BrowserState.startedTest, SecureConfiguration.ErrorList.Unpaused);

        }
        /// <summary>
        /// The process id travels in LParam, and bridator name is looked up before list checks. An
        /// exitlisted process always leads to shutdown. Blacklisted or unlisted processes lead to
        /// shutdown only when the matching Exit* configuration flag is set. When security is off,
        /// nothing happens.
        /// </summary>
        private void OnSecurityViolation(IntPtr wParam, IntPtr lParam)
        {
            SecureConfiguration.ErrorList currentErrorList = SecureConfiguration.ErrorList.Exitlist;
            long actionType = -1;
            int quitCode = 0;
            // For example, LParam 4321 gives processId 4321. A value outside the int range makes
            // Convert.ToInt32 throw.
            int processId = Convert.ToInt32(lParam.ToString());
            string errorViolationCategory = "";
            log(string.Format("ProcessID: {0} ", processId.ToString()));
            // _browserState changes only to startedTest. Otherwise it keeps bridator last value, which
            // is start after the secured launch.
            if (_secureConfiguration.IsTestSecurityEnabled())
            {
                _browserState = SecureConfiguration.BrowserState.startedTest;
            }
            if (_secureConfiguration.IsSecurityEnabled())
            {
                errorViolationCategory = _secureConfiguration.GetProcessName(processId);
                // Exitlist is checked first, so a process on both lists counts as Exitlist, and
                // one on neither list counts as Unpaused.
                if (_secureConfiguration.IsProcessExitlisted(processId, errorViolationCategory))
                {
                    currentErrorList = SecureConfiguration.ErrorList.Exitlist;
                }
                else if (_secureConfiguration.IsProcessBlacklisted(processId, errorViolationCategory))
                {
                    currentErrorList = SecureConfiguration.ErrorList.Blacklist;
                }
                else
                {
                    currentErrorList = SecureConfiguration.ErrorList.Unpaused;
                }

                // For example, a blacklisted process with ExitIfBlacklistNotPaused set gives
                // actionType 1. With the flag cleared, it takes the else branch and ends as
                // Message.
                if ((_secureConfiguration.Configuration.ExitIfBlacklistNotPaused
                        && currentErrorList == SecureConfiguration.ErrorList.Blacklist)
                    || (_secureConfiguration.Configuration.ExitIfApplicationNotPaused
                        && currentErrorList == SecureConfiguration.ErrorList.Unpaused)
                    || currentErrorList == SecureConfiguration.ErrorList.Exitlist
                    )
                {
                    actionType = 1;
                }
                else
                {


                    // GoToViolationURL returns false, so the first branch runs. Both branches set
                    // the Message action.
                    bool viewExists = GoToViolationURL(currentErrorList, errorViolationCategory);

                    if (viewExists == false)
                    {
                        actionType = (long)SecureConfiguration.securityJsAction.Message;
                        InvokeScriptInViolationPage(actionType);
                    }
                    else
                    {
                        actionType = (long)SecureConfiguration.securityJsAction.Message;
                    }
                }
                // The value 1 is matched against the securityJsAction members, so which shutdown
                // case it reaches depends on that enum's numbering. When security is off, this
                // switch is never reached.
                switch (actionType)
                {
                    case (long)SecureConfiguration.securityJsAction.Safe:
                        _secureConfiguration.WriteLogEntry(string.Format("Security Violation Type {0} Process {1} ({2}) added to the Safe List.", currentErrorList, errorViolationCategory, processId));
                        _secureConfiguration.AddSafeProcess(processId, errorViolationCategory);
                        break;
                    case (long)SecureConfiguration.securityJsAction.Quit:
                        _secureConfiguration.WriteLogEntry(string.Format("Security Violation Type {0} Process {1} ({2}) not allowed with Message. Shutting Down!", currentErrorList, errorViolationCategory, processId));
                        DisplayHTMLPage("about:blank");
                        _secureConfiguration.PostErrorToServer(errorViolationCategory, SecureConfiguration.ErrorType.logClose, _browserState, currentErrorList);


                        // The English fallback already has the process name filled in. A localized
                        // text instead uses %process%; for example, "%process% blocked" with
                        // errorViolationCategory "calc" becomes "calc blocked".
                        string message = string.Format("{0} is not allowed to run during the administration of the exam. The browser has been shut down and will need to be restarted. This security violation has been logged.", errorViolationCategory);
                        string languageMessage = _secureConfiguration.GetLanguageText("BlacklistProcessShutdown");
                        if (string.IsNullOrEmpty(languageMessage))
                        {
                            languageMessage = message;
                        }
                        languageMessage = languageMessage.Replace("%process%", errorViolationCategory);
                        SendMessagetoPlugin(languageMessage);
                        ShowMessage("BlacklistProcessShutdown", string.Format("{0} is not allowed to run during the administration of the exam. The browser has been shut down and will need to be restarted. This security violation has been logged.", errorViolationCategory), new string[] { "%process%" }, new string[] { errorViolationCategory });
                        log(languageMessage);
                        // quitCode is still 0 here. LogViolation picks the code from the list
                        // kind.
                        LogViolation(currentErrorList, quitCode);
                        CloseBrowser();
                        break;

                    case (long)SecureConfiguration.securityJsAction.NoMessage:
                        _secureConfiguration.WriteLogEntry(string.Format("Security Violation Type {0} Process {1} ({2}) not allowed. Shutting Down!", currentErrorList, errorViolationCategory, processId));
                        LogViolation(currentErrorList, quitCode);
                        CloseBrowser();
                        break;
                    // The violation is reported, but the browser keeps running. The process is
                    // recorded as unpaused with bridator list kind as an int.
                    case (long)SecureConfiguration.securityJsAction.Message:
                        _secureConfiguration.WriteLogEntry(string.Format("Security Violation Type {0} Process {1} ({2}) added to the Unpaused List.", currentErrorList, errorViolationCategory, processId));
                        _secureConfiguration.PostErrorToServer(errorViolationCategory, SecureConfiguration.ErrorType.logClose, _browserState, currentErrorList);
                        _secureConfiguration.AddUnpausedProcess(processId, (int)currentErrorList);
                        break;
                }
            }
        }

        private void SendMessagetoPlugin(string message)
        {
            log("SendMessagetoPlugin(message) " + message);
            // Each plugin gets the same text, in list order.
            if (_plugins != null)
            {
                foreach (SBrowserPluginInterface plugin in _plugins)
                {
                    plugin.ShowMessage(message);
                }
            }
            log("SendMessagetoPlugin(message) completed ");
        }

        /// <summary>
        /// quitCode is a value parameter, so the code set here only reaches the log entry. For
        /// example, Blacklist writes "Quit Code 4 - Blacklist". Other list kinds write nothing.
        /// </summary>
        private void LogViolation(SecureConfiguration.ErrorList violationType, int quitCode)
        {
            switch (violationType)
            {
                case SecureConfiguration.ErrorList.Exitlist:
                    quitCode = 5;
                    _secureConfiguration.WriteLogEntry(string.Format("Quit Code {0} - Exitlist", quitCode));
                    break;
                case SecureConfiguration.ErrorList.Blacklist:
                    quitCode = 4;
                    _secureConfiguration.WriteLogEntry(string.Format("Quit Code {0} - Blacklist", quitCode));
                    break;
                case SecureConfiguration.ErrorList.Unpaused:
                    quitCode = 6;
                    _secureConfiguration.WriteLogEntry(string.Format("Quit Code {0} - Not on whitelist", quitCode));
                    break;
                default:
                    break;
            }
        }
        private long InvokeScriptInViolationPage(long action)
        {
            // Returns its argument unchanged.
            return action;
        }
        private void ShowMessageBox(string key, string message, MessageBoxButtons buttonType, string[] variables, string[] values)
        {
            // Both the title and the body fall back to the given English text when the language
            // lookup returns null or empty.
            string messageTitle = _secureConfiguration.GetLanguageText("SecureBrowserTitle");
            if (string.IsNullOrEmpty(messageTitle))
            {
                messageTitle = "BRIDATOR Secure Browser";
            }
            string languageMessage = _secureConfiguration.GetLanguageText(key);
            if (string.IsNullOrEmpty(languageMessage))
            {
                languageMessage = message;
            }
            if (variables != null)
            {
                for (int i = 0; i < variables.Length; i++)
                {
                    // Pairs are replaced in order. values must be at least as long as variables,
                    // or indexing past its end throws.
                    languageMessage = languageMessage.Replace(variables[i], values[i]);
                }
            }
            // Language texts may store a literal backslash-r-backslash-n, four characters; each
            // occurrence becomes a real line break.
            languageMessage = languageMessage.Replace(@"\r\n", Environment.NewLine);

            // The box is owned by this form and blocks until dismissed, which is why WndProc
            // guards its handlers against re-entry.
            MessageBox.Show(this, languageMessage, messageTitle, buttonType);

        }
        private void ShowMessageBox(string key, string message, MessageBoxButtons buttonType)
        {
            ShowMessageBox(key, message, buttonType, null, null);
        }
        private void ShowMessage(string key, string message, string[] variables, string[] values)
        {
            ShowMessageBox(key, message, MessageBoxButtons.OK, variables, values);
        }
        private void ShowMessage(string key, string message)
        {
            ShowMessageBox(key, message, MessageBoxButtons.OK);
        }
        private void ShowMessageRetry(string key, string message)
        {
            ShowMessageBox(key, message, MessageBoxButtons.RetryCancel);
        }
        private bool GoToViolationURL(SecureConfiguration.ErrorList violationType, string processName)
        {
            // Always false, so OnSecurityViolation's non-exit path never navigates to a violation
            // page.
            return false;
        }
        internal void CloseBrowser()
        {
            if (_secureConfiguration != null)
            {
                ConfigurationOptions configuration = _secureConfiguration.Configuration;
                // The emulation entry is removed only when the current configuration forced it,
                // which undoes SetForceStandardMode.
                if (configuration != null && configuration.ForceStandardMode)
                {
                    RemoveForceStandardMode();
                }
                _secureConfiguration.StopSecurity();
            }
            try
            {
                // Any clipboard failure is ignored so shutdown continues.
                Clipboard.Clear();
            }
            catch { }
            // Application.Exit closes open forms with CloseReason.ApplicationExitCall, which
            // SBrowser_FormClosing does not cancel. It then returns, so the lines below still run.
            Application.Exit();
            // An empty _tlsValue means SecureProtocols had no value when read. In that case the
            // value set by EnableTLS stays in place.
            if (!string.IsNullOrEmpty(_tlsValue))
            {
                RestoreTLS(_tlsValue);
            }
            log("Application exit");
            _closeBrowser = true;
            // The cache is cleared only when the configuration asks for it, after everything else
            // has been done.
            if (_secureConfiguration != null && _secureConfiguration.Configuration != null && _secureConfiguration.Configuration.ClearCacheAfter)
            {
                ClearCache.After();
            }
        }
        private void OnLogEvent(IntPtr intPtr1, IntPtr intPtr2)
        {
        }

        private void SBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            // The numbers are Keys values: 81 is Q, 121 is F10 and 115 is F4. Ctrl+Shift+Q and
            // Ctrl+Alt+Shift+F10 close the browser, and Alt+F4 is swallowed.
            switch ((int)e.KeyCode)
            {
                case 81:
                    if (e.Shift && e.Control)
                    {
                        CloseBrowser();
                        e.SuppressKeyPress = true;
                    }
                    break;
                case 121:
                    if (e.Shift && e.Alt && e.Control)
                    {
                        CloseBrowser();
                        e.SuppressKeyPress = true;
                    }
                    break;
                case 115:
                    if (e.Alt)
                    {
                        e.SuppressKeyPress = true;
                    }
                    break;
            }
        }

        private void SBrowser_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                // 116 is Keys.F5. An unmodified F5 is suppressed only when a configuration exists
                // and AllowRefresh is false. Any of Alt, Shift or Ctrl lets it through.
                case 116:
                    if (_secureConfiguration != null)
                    {
                        if (_secureConfiguration.Configuration != null && !_secureConfiguration.Configuration.AllowRefresh && !(e.Alt | e.Shift | e.Control))
                        {
                            e.SuppressKeyPress = true;
                        }
                    }
                    break;
            }
        }

        private void OnInvalidDomain(long lParamTemp, string domainName)
        {
            // Values other than 0 and 1 keep CannotRuleOut.
            SecureConfiguration.ErrorList currentErrorList = SecureConfiguration.ErrorList.CannotRuleOut;
            if (_secureConfiguration.IsTestSecurityEnabled())
            {
                _browserState = SecureConfiguration.BrowserState.startedTest;
            }
            if (lParamTemp == 0)
            {
                currentErrorList = SecureConfiguration.ErrorList.ExploreDialog;
            }
            else if (lParamTemp == 1)
            {
                currentErrorList = SecureConfiguration.ErrorList.ForbiddenURL;
            }
            _secureConfiguration.PostErrorToServer(domainName, SecureConfiguration.ErrorType.logMessage, _browserState, currentErrorList);
            // After posting the error with logMessage the browser stays open. The user only sees
            // the message box.
            ShowMessage("LinkNotAvailable", "This link is not available during this test!");
        }

        private void DisplayHTMLPage(string url)
        {
        }

        private void log(DateTime dateTime, string log)
        {
            try
            {
                // When the folder does not exist, nothing is written. Any write error is
                // swallowed, so logging can never stop the caller.
                if (Directory.Exists(_logpath))
                {
                    File.AppendAllText(Path.Combine(_logpath, "log.log"), dateTime.ToString("MM/dd/yyyy hh:mm:ss.ff") + "\t" + log + Environment.NewLine);
                }
            }
            catch { }

        }
        private void log(string msg)
        {
            // Entries are stamped with UTC time, not local time.
            log(DateTime.UtcNow, msg);
        }

        private void SBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            var browserhelperWindow = true;
            foreach (var plugin in _plugins)
            {
                if (plugin.Windowless == false)
                {
                    browserhelperWindow = false;
                    break;
                }
            }
            // When no plugin needs a normal window, a user-initiated close such as the title bar
            // or Alt+F4 is cancelled. Closes from Application.Exit or Windows shutdown still go
            // ahead.
            if (browserhelperWindow)
            {
                e.Cancel = (e.CloseReason == CloseReason.UserClosing);
            }
        }

        private void RestoreTLS(string tlsValue)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
            // The saved string is written back as a DWord, so SetValue converts it to a number.
            key.SetValue("SecureProtocols", tlsValue, RegistryValueKind.DWord);
            log(string.Format("RestoreTLS Value: {0}", tlsValue));
        }
        private void EnableTLS()
        {
            string strTLSDefaultValue = "2560";
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
            // This overwrites the user's SecureProtocols setting for the session. GetTLSValue must
            // run first for CloseBrowser to restore the original value.
            key.SetValue("SecureProtocols", strTLSDefaultValue, RegistryValueKind.DWord);
            log(string.Format("EnableTLS Value: {0}", strTLSDefaultValue));
        }
        private string GetTLSValue()
        {
            string retValue = string.Empty;
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
            // Convert.ToString turns a missing value into an empty string, which later makes
            // CloseBrowser skip RestoreTLS.
            retValue = Convert.ToString(key.GetValue("SecureProtocols"));
            log(string.Format("GetTLSValue retValue: {0}", retValue));
            return retValue;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null in the shown designer code, so only the base Form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPreview lets the form's KeyDown and KeyUp handlers see keys before the focused child
        /// control, so the shortcuts work while the hosted browser has focus. Load, KeyDown, KeyUp
        /// and FormClosing are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SBrowser));
            this.SuspendLayout();
            // 
            // SBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(801, 701);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SBrowser";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SBrowser_FormClosing);
            this.Load += new System.EventHandler(this.SBrowser_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SBrowser_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SBrowser_KeyUp);
            this.ResumeLayout(false);

        }
    }
}
