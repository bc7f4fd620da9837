using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using SecurityJSInterface;

namespace BRIDATOR.SecurityConfiguration
{
    /// <summary>
    /// The browser's security layer. It downloads the configuration (JSON of ConfigurationOptions)
    /// and the language texts from the configured server, watches the running processes against the
    /// exit list and blacklist while security is on, posts each violation to the browser window and
    /// each error to the server.
    /// </summary>
    public class SecureConfiguration : JSInterface
    {
        public delegate void CallBacklog(string message);
        public delegate void ConfigurationDownloadedHandler();
        public delegate void ExitBrowserHandler();
        public delegate void RunAsAdminHandler();
        public delegate void DowngradeHandler();
        public delegate void GetMessagesCompletedHandler();

        public enum BrowserState { start, startedTest }
        // The first three match SBrowser's EXITLISTED, BLACKLISTED and UNPAUSED.
        public enum ErrorList { Exitlist = 1, Blacklist = 2, Unpaused = 3, CannotRuleOut, ExploreDialog, ForbiddenURL }
        public enum ErrorType { logOnly, logMessage, logContinue, logClose }
        // SBrowser takes 1 for a violation that shuts the browser down with a message.
        public enum securityJsAction { Safe, Quit, NoMessage, Message }

        // SBrowser's WndProc handles this number (WM_USER + 257) with the process id in LParam.
        private const int WM_SECURITY_VIOLATION = 1281;
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        private readonly string _webServiceURL;
        private readonly CallBacklog _callbackLog;
        private readonly ConfigurationDownloadedHandler _configurationDownloaded;
        private readonly bool _getMessages;
        private long _programID;
        private long _institutionID;
        private long _resultID;
        private string _language;
        private bool _testSecurity;
        private Timer _monitor;
        private readonly Dictionary<int, string> _safeProcesses = new Dictionary<int, string>();
        private readonly Dictionary<int, int> _unpausedProcesses = new Dictionary<int, int>();
        private readonly List<string> _monitoredApplications = new List<string>();
        private readonly Dictionary<int, string> _violationURLs = new Dictionary<int, string>();

        public SecureConfiguration(string webServiceURL, string agentIdentifier, long programID, string environment, string ipAddress, long institutionID, long candidateID, CallBacklog callbackLog, ConfigurationDownloadedHandler configurationDownloaded, string language, bool getMessages)
        {
            _webServiceURL = webServiceURL;
            _programID = programID;
            _institutionID = institutionID;
            _callbackLog = callbackLog;
            _configurationDownloaded = configurationDownloaded;
            _language = language;
            _getMessages = getMessages;
        }

