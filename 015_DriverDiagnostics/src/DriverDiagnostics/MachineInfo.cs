/*
 * Gathers a description of the current machine for diagnostics: the OS, screens, drives, network
 * addresses, installed runtime and application registry entries, one service's state and the
 * user's roles. Instance is built once when the type is first used, so each get-only auto-property
 * is read from WMI, the registry, DNS or the service list at that moment and then kept. Properties
 * with bodies, such as the console path and version, the 4.5.2 check, the role checks and the two
 * reflection dictionaries, are recomputed on every access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.ServiceProcess;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using System.Reflection;
using System.Security.Principal;
using Environment = System.Environment;

namespace DriverDiagnostics
{
    public class MachineInfo
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MachineInfo));
        /// <summary>
        /// Created during static initialization, so an exception from any initializer, such as a
        /// failed DNS lookup, surfaces as a type initialization failure the first time MachineInfo
        /// is used.
        /// </summary>
        public static MachineInfo Instance = new MachineInfo();

        /// <summary>
        /// Fallback location that ConsoleInstallDir checks when the registry gives no install
        /// location.
        /// </summary>
        private const string DefaultConsoleDir = @"C:\Obvorix\Console\";
        public string MachineName { get; } = Environment.MachineName;
        public string CurrentUser { get; } = Environment.UserName;
        public string CurrentUserDomain { get; } = Environment.UserDomainName;
        public OperatingSystem OSVersion { get; } = Environment.OSVersion;
        /// <summary>
        /// Takes the Caption of the first Win32_OperatingSystem instance, or null when the query
        /// returns none.
        /// </summary>
        public string OperatingSystem { get; } = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault()?.ToString();
        /// <summary>
        /// One entry per attached screen, each the full bounds size rather than the working area.
        /// </summary>
        public Size[] Resolution { get; } = Screen.AllScreens.Select(screen => screen.Bounds.Size).ToArray();
        /// <summary>
        /// Never materialized, so the drives are queried again each time this value is enumerated;
        /// drives that are not ready are skipped because their free space cannot be read.
        /// </summary>
        public object DiskDrives { get; } = DriveInfo.GetDrives().Where(drive => drive.IsReady).Select(drive => new { Name = drive.Name, AvailableSpace = FormatBytes(drive.AvailableFreeSpace), Type = drive.DriveType, IsReady = drive.IsReady, RootDirectory = drive.RootDirectory });
        /// <summary>
        /// Resolves this machine's own host name, so the list can hold both IPv4 and IPv6
        /// addresses.
        /// </summary>
        public string[] IPAddresses { get; } = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Select(ip => ip.ToString()).ToArray();
        public string ConsoleInstallDir
        {
            get
            {
                // The registry install location wins; the default folder is used only when it
                // holds EllaRen.exe.
                if (string.IsNullOrEmpty(ConsoleInstallRegistryPath))
                {
                    if (!File.Exists(Path.Combine(DefaultConsoleDir, "EllaRen.exe")))
                    {
                        return null;
                    }
                    return DefaultConsoleDir;
                }
                return ConsoleInstallRegistryPath;
            }
        }
        /// <summary>
        /// InstallLocation from the uninstall entry named Console 8; null when the entry or the
        /// value is absent.
        /// </summary>
        public string ConsoleInstallRegistryPath { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Console 8", "InstallLocation");

        public string ConsoleVersion
        {
            get
            {
                // The executable is checked again because the registry location is returned
                // without testing that the file exists there.
                if (string.IsNullOrEmpty(ConsoleInstallDir) || !File.Exists(Path.Combine(ConsoleInstallDir, "EllaRen.exe")))
                {
                    return "Console Not Installed";
                }
                // Reports the executable's ProductVersion, not its FileVersion.
                return FileVersionInfo.GetVersionInfo(Path.Combine(ConsoleInstallDir, "EllaRen.exe"))?.ProductVersion;
            }
        }
        /// <summary>
        /// Each registry-backed property here holds the stored value as text, or null when the key
        /// or value is absent.
        /// </summary>
        public string FlashPluginDirectory { get; } = GetRegistryKeyValue(@"Software\Macromedia\FlashPlayerPlugin", "PlayerPath");
        public string FlashPluginVersion { get; } = GetRegistryKeyValue(@"Software\Macromedia\FlashPlayerPlugin", "Version");
        public string DotNet_v4_Full_Version { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", "Version");
        public string DotNet_v4_Client_Version { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client\", "Version");
        public string DotNet_v3_5_Version { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5", "Version");
        public string DotNet_v3_0_Version { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.0", "Version");
        public string DotNet_v2_Version { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v2.0.50727", "Version");
        /// <summary>
        /// Uses the Full Release value, else the Client one; the value must be above 379893. If
        /// neither key exists the check is false.
        /// </summary>
        public bool DotNet_4_5_2 => (379893 < int.Parse(GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", "Release") ?? GetRegistryKeyValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Client\", "Release") ?? "0"));
        public string CPExamServiceDirectory { get; } = GetRegistryKeyValue(@"Software\Obvorix\ExamService", "InstallPath");
        /// <summary>
        /// False when no service of that name exists, because a null status does not equal Running;
        /// the name match ignores case.
        /// </summary>
        public bool IsCPExamServiceRunning { get; } = ServiceController.GetServices().FirstOrDefault(sc => sc.ServiceName.Equals("CPExamService", StringComparison.InvariantCultureIgnoreCase))?.Status == ServiceControllerStatus.Running;
        public string Word { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe", "Path");
        public string Excel { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe", "Path");
        public string PowerPoint { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\powerpnt.exe", "Path");
        public string Outlook { get; } = GetRegistryKeyValue(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Outlook.exe", "Path");

        /// <summary>
        /// Opens the subkey under HKEY_LOCAL_MACHINE read-only and returns null when either the key
        /// or the value is missing; the key is disposed after the read.
        /// </summary>
        private static string GetRegistryKeyValue(string subkey, string valueName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(subkey))
            {
                return key?.GetValue(valueName)?.ToString();
            }
        }

        /// <summary>
        /// Tests the current token for the Administrator role; any exception is logged and leaves
        /// the result false, and the identity is disposed in every case.
        /// </summary>
        public bool WasDiagnosticsRanAsAdmin
        {
            get
            {
                var isAdmin = false;
                WindowsIdentity id = null;
                try
                {
                    id = WindowsIdentity.GetCurrent();
                    if (id != null)
                    {
                        WindowsPrincipal principal = new WindowsPrincipal(id);
                        isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
                finally
                {
                    id?.Dispose();
                }

                return isAdmin;
            }
        }

        /// <summary>
        /// Same role test as WasDiagnosticsRanAsAdmin, but any failure returns false without
        /// logging.
        /// </summary>
        public bool IsUserMachineAdmin
        {
            get
            {
                try
                {
                    WindowsIdentity identity = WindowsIdentity.GetCurrent();
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    return principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Tests the current token for the Power Users role; any exception gives false.
        /// </summary>
        public bool IsUserPowerUser
        {
            get
            {
                try
                {
                    WindowsIdentity identity = WindowsIdentity.GetCurrent();
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    return principal.IsInRole(WindowsBuiltInRole.PowerUser);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Copies every public static property of the Windows Forms SystemInformation class into a
        /// dictionary keyed by property name, reading each value at access time and storing its
        /// ToString text.
        /// </summary>
        public Dictionary<string, string> SystemInformation
        {
            get
            {
                PropertyInfo[] propertyInfos = typeof(SystemInformation).GetProperties();
                var dictionary = new Dictionary<string, string>();
                foreach (var info in propertyInfos)
                {
                    dictionary.Add(info.Name, info.GetValue(null, null).ToString());
                }

                return dictionary;
            }
        }

        public Dictionary<string, string> EnvironmentInformation
        {
            get
            {
                // Same reflection approach over System.Environment, so values such as the current
                // directory reflect the moment of access.
                PropertyInfo[] propertyInfos = typeof(Environment).GetProperties();
                var dictionary = new Dictionary<string, string>();
                foreach (var info in propertyInfos)
                {
                    dictionary.Add(info.Name, info.GetValue(null, null).ToString());
                }

                return dictionary;
            }
        }

        /// <summary>
        /// Divides by 1024 for as long as the count is at least 1024, stepping up one unit each
        /// time: 2,621,440 bytes gives 2560 and then 2.5 with two steps, so the result is "2.5 MB";
        /// counts under 1024 stay in B.
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            string[] Suffix = { "B", "KB", "MB", "GB", "TB" };
            int i;
            double dblSByte = bytes;

            for (i = 0; i < Suffix.Length && bytes >= 1024; i++, bytes /= (1024))
            {
                dblSByte = bytes / 1024.0;
            }

            // The 0.## format keeps up to two decimals and drops trailing zeros, so 1.5 prints as
            // "1.5" and 2.0 as "2".
            return $"{dblSByte:0.##} {Suffix[i]}";
        }
    }
}
