using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Obvorix.Common.Metrics
{
    /// <summary>
    /// The operating system, memory, drives and processor of this machine, read when created.
    /// Values that only WMI knows stay at their defaults where WMI is not available.
    /// </summary>
    public class OperatingSystemMetrics
    {
        public string MachineName { get; set; } = Environment.MachineName;
        public string OperatingSystem { get; set; } = Environment.OSVersion.Platform.ToString();
        public string OSVersion { get; set; } = Environment.OSVersion.VersionString;
        public string OSBuildNumber { get; set; } = Environment.OSVersion.Version.Build.ToString();
        public bool Is64BitOperatingSystem { get; set; } = Environment.Is64BitOperatingSystem;
        /// <summary>
        /// Installed memory in GB.
        /// </summary>
        public double RAM { get; set; }
        public List<DriveMetrics> Drives { get; set; }
        public ProcessorMetrics Processor { get; set; } = new ProcessorMetrics { LogicalProcessors = Environment.ProcessorCount };

        public OperatingSystemMetrics()
        {
            Drives = DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => new DriveMetrics
            {
                Name = d.Name,
                FreeSpaceGB = Math.Round(d.AvailableFreeSpace / 1073741824.0, 2),
                TotalSizeGB = Math.Round(d.TotalSize / 1073741824.0, 2)
            }).ToList();
            ReadWmi("Win32_OperatingSystem", o =>
            {
                OperatingSystem = Convert.ToString(o["Caption"]);
                OSBuildNumber = Convert.ToString(o["BuildNumber"]);
            });
            ReadWmi("Win32_ComputerSystem", o => RAM = Math.Round(Convert.ToDouble(o["TotalPhysicalMemory"]) / 1073741824.0, 2));
            ReadWmi("Win32_Processor", o =>
            {
                Processor.Name = Convert.ToString(o["Name"])?.Trim();
                Processor.Cores = Convert.ToInt32(o["NumberOfCores"]);
                Processor.LogicalProcessors = Convert.ToInt32(o["NumberOfLogicalProcessors"]);
            });
        }

        private static void ReadWmi(string wmiClass, Action<ManagementBaseObject> read)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM " + wmiClass))
                {
                    var first = searcher.Get().Cast<ManagementBaseObject>().FirstOrDefault();
                    if (first != null)
                    {
                        read(first);
                    }
                }
            }
            catch (Exception)
            {
                // No WMI here: the value keeps what the framework could tell.
            }
        }

        public List<ClientMetricsScreen> GetScreenInfo() => Screen.AllScreens.Select(s => new ClientMetricsScreen
        {
            Width = s.Bounds.Width,
            Height = s.Bounds.Height,
            BitsPerPixel = s.BitsPerPixel,
            DeviceName = s.DeviceName,
            IsPrimary = s.Primary
        }).ToList();

        /// <summary>
        /// The Windows installation's unique ID; null where it is not recorded.
        /// </summary>
        public static string GetMachineGuid()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
            {
                return key?.GetValue("MachineGuid")?.ToString();
            }
        }
    }

    public class DriveMetrics
    {
        public string Name { get; set; }
        public double FreeSpaceGB { get; set; }
        public double TotalSizeGB { get; set; }
    }

    public class ProcessorMetrics
    {
        public string Name { get; set; }
        public int Cores { get; set; }
        public int LogicalProcessors { get; set; }
    }

    /// <summary>
    /// The network adapters that are up, with the first one's MAC address as the machine's ID.
    /// </summary>
    public class NetworkMetrics
    {
        public string HostName { get; set; } = Environment.MachineName;
        public string MAC { get; set; } = GetMacAddress();
        public List<string> IPAddresses { get; set; } = OperationalInterfaces()
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
            .Select(a => a.Address.ToString()).ToList();

        private static IEnumerable<NetworkInterface> OperationalInterfaces() => NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

        /// <summary>
        /// The MAC address of the first adapter that is up, as hex digits; empty when there is none.
        /// </summary>
        public static string GetMacAddress() =>
            OperationalInterfaces().Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(m => m.Length > 0) ?? string.Empty;
    }

    /// <summary>
    /// An Office compatibility log sent to the metrics service, its content Base64-encoded.
    /// </summary>
    public class OfficeCompatabilityMetrics
    {
        public string filename { get; set; }
        public string filepath { get; set; }
        public int serverType { get; set; }
        public string fileContent { get; set; }
    }
}
