using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using System.Collections.Generic;
using System.Threading;

namespace Common
{
    public class Log4NetSetup
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Log4NetSetup));

        private static List<IAppender> LogAppenders { get; } = new List<IAppender>();

        /// <summary>
        /// Without a file name the log goes to Logs\Compass.log, without a level at Info.
        /// </summary>
        public static void ConfigureLogger(string logFileName = null, Level logLevel = null)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository();
            // Clear drops earlier loggers and appenders, so calling this again does not leave
            // duplicate appenders.
            hierarchy.Clear();

            // %stacktrace{1} adds the calling method to every line, which has a cost on each log
            // call.
            var patternLayout = new PatternLayout { ConversionPattern = "%date [%thread] %-5level %stacktrace{1} - %message%newline" };
            patternLayout.ActivateOptions();

            hierarchy.Root.AddAppender(CreateRollingFileAppender(patternLayout, logFileName));
            hierarchy.Root.AddAppender(CreateDebugAppender());
            hierarchy.Root.AddAppender(new Logging.ErrorLogAppender());
            hierarchy.Root.AddAppender(new Logging.JsonFileAppender());
            hierarchy.Root.AddAppender(new SAKLogAppender());

            // Save a reference so we can close the appenders when CompassLocal closes.
            LogAppenders.AddRange(hierarchy.GetAppenders());

            // A null level falls back to Info.
            hierarchy.Root.Level = (logLevel == null) ? Level.Info : logLevel;
            hierarchy.Configured = true;
            Log.Info($"Log4Net Logger configured with logging level {hierarchy.Root.Level}");
        }

        /// <summary>
        /// Closes the logs (Register with Application.ApplicationExit)
        /// Re-tries if it is locked.
        /// </summary>
        public static void CloseLogs()
        {
            try
            {
                CloseLogAppenders();
                LogManager.Shutdown();

            }
            catch
            {
                // If closing fails once, the code waits one second and shuts down again without
                // catching errors, so a second failure reaches the caller.
                Thread.Sleep(1000);
                LogManager.Shutdown();
            }
        }

        /// <summary>
        /// Creates rolling file appender based on input parameters.
        /// </summary>
        /// <param name="pattern">Pattern layout defining log format type.</param>
        /// <param name="fileName">The log file name.</param>
        /// <returns>Rolling file appender instance</returns>
        private static RollingFileAppender CreateRollingFileAppender(PatternLayout pattern, string fileName)
        {
            var fileAppender = new RollingFileAppender()
            {
                AppendToFile = true,
                File = string.IsNullOrEmpty(fileName) ? @"Logs\Compass.log" : fileName,
                Layout = pattern,
                LockingModel = new FileAppender.MinimalLock(),
                ImmediateFlush = true,
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                MaximumFileSize = "100kb",
                DatePattern = "yyyMMdd",
                MaxSizeRollBackups = 3
            };

            fileAppender.ActivateOptions();
            return fileAppender;
        }

        /// <summary>
        /// Creates the debug appender.
        /// </summary>
        /// <returns>Debug appender.</returns>
        private static OutputDebugStringAppender CreateDebugAppender()
        {
            OutputDebugStringAppender debugAppender = new OutputDebugStringAppender();
            debugAppender.Threshold = Level.All;
            debugAppender.ActivateOptions();

            return debugAppender;
        }

        /// <summary>
        /// Closes connections to any web log appenders to close logging.
        /// </summary>
        public static void CloseLogAppenders()
        {
            for (int i = 0; i < LogAppenders.Count; i++)
            {
                try
                {
                    LogAppenders[i].Close();
                }
                catch
                {

                }
            }
        }
    }
}
