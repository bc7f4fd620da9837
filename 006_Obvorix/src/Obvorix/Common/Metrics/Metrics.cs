using System;
using System.Collections.Generic;
using System.Linq;

namespace Obvorix.Common.Metrics
{
    /// <summary>
    /// Metrics for our machines
    /// </summary>
    public class Metrics
    {
        /// <summary>
        /// Our test center id, i.e. QAMTC123
        /// </summary>
        public String CenterId { get; set; }

        /// <summary>
        /// Our unique machine id from the registry
        /// </summary>
        public String MachineId { get; set; }

        /// <summary>
        /// Our machine name or host name
        /// </summary>
        public String MachineName { get; set; }

        /// <summary>
        /// Our .Net version
        /// </summary>
        public String DotNetVersion { get; set; }

        /// <summary>
        /// Our time stamp
        /// </summary>
        public DateTime Created = DateTime.UtcNow;

        /// <summary>
        /// Operating System metrics like IP, operating system version, etc
        /// </summary>
        public OperatingSystemMetrics System { get; set; }

        /// <summary>
        /// Detailed network info like MAC addresses
        /// </summary>
        public NetworkMetrics NetworkInfo { get; set; }

        /// <summary>
        /// Data for our screens
        /// </summary>
        public List<ClientMetricsScreen> ScreenData { get; set; }

        /// <summary>
        /// Office version and package data, will be deedleized to non-joined tables
        /// </summary>
        public dynamic OfficeData { get; set; }

        /// <summary>
        /// Office version and package data, will be deedlized to one table
        /// </summary>
        public List<ClientMetricsOffice> OfficeVersions { get; set; }
    }

    /// <summary>
    /// Class to store screen information such as resultion size, bits per pixel, device names, etc
    /// </summary>
    public class ClientMetricsScreen
    {
        /// <summary>
        /// Width of the screen
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Height of teh screen
        /// </summary>
        public int Height { get; set; }

        ///
        /// Bits per pixel
        /// 
        public int BitsPerPixel { get; set; }

        /// <summary>
        /// Group name of the device driver
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Is this the primary display
        /// </summary>
        public bool IsPrimary { get; set; }
    }

    /// <summary>
    /// Office metrics that will be deeedeliezd to one large 'joined' table
    /// </summary>
    public class ClientMetricsOffice
    {
        /// <summary>
        /// Product name of who developed the product, i.e. Microsoft
        /// </summary>
        public string Product { get; set; } 

        /// <summary>
        /// Version number of the office product
        /// </summary>
        public string Version { get; set; } // Version number of the office product

        /// <summary>
        /// Office package name, like Microsoft Office Professional 365
        /// </summary>
        public string Name { get; set; } // Name of the office package

        /// <summary>
        /// Is this 32-bit or 64-bit
        /// </summary>
        public int Bitness { get; set; } // is this 32-bit or 64-bit
    }

    /// <summary>
    /// Configuration report for one machine. Created is a public field, not a property, and is set
    /// in UTC when the object is built.
    /// </summary>
    public class ConsoleConfig
    {
        public String CenterID { get; set; }
        /// <summary>
        /// Starts as an empty dictionary, so it is never null unless a caller assigns null.
        /// </summary>
        public Dictionary<String,String> DriverInfo { get; set; } = new Dictionary<string, string>();
        public String MachineName { get; set; }
        public String MachineID { get; set; }
        public DateTime Created = DateTime.UtcNow;
        /// <summary>
        /// Left dynamic so whatever shape the service returns is passed through without a fixed
        /// class.
        /// </summary>
        public dynamic ObvorixServer { get; set; }
        public String Language { get; set; }
        public LanCfg LanInfo { get; set; }
        public Boolean ImpersonationEnabled { get; set; }
        public Boolean LANEnabled { get; set; }
        public Boolean ProxyEnabled { get; set; }
        public UpdatesCfg UpdateInfo { get; set; }
    }

    /// <summary>
    /// Download history report. Created is stamped in UTC when the object is built.
    /// </summary>
    public class DownloadStats
    {
        public dynamic DownloadHistory { get; set; }
        public String MachineName { get; set; }
        public String CenterID { get; set; }
        public DateTime Created = DateTime.UtcNow;
    }

    /// <summary>
    /// The sample in the comment below shows the JSON shape this class maps to.
    /// </summary>
    public class UploadHistoryData
    {
        // {"MachineName":"0","CenterID":"0","UploadHistory":[]}
        public String MachineName { get; set; }
        public String CenterID { get; set; }
        public dynamic UploadHistory { get; set; }

    }

    /// <summary>
    /// LAN connection settings. The port is kept as a string, just as it is received.
    /// </summary>
    public class LanCfg
    {
        public String LanAddress { get; set; }
        public String LANPort { get; set; }
        public dynamic LANType { get; set; }
    }

    /// <summary>
    /// Update scheduling settings.
    /// </summary>
    public class UpdatesCfg
    {
        public dynamic UpdateSchedule { get; set; }
        /// <summary>
        /// Null means no update time is set.
        /// </summary>
        public TimeSpan? UpdateTime { get; set; } = null;
    }
}
