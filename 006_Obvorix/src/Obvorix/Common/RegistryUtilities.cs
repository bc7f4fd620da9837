using System;
using System.IO;
using log4net;
using Microsoft.Win32;

namespace Obvorix.Common
{
    /// <summary>
    /// Reads the registry values that the installers and programs write: the install locations
    /// under the Uninstall keys (HKLM), the update service URL (HKLM, written by its installer) and
    /// the console's own URL (HKCU, written by the running console). A missing value reads as null.
    /// </summary>
    public static class RegistryUtilities
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(RegistryUtilities));

        public const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        public const string ConsoleUninstallKey = UninstallKey + @"\Console 8";
        public const string CompassUninstallKey = UninstallKey + @"\CompassLocal";
        public const string InstallLocationValue = "InstallLocation";
        public const string UpdateServiceKey = @"SOFTWARE\Obvorix\ObvorixNow";
        public const string ConsoleKey = @"Software\Obvorix\Console";

        public static string ConsoleUninstallLocation => GetRegistryKeyValue(ConsoleUninstallKey, InstallLocationValue, false);

        public static string CompassUninstallLocation => GetRegistryKeyValue(CompassUninstallKey, InstallLocationValue, false);

        /// <summary>
        /// Base URL of the local update service, for example http://127.0.0.1:8733/.
        /// </summary>
        public static string UpdateServiceUrl => GetRegistryKeyValue(UpdateServiceKey, "Url", false);

        /// <summary>
        /// The URL the running console listens on; other programs of the same user read it.
        /// </summary>
        public static string ConsoleUrl
        {
            get
            {
                using (var key = Registry.CurrentUser.OpenSubKey(ConsoleKey))
                {
                    return key?.GetValue("ConsoleUrl")?.ToString();
                }
            }
            set
            {
                using (var key = Registry.CurrentUser.CreateSubKey(ConsoleKey))
                {
                    key.SetValue("ConsoleUrl", value ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE, from the 64-bit view when asked; null when the
        /// key or value is missing or cannot be read.
        /// </summary>
        public static string GetRegistryKeyValue(string subKey, string valueName, bool use64BitView)
        {
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, use64BitView ? RegistryView.Registry64 : RegistryView.Default))
                using (var key = baseKey.OpenSubKey(subKey))
                {
                    return key?.GetValue(valueName)?.ToString();
                }
            }
            catch (Exception e)
            {
                Log.Warn($"Unable to read registry value {subKey}\\{valueName}: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Points the console's Uninstall entry at the folder the console runs from, when it is
        /// missing or names another folder.
        /// </summary>
        public static void ValidateConsole()
        {
            try
            {
                var runningFrom = ReflectionUtilities.GetCurrentExecutingDirectory();
                var registered = ConsoleUninstallLocation;
                if (registered != null && Path.GetFullPath(registered).TrimEnd('\\', '/').Equals(runningFrom.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                using (var key = Registry.LocalMachine.CreateSubKey(ConsoleUninstallKey))
                {
                    key.SetValue(InstallLocationValue, runningFrom);
                }
                Log.Info($"Console install location set to {runningFrom}");
            }
            catch (Exception e)
            {
                Log.Warn("Unable to validate the console registry entry: " + e.Message);
            }
        }
    }
}
