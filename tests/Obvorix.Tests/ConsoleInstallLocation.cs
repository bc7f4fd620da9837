using System;
using System.IO;
using Microsoft.Win32;
using Obvorix.Common;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Obvorix.Tests
{
    /// <summary>
    /// ProgramManager's static instance reads the console's folder (HKLM Uninstall\Console 8
    /// InstallLocation, written by the console's installer) once per process, and without it fails for
    /// every later test. Before any test runs, a missing value points at a scratch folder; the run
    /// removes both at its end.
    /// </summary>
    internal static class ConsoleInstallLocation
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Ensure()
        {
            var folder = Path.Combine(Path.GetTempPath(), "obvorix-console-" + Guid.NewGuid().ToString("N"));
            using (var key = Registry.LocalMachine.CreateSubKey(RegistryUtilities.ConsoleUninstallKey))
            {
                if (key.GetValue(RegistryUtilities.InstallLocationValue) != null)
                {
                    return;
                }
                Directory.CreateDirectory(folder);
                key.SetValue(RegistryUtilities.InstallLocationValue, folder);
            }
            EventHandler remove = (sender, e) =>
            {
                using (var key = Registry.LocalMachine.CreateSubKey(RegistryUtilities.ConsoleUninstallKey))
                {
                    if (Equals(key.GetValue(RegistryUtilities.InstallLocationValue), folder))
                    {
                        key.DeleteValue(RegistryUtilities.InstallLocationValue, false);
                    }
                }
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
        }
    }
}
