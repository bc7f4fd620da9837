using System;
using Obvorix.Common;
using Common.Web.Services;
using Obvorix.Data.Enums;
using Obvorix.Common.Metrics;

namespace Common
{
    /// <summary>
    /// Class used to log messages to SAK.
    /// </summary>
    public static class SAKLogger
    {
        /// <summary>
        /// Log sends nothing until a caller sets this to true.
        /// </summary>
        public static bool IsLogReady = false;
        public static string AppName ;
        static LogMessages LogData = new LogMessages();
        
        /// <summary>
        /// This method formats a LogMessages object to capture all the needed(and consistent) general CompassLocal data we want for all the log entries respective to a session.
        /// </summary>
        public static void SetLogData(ConfigManager configManager)
        {
            // Any failure while gathering data is swallowed, and LogData keeps what it already
            // held.
            try { 
            var versionInfo = ConfigManager.GetApplicationVersionInfo();
            OperatingSystemMetrics metrics = new OperatingSystemMetrics();

            // A fresh startup GUID is made on each call, so calling this again starts a new
            // session id in the remote logs.
            LogData = new LogMessages
            {
                ApplicationStartupGuid = $"{Guid.NewGuid()}",
                LogMessage = "",
                MachineName = metrics?.MachineName ?? "",
                OSVersion = $"{metrics?.OSVersion} - {metrics?.OSBuildNumber}",
                CompassLocalVersion = versionInfo["CompassVersion"] ?? "",
                ObvorixNowVersion = versionInfo["ObvorixNowVersion"] ?? "",
                CandidateID = ""
            };

                // Settings from ConfigManager
                if (configManager != null)
                {
                    var updateLogMode = UpdateSettings.Manual;
                    // Only intervals of exactly one or seven days are told apart; any other
                    // interval is reported as Manual.
                    if (configManager.UpdateSettings.UpdateInterval == TimeSpan.FromDays(1))
                    {
                        updateLogMode = UpdateSettings.Daily;
                    }
                    if (configManager.UpdateSettings.UpdateInterval == TimeSpan.FromDays(7))
                    {
                        updateLogMode = UpdateSettings.Weekly;
                    }

                    var compassLogSettings = new CompassSettings
                    {
                        TCCID = configManager.CurrentTestCenter?.ObvorixID ?? "",
                        LAN = configManager.LANConfiguration?.LANType ?? default(LanType),
                        ImpersonationEnabled = !string.IsNullOrEmpty(configManager.ImpersonationCredentials?.Username) ? true : false,
                        UpdateSettings = updateLogMode,
                        LanguageCode = configManager.SystemConfiguration?.TELBEZOLanguageCode ?? ""
                    };
                    LogData.CompassSettings = compassLogSettings;
                }

            }
            catch
            {
                // Chill if there was a null reference somewhere.
            }

        }

        /// <summary>
        /// This method sends a message to SAK, prefixed with the application name.
        /// It pulls data from global LogData.
        /// </summary>
        public static void Log(string message)
        {
            // Log shares one LogData object across callers and changes bridator message in place before
            // sending, so calls from different threads can overwrite each other's message.
            if (IsLogReady == true)
            {
                if (AppName == "CompassLocal")
                {
                    // Only the two known app names get a prefix; with a prefix, a null message
                    // becomes just the prefix.
                    LogData.LogMessage = "[CompassLocal] "+message;
                }
                else if (AppName == "ObvorixNow")
                {
                    LogData.LogMessage = "[ObvorixNow] " + message;
                }
                else
                {
                    LogData.LogMessage = message ?? "";
                }

                SAKAPI.LogMessages(LogData);
            }

        }

    }
}
