/*
 * Exposes a set of named browser security operations as public methods, nearly all of which pass
 * their arguments straight to the JSInterface held in ISecurityConfiguration and return its result
 * unchanged. GetMethods returns the names of these operations, and each name matches, exactly and
 * case-sensitively, a public method declared below. Every method is paired with a delegate type of
 * the same signature. The only shared state is the ISecurityConfiguration property, which must be
 * assigned before any forwarding method is called. IsSecureBrowser and SetToClipboard never use
 * that property, and ClearClipboard checks it for null first.
 */
using System;
using System.Collections.Generic;
using SecurityJSInterface;
using System.Windows.Forms;

namespace BRIDATOR.BrowsersInterface
{

    /// <summary>
    /// Instances carry no state of their own besides ISecurityConfiguration, so assigning a
    /// different JSInterface redirects every later forwarded call to it.
    /// </summary>
    public class SecurityHelper
    {


        /// <summary>
        /// Target of every forwarding call below; while it is null, each method that dereferences
        /// it without a check throws NullReferenceException.
        /// </summary>
        public JSInterface ISecurityConfiguration { get; set; }

        public List<String> GetMethods()
        {
            // A new list is built on each call, so a caller may change it without affecting later
            // calls. Each entry must match a public method name exactly, including the lowercase
            // first letter of isRemoteDesktopEnabled and isVirtualMachine. A method added to the
            // class without a matching entry here is left out of the returned list.
            return new List<String>()
            {
            "IsSecureBrowser",
            "SetToClipboard",
            "ClearClipboard",
            "ClearLog",
            "CloseBrowser",
            "ConfigureAllowTaskSwitching",
            "ConfigureAllowVirtualMachine",
            "ConfigureAlternateURL",
            "ConfigureBlacklist",
            "ConfigureDomainWhitelist",
            "ConfigureExitIfApplicationNotPaused",
            "ConfigureExitIfBlacklistNotPaused",
            "ConfigureExitIfCtrlAltDel",
            "ConfigureLogging",
            "ConfigureLogPath",
            "ConfigureSecurity",
            "ConfigureSecurityInterval",
            "ConfigureViolationURL",
            "ConfigureWhitelist",
            "DisableRefresh",
            "DisableSecurity",
            "EnableRefresh",
            "EnableSecurity",
            "ConfigureSecurityLevels",
            "GetLanguageText",
            "GetLogFile",
            "GetModel",
            "GetNetworkName",
            "GetNetworkUser",
            "GetOSVersion",
            "GetProcessor",
            "GetSecureBrowserType",
            "GetSerial",
            "GetUUID",
            "GetSystemMemory",
            "IsApplicationRunning",
            "IsBlacklistProcessRunning",
            "IsHybridSecureBrowser",
            "isRemoteDesktopEnabled",
            "IsSecurityEnabled",
            "isVirtualMachine",
            "LogMessage",
            "SetLanguageText",
            "GetProcesses",
            "GetInstitutionId",
            "GetResultId",
            "SetResultId",
            "SetConfiguration",
            "GetMACAddress",
            "GetActiveMACAddress",
            "GetMessages"
            


            };
        }

        /// <summary>
        /// Each delegate type mirrors the signature of the method right after it; this one takes
        /// nothing and returns bool.
        /// </summary>
        public delegate bool IsSecureBrowserDelegate();
        /// <summary>
        /// Returns the constant true without consulting ISecurityConfiguration, so it works even
        /// before that property is set.
        /// </summary>
        public bool IsSecureBrowser()
        {
            return true;
        }

        public delegate void SetToClipboardDelegate(string text);
        public void SetToClipboard(string text)
        {
            // Writes to the Windows Forms clipboard directly instead of going through
            // ISecurityConfiguration. Clipboard.SetText throws ArgumentNullException for null or
            // empty text and needs the calling thread to run in single-threaded apartment mode.
            Clipboard.SetText(text);
        }


