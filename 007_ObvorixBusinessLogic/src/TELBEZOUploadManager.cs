using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Obvorix.Common;
using Obvorix.Common.Metrics;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.ExamResults;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// Single shared instance. The wait delegates and the UploadExam flag are static, so every
    /// caller sees the same values.
    /// </summary>
    public sealed class TELBEZOUploadManager
    {
        #region Declerations
        public delegate bool UploadWaitDelegate();
        public delegate bool UploadWaitCloseDelegate(object state);

        /// <summary>
        /// This class never assigns these delegates, so they stay null until a caller sets them.
        /// </summary>
        public static UploadWaitDelegate UploadWait { get; set; }
        public static UploadWaitCloseDelegate UploadWaitClose { get; set; }


        // Declare storage for upload file extension and description as constants
        public const string UploadFileExtension = ".cuf";
        private const string ExamZipFileExtension = ".zip";

        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(TELBEZOUploadManager));

        #endregion

        #region Constructors

        private static readonly TELBEZOUploadManager _Instance = new TELBEZOUploadManager();

        private TELBEZOUploadManager()
        {
            
        }
        #endregion

        public static TELBEZOUploadManager Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Is exam attached
        /// </summary>
        public static bool UploadExam { set; get; }

        private static string UploadDirectory => TELBEZOApplicationSettings.Instance.TELBEZOExamResultUploadDirectory;

        /// <summary>
        /// Result packages (.cuf) on this machine that wait for the update service to send them.
        /// </summary>
        public int LocalMachineResultFileCount =>
            Directory.Exists(UploadDirectory) ? Directory.GetFiles(UploadDirectory, "*" + UploadFileExtension).Length : 0;

        /// <summary>
        /// Keeps the results as a package in the directory (see IonicZipUtilities.WriteJsonResults).
        /// </summary>
        public string WriteJsonResults(DriverExamResultData results, string resultsDirectory) =>
            IonicZipUtilities.WriteJsonResults(results, resultsDirectory);

        /// <summary>
        /// Packs a result file as packageFilename in the upload directory and hands that package to
        /// the update service; returns the service's upload status as text.
        /// </summary>
        public string GetTELBEZOExamResultUploadData(string fileName, string packageFilename)
        {
            Directory.CreateDirectory(UploadDirectory);
            var package = Path.Combine(UploadDirectory, packageFilename);
            if (!string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(package), StringComparison.OrdinalIgnoreCase))
            {
                using (var zip = new ZipArchive(File.Create(package), ZipArchiveMode.Create))
                using (var entry = zip.CreateEntry(Path.GetFileName(fileName)).Open())
                using (var file = File.OpenRead(fileName))
                {
                    file.CopyTo(entry);
                }
            }
            Log.Info($"Uploading result package {packageFilename}");
            return Convert.ToString(UpdateServicesAPI.UploadExam(packageFilename));
        }

        /// <summary>
        /// Hands every result package still in the upload directory to the update service again.
        /// </summary>
        public void ReAttemptUploadFailedResults()
        {
            if (!Directory.Exists(UploadDirectory))
            {
                return;
            }
            foreach (var package in Directory.GetFiles(UploadDirectory, "*" + UploadFileExtension))
            {
                Log.Info($"Uploading result package {Path.GetFileName(package)} again");
                UpdateServicesAPI.UploadExam(Path.GetFileName(package));
            }
        }

        /// <summary>
        /// Sends this console's configuration and driver versions to the metrics service and has
        /// the update service send the machine's metrics; recordUpload marks the upload as done in
        /// the configuration when both were accepted.
        /// </summary>
        public void UploadClientMetrics(bool recordUpload)
        {
            var config = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager;
            var consoleConfig = new ConsoleConfig
            {
                CenterID = config.CurrentTestCenter?.CustomerID,
                DriverInfo = DriverManager.Instance.GetVersionInfo(),
                MachineName = Environment.MachineName,
                MachineID = OperatingSystemMetrics.GetMachineGuid(),
                ObvorixServer = config.SystemConfiguration.ObvorixServerType,
                Language = config.SystemConfiguration.TELBEZOLanguageCode,
                LanInfo = new LanCfg { LanAddress = config.LANConfiguration?.LANServerAddress, LANPort = config.LANConfiguration?.LANServerPort.ToString(), LANType = config.LANConfiguration?.LANType },
                LANEnabled = config.LANConfiguration?.LANServerPort > 0,
                ProxyEnabled = config.ProxyConfiguration?.UseProxyServer == true,
                UpdateInfo = new UpdatesCfg { UpdateSchedule = config.SchedulingConfig?.UpdateInterval, UpdateTime = config.SchedulingConfig?.UpdateTime }
            };
            var accepted = MetricsAPI.UplaodConsoleConfig(consoleConfig) != null;
            accepted = UpdateServicesAPI.UploadMetrics() != null && accepted;
            Log.Info($"Client metrics uploaded: {accepted}");
            if (recordUpload && accepted)
            {
                config.SystemConfiguration.ClientMetricUpload = true;
            }
        }

    }
}
