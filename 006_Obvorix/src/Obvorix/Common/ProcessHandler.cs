using System;
using System.Diagnostics;
using log4net;

namespace Obvorix.Common
{
    public class ProcessHandler
    {
        private readonly string _processName;
        private static readonly ILog Log = LogManager.GetLogger(typeof(ProcessHandler));

        public ProcessHandler(string processName)
        {
            _processName = processName;
        }

        public static void KillPreviousInstances(string processName)
        {
            var handler = new ProcessHandler(processName);
            handler.ClosePreviousInstance();
        }

        #region Process Properties
        private Process[] ExecutingProcesses => Process.GetProcessesByName(_processName);
        #endregion
        /// <summary>
        /// Cached once per app domain, so every handler compares against the id of the process that
        /// loaded this class.
        /// </summary>
        private static Process CurrentProcess { get; } = Process.GetCurrentProcess();

        /// <summary>
        /// Has the potential to close applications that do not have a UI that is waiting 
        /// for user interaction. Use with care or have logic handle the data results of this app
        /// </summary>
        public void ClosePreviousInstance()
        {
            foreach (var currentProcess in ExecutingProcesses)
            {
                // Skips our own process, which GetProcessesByName also returns when the name
                // matches this executable.
                if (currentProcess.Id != CurrentProcess.Id)
                {
                    KillProcess(currentProcess);
                }
            }
        }

        /// <summary>
        /// Handles the logic of closing an application and any log error logic
        /// </summary>
        /// <param name="process">Process to close</param>
        private static void KillProcess(Process process)
        {
            // Any failure is logged as a warning and swallowed, so one stubborn process does not
            // stop the loop over the rest.
            try
            {
                // A listed process may exit before this point; Kill on an exited process throws,
                // so it is checked first.
                if (!process.HasExited)
                {
                    process.Kill();
                    // Waits at most ten seconds; the method returns even if the process is still
                    // alive after that.
                    process.WaitForExit(10000);
                }
            }
            catch (Exception ex)
            {
                // Attempt failed on process close
                Log.Warn($"Unable to close the previous instance of {process.ProcessName}. Try restarting the machine if this is causing adverse issues. " +
                          "Info for tech support: ",ex);
            }
        }
    }
}
