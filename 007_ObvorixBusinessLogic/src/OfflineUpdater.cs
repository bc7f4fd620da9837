/*
 * Updates the console from an installer carried on removable media. The given directory must sit
 * on a removable drive, and the installer under its OfflineData folder is compared by file version
 * with the copy in the console install directory. Only a newer or first-time installer is copied
 * over and launched silently. Launching also shows the restart notice and turns on the offline
 * setting in the saved configuration.
 */
using System;
using log4net;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Obvorix.Common;
using System.Threading;

namespace Obvorix.BusinessLogic
{
    public class OfflineUpdater
    {
        public const string OfflineInstallerName = "OfflineInstaller.exe";
        public const string AlwaysOfflineInstallerName = "ConsoleOfflineInstaller.exe";
        public const string ConsoleInstaller = "Console";
        private static ManualResetEvent _downloadLock;
        private static readonly ILog Log = LogManager.GetLogger(typeof(OfflineUpdater));

        public delegate void ProgressChanged(double progress);

        //this is the update from a USB drive
        public static void UpdateFromDrive(string removableMediaDirectory)
        {
            // Non-removable locations, including network and relative paths, end the update with
            // only a warning.
            if (!IsRemovableDrive(removableMediaDirectory))
            {
                Log.Warn("Offline update location is not a removable drive: " + removableMediaDirectory);
                return;
            }

            string consoleInstallDir = RegistryUtilities.ConsoleUninstallLocation;

            string currentLocalFile = Path.Combine(consoleInstallDir, OfflineInstallerName);
            Log.Info("Local offline installer File: " + currentLocalFile);

            // Expected layout on the media is <drive>\OfflineData\OfflineInstaller.exe.
            string offlineInstallerFile = Path.Combine(removableMediaDirectory, "OfflineData", OfflineInstallerName);
            Log.Info("Thumb drive offline installer File: " + offlineInstallerFile);

            try
            {
                Data.Diagnostics.FileMeta installedVersion = null;
                Data.Diagnostics.FileMeta removableVersion = null;

                if (File.Exists(currentLocalFile))
                    installedVersion = new Data.Diagnostics.FileMeta(currentLocalFile);

                if (File.Exists(offlineInstallerFile))
                    removableVersion = new Data.Diagnostics.FileMeta(offlineInstallerFile);

                // Copies when the media has an installer and the local one is absent or has a
                // lower file version; equal or older versions, or no installer on the media, leave
                // everything unchanged.
                if (removableVersion != null && (installedVersion == null || (installedVersion.FileVersion < removableVersion.FileVersion)))
                {
                    Log.Info("New installer found on removable media drive");
                    // Overwrite is allowed so an older local installer is replaced; a failed copy
                    // or version read is logged as a warning and nothing is installed.
                    File.Copy(offlineInstallerFile, currentLocalFile, true);
                    InstallOffline(currentLocalFile);

                }
            }
            catch (Exception ex)
            {
                Log.Warn(string.Format("Unable to compare Offline versions {0}", ex));
            }

        }

        private static bool IsRemovableDrive(string directory)
        {
            try
            {
                // UNC paths starting with two slashes and relative paths are rejected before
                // DriveInfo is built, because only a rooted local path yields a drive root to
                // inspect.
                if (string.IsNullOrEmpty(directory) || directory.StartsWith(@"\\") || directory.StartsWith("//") || !Path.IsPathRooted(directory))
                    return false;

                DriveInfo drive = new DriveInfo(Path.GetPathRoot(directory));
                return drive.DriveType == DriveType.Removable;
            }
            catch (ArgumentException)
            {
                // An invalid drive root from DriveInfo counts as not removable rather than
                // aborting the update.
                return false;
            }
        }
	
		public static void InstallOffline(string installerFilePath)
        {
            TELBEZOApplicationSettings.Instance.ShowErrorDialog?.Invoke(LocalizationManager.localStrings.General_ChangesRequireRestartNeedLogout);

            try
            {
                // The installer runs hidden, without shell execution, using the "/s /v /qn /min"
                // arguments.
                ProcessStartInfo argsObj = new ProcessStartInfo
                {
                    Arguments = "/s /v /qn /min",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = installerFilePath,
                    UseShellExecute = false
                };

                // The process is only started, not awaited, so the offline flag is set and saved
                // while installation may still be running; if starting throws, the flag stays
                // unchanged and the error is logged.
                Process.Start(argsObj);
                TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled = true;
                TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
            }
            catch (Exception ex)
            {
                Log.Error("Unable to install Obvorix Console Offline! Please contact Technical Support", ex);
            }
        }
    }
}
