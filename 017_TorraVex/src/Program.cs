/*
 * Runs one timed cleanup pass over incomplete exams and logs it to a file under the install
 * location. Main first sets up log4net and exits early if that fails. Otherwise it runs the
 * cleanup and logs any exception it throws, so the run still records its end time.
 */
using System;
using System.Diagnostics;
using System.IO;
using Common;
using log4net;
using log4net.Core;

namespace TorraVex
{
    internal static class Program
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Program));

        /// <summary>
        ///   This application looks for incomplete exams and cleans up the
        ///   partially completed exams so that they do not endure
        /// </summary>
        [STAThread]
        private static void Main(string[] args = null)
        {
            try
            {
                Log4NetSetup.ConfigureLogger(logLoc, Level.Info);
            }
            catch (Exception e)
            {
                // The fallback log path is relative to the current working directory, so where it
                // lands depends on where the process is started.
                Log4NetSetup.ConfigureLogger(Path.Combine(Environment.CurrentDirectory, @"Logs\ObvorixNowException.log"),
                    Level.Info);
                // The inner message is added on its own line only when an inner exception exists;
                // otherwise nothing is appended.
                var exceptionMessage = e.InnerException == null ? "" : Environment.NewLine + e.InnerException.Message;
                Log.Error("Error Starting ObvorixNow software updater! " + e.Message + exceptionMessage);
                return;
            }
          

            var tmp = new Logic.StaticsContainer(Log);
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            Log.Info("***TORRAVEX STARTING***");
            try
            {
                var tmpTorraVexUtility = new Logic.ProcessIncompleteExamsUtility();
                tmpTorraVexUtility.CleanIncompleteExams();
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so the finish message and elapsed time
                // below are still written.
                Log.Error("Exception thrown trying to call UploadOnStart.CleanExamResults", exception);
                Log.Info("Stack Trace: " + exception.StackTrace);
            }
            stopwatch.Stop();
            Log.Info($"***TORRAVEX Finished.  Elapsed Time(ms): {stopwatch.ElapsedMilliseconds}***");
        }

    
        private static string root = Obvorix.Common.RegistryUtilities.ConsoleUninstallLocation;
        /// <summary>
        /// This initializer reads root, so it must stay after root's declaration; static
        /// initializers run in textual order, and reordering would pass null to Path.Combine.
        /// </summary>
        private static string logLoc = Path.Combine(root, @"Logs\TorraVex.log");
    }
}
