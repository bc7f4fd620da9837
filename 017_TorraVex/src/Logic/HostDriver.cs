/*
 * Holds the state of one host driver as public properties that other code reads and sets; the
 * class has no logic beyond a few defaults. The static StaticsContainer.DriverModule field holds a
 * shared instance.
 */
using TorraVex.DataModel;
using System.Collections.Generic;

namespace TorraVex.Logic
{
    public class HostDriver
    {

        /// <summary>
        /// Not initialized here, so this and Exams stay null until a caller assigns them, unlike
        /// ExamFiles and DriverErrors.
        /// </summary>
        public Dictionary<string, DriverState> LogIds { get; set; }
        public Dictionary<string, bool> Exams { get; set; }
        public bool IsHealthCheckCompleted { get; set; }
        public bool IsRunnable { get; set; }
        public bool IsErrorLogCleaned { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
        public bool IsReadyForCleanup { get; set; } = false;
        public List<string> ExamFiles { get; set; } = new List<string>();
        public ExamStartData StartExamData { get; set; }
        public object ResultData { get; set; }
        public bool FilesReady { get; set; }
        public string UploadDirectory { get; set; }
        public string DriverName { get; set; }
        public List<System.Exception> DriverErrors { get; set; }
        public DriverFunction NextCommand { get; set; }
        public DriverFunction PreviousCommand { get; set; }

        public string DriverPath { get; set; }

        public string DriverLogToClean { get; set; }

        public HostDriver() 
        {
            // Created up front so callers can add errors without a null check.
            DriverErrors = new List<System.Exception>();
            // A new driver starts as if bridator previous command was Close.
            PreviousCommand = DriverFunction.Close;
        }
    }
}
