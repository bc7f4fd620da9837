/*
 * Holds the state of one driver session as settable properties: start and init data, the driver
 * process, wait handles, upload logs, errors and status flags. Beyond a few defaults set at
 * declaration and in the constructor, its logic is a logging setter for StartExamData, a query for
 * the current uploading log and a fixed driver type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Obvorix.Data;
using Obvorix.Data.Drivers;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using Newtonsoft.Json;

namespace Obvorix.Drivers
{
    public class HostDriver
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(
               typeof(HostDriver)
           );

        /// <summary>
        /// A lock object exposed to callers; nothing in this class locks on it.
        /// </summary>
        public object DriverLock { get; } = new object();
        public bool IsHealthCheckCompleted { get; set; }
        public bool IsRunnable { get; set; }
        public bool IsErrorLogCleaned { get; set; }
        public string Message { get; set; }

        ExamStartData startExamData;
        public ExamStartData StartExamData
        {
            get => startExamData;
            // Each assignment logs the whole value serialized as JSON; a null value logs as
            // "null".
            set
            {
                startExamData = value;
                Log.Info($"Start Exam Data Set, value: {JsonConvert.SerializeObject(value)}");
            }
        }

        public object ResultData { get; set; }
        public string DriverName { get; set; }
        public List<Exception> DriverErrors { get; set; }
        public ExamAvailable ExamsAvailable { get; set; } = new ExamAvailable();
        public List<string> ExamFiles { get; set; } = new List<string>();
        public bool FilesReady { get; set; } = false;
        public DriverFunction NextCommand { get; set; }
        public string DriverPath { get; set; }
        public DriverInitData InitData { get; set; }
        public int ExamEngine { get; set; }
        public string TutorialsSiteApplicationXPathValue { get; set; }
        public string TutorialsPhysicalFolderName { get; set; }
        public string AppPath { get; set; }
        public bool RunProcess { get; set; }
        public List<Log> LogIds { get; set; }
        /// <summary>
        /// Starts with one entry rather than empty.
        /// </summary>
        public List<string> PingLog { get; set; } = new List<string>() { "New Log - Console Value" };
        /// <summary>
        /// Created unsignaled in the constructor, while ClosedEvent and ProcessExited stay null
        /// until assigned.
        /// </summary>
        public ManualResetEvent InitCompletedEvent { get; set; }
        public bool IsInitCompleted { get; set; }
        public ManualResetEvent ClosedEvent { get; set; }
        public Process DriverProcess { get; set; }
        public string UploadDirectory { get; set; }
        public string DriverExamContentPath { get; set; }
        public int ResumeTime { get; set; } = 0;
        /// <summary>
        /// Returns the first log in list order whose state is ExamInProcess or ExamPaused and whose
        /// upload has not succeeded; null when LogIds is null or no log matches.
        /// </summary>
        public Log CurrentUploadingLog
        {
            get
            {
                if (LogIds == null)
                    return null;

                return LogIds.FirstOrDefault(log =>
                    (log.State == DriverState.ExamInProcess || log.State == DriverState.ExamPaused)
                    && !log.UploadSuccessful);
            }
        }
        /// <summary>
        /// Only code in this assembly can set this flag.
        /// </summary>
        public bool ExamUploaded { get; internal set; }
        public System.DateTime LastRequest { get; set; } = System.DateTime.MinValue;
        public bool Preload { get; set; } = false;
        public bool TimedOut { get; set; } = false;
        public string DriverDisplayName { get; set; }
        public string DriverVersionInfo { get; set; }
        public ManualResetEvent ProcessExited { get; set; }
        public bool HasSurvey { get; set; }
        public bool IsReadyForCleanup { get; set; } = false;

        /// <summary>
        /// DriverErrors and LogIds start as empty lists here, so they are not null unless a caller
        /// assigns null.
        /// </summary>
        public HostDriver()
        {
            DriverErrors = new List<Exception>();
            LogIds = new List<Log>();
            InitCompletedEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Always reports ObvorixDR, whatever driver this session holds.
        /// </summary>
        public object GetDriverType()
        {
            return DriverWrapperManager.DriverTypes.ObvorixDR;
        }

        public void ClientStatusCallback(DriverStatusTypes status, object statusObject)
        {
        }
    }
}
