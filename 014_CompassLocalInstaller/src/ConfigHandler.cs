/*
 * Prepares the installed configuration before the files are installed. If the target already has
 * an encrypted config, it is read, merged with the default update config shipped in the
 * installer's own Data folder, written back to the target, and settings are reloaded from the
 * target. With no config in the target, the Console's config is copied over when the registry
 * points to a Console install that has one. Settings are reloaded from the installer's directory
 * only when that copy does not happen. An unreadable existing config ends in an
 * InvalidDataException, which the caller turns into its error page.
 */
using System;
using System.IO;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data;
using log4net;

namespace CompassLocal.Installer
{
    public class ConfigHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConfigHandler));

        /// <summary>
        ///     If the config exists, this means that this is a reinstall, and that we should keep the user settings instead of
        ///     overwriting it. The existing config is combined with the new default config from the Data folder.
        ///     If no config exists, the Console config is copied over when it can be found.
        ///     Current Weakness:
        ///     --------------------
        ///     If the existing config no longer deserializes properly, then the install will fail.
        /// </summary>
        /// <param name="targetDirectory"></param>
        public static void MergeConfigFiles(string targetDirectory)
        {
            // The presence of this file in the target's Data folder is what chooses between the
            // merge path and the first-install path.
            var compassConfigFile = Path.Combine(targetDirectory, "Data", "TELBEZOConfig.enc");
            if (File.Exists(compassConfigFile))
            {
                Log.Info($"There is an existing config file in the target directory: {compassConfigFile}");
                // This manager deserializes both the old and the new config streams.
                var manager = new ConfigManager(targetDirectory, Path.Combine(targetDirectory, "Data"));
                // The old and new configs are read from the zip with the same configuration key.
                // This stream stays open while the merge below runs, because the merge reads from
                // it too.
                using (var oldConfig = IonicZipUtilities.ReadFileFromZip(compassConfigFile, null,
                    ConfigManager._TELBEZOConfigurationKey.ConvertToUnsecureString()))
                {
                    var existingConfigurationSettings = manager.Deserialize(oldConfig);
                    // This starts as the old settings. It is replaced only when the merge
                    // succeeds, so a failed merge leaves the old settings to be written back.
                    var configurationSettingsToUpdate = existingConfigurationSettings;
                    if (configurationSettingsToUpdate != null)
                    {
                        Log.Info("The existing config file needs to be updated.");
                        try
                        {
                            // The update config comes from the installer's Data folder, not from
                            // the target.
                            var newConfigLocation = Path.Combine(ReflectionUtilities.GetCurrentExecutingDirectory(), "Data",
                                "TELBEZOConfigUpdate.enc");
                            using (var newConfig = IonicZipUtilities.ReadFileFromZip(newConfigLocation, null,
                                ConfigManager._TELBEZOConfigurationKey.ConvertToUnsecureString()))
                            {
                                Log.Info($"Reading in the new Default config file: {newConfigLocation}");
                                var newConfigurationSettings = manager.Deserialize(newConfig);
                                Log.Info("Combining the old and the new configs");

                                // The merge takes the freshly read new defaults plus the old
                                // config stream and returns the combined settings. That result may
                                // be null, which the check below catches.
                                configurationSettingsToUpdate =
                                    new ConfigManager().ReadAndUpdateFromOldConfig(newConfigurationSettings, oldConfig);
                            }
                        }
                        catch (Exception ex)
                        {
                            //If the new deserialize failed we will leave the old config alone, but make sure that the System is flagged to be UpdatedFromOldConfig.
                            Log.Info("We couldn't read or find the new update config file.", ex);
                            // The null-conditional guards against settings whose
                            // SystemConfiguration is missing. Such settings then fail the check
                            // that follows.
                            if (configurationSettingsToUpdate?.SystemConfiguration != null)
                                configurationSettingsToUpdate.SystemConfiguration.UpdatedFromOldConfig = true;
                        }
                    }

                    // This is reached with null either when the old file deserialized to null or
                    // when the merge returned settings without SystemConfiguration. Either way the
                    // install is stopped here.
                    if (configurationSettingsToUpdate?.SystemConfiguration == null)
                    {
                        Log.Error("Unable to read the configuration data from the configuration file");
                        throw new InvalidDataException("Unable to read the configuration data from the configuration file");
                    }

                    existingConfigurationSettings = configurationSettingsToUpdate;
                    // The settings write themselves into the target's Data folder, receiving
                    // themselves as the source.
                    existingConfigurationSettings.UpdateConfigurationSettings(Path.Combine(targetDirectory, "Data"),
                        existingConfigurationSettings);
                }

                // This runs after the using block, so the old config stream is already disposed
                // when settings are reloaded from the target.
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(targetDirectory, true);
            }
            else
            {
                // When the Console config was copied, nothing is initialized here. Otherwise
                // settings are reloaded from the installer's own directory.
                if (!CopyConsoleConfig(targetDirectory))
                {
                    TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(
                        ReflectionUtilities.GetCurrentExecutingDirectory(), true);
                }
            }
        }

        /// <summary>
        /// Returns true only when the Console config exists and the copy call returns without
        /// throwing. An empty or missing uninstall location, a missing file, or any exception gives
        /// false, and the exception is logged rather than rethrown.
        /// </summary>
        private static bool CopyConsoleConfig(string compassDir)
        {
            try
            {
                string consoleUninstallLocation = RegistryUtilities.ConsoleUninstallLocation;
                if (!String.IsNullOrEmpty(consoleUninstallLocation) && Directory.Exists(consoleUninstallLocation))
                {
                    string consoleConfigFile = Path.Combine(consoleUninstallLocation, "Data", "TELBEZOConfig.enc");
                    if (File.Exists(consoleConfigFile))
                    {
                        string compassConfigFile = Path.Combine(compassDir, "Data", "TELBEZOConfig.enc");
                        InputOutputOperations.PerformFileCopy(consoleConfigFile, compassConfigFile, true, true, false);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Unable to copy Console config over to Compass", ex);
            }

            return false;
        }

    }
}
