/*
 * Runs the console and Compass installers end to end against scratch folders and the machine's
 * HKLM registry. The constructor stages a folder holding Payload.txt and a
 * ConsoleInstaller.{staged} file beside the running code. It then moves the working directory to a
 * Shortcuts folder, points both Program Files variables into the scratch root, creates the
 * Uninstall key, and saves then deletes the three keys the tests write. Dispose reverses these
 * steps: it restores the working directory, removes the staged files and the update config, writes
 * back the saved key values, deletes the parent keys this run created and removes the scratch
 * root. Configs are written and read through ConfigManager so the tests can check how the
 * installers merge an old and an update configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ConsoleInstaller;
using Microsoft.Win32;
using Obvorix.Common;
using Obvorix.Data;
using Xunit;

namespace Obvorix.Tests.Installers
{
    /// <summary>
    /// The installers copy the folder of the running code (here where the test run loads
    /// Obvorix.Common from) into the target; each test stages a folder and a file there. Under
    /// Mono the all-users desktop and start menu have no folder, so the shortcuts land in the
    /// working directory; Program Files comes from ProgramW6432 and ProgramFiles(x86). Both are
    /// set to a scratch folder, and the registry keys the tests touch are put back afterwards.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// An Uninstall subkey that, once it has a DisplayName, makes the console install refuse
        /// with Installer_Error_MustUninstall.
        /// </summary>
        private const string Blocked = RegistryUtilities.UninstallKey + @"\iQsystem scratch";
        private static readonly string[] Keys = { RegistryUtilities.ConsoleUninstallKey, RegistryUtilities.CompassUninstallKey, Blocked };
        private readonly string root = Path.Combine(Path.GetTempPath(), "obvorix-installers-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A random name, so the folder staged beside the running code cannot clash with files
        /// already there.
        /// </summary>
        private readonly string staged = "Staged" + Guid.NewGuid().ToString("N");
        private readonly string source = ReflectionUtilities.GetCurrentExecutingDirectory();
        private readonly string workingDirectory = Environment.CurrentDirectory;
        private readonly Dictionary<string, Dictionary<string, object>> saved = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Field initializers run before the constructor creates the Uninstall key, so this lists
        /// which of its parents were missing, deepest first after Reverse. Dispose can then delete
        /// each one before its parent, since a key that still has subkeys cannot be deleted this
        /// way.
        /// </summary>
        private readonly string[] created = new[] { @"SOFTWARE\Microsoft", @"SOFTWARE\Microsoft\Windows", @"SOFTWARE\Microsoft\Windows\CurrentVersion", RegistryUtilities.UninstallKey }
            .Where(name => Registry.LocalMachine.OpenSubKey(name) == null).Reverse().ToArray();

        public InstallerTests()
        {
            // Payload.txt is the content the install must copy into the target; the
            // ConsoleInstaller.{staged} file tests the copy of a file named after the installer.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(source, staged)).FullName, "Payload.txt"), "payload");
            File.WriteAllText(Path.Combine(source, "ConsoleInstaller." + staged), "installer");
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(root, "Shortcuts")).FullName;
            Environment.SetEnvironmentVariable("ProgramW6432", Path.Combine(root, "Program Files"));
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", Path.Combine(root, "Program Files (x86)"));
            // Creates the Uninstall path and any missing parents so the keys below it can be
            // opened and deleted.
            Registry.LocalMachine.CreateSubKey(RegistryUtilities.UninstallKey).Dispose();
            foreach (var name in Keys)
            {
                using (var key = Registry.LocalMachine.OpenSubKey(name))
                {
                    if (key != null)
                        saved[name] = key.GetValueNames().ToDictionary(v => v, v => key.GetValue(v));
                }
                Registry.LocalMachine.DeleteSubKeyTree(name, false);
            }
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = workingDirectory;
            Directory.Delete(Path.Combine(source, staged), true);
            File.Delete(Path.Combine(source, "ConsoleInstaller." + staged));
            // Only the first test writes this file; File.Delete does not throw when the file is
            // missing.
            File.Delete(Path.Combine(source, "Data", "TELBEZOConfigUpdate.enc"));
            foreach (var name in Keys)
            {
                Registry.LocalMachine.DeleteSubKeyTree(name, false);
                if (saved.TryGetValue(name, out var values))
                {
                    using (var key = Registry.LocalMachine.CreateSubKey(name))
                        foreach (var value in values)
                            key.SetValue(value.Key, value.Value);
                }
            }
            // Deletes only the keys this run created, deepest first, without throwing for a key
            // already gone.
            foreach (var name in created)
                Registry.LocalMachine.DeleteSubKey(name, false);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Shortcuts land in the working directory set by the constructor and are read as text to
        /// check their TargetPath and IconLocation lines.
        /// </summary>
        private string Shortcut(string path) => File.ReadAllText(Path.Combine(Environment.CurrentDirectory, path));

        private static void WriteConfig(string file, string language, string version)
        {
            var config = new ConfigManager();
            config.SystemConfiguration.TELBEZOLanguageCode = language;
            config.SystemConfiguration.TELBEZOConfigVersion = version;
            // Serialises the settings into a zip written with ConfigManager's configuration key,
            // the form LoadConfigurationSettings reads back.
            IonicZipUtilities.WriteDataToZip(file, null, ConfigManager._TELBEZOConfigurationKey.ConvertToUnsecureString(), config.Serialize(), true);
        }

        private static ConfigManager.SystemConfigurationSettings ReadConfig(string baseDirectory) =>
            ConfigManager.LoadConfigurationSettings(baseDirectory, Path.Combine(baseDirectory, "Data")).SystemConfiguration;

        [Fact]
        public void ConsoleInstallPlacesFilesListShortcutsRegistryKeysAndMergesTheConfiguration()
        {
            var target = Path.Combine(root, "Console");
            var omitted = Path.Combine(target, "ConsoleInstaller." + staged);
            Directory.CreateDirectory(Path.Combine(target, "Data"));
            File.WriteAllText(omitted, "kept");
            // The old config (FRA, 1.0) sits in the target, and the update config (ENU, 2.0) sits
            // in Data beside the running code.
            WriteConfig(Path.Combine(target, "Data", "TELBEZOConfig.enc"), "FRA", "1.0");
            WriteConfig(Path.Combine(Directory.CreateDirectory(Path.Combine(source, "Data")).FullName, "TELBEZOConfigUpdate.enc"), "ENU", "2.0");

            ConfigHandler.MergeConfigFiles(target);
            var result = new ConsoleInstallHelper(target).PerformInstall("ConsoleInstaller");

            Assert.True(result.Succeeded, result.ResultValue as string);
            Assert.True(File.Exists(Path.Combine(target, "Obvorix.Common.dll")));
            Assert.Equal("payload", File.ReadAllText(Path.Combine(target, staged, "Payload.txt")));
            // The existing ConsoleInstaller.{staged} file in the target keeps its "kept" text and
            // is not listed in Console Files.txt.
            Assert.Equal("kept", File.ReadAllText(omitted));
            var listed = File.ReadAllLines(Path.Combine(target, "Console Files.txt"));
            Assert.Contains(Path.Combine(target, staged, "Payload.txt"), listed);
            Assert.DoesNotContain(omitted, listed);
            Assert.Contains(Path.Combine(target, "Obvorix.Common.dll"), File.ReadAllText(Path.Combine(target, "VersionLog.txt")));
            Assert.Contains("TargetPath=" + Path.Combine(target, "QuavoRix.exe"), Shortcut("Console 8.lnk"));
            Assert.Contains("IconLocation=" + Path.Combine(target, "EllaRen.exe"), Shortcut(@"Obvorix/Console 8.lnk"));
            Assert.Equal(target, RegistryUtilities.ConsoleUninstallLocation);
            // The install copies, so the payload is still present in the source folder.
            Assert.True(File.Exists(Path.Combine(source, staged, "Payload.txt")));
            var merged = ReadConfig(target);
            // The merge keeps the installed language FRA, takes the update's version 2.0 and sets
            // UpdatedFromOldConfig.
            Assert.Equal(("FRA", "2.0", true), (merged.TELBEZOLanguageCode, merged.TELBEZOConfigVersion, merged.UpdatedFromOldConfig));
            Assert.False(File.Exists(Path.Combine(target, "TELBEZOConfig.enc")));
        }

        [Fact]
        public void CompassInstallTakesTheConsoleConfigurationAndRegistersItsFolder()
        {
            var console = Path.Combine(root, "Console");
            Directory.CreateDirectory(Path.Combine(console, "Data"));
            WriteConfig(Path.Combine(console, "Data", "TELBEZOConfig.enc"), "DEU", "1.5");
            // Registers the console's install folder so the Compass install can take the console's
            // configuration from it.
            using (var key = Registry.LocalMachine.CreateSubKey(RegistryUtilities.ConsoleUninstallKey))
                key.SetValue(RegistryUtilities.InstallLocationValue, console);
            var target = Path.Combine(root, "Compass");

            CompassLocal.Installer.ConfigHandler.MergeConfigFiles(target);
            Assert.True(new CompassLocal.Installer.CompassInstallHelper(target).PerformInstall("CompassLocal.Installer").Succeeded);

            // Data ends up holding only TELBEZOConfig.enc, with the console's DEU language.
            Assert.Equal(new[] { "TELBEZOConfig.enc" }, Directory.GetFiles(Path.Combine(target, "Data")).Select(Path.GetFileName));
            Assert.Equal("DEU", ReadConfig(target).TELBEZOLanguageCode);
            Assert.Equal(target, RegistryUtilities.CompassUninstallLocation);
            Assert.Contains("TargetPath=" + Path.Combine(target, "CompassPreLoader.exe"), Shortcut("Compass Local.lnk"));
            Assert.Contains("IconLocation=" + Path.Combine(target, "Compass.exe"), Shortcut(Path.Combine("Programs", "Obvorix", "Compass Local.lnk")));
        }

        [Fact]
        public void UninstallRemovesWhatTheInstallWrote()
        {
            var target = Path.Combine(root, "Compass");
            var helper = new CompassLocal.Installer.CompassInstallHelper(target);
            Assert.True(helper.PerformInstall("CompassLocal.Installer").Succeeded);
            Assert.True(File.Exists("Compass Local.lnk"));

            var result = helper.PerformUninstall();

            Assert.True(result.Succeeded, result.ResultValue as string);
            Assert.Equal(target, result.ResultValue);
            // The uninstall leaves only VersionLog.txt in the target and returns the target path
            // as its result value.
            Assert.Equal(new[] { Path.Combine(target, "VersionLog.txt") }, Directory.GetFileSystemEntries(target));
            Assert.Null(RegistryUtilities.CompassUninstallLocation);
            Assert.False(File.Exists("Compass Local.lnk"));
            Assert.False(File.Exists(Path.Combine("Programs", "Obvorix", "Compass Local.lnk")));
        }

        [Fact]
        public void ProgramFilesTargetsTheBlockedProductAndFailedCopiesAreRefused()
        {
            var programFiles = Path.Combine(root, "Program Files", "Console");
            // A target under the ProgramW6432 folder set by the constructor is refused before any
            // folder is created.
            var refused = new ConsoleInstallHelper(programFiles).PerformInstall("ConsoleInstaller");
            Assert.Equal(LocalizationManager.localStrings.Installer_Error_CannotInstallToProgramFiles, refused.GetResultValue(false));
            Assert.False(Directory.Exists(programFiles));

            // The blocked key's DisplayName makes the next install refuse; the key is deleted
            // right after so the copy step below is not refused for the same reason.
            using (var key = Registry.LocalMachine.CreateSubKey(Blocked))
                key.SetValue("DisplayName", "iQsystem Test Center");
            refused = new ConsoleInstallHelper(Path.Combine(root, "Console")).PerformInstall("ConsoleInstaller");
            Assert.Equal(LocalizationManager.localStrings.Installer_Error_MustUninstall, refused.GetResultValue(false));
            Registry.LocalMachine.DeleteSubKeyTree(Blocked);

            // A file where the install needs a folder stops the copy.
            var target = Directory.CreateDirectory(Path.Combine(root, "Blocked")).FullName;
            // A file named like the staged folder stands where the copy needs a directory, so the
            // install fails with CannotCopyFiles and registers no uninstall location.
            File.WriteAllText(Path.Combine(target, staged), "");
            var failed = new ConsoleInstallHelper(target).PerformInstall("ConsoleInstaller");
            Assert.Equal(LocalizationManager.localStrings.Installer_Error_CannotCopyFiles, failed.GetResultValue(false));
            Assert.Null(RegistryUtilities.ConsoleUninstallLocation);
        }
    }
}