        public bool CheckDowngrade { get; set; }
        public IntPtr WindowHandle { get; set; }
        public ExitBrowserHandler ExitBrowserCallBack { get; set; }
        public RunAsAdminHandler RunAsAdminCallBack { get; set; }
        public DowngradeHandler VersionUpdateCallback { get; set; }
        public GetMessagesCompletedHandler GetMessagesCompletedCallback { get; set; }
        public ConfigurationOptions Configuration { get; private set; } = new ConfigurationOptions();
        public Dictionary<string, string> Messages { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Applies the downloaded configuration: the version and administrator checks, the cache
        /// clear before the session, and the process watch when the configuration turns security on.
        /// </summary>
        public void StartSecurity(bool downloadConfiguration, IntPtr windowHandle)
        {
            WindowHandle = windowHandle;
            if (downloadConfiguration)
            {
                DownloadConfiguration();
            }
            if (_getMessages)
            {
                GetMessages();
            }
            // Hosts that start from unmanaged code have no entry assembly, so the executing
            // assembly's version stands in.
            Version version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            if (CheckDowngrade && !string.IsNullOrEmpty(Configuration.MinimumVersion) && version < new Version(Configuration.MinimumVersion))
            {
                VersionUpdateCallback?.Invoke();
            }
            // Called whenever the configuration forbids non-administrators, whether or not the
            // process already runs elevated; the handler must tell.
            if (!Configuration.AllowNonAdmin)
            {
                RunAsAdminCallBack?.Invoke();
            }
            if (Configuration.ClearCacheBefore)
            {
                ClearCache.SetClearCacheTime();
                // A null whitelist is passed as an empty string.
                ClearCache.SetDomainWhitelist(string.Join("|", Configuration.DomainWhitelist ?? new string[0]));
                ClearCache.Before();
            }
            if (Configuration.SecurityEnabled)
            {
                WatchProcesses(Configuration.SecurityLevel);
            }
            // Called even when the download failed, with the configuration left as it was.
            _configurationDownloaded?.Invoke();
        }

        public void StopSecurity()
        {
            DisableSecurity();
        }

        /// <summary>
        /// The JSON is read into a fresh object and swapped in only once it parses, so a failed
        /// download never leaves half a configuration live.
        /// </summary>
        private void DownloadConfiguration()
        {
            try
            {
                ConfigurationOptions configuration = new ConfigurationOptions();
                JsonConvert.PopulateObject(Download(ServerURL(null)), configuration);
                Configuration = configuration;
                WriteLogEntry("Configuration downloaded for program " + _programID);
            }
            catch (Exception ex)
            {
                WriteLogEntry("Configuration download failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the texts in the current language (a JSON object of key and text) from the page
        /// beside the configuration's.
        /// </summary>
        public void GetMessages()
        {
            try
            {
                // Keys are merged into the existing texts and overwrite by key. A failure partway
                // can leave some keys added, and the callback still runs.
                JsonConvert.PopulateObject(Download(ServerURL("GetMessages.aspx")), Messages);
            }
            catch (Exception ex)
            {
                WriteLogEntry("GetMessages failed: " + ex.Message);
            }
            GetMessagesCompletedCallback?.Invoke();
        }

        /// <summary>
        /// The error goes to the page beside the configuration's (the one SBrowser's GenerateErrorURL
        /// names), with the launch values of the query string.
        /// </summary>
        public void PostErrorToServer(string processName, ErrorType errorType, BrowserState browserState, ErrorList errorList)
        {
            // Logged before the post, so the local log keeps the error when the server cannot be
            // reached.
            WriteLogEntry(string.Format("{0} {1}: {2} ({3})", errorType, errorList, processName, browserState));
            try
            {
                using (WebClient client = new WebClient())
                {
                    // UploadValues sends the values as a form POST. ResultId stays 0 until
                    // SetResultId is called.
                    client.UploadValues(ServerURL("ErrorURL.aspx"), new NameValueCollection
                    {
                        { "Process", processName }, { "ErrorType", errorType.ToString() }, { "BrowserState", browserState.ToString() },
                        { "ErrorList", errorList.ToString() }, { "ResultId", _resultID.ToString() }
                    });
                }
            }
            catch (Exception ex)
            {
                WriteLogEntry("PostErrorToServer failed: " + ex.Message);
            }
        }

        private static string Download(string url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(url);
            }
        }

        private string ServerURL(string page)
        {
            // Example: with program 42 and language "fr",
            // "…/GetConfiguration.aspx?ProgramId=0&Language=en" becomes
            // "…?ProgramId=42&Language=fr". A parameter that is absent is not added.
            string url = Regex.Replace(_webServiceURL, "ProgramId=[^&]*", "ProgramId=" + _programID, RegexOptions.IgnoreCase);
            url = Regex.Replace(url, "Language=[^&]*", "Language=" + _language, RegexOptions.IgnoreCase);
            // If the URL does not name GetConfiguration.aspx, the page is not swapped in and the
            // configuration URL itself is returned.
            return page == null ? url : Regex.Replace(url, @"GetConfiguration\.aspx", page, RegexOptions.IgnoreCase);
        }

        public void WriteLogEntry(string message)
        {
            _callbackLog?.Invoke(message);
            // File errors are not caught here, so they reach the caller, even from inside the
            // catch blocks that log failures.
            if (Configuration.EnableLogging && !string.IsNullOrEmpty(Configuration.LogPath))
            {
                File.AppendAllText(Configuration.LogPath, DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.ff") + "\t" + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Runs on every timer tick. A listed process is posted again on each tick until it is
        /// added as unpaused.
        /// </summary>
        private void CheckProcesses()
        {
            foreach (Process process in Process.GetProcesses())
            {
                // An unpaused process id is skipped for both lists; a safe one only for the
                // blacklist.
                if (!_unpausedProcesses.ContainsKey(process.Id) && (IsProcessExitlisted(process.Id, process.ProcessName) || IsProcessBlacklisted(process.Id, process.ProcessName)))
                {
                    PostMessage(WindowHandle, WM_SECURITY_VIOLATION, 0, process.Id);
                }
            }
        }

        private static bool IsListed(string list, string processName)
        {
            // Entries lose any path and extension and are compared without case, so
            // "C:\Tools\Calc.exe| notepad " matches the processes "calc" and "NOTEPAD". A null or
            // empty list matches nothing.
            return !string.IsNullOrEmpty(list) && list.Split('|').Any(x => string.Equals(Path.GetFileNameWithoutExtension(x.Trim()), processName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A safe process is not exempt from the exit list.
        /// </summary>
        public bool IsProcessExitlisted(int processId, string processName) { return IsListed(Configuration.ExitList, processName); }

        public bool IsProcessBlacklisted(int processId, string processName) { return !_safeProcesses.ContainsKey(processId) && IsListed(Configuration.BlackList, processName); }

        /// <summary>
        /// Re-adding an id overwrites it. Entries are never removed, so the exemption stays with
        /// the id after that process ends.
        /// </summary>
        public void AddSafeProcess(int processId, string processName) { _safeProcesses[processId] = processName; }

        public void AddUnpausedProcess(int processId, int errorList) { _unpausedProcesses[processId] = errorList; }

        public void MonitorApplicationName(string applicationName) { _monitoredApplications.Add(applicationName); }

        public string GetProcessName(int processId)
        {
            try
            {
                // A process that has already ended gives an empty name.
                return Process.GetProcessById(processId).ProcessName;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// GetProcessesByName takes the name without ".exe", so it is stripped first.
        /// </summary>
        public bool IsApplicationRunning() { return _monitoredApplications.Any(x => Process.GetProcessesByName(Path.GetFileNameWithoutExtension(x)).Length > 0); }

        public bool IsBlacklistProcessRunning() { return Process.GetProcesses().Any(x => IsProcessBlacklisted(x.Id, x.ProcessName)); }

        public string GetProcesses() { return string.Join("|", Process.GetProcesses().Select(x => x.ProcessName).Distinct()); }

        public bool IsSecurityEnabled() { return Configuration.SecurityEnabled; }

        /// <summary>
        /// Security that the test's page turned on, as against the configuration's at the start.
        /// </summary>
        public bool IsTestSecurityEnabled() { return _testSecurity; }

        public void EnableSecurity(int level)
        {
            _testSecurity = true;
            WatchProcesses(level);
        }

        /// <summary>
        /// Also marks security as on, so IsSecurityEnabled reports security the test turned on.
        /// </summary>
        private void WatchProcesses(int level)
        {
            Configuration.SecurityEnabled = true;
            Configuration.SecurityLevel = level;
            // The old timer is disposed first, so a second call does not leave two timers posting.
            _monitor?.Dispose();
            // A Windows Forms timer ticks on the UI thread and rejects an interval below 1, so
            // zero or a negative value means 1000 ms.
            _monitor = new Timer { Interval = Configuration.SecurityInterval > 0 ? Configuration.SecurityInterval : 1000 };
            _monitor.Tick += (sender, e) => CheckProcesses();
            _monitor.Start();
        }

        public void DisableSecurity()
        {
            Configuration.SecurityEnabled = false;
            _testSecurity = false;
            _monitor?.Dispose();
            _monitor = null;
        }

        public void ConfigureSecurityInterval(int interval)
        {
            Configuration.SecurityInterval = interval;
            // An interval of zero or less is stored but leaves the running timer as it is; the
            // next WatchProcesses turns it into 1000 ms.
            if (_monitor != null && interval > 0)
            {
                _monitor.Interval = interval;
            }
        }

        public void ConfigureSecurityLevels(int level) { Configuration.SecurityLevel = level; }
        public void ConfigureAllowTaskSwitching(bool blnAllow) { Configuration.AllowTaskSwitching = blnAllow; }
        public void ConfigureAllowVirtualMachine(bool blnAllow) { Configuration.AllowVirtualMachines = blnAllow; }
        public void ConfigureAlternateURL(string url) { Configuration.AltURL = url; }
        public void ConfigureBlacklist(string blacklist) { Configuration.BlackList = blacklist; }
        public void ConfigureWhitelist(string whitelist) { Configuration.WhiteList = whitelist; }
        /// <summary>
        /// A null string throws. An empty one gives a single empty entry.
        /// </summary>
        public void ConfigureDomainWhitelist(string domains) { Configuration.DomainWhitelist = domains.Split('|'); }
        public void ConfigureExitIfApplicationNotPaused(bool blnExit) { Configuration.ExitIfApplicationNotPaused = blnExit; }
        public void ConfigureExitIfBlacklistNotPaused(bool blnExit) { Configuration.ExitIfBlacklistNotPaused = blnExit; }
        public void ConfigureExitIfCtrlAltDel(bool blnExit) { Configuration.ExitCtrlAltDel = blnExit; }
        public void ConfigureLogging(bool enable) { Configuration.EnableLogging = enable; }
        public void ConfigureLogPath(string path) { Configuration.LogPath = path; }
        /// <summary>
        /// One URL per types value; a later call replaces it.
        /// </summary>
        public void ConfigureViolationURL(string url, int types) { _violationURLs[types] = url; }
        public void DisableRefresh() { Configuration.AllowRefresh = false; }
        public void EnableRefresh() { Configuration.AllowRefresh = true; }

        public void ConfigureSecurity(string whitelist, string blacklist, string hidewhitelist, bool vmBlocked, bool applicationSwitching)
        {
            Configuration.WhiteList = whitelist;
            Configuration.BlackList = blacklist;
            Configuration.HideApplicationWhiteList = hidewhitelist;
            // The argument says blocked, while the option says allowed, hence the negation.
            Configuration.AllowVirtualMachines = !vmBlocked;
            Configuration.AllowTaskSwitching = applicationSwitching;
        }

        public string GetLanguageText(string key)
        {
            string text;
            // A missing key gives an empty string, not null.
            return Messages.TryGetValue(key, out text) ? text : string.Empty;
        }

        public void SetLanguageText(string key, string text) { Messages[key] = text; }
        public void SetLanguage(string language) { _language = language; }
        public void SetProgramID(long programID) { _programID = programID; }
        public long GetProgramID() { return _programID; }
        public void SetInstitutionId(long institutionId) { _institutionID = institutionId; }
        public long GetInstitutionId() { return _institutionID; }
        public void SetResultId(long resultId) { _resultID = resultId; }
        public long GetResultId() { return _resultID; }
        public string GetAltURL() { return Configuration.AltURL; }
        public string GetStartURL() { return Configuration.StartUpURL; }

        /// <summary>
        /// Downloads the configuration of another program.
        /// </summary>
        public void SetConfiguration(long programID)
        {
            // Only the configuration is replaced. A running watch keeps its timer and reads the
            // new lists on its next tick, and SecurityEnabled takes whatever the server sent.
            _programID = programID;
            DownloadConfiguration();
        }

        public void LogMessage(string msg) { WriteLogEntry(msg); }
        /// <summary>
        /// A null or missing LogPath gives an empty string.
        /// </summary>
        public string GetLogFile() { return File.Exists(Configuration.LogPath) ? File.ReadAllText(Configuration.LogPath) : string.Empty; }

        public void ClearLog()
        {
            if (File.Exists(Configuration.LogPath))
            {
                File.WriteAllText(Configuration.LogPath, string.Empty);
            }
        }

        public void ClearClipboard() { Clipboard.Clear(); }
        public void CloseBrowser() { ExitBrowserCallBack?.Invoke(); }
        public string GetSecureBrowserType() { return "IE"; }
        public bool IsHybridSecureBrowser() { return false; }
        public bool IsRemoteDesktopEnabled() { return SystemInformation.TerminalServerSession; }
        public string GetOSVersion() { return Environment.OSVersion.VersionString; }
        public string GetNetworkName() { return Environment.MachineName; }
        public string GetNetworkUser() { return Environment.UserName; }
        public string GetModel() { return Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\BIOS", "SystemProductName", string.Empty)); }
        public string GetProcessor() { return Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString", string.Empty)); }
        public string GetSerial() { return Wmi("Win32_BIOS", "SerialNumber"); }
        public string GetUUID() { return Wmi("Win32_ComputerSystemProduct", "UUID"); }
        /// <summary>
        /// Bytes to MiB: 17179869184 / 1048576 = 16384. An empty WMI answer makes Convert.ToUInt64
        /// throw a FormatException.
        /// </summary>
        public int GetSystemMemory() { return (int)(Convert.ToUInt64(Wmi("Win32_ComputerSystem", "TotalPhysicalMemory")) / (1024 * 1024)); }

        private static string Wmi(string wmiClass, string property)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
            {
                // Only the first instance is read. No instance gives an empty string.
                return searcher.Get().Cast<ManagementObject>().Select(x => Convert.ToString(x[property])).FirstOrDefault() ?? string.Empty;
            }
        }

        /// <summary>
        /// Tells the virtual machine by the BIOS maker and product name, which come back in
        /// supportedVM.
        /// </summary>
        public bool IsVirtualMachine(ref string supportedVM)
        {
            // A missing registry value concatenates as nothing, and Trim removes the lone space
            // that is left.
            supportedVM = (Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\BIOS", "SystemManufacturer", string.Empty) + " " + GetModel()).Trim();
            return Regex.IsMatch(supportedVM, "VMware|VirtualBox|Virtual Machine|KVM|QEMU|Xen|Parallels", RegexOptions.IgnoreCase);
        }

        public bool IsVirtualMachine()
        {
            string supportedVM = string.Empty;
            return IsVirtualMachine(ref supportedVM);
        }

        public bool IsNetworkOnWiFi()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
        }

        public string GetMACAddress() { return MACAddress(x => true); }
        public string GetActiveMACAddress() { return MACAddress(x => x.OperationalStatus == OperationalStatus.Up); }

        private static string MACAddress(Func<NetworkInterface, bool> filter)
        {
            // The first non-loopback interface in the system's order wins. PhysicalAddress prints
            // hex digits with no separators, as "001A2B3C4D5E". If no interface passes, the result
            // is empty.
            return NetworkInterface.GetAllNetworkInterfaces().Where(x => x.NetworkInterfaceType != NetworkInterfaceType.Loopback && filter(x)).Select(x => x.GetPhysicalAddress().ToString()).FirstOrDefault() ?? string.Empty;
        }
    }
}