        public delegate void ClearClipboardDelegate();
        public void ClearClipboard()
        {
            // Unlike the other forwarding methods, this one does nothing rather than throw when
            // ISecurityConfiguration is unset.
            if (ISecurityConfiguration != null)
                ISecurityConfiguration.ClearClipboard();
        }
        

        public delegate void ClearLogDelegate();
        public void ClearLog()
        {
            // Forwards with no null check, like every method below; calling it before
            // ISecurityConfiguration is assigned throws NullReferenceException.
            ISecurityConfiguration.ClearLog();
        }

        public delegate void CloseBrowserDelegate();
        public void CloseBrowser()
        {
            ISecurityConfiguration.CloseBrowser();
        }

        public delegate void ConfigureAllowTaskSwitchingDelegate(bool blnAllow);
        public void ConfigureAllowTaskSwitching(bool blnAllow)
        {
            ISecurityConfiguration.ConfigureAllowTaskSwitching(blnAllow);
        }

        public delegate void ConfigureAllowVirtualMachineDelegate(bool blnAllow);
        public void ConfigureAllowVirtualMachine(bool blnAllow)
        {
            ISecurityConfiguration.ConfigureAllowVirtualMachine(blnAllow);
        }

        public delegate void ConfigureAlternateURLDelegate(string url);
        public void ConfigureAlternateURL(string url)
        {
            ISecurityConfiguration.ConfigureAlternateURL(url);
        }

        public delegate void ConfigureBlacklistDelegate(string Blacklist);
        public void ConfigureBlacklist(string Blacklist)
        {
            ISecurityConfiguration.ConfigureBlacklist(Blacklist);
        }

        public delegate void ConfigureDomainWhitelistDelegate(string Domains);
        public void ConfigureDomainWhitelist(string Domains)
        {
            ISecurityConfiguration.ConfigureDomainWhitelist(Domains);
        }

        public delegate void ConfigureExitIfApplicationNotPausedDelegate(bool blnExit);
        /// <summary>
        /// Boolean switches such as this one are forwarded as given, with no stored copy here, so
        /// the most recent call determines the last value JSInterface receives.
        /// </summary>
        public void ConfigureExitIfApplicationNotPaused(bool blnExit)
        {
            ISecurityConfiguration.ConfigureExitIfApplicationNotPaused(blnExit);
        }

        public delegate void ConfigureExitIfBlacklistNotPausedDelegate(bool blnExit);
        public void ConfigureExitIfBlacklistNotPaused(bool blnExit)
        {
            ISecurityConfiguration.ConfigureExitIfBlacklistNotPaused(blnExit);
        }

        public delegate void ConfigureExitIfCtrlAltDelDelegate(bool blnExit);
        public void ConfigureExitIfCtrlAltDel(bool blnExit)
        {
            ISecurityConfiguration.ConfigureExitIfCtrlAltDel(blnExit);
        }

        public delegate void ConfigureLoggingDelegate(bool enable);
        public void ConfigureLogging(bool enable)
        {
            ISecurityConfiguration.ConfigureLogging(enable);
        }

        public delegate void ConfigureLogPathDelegate(string path);
        public void ConfigureLogPath(string path)
        {
            ISecurityConfiguration.ConfigureLogPath(path);
        }

        public delegate void ConfigureSecurityDelegate(string whitelist, string blacklist, string hidewhitelist, bool vmBlocked, bool applicationSwitching);
        /// <summary>
        /// All five settings go out in one call, in parameter order; the list strings are forwarded
        /// as given, with no parsing or validation in this class.
        /// </summary>
        public void ConfigureSecurity(string whitelist, string blacklist, string hidewhitelist, bool vmBlocked, bool applicationSwitching)
        {
            ISecurityConfiguration.ConfigureSecurity(whitelist, blacklist, hidewhitelist, vmBlocked, applicationSwitching);
        }

