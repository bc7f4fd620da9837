/*
 * Describes the machine and client at an exam launch: app and server versions, OS and .NET
 * details, hardware, display size, network and proxy state, free disk space and the installed
 * Office license. It has only settable properties, which the caller fills, and ExamLaunch carries
 * it in SupplementalData.
 */
namespace Obvorix.Data.Request
{
    public class LaunchSupplemental
    {
        public string ObvorixNowVersion { get; set; }
        public string ObvorixServer { get; set; }
        public string CompassVersion { get; set; }
        public bool ImpersonationEnabled { get; set; }
        /// <summary>
        /// Nullable, so it can be left null, which serializes differently from false.
        /// </summary>
        public bool? IsUserAdmin { get; set; }
        public bool LANEnabled { get; set; }
        public string Language { get; set; }
        public bool ProxyEnabled { get; set; }
        public string DotNetVersion { get; set; }
        public string OSBuildNumber { get; set; }
        public string OperatingSystem { get; set; }
        public string Platform { get; set; }
        public double RAM { get; set; }
        public string CenterId { get; set; }
        public string MachineName { get; set; }
        public string ExamPackageVersion { get; set; }
        /// <summary>
        /// Kept as text, unlike the numeric RAM and FreeSpaceGB.
        /// </summary>
        public string DownloadSpeed { get; set; }
        public double FreeSpaceGB { get; set; }
        public string LANType { get; set; }
        public string Office365ApplicationID { get; set; }
        public string Office365Bitness { get; set; }
        public string Office365Build { get; set; }
        public string Office365LicenseFamily { get; set; }
        public string Office365LicenseStatus { get; set; }
        public string OfficeProduct { get; set; }
        public string OfficeVersion { get; set; }
        public int Cores { get; set; }
        public int LogicalProcessors { get; set; }
        public string ProcessorName { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool GroupPoliciesApplied { get; set; }
        /// <summary>
        /// Like IsUserAdmin, both license flags allow null as well as true and false.
        /// </summary>
        public bool? IsSharedLicense { get; set; }
        public bool? IsDeviceBasedLicense { get; set; }
    }
}
