/*
 * Merges an existing encrypted configuration in the target directory with the update defaults
 * shipped beside the running installer, then initializes the application settings. When the
 * target's Data folder holds a config, it is unzipped with the configuration key and deserialized.
 * It is then combined with the shipped update file and saved back into that Data folder. Otherwise
 * settings initialize from the installer's own directory.
 */
using System;
using System.IO;
using log4net;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Data;

namespace ConsoleInstaller
{
    public class ConfigHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConfigHandler));

        /// <summary>
        /// targetDirectory is the install root; the config is always looked for and saved under its
        /// Data subfolder.
        /// </summary>
        public static void MergeConfigFiles(string targetDirectory)
        {
            //Get the old data out
            string oldConfigData = Path.Combine(targetDirectory, "Data", "TELBEZOConfig.enc");
            if (File.Exists(oldConfigData))
            {
                Log.Info($"There is an existing config file in the target directory: {oldConfigData}");
                //need to save the configuration file
                //we resetting the path this way we will actually be modifying the data file not overwritting.
                var configFileHandler = new ConfigManager(targetDirectory, Path.Combine(targetDirectory, "Data"));
                using (MemoryStream ms = IonicZipUtilities.ReadFileFromZip(oldConfigData, null, ConfigManager._TELBEZOConfigurationKey.ConvertToUnsecureString()))
                {
                    ConfigManager tempConfig = configFileHandler.Deserialize(ms);

                    if (tempConfig != null)
                    {
                        Log.Info($"The existing config file needs to be updated.");
                        try
                        {
                            // The update defaults come from the installer's executing directory,
                            // not from the target.
                            string newConfigData = Path.Combine(ReflectionUtilities.GetCurrentExecutingDirectory(), "Data", "TELBEZOConfigUpdate.enc");
                            using (MemoryStream newMs = IonicZipUtilities.ReadFileFromZip(newConfigData, null, ConfigManager._TELBEZOConfigurationKey.ConvertToUnsecureString()))
                            {
                                Log.Info($"Reading in the new Default config file: {newConfigData}");
                                ConfigManager newConfig = configFileHandler.Deserialize(newMs);
                                Log.Info($"Combining the old and the new configs");
                                // The merged result replaces tempConfig; it is built from the new
                                // defaults and the old stream, so ms is still open inside its
                                // using block.
                                tempConfig = (new ConfigManager()).ReadAndUpdateFromOldConfig(newConfig, ms);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure reading or merging the update keeps the old deserialized
                            // config and flags it as UpdatedFromOldConfig.
                            Log.Info($"We couldn't read or find the new update config file.", ex);
                            if (tempConfig?.SystemConfiguration != null)
                            {
                                tempConfig.SystemConfiguration.UpdatedFromOldConfig = true;
                            }
                        }
                    }

                    // Catches both a stream that deserialized to null and a config without system
                    // settings; either aborts the install.
                    if (tempConfig?.SystemConfiguration == null)
                    {
                        Log.Error($"Unable to read the configuration data from the configuration file");
                        throw new InvalidDataException("Unable to read the configuration data from the configuration file");
                    }
                    else
                    {
                        configFileHandler = tempConfig;
                        // Writes the merged or old config back to the target's Data folder.
                        configFileHandler.SaveConfigurationSettings(Path.Combine(targetDirectory, "Data"), configFileHandler);
                    }
                }
                // Settings initialize from the target only after the save, so they load the
                // written config.
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(targetDirectory, true);
            }
            else
            {
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(ReflectionUtilities.GetCurrentExecutingDirectory(), true);
            }
        }
    }
}
