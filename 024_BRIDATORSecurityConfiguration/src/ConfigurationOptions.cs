/*
 * Holds configuration values as public mutable fields, each keeping its default until assigned,
 * plus a string dictionary of extra properties. Booleans start false except AllowTaskSwitching and
 * ExitCtrlAltDel, which start true. Most strings start empty, while SecurityInterval,
 * SecurityLevel, URLBlackList and DomainWhitelist take the type defaults of zero or null.
 */
using System;
using System.Collections.Generic;

namespace BRIDATOR.SecurityConfiguration
{
    /// <summary>
    /// Create a class to hold the ConfigFile options
    /// </summary>
    public class ConfigurationOptions
    {
        /// <summary>
        /// Created with the object, so Properties is non-null unless the internal setter assigns
        /// null.
        /// </summary>
        private Dictionary<string, string> _sbProperties = new Dictionary<string, string>();

        public bool AllowVirtualMachines = false;

        public bool AllowRemoteDesktopProcess = false;

        public bool AllowNonAdmin = false;

        public bool AllowCrashRecovery = false;

        public bool EnableRefresh = false;

        public string DownloadXMLId = String.Empty;

        public string StartUpURL = String.Empty;

        public string AltURL = String.Empty;

        public bool AllowTaskSwitching = true;

        public bool ExitCtrlAltDel = true;

        public bool AllowEditKeyboardShortcuts = false;

        public bool AllowZoomKeyboardShortcuts = false;

        /// <summary>
        /// With no initializer it still starts false, the same as the flags around it.
        /// </summary>
        public bool AllowMultimediaKeyboardShortcuts;

        public bool ExitIfApplicationNotPaused = false;

        public bool ExitIfBlacklistNotPaused = false;

        public bool SecurityEnabled = false;

        public bool ScriptActivated = false;

        public bool ClearCacheBefore = false;

        public bool ClearCacheAfter = false;

        public int SecurityInterval;

        public int SecurityLevel;

        public string WhiteList = String.Empty;

        public string BlackList = String.Empty;

        /// <summary>
        /// Unlike the other list strings, this one starts null rather than empty.
        /// </summary>
        public string URLBlackList;

        public string ExitList = String.Empty;

        /// <summary>
        /// Stays null until assigned, so readers must check before enumerating.
        /// </summary>
        public string[] DomainWhitelist;

        public bool IsAdministrator = false;

        public bool EnableLogging = false;

        public string LogPath = String.Empty;

        public string HideApplicationWhiteList = String.Empty;

        public bool EnableLANPristineFile = false;

        public string PristineFilePath = String.Empty;

        public string CurrentVersion = String.Empty;

        public string MinimumVersion = String.Empty;

        public string PackageVersion = String.Empty;

        public bool AllowRefresh = false;

        public bool ForceStandardMode = false;

        public bool UseRenderingEngineUA = false;

        /// <summary>
        /// Gets the dictionary that contains Sovereign Browser specific properties
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get { return _sbProperties; }
            // Only code in the same assembly can replace the dictionary, but any caller can still
            // change its entries through the getter.
            internal set { _sbProperties = value; }
        }
    }
}
