namespace SecurityJSInterface
{
    /// <summary>
    /// The security layer as the browser's scripts reach it through BrowserHelper and SecurityHelper.
    /// </summary>
    public interface JSInterface
    {
        /// <summary>
        /// Any member added or changed here has to change in every implementing class too.
        /// </summary>
        void SetProgramID(long programID);
        void SetLanguage(string language);
        void SetInstitutionId(long institutionId);
        string GetAltURL();
        string GetStartURL();
        void ClearClipboard();
        void ClearLog();
        void CloseBrowser();
        void ConfigureAllowTaskSwitching(bool blnAllow);
        void ConfigureAllowVirtualMachine(bool blnAllow);
        void ConfigureAlternateURL(string url);
        void ConfigureBlacklist(string blacklist);
        void ConfigureDomainWhitelist(string domains);
        void ConfigureExitIfApplicationNotPaused(bool blnExit);
        void ConfigureExitIfBlacklistNotPaused(bool blnExit);
        void ConfigureExitIfCtrlAltDel(bool blnExit);
        void ConfigureLogging(bool enable);
        void ConfigureLogPath(string path);
        void ConfigureSecurity(string whitelist, string blacklist, string hidewhitelist, bool vmBlocked, bool applicationSwitching);
        void ConfigureSecurityInterval(int interval);
        void ConfigureViolationURL(string url, int types);
        void ConfigureWhitelist(string whitelist);
        void DisableRefresh();
        void DisableSecurity();
        void EnableRefresh();
        void EnableSecurity(int level);
        void ConfigureSecurityLevels(int level);
        string GetLanguageText(string key);
        string GetLogFile();
        string GetModel();
        string GetNetworkName();
        string GetNetworkUser();
        string GetOSVersion();
        string GetProcessor();
        string GetSecureBrowserType();
        string GetSerial();
        string GetUUID();
        int GetSystemMemory();
        bool IsApplicationRunning();
        bool IsBlacklistProcessRunning();
        bool IsHybridSecureBrowser();
        bool IsRemoteDesktopEnabled();
        bool IsSecurityEnabled();
        bool IsVirtualMachine();
        void LogMessage(string msg);
        void SetLanguageText(string key, string text);
        string GetProcesses();
        long GetInstitutionId();
        /// <summary>
        /// GetResultId and GetInstitutionId read back what the matching setters store.
        /// </summary>
        long GetResultId();
        void SetResultId(long resultId);
        void SetConfiguration(long programID);
        void GetMessages();
        string GetActiveMACAddress();
        string GetMACAddress();
    }
}
