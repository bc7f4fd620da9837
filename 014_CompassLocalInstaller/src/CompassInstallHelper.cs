using System;
using System.IO;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.InstallerFramework.Common;
using Microsoft.Win32;

namespace CompassLocal.Installer
{
    /// <summary>
    /// Installs Compass Local from the directory of the running installer, lists the files under
    /// CompassFileListName and registers the uninstall entry that RegistryUtilities reads.
    /// </summary>
    public class CompassInstallHelper : InstallHelper
    {
        private const string CompassFileListName = "Compass Files.txt";
        private const string CompassName = "Compass Local";

        /// <summary>
        /// The base is given the source directory, the target directory and the name of the file
        /// list.
        /// </summary>
        public CompassInstallHelper(string targetDirectory) : base(ReflectionUtilities.GetCurrentExecutingDirectory(), targetDirectory, CompassFileListName)
        {
        }

        protected override OperationResult GetShortcutData()
        {
            // The shortcuts start the pre-loader with Compass's icon, as the console's do.
            return OperationResult.CreateSuccessResult(ShortcutHelper.CreateShortcutData(Path.Combine(TargetDirectory, "CompassPreLoader.exe"),
                Path.Combine(TargetDirectory, "Compass.exe"), CompassName + ".lnk", CompassName, true, true));
        }

        protected override OperationResult WriteFileList()
        {
            // The version log sits in the target directory and records the installed files.
            return new VersionLogger(Path.Combine(TargetDirectory, ObvorixTestCenterFrameworkDefines.Version_LogFile)).LogFileInstall(FileList);
        }

        protected override OperationResult CreateRegistryEntries()
        {
            try
            {
                // HKLM needs administrator rights; a refusal lands in the catch. CreateSubKey
                // opens an existing key, so a reinstall overwrites the values instead of failing.
                using (RegistryKey installKey = Registry.LocalMachine.CreateSubKey(RegistryUtilities.CompassUninstallKey))
                {
                    installKey.SetValue("DisplayName", CompassName);
                    // Quoted so that a target path with spaces stays one path.
                    installKey.SetValue("DisplayIcon", $"\"{Path.Combine(TargetDirectory, "Compass.exe")}\"");
                    // The value name comes from RegistryUtilities so that writer and reader agree.
                    installKey.SetValue(RegistryUtilities.InstallLocationValue, TargetDirectory);
                    installKey.SetValue("Publisher", "Obvorix");
                }
                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception ex)
            {
                var result = new OperationResult();
                // The message is localized and the exception kept with it.
                result.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCreateRegistryEntries, ex);
                return result;
            }
        }

        protected override OperationResult RemoveRegistryKeys()
        {
            try
            {
                // This overload throws when the key does not exist, so removing a missing entry is
                // reported as a failure.
                Registry.LocalMachine.DeleteSubKeyTree(RegistryUtilities.CompassUninstallKey);
                return OperationResult.CreateSuccessResult(true);
            }
            catch (Exception ex)
            {
                var result = new OperationResult();
                result.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCleanRegistryKeys, ex);
                return result;
            }
        }
    }
}
