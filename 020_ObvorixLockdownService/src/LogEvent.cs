using System.Diagnostics;

namespace Obvorix.Lockdown.Service
{
    /// <summary>
    /// Writes the service's entries to the Application event log, with the service's name as source.
    /// </summary>
    public class LogEvent
    {
        public static void WriteEntry(string message, EventLogEntryType type)
        {
            EventLog.WriteEntry(LockdownService.Name, message, type);
        }
    }
}