        public delegate void ConfigureSecurityIntervalDelegate(int interval);
        public void ConfigureSecurityInterval(int interval)
        {
            ISecurityConfiguration.ConfigureSecurityInterval(interval);
        }

        public delegate void ConfigureViolationURLDelegate(string url, int types);
        /// <summary>
        /// url and types pass through unchanged; this class attaches no meaning to the types
        /// number.
        /// </summary>
        public void ConfigureViolationURL(string url, int types)
        {
            ISecurityConfiguration.ConfigureViolationURL(url, types);
        }

        public delegate void ConfigureWhitelistDelegate(string whitelist);
        public void ConfigureWhitelist(string whitelist)
        {
            ISecurityConfiguration.ConfigureWhitelist(whitelist);
        }

        public delegate void DisableRefreshDelegate();
        /// <summary>
        /// Paired with EnableRefresh below; no flag is kept here, so the refresh state exists only
        /// on the JSInterface side.
        /// </summary>
        public void DisableRefresh()
        {
            ISecurityConfiguration.DisableRefresh();
        }

        public delegate void DisableSecurityDelegate();
        /// <summary>
        /// Paired with EnableSecurity below. IsSecurityEnabled asks JSInterface rather than reading
        /// any field of this class.
        /// </summary>
        public void DisableSecurity()
        {
            ISecurityConfiguration.DisableSecurity();
        }


        public delegate void EnableRefreshDelegate();
        public void EnableRefresh()
        {
            ISecurityConfiguration.EnableRefresh();
        }

        public delegate void EnableSecurityDelegate(int level);
        /// <summary>
        /// The level is forwarded without a range check, so any int, including zero or a negative
        /// value, reaches JSInterface.
        /// </summary>
        public void EnableSecurity(int level)
        {
            ISecurityConfiguration.EnableSecurity(level);
        }

        public delegate void ConfigureSecurityLevelsDelegate(int level);
        public void ConfigureSecurityLevels(int level)
        {
            ISecurityConfiguration.ConfigureSecurityLevels(level);
        }

        public delegate string GetLanguageTextDelegate(string key);
        /// <summary>
        /// Pairs with SetLanguageText below, which forwards a key and its text to the same
        /// JSInterface; String and string name the same type.
        /// </summary>
        public string GetLanguageText(String key)
        {
            return ISecurityConfiguration.GetLanguageText(key);
        }

        public delegate string GetLogFileDelegate();
        public string GetLogFile()
        {
            return ISecurityConfiguration.GetLogFile();
        }

        public delegate string GetModelDelegate();
        public string GetModel()
        {
            return ISecurityConfiguration.GetModel();
        }

        public delegate string GetNetworkNameDelegate();
        public string GetNetworkName()
        {
            return ISecurityConfiguration.GetNetworkName();
        }

        public delegate string GetNetworkUserDelegate();
        public string GetNetworkUser()
        {
            return ISecurityConfiguration.GetNetworkUser();
        }

        public delegate string GetOSVersionDelegate();
        public string GetOSVersion()
        {
            return ISecurityConfiguration.GetOSVersion();
        }

        public delegate string GetProcessorDelegate();
        public string GetProcessor()
        {
            return ISecurityConfiguration.GetProcessor();
        }

        public delegate string GetSecureBrowserTypeDelegate();
        public string GetSecureBrowserType()
        {
            return ISecurityConfiguration.GetSecureBrowserType();
        }


        public delegate string GetSerialDelegate();
        public string GetSerial()
        {
            return ISecurityConfiguration.GetSerial();
        }

        public delegate string GetUUIDDelegate();
        public string GetUUID()
        {
            return ISecurityConfiguration.GetUUID();
        }

        public delegate int GetSystemMemoryDelegate();
        /// <summary>
        /// The memory figure is returned as an int exactly as JSInterface supplies it; no unit
        /// conversion happens here.
        /// </summary>
        public int GetSystemMemory()
        {
            return ISecurityConfiguration.GetSystemMemory();
        }

