/*
 * Serves the console web UI's HTTP endpoints under /Console/UI through Nancy: status, localized
 * strings, offline installation, content update arguments and the update-service URL.
 * GetConsoleStatus takes the installed offline assembly version from GetOfflineVersion. It then
 * uses IsNewerInstallerAvailable, which compares that version with the local installer file's
 * version, and asks the update service only when that gives false. Both version lookups return an
 * empty string when the current test center has offline disabled, and callers read an empty string
 * as "not installed". SetOfflineEnabled downloads the offline package and then runs the installer,
 * logging any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Nancy;
using Nancy.Extensions;
using Nancy.Responses;
using Newtonsoft.Json;

using log4net;

namespace Obvorix.UI.Controls
{
    public class UiModule : NancyModule
    {
        #region Fields

        /// <summary>
        /// Static, so one logger is shared by every module instance Nancy creates per request.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(UiModule));
        private static readonly Object _downloadProgressLock = new Object();
        private static double _downloadProgress;

        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Each route is relative to the base path, so ConsoleStatus answers at
        /// /Console/UI/ConsoleStatus; OfflineEnabled and InstallOffline both reach the same
        /// handler.
        /// </summary>
        public UiModule() : base("/Console/UI")
        {
            Get["ConsoleStatus"] = GetConsoleStatus;
            Get["Localizations"] = GetLocalizations;
            Post["OfflineEnabled"] = SetOfflineEnabled;
            Post["InstallOffline"] = SetOfflineEnabled;
            Post["UpdateContent"] = UpdateContent;
            Get["UpdateServiceUrl"] = GetUpdateServiceUrl;
        }

        public object GetUpdateServiceUrl(dynamic parameters)
        {
            
            // The anonymous object is serialized by Nancy; Success is fixed at true and the URL
            // comes straight from the registry helper.
            return new { Success = true, Url = RegistryUtilities.UpdateServiceUrl};
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the assembly version for Obvorix.Offline.dll
        /// </summary>
        public string GetOfflineVersion()
        {
            // This gate makes the empty string double as "offline disabled" and "assembly not
            // found", so callers cannot tell the two apart.
            if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter.OfflineEnabled)
            {
                Log.Info("Offline was not enabled, unable to get version");
                return "";
            }
            else
            {
                // Three roots are tried because in a 32-bit process on 64-bit Windows
                // %ProgramFiles% expands to the x86 folder, while %ProgramW6432% names the native
                // one.
                var progFilesOffline = Environment.ExpandEnvironmentVariables(@"%ProgramFiles%");
                Log.Debug($"ProgramFiles value is: {progFilesOffline}");

                //  hotfix: this bug may persist into Console v8.
                //  * offline installer does not work with Obvorix console v8 installations on
                //    32-bit operating systems. upon offline installation, the assembly exists
                //    from a user-space perspective %programfiles%, but the offline updater using
                //    Environment.ExpandEnvironmentVariables(@"%ProgramFiles%") will not be able
                //    to find these files.

                var progFilesOnline = Environment.ExpandEnvironmentVariables(@"%ProgramW6432%");
                Log.Debug($"%ProgramW6432% value is: {progFilesOnline}");

                var progFilesOffline86 = Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%");
                Log.Debug($"%ProgramFiles(x86)% value is: {progFilesOffline86}");

                //  build subpath to offline dll assembly from relative/absolute path combination
                string offlineFileName = Path.Combine("Obvorix"
                                                    , "Obvorix Update Service"
                                                    , "Obvorix.Offline.dll");
                Log.Debug($"offlineFileName value is: {offlineFileName}");

                //  combine representative program files with offline dll subpath
                progFilesOffline = Path.Combine(progFilesOffline, offlineFileName);
                // The relative subpath is appended to each root, for example "C:\Program Files"
                // becomes "C:\Program Files\Obvorix\Obvorix Update Service\Obvorix.Offline.dll".
                progFilesOnline = Path.Combine(progFilesOnline, offlineFileName);
                // The three candidates are probed in the order ProgramFiles, ProgramW6432,
                // ProgramFiles(x86), and the first existing file supplies the version.
                progFilesOffline86 = Path.Combine(progFilesOffline86, offlineFileName);

                //  look for Obvorix.Offline.dll assembly
                if (File.Exists(progFilesOffline))
                {
                    Log.Info($"{progFilesOffline} file path existed. Using this to get the file version.");
                    // FileVersion is the version string that IsNewerInstallerAvailable later hands
                    // to Version.Parse.
                    return FileVersionInfo.GetVersionInfo(progFilesOffline).FileVersion;
                }
                else if (File.Exists(progFilesOnline))
                {
                    Log.Info($"{progFilesOnline} file path existed. Using this to get the file version.");
                    return FileVersionInfo.GetVersionInfo(progFilesOnline).FileVersion;
                }
                else if (File.Exists(progFilesOffline86))
                {
                    Log.Info($"{progFilesOffline86} file path existed. Using this to get the file version.");
                    return FileVersionInfo.GetVersionInfo(progFilesOffline86).FileVersion;
                }

                // Reached when offline is enabled but none of the three paths exists.
                return "";
            }
        }
        /// <summary>
        /// Returns the version of the Offline Installer
        /// </summary>
        /// <returns></returns>
        public string GetOfflineInstallerVersion()
        {
            if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter.OfflineEnabled)
            {
                return "";
            }
            else
            {
                // A bare file name resolves against the process's current working directory,
                // unlike SetOfflineEnabled, which builds its path from the executing directory.
                var offlineInstaller = @"ConsoleOfflineInstaller.exe";

                return File.Exists(offlineInstaller) ? FileVersionInfo.GetVersionInfo(offlineInstaller).FileVersion : "";
            }
        }
        /// <summary>
        /// Determines if there is a newer Offline Installer available
        /// </summary>
        /// <returns></returns>
        public bool IsNewerInstallerAvailable()
        {
            var installedOfflineVersion = GetOfflineVersion();

            return !string.IsNullOrEmpty(GetOfflineInstallerVersion()) && 
                   !string.IsNullOrEmpty(installedOfflineVersion) &&
                   Version.Parse(installedOfflineVersion) < Version.Parse(GetOfflineInstallerVersion());
        }

        public object GetConsoleStatus(dynamic parameters)
        {
            var offlineVersion = GetOfflineVersion();
            var offlineUpdateAvailable = false;

            Tuple<Data.Diagnostics.DirectoryMeta, Data.Diagnostics.FileMeta> offlineInstallerMeta = null;

            // Any failure from version parsing, the service call or JSON conversion is logged, and
            // OfflineUpdateAvailable stays false.
            try
            {
                // No update check is made when offline is not installed or not enabled.
                if (!string.IsNullOrEmpty(offlineVersion))
                {
                    // The update service is asked only when no newer local installer exists,
                    // because || short-circuits. Bridator reply is a JSON boolean string, for example
                    // "true".
                    offlineUpdateAvailable = IsNewerInstallerAvailable() || JsonConvert.DeserializeObject<bool>(UpdateServicesAPI.IsExamUpdateAvailable("Offline"));
                }
                
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            // The null-conditional chains make CurrentCandidate and CurrentProctor null when no
            // user is authenticated; CurrentCandidate is a deferred Where query that runs when it
            // is serialized.
            var console = new
            {
                CurrentView = LocalizationManager.localStrings.Tiles_Title_Offline,
                CurrentLanguage = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode,
                CurrentTc = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter,
                CurrentCandidate = TELBEZOApplicationSettings.Instance?.AuthenticatedUser?.RoleInfo?.Where(center => center.RoleID == 3),
                CurrentProctor = TELBEZOApplicationSettings.Instance?.AuthenticatedUser?.UserInfo?.FirstOrDefault(),
                Success = true,
                OfflineInstalled = offlineVersion,
                OfflineUpdateAvailable = offlineUpdateAvailable,
                OfflineInstallerVersion = offlineInstallerMeta?.Item2?.Version
            };

            // Serializing here runs the CurrentCandidate query once, and Nancy's response
            // serialization runs it again.
            Log.Debug($"Console Status object looked like this: \r\n{JsonConvert.SerializeObject(console, Formatting.Indented)}\r\n");

            return console;
        }

        private object SetOfflineEnabled(dynamic arg)
        {
            // The installer path must be built before the download so it can be passed to
            // InstallOffline once the package is in place.
            var installerPath = Path.Combine(ReflectionUtilities.GetCurrentExecutingDirectory(),
                "OfflineInstaller.exe");

            try
            {
                UpdateServicesAPI.DownloadPackage(new List<string> {"Offline"}, false, true);

                // Runs only if DownloadPackage returned without throwing, so a failed download
                // never starts an install.
                OfflineUpdater.InstallOffline(installerPath);

                return "Success!";

            }
            catch (Exception e)
            {
                Log.Error("Unable to Download Obvorix Console Offline!", e);
            }

            // Null is the failure result; the exception itself is only logged.
            return null;
        }

        public object GetSettingsInstance(dynamic parameters)
        {
            return TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;
        }

        public object SetSettingsInstance(dynamic parameters)
        {
            // The whole configuration manager is replaced by the request body before saving, so
            // SaveConfigurationSettings persists the new values; fields missing from the JSON take
            // their deserialized defaults.
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager = JsonConvert.DeserializeObject<ConfigManager>(Request.Body.AsString());
            TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();

            return null;
        }

        public object UpdateContent(dynamic parameters)
        {
            // The body must be a flat JSON object of string pairs; a missing key makes the
            // dictionary indexer throw KeyNotFoundException.
            var args = JsonConvert.DeserializeObject<Dictionary<string, string>>(Request.Body.AsString());
            var isConnected = args["IsConnectedToInternet"].EqualsIgnoreCase("true");
            var removableMedia = args["RemovableMedia"];

            // The RemovableMedia value is echoed back unchanged.
            return removableMedia;
        }

        private object GetLocalizations(dynamic arg)
        {
            // Returns the whole localized string set for the client to serialize.
            return LocalizationManager.localStrings;
        }

        #endregion // Methods
    }
}
