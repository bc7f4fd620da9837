/*
 * Copies diagnostics into Results\Logs under the console install folder, or under the running
 * program's folder when RegistryUtilities gives no install location. DriverLogCollector picks a
 * driver's most recently written log and copies it under a prefixed name, while WindowsEventReader
 * appends recent errors and warnings from two event logs to one text file. Both catch exceptions
 * and log a warning instead, so callers get null or nothing rather than an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;

namespace Obvorix.Common.Logging
{
    /// <summary>
    /// Gathers a driver's log after the driver reported errors: the newest log of the candidate exam
    /// (or the newest of all when the ID is 0) is copied to Results\Logs under the console folder.
    /// </summary>
    public static class DriverLogCollector
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(DriverLogCollector));

        /// <summary>
        /// The exam driver keeps App_Data\&lt;id&gt;\&lt;id&gt;.log beside itself.
        /// </summary>
        public static string GetLatestDnrLog(long candidateExamId) => Collect("App_Data", "Dnr", candidateExamId);

        public static string GetLatestWtdLog(long candidateExamId) => Collect(Path.Combine("WTD", "Logs"), "Wtd", candidateExamId);

        /// <summary>
        /// Searches every subfolder for *.log. A nonzero ID matches by name prefix, so 42 matches
        /// both 42.log and 421.log, and the newest write time wins.
        /// </summary>
        private static string Collect(string logFolder, string prefix, long candidateExamId)
        {
            try
            {
                var console = RegistryUtilities.ConsoleUninstallLocation;
                var root = Path.Combine(console ?? ReflectionUtilities.GetCurrentExecutingDirectory(), logFolder);
                var latest = Directory.Exists(root)
                    ? new DirectoryInfo(root).GetFiles("*.log", SearchOption.AllDirectories)
                        .Where(f => candidateExamId == 0 || f.Name.StartsWith(candidateExamId.ToString()))
                        .OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()
                    : null;
                if (latest == null)
                {
                    Log.Info($"No {prefix} driver log found under {root} for candidate exam {candidateExamId}.");
                    return null;
                }
                // With no install location, Results\Logs ends up under the log folder itself.
                // Example: ID 42 and 42.log with prefix Dnr give Results\Logs\Dnr_42_42.log.
                var target = Path.Combine(console ?? root, "Results", "Logs", $"{prefix}_{candidateExamId}_{latest.Name}");
                // Overwrites any earlier copy, creates the folder, and leaves the source log in
                // place.
                InputOutputOperations.PerformFileCopy(latest.FullName, target, true, true, false);
                Log.Info($"Collected driver log {latest.FullName} to {target}.");
                return target;
            }
            catch (Exception e)
            {
                Log.Warn($"Unable to collect the {prefix} driver log: {e.Message}");
                return null;
            }
        }
    }

    /// <summary>
    /// Writes the recent error and warning entries of the Windows Application and System event logs
    /// to Results\Logs\EventLog.txt under the console folder.
    /// </summary>
    public static class WindowsEventReader
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WindowsEventReader));

        public static void WriteEventLogs(int hours = 24)
        {
            try
            {
                // Local time, to compare with TimeGenerated, which is also local.
                var since = DateTime.Now.AddHours(-hours);
                var logDir = Path.Combine(RegistryUtilities.ConsoleUninstallLocation ?? ReflectionUtilities.GetCurrentExecutingDirectory(), "Results", "Logs");
                // If the folder can't be created, the StreamWriter below throws and the catch logs
                // it.
                InputOutputOperations.VerifyDirectoryExists(logDir);
                // Opens in append mode, so each call adds lines, and overlapping windows repeat
                // entries.
                using (var writer = new StreamWriter(Path.Combine(logDir, "EventLog.txt"), true))
                {
                    foreach (var logName in new[] { "Application", "System" })
                    {
                        using (var eventLog = new EventLog(logName))
                        {
                            foreach (EventLogEntry entry in eventLog.Entries)
                            {
                                if (entry.TimeGenerated >= since && (entry.EntryType == EventLogEntryType.Error || entry.EntryType == EventLogEntryType.Warning))
                                {
                                    // The "O" format gives timestamps that sort as text.
                                    writer.WriteLine($"{entry.TimeGenerated:O} {logName} {entry.EntryType} {entry.Source}: {entry.Message}");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warn("Unable to write the Windows event logs: " + e.Message);
            }
        }
    }
}
