/*
 * Customises the shared install workflow for the console application: it blocks installs into
 * Program Files or alongside a prior product, supplies two shortcuts, logs installed files, and
 * writes or removes the Windows uninstall entry. The base InstallHelper calls these overrides.
 * They share only TargetDirectory, FileList and the constants below. The registry entry is written
 * and removed under the same subkey, named by ConsoleName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Obvorix.Common;
using Obvorix.Data;
using Obvorix.InstallerFramework.Common;
using log4net;
using Microsoft.Win32;

namespace ConsoleInstaller
{
    public class ConsoleInstallHelper : InstallHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConsoleInstallHelper));

        private const string DisplayNameKey = "DisplayName";
        private const string ConsoleFileListName = "Console Files.txt";
        private const string IQsystemName = "iQsystem";

        private const string UninstallKeyLocation = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string ConsoleName = "Console 8";
        private const string ConsoleVersion = "8";
        private const string DisplayVersionKey = "DisplayVersion";
        private const string PublisherKey = "Publisher";
        private const string UninstallStringKey = "UninstallString";
        private const string InstallLocationKey = "InstallLocation";
        private const string NoModifyKey = "NoModify";
        private const string NoRepairKey = "NoRepair";
        private const string DisplayIconKey = "DisplayIcon";
        private const string Publisher = "Obvorix";
        private const string ModifyPathKey = "ModifyPath";

        /// <summary>
        /// The base receives the directory the running executable lives in, the chosen target, and
        /// the name of the file list.
        /// </summary>
        public ConsoleInstallHelper(string targetDirectory) : base(ReflectionUtilities.GetCurrentExecutingDirectory(), targetDirectory, ConsoleFileListName)
        {
        }

        protected override OperationResult CheckInstallationAllowed()
        {
            try
            {
                // When both variables are set, they give the 32-bit and 64-bit Program Files
                // roots; otherwise the check falls back to the SpecialFolder paths.
                string programFiles = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                string programW6432 = Environment.GetEnvironmentVariable("ProgramW6432");
                if(!string.IsNullOrEmpty(programFiles) && !string.IsNullOrEmpty(programW6432))
                {
                    // This is a case-insensitive substring test, so a root of C:\Program Files
                    // also matches C:\Program Files (x86)\Tool.
                    if(TargetDirectory.ContainsIgnoreCase(programFiles) || TargetDirectory.ContainsIgnoreCase(programW6432))
                    {
                        return OperationResult.CreateFailedResult(LocalizationManager.localStrings.Installer_Error_CannotInstallToProgramFiles);
                    }
                }
                else if(TargetDirectory.ContainsIgnoreCase(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)) || TargetDirectory.ContainsIgnoreCase(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)))
                {
                    return OperationResult.CreateFailedResult(LocalizationManager.localStrings.Installer_Error_CannotInstallToProgramFiles);
                }

                using(RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(UninstallKeyLocation))
                {
                    // Any installed entry whose DisplayName contains the IQsystemName text, in any
                    // case, blocks the install until it is uninstalled.
                    foreach(string subkeyname in uninstallKey.GetSubKeyNames())
                    {
                        RegistryKey subKey = uninstallKey.OpenSubKey(subkeyname);
                        string[] valueNames = subKey.GetValueNames();
                        if(valueNames.ContainsProperty(s => s.EqualsIgnoreCase(DisplayNameKey)))
                        {
                            string displayName = (string)subKey.GetValue(DisplayNameKey);
                            if(displayName.ContainsIgnoreCase(IQsystemName))
                            {
                                return OperationResult.CreateFailedResult(LocalizationManager.localStrings.Installer_Error_MustUninstall);
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Any exception here, such as a missing uninstall key or a non-string DisplayName,
                // is only logged, and the check then reports success.
                Log.Error(e);
                Log.Error("Could not parse registry for previous installs");
            }

            return OperationResult.CreateSuccessResult(true);
        }

        protected override OperationResult GetShortcutData()
        {
            // Both shortcuts share the same target and icon. One goes on the all-users desktop and
            // one in a Start Menu subfolder.
            return OperationResult.CreateSuccessResult(new List<ShortcutHelper.ShortcutData>
            {
                new ShortcutHelper.ShortcutData
                {
                    Description = ConsoleName,
                    IconPath = Path.Combine(TargetDirectory, "EllaRen.exe"),
                    ShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory),ConsoleName + ".lnk"),
                    TargetPath = Path.Combine(TargetDirectory, "QuavoRix.exe")
                },
                new ShortcutHelper.ShortcutData
                {
                    Description = ConsoleName,
                    IconPath = Path.Combine(TargetDirectory, "EllaRen.exe"),
                    ShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), @"Obvorix\" + ConsoleName + ".lnk"),
                    TargetPath = Path.Combine(TargetDirectory, "QuavoRix.exe")
                }
            });
        }

        protected override OperationResult WriteFileList()
        {
            // The version log file sits in the target directory and records the files from
            // FileList.
            return new VersionLogger(Path.Combine(TargetDirectory, ObvorixTestCenterFrameworkDefines.Version_LogFile)).LogFileInstall(FileList);
        }

        protected override OperationResult CreateRegistryEntries()
        {
            OperationResult opResult = new OperationResult();
            try
            {
                // The key is opened writable under HKLM, so this needs administrative rights;
                // failures end up in the catch below.
                using(RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(UninstallKeyLocation, true))
                {
                    // An existing entry is reused, so reinstalling overwrites its values instead
                    // of failing.
                    RegistryKey installKey = uninstallKey.OpenSubKey(ConsoleName, true) ?? uninstallKey.CreateSubKey(ConsoleName);

                    installKey.SetValue(DisplayNameKey, ConsoleName);
                    // Paths are wrapped in quotes so that a target directory containing spaces
                    // stays one path.
                    installKey.SetValue(DisplayIconKey, string.Format("\"{0}\"", Path.Combine(TargetDirectory, "EllaRen.exe")));
                    installKey.SetValue(DisplayVersionKey,ConsoleVersion);
                    installKey.SetValue(InstallLocationKey, TargetDirectory);
                    // Integer values are stored as DWORDs. A value of 1 hides the Modify and
                    // Repair options for this entry.
                    installKey.SetValue(NoModifyKey, 1);
                    installKey.SetValue(NoRepairKey, 1);
                    installKey.SetValue(PublisherKey, Publisher);
                    installKey.SetValue(UninstallStringKey, string.Format("\"{0}\"", Path.Combine(TargetDirectory, "uninstall.exe")));

                    installKey.Flush();
                    // installKey is outside the using block, so it is flushed and closed
                    // explicitly.
                    installKey.Close();
                }
                opResult.SetSucceeded();
            }
            catch(Exception ex)
            {
                opResult.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCreateRegistryEntries, ex);   
            }

            return opResult;
        }

        protected override OperationResult RemoveRegistryKeys()
        {
            OperationResult opResult = new OperationResult();
            try
            {
                using(RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(UninstallKeyLocation, true))
                {
                    // This removes the subkey written by CreateRegistryEntries. If the subkey is
                    // absent, DeleteSubKeyTree throws and the result is marked failed.
                    uninstallKey.DeleteSubKeyTree(ConsoleName);
                }

                opResult.SetSucceeded();
            }
            catch(Exception ex)
            {
                opResult.SetFailed(LocalizationManager.localStrings.Installer_Error_CannotCleanRegistryKeys, ex);
            }

            return opResult;
        }
    }
}