        public delegate bool IsApplicationRunningDelegate();
        public bool IsApplicationRunning()
        {
            return ISecurityConfiguration.IsApplicationRunning();
        }

        public delegate bool IsBlacklistProcessRunningDelegate();
        public bool IsBlacklistProcessRunning()
        {
            return ISecurityConfiguration.IsBlacklistProcessRunning();
        }

        public delegate bool IsHybridSecureBrowserDelegate();
        public bool IsHybridSecureBrowser()
        {
            return ISecurityConfiguration.IsHybridSecureBrowser();
        }

        public delegate bool isRemoteDesktopEnabledDelegate();
        /// <summary>
        /// The public name starts in lowercase to match its GetMethods entry, while the forwarded
        /// call is IsRemoteDesktopEnabled; renaming this method means changing that entry too.
        /// </summary>
        public bool isRemoteDesktopEnabled()
        {
            return ISecurityConfiguration.IsRemoteDesktopEnabled();
        }

        public delegate bool IsSecurityEnabledDelegate();
        public bool IsSecurityEnabled()
        {
            return ISecurityConfiguration.IsSecurityEnabled();
        }

        public delegate bool isVirtualMachineDelegate();
        /// <summary>
        /// Same naming split as isRemoteDesktopEnabled: lowercase here and in GetMethods, forwarded
        /// to IsVirtualMachine.
        /// </summary>
        public bool isVirtualMachine()
        {
            return ISecurityConfiguration.IsVirtualMachine();
        }

        public delegate void LogMessageDelegate(string msg);
        public void LogMessage(string msg)
        {
            ISecurityConfiguration.LogMessage(msg);
        }

        public delegate void SetLanguageTextDelegate(string key, string text);
        public void SetLanguageText(String key, String text)
        {
            ISecurityConfiguration.SetLanguageText(key, text);
        }

        public delegate String GetProcessesDelegate();
        /// <summary>
        /// Returns one string rather than a collection, exactly as JSInterface supplies it.
        /// </summary>
        public String GetProcesses()
        {
            return ISecurityConfiguration.GetProcesses();
        }

        public delegate long GetInstitutionIdDelegate();
        /// <summary>
        /// Identifiers travel as long in both directions. SetResultId and GetResultId forward to
        /// matching JSInterface calls without caching anything here, so a read after a set reflects
        /// whatever JSInterface returns.
        /// </summary>
        public long GetInstitutionId()
        {
            return ISecurityConfiguration.GetInstitutionId();
        }

        public delegate long GetResultIdDelegate();
        public long GetResultId()
        {
            return ISecurityConfiguration.GetResultId();
        }

        public delegate void SetResultIdDelegate(long ResultId);
        public void SetResultId(long ResultId)
        {
            ISecurityConfiguration.SetResultId(ResultId);
        }

        public delegate void SetConfigurationDelegate(long ProgramID);
        /// <summary>
        /// ProgramID is forwarded as given; nothing is returned, so callers get no confirmation
        /// from this class.
        /// </summary>
        public void SetConfiguration(long ProgramID)
        {
            ISecurityConfiguration.SetConfiguration(ProgramID);
        }

        public delegate void GetMessagesDelegate();
        /// <summary>
        /// Declared void despite its name, so callers receive nothing through its return value.
        /// </summary>
        public void GetMessages()
        {
            ISecurityConfiguration.GetMessages();
        }

        public delegate String GetActiveMACAddressDelegate();
        /// <summary>
        /// GetActiveMACAddress and GetMACAddress below forward to separate JSInterface calls; each
        /// returns that call's string unchanged.
        /// </summary>
        public String GetActiveMACAddress()
        {
            return ISecurityConfiguration.GetActiveMACAddress();
        }

        public delegate String GetMACAddressDelegate();
        public String GetMACAddress()
        {
            return ISecurityConfiguration.GetMACAddress();
        }
    }

}
