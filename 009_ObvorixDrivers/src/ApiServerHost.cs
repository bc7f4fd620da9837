/*
 * Launches a driver executable for a HostDriver, waits for it to initialize and then to close or
 * time out, and gathers driver and Windows event logs when a start fails or reports errors.
 * SaveStartDriver is the entry point: it holds the host's lock, calls StartDriver and turns any
 * exception into log entries. StartDriver first waits for earlier copies of the process and for
 * the previous run's exit signal. It then replaces the host's three events and starts the process
 * with a console URI. The process's Exited handler sets all three events, so an early exit also
 * ends both later waits.
 */
using Obvorix.Common;
using Obvorix.Common.Logging;
using Obvorix.Data.Enums;
using log4net;
using Nancy;
using Nancy.Routing.Constraints;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Obvorix.Drivers {
    public class ApiServerHost {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ApiServerHost));
        public static Nancy.Hosting.Self.NancyHost Host;
        public static bool IsRunning { get; private set; }
        public static UploadExamSupplementalDelegate UploadExamSupplementalResult { get; set; }
        public delegate OperationResult UploadExamSupplementalDelegate(String examResult, String examLanguage);

        public static List<dynamic> Drivers = new List<dynamic>();

        public static void SaveStartDriver(HostDriver host, DriverFunction? nextFun = null) {
            // Starts for one host are serialized on bridator DriverLock, so event replacement and waits
            // never overlap for that host.
            lock (host.DriverLock) {
                try {
                    Log.Info("Passing off to driver");
                    StartDriver(host, nextFun);
                }
                catch (Exception ex) {
                    // An exception thrown by StartDriver ends here and is not rethrown, so callers
                    // see only log output.
                    LogDriverError(host);
                    Log.Error(String.Format("{0} was unable to start. Requested command was {1}. Exception details:\r\n", host.DriverName, nextFun), ex);
                    Log.Error("Inner Exception: \r\n", ex.InnerException);
                }

                // This runs even after the catch above, so a failed start with recorded errors
                // collects logs twice.
                if (host.DriverErrors != null && host.DriverErrors.Any()) {
                    LogDriverError(host);
                }
            }
        }

        /// <summary>
        /// Only the two listed executable names get a driver log request; any other driver gets
        /// only the Windows event logs.
        /// </summary>
        private static void LogDriverError(HostDriver host) {
            var certId = GetCandidateExamId(host);
            switch (host.DriverName) {
                case "Obvorix.Driver.BusinessLogic.exe":
                    DriverLogCollector.GetLatestDnrLog(certId);
                    break;
                case "WTD.Driver.exe":
                    DriverLogCollector.GetLatestWtdLog(certId);
                    break;
            }

            WindowsEventReader.WriteEventLogs();
        }

        /// <summary>
        /// Returns 0 when there is no start data or reading the ID throws; the log message says the
        /// latest driver log is then requested.
        /// </summary>
        private static long GetCandidateExamId(HostDriver host) {
            try {
                return host.StartExamData is null ? 0 : host.StartExamData.CandidateExamID;
            } catch (Exception e) {
                Log.Info("Unable to parse out CandidateExamID from host driver start exam data. The latest driver log will be requested instead.", e);
                return 0;
            }
        }

        /// <summary>
        /// Starts driver process passed in
        /// </summary>
        private static void StartDriver(HostDriver host, DriverFunction? nextFun) {
            if (File.Exists(Path.Combine(host.DriverPath, host.DriverName))) {

                // GetProcessesByName takes the name without extension; each match is given up to
                // 60 s, so three running copies can delay startup by up to three minutes.
                Process[] processes = Process.GetProcessesByName(host.DriverName.Replace(".exe", ""));
                if (processes.Any()) {
                    foreach (var proc in processes) {
                        proc.WaitForExit(60000);
                    }
                }

                // On a first start ProcessExited is still null and this wait is skipped.
                host?.ProcessExited?.WaitOne(60000);


                // A null nextFun keeps the command stored from an earlier call.
                var next = host.NextCommand = nextFun ?? host.NextCommand;

                // These are replaced only after the waits above, so they wait on the old run's
                // events. The Exited handler reads the host's fields when it fires, not when it
                // was attached.
                host.InitCompletedEvent = new ManualResetEvent(false);
                host.ClosedEvent = new ManualResetEvent(false);
                host.ProcessExited = new ManualResetEvent(false);

                // With a DriverPath ending in "\2.1\", the directory name is "2.1" and the URI
                // becomes the console URI plus "2.1/".
                var locDirName = new FileInfo(host.DriverPath).Directory.Name;
                var uri = ServerHost.ConsoleUri.AbsoluteUri;
                var version = new Version();
                if (Version.TryParse(locDirName, out version)) {
                    uri += locDirName + "/";
                }
                else {
                    // Version.TryParse needs at least two components, so a folder named "5" fails
                    // there but passes the integer check.
                    int verInt;
                    if (int.TryParse(locDirName, out verInt)) {
                        uri += locDirName + "/";
                    }
                }

                // An argument string already present is kept; only a blank one gets the URI.
                if (host.StartExamData is {} startData) {
                    if (string.IsNullOrWhiteSpace(startData.ProcessArguments))
                        startData.ProcessArguments = uri;
                }

                var processStartInfo = new ProcessStartInfo(Path.Combine(host.DriverPath, host.DriverName), uri);
                processStartInfo.RedirectStandardError = false;
                processStartInfo.RedirectStandardOutput = false;
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = false;

                var p = Process.Start(processStartInfo);

                // Without EnableRaisingEvents the Exited handler would not fire and the waits
                // would run to their full timeouts.
                p.EnableRaisingEvents = true;
                p.Exited += (object h, EventArgs i) => {
                    host.InitCompletedEvent?.Set();
                    host.ClosedEvent?.Set();
                    host.ProcessExited?.Set();
                };

                host.DriverProcess = p;

                var watch = new Stopwatch();
                watch.Start();

                Log.Info("Waiting for Driver to Initialize");
                global::Common.Logging.CompassStateOnVmLogger.Log(global::Common.Logging.CompassState.DriverTimeWaited);
                host.InitCompletedEvent.WaitOne(60000);
                Log.Info("Driver took " + watch.Elapsed.TotalSeconds + " seconds to initialize");

                // Init not completed within the minute is tolerated only for AreExamsAvailable;
                // otherwise the throw reaches SaveStartDriver's catch.
                if (host.IsInitCompleted == false && next != DriverFunction.AreExamsAvailable)
                    throw new Exception("Driver " + host.DriverName + " did not start correctly. InitCompleted: " + host.IsInitCompleted + ", NextFunction (cannot be AreExamsAvailable): " + next);

                ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.DriverTimerStarted, null);

                // StartExam gets 240000 × 60 = 14,400,000 ms (four hours), other commands 120,000
                // ms, and Preload overrides both with 45,000 ms.
                var timeout = next == DriverFunction.StartExam ? 240000 * 60 : 120000;
                timeout = host.Preload ? 45 * 1000 : timeout;

                host.ClosedEvent.WaitOne(timeout);
                ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.DriverTimerStopped, null);

                try {
                    // The stopwatch started before the init wait, so init time counts here: 30 s
                    // of init plus 100 s of running gives 130,000 ms, which is over 120,000, so
                    // TimedOut is set.
                    if (watch.ElapsedMilliseconds > timeout) {
                        host.TimedOut = true;
                        if (host.DriverProcess.HasExited == false) {
                            Log.Info("Killing driver process after a timeout");
                            host.DriverProcess.Kill();
                        }
                    }
                }
                catch (Exception ex) {
                    // Kill can throw, for example when the process ends between the HasExited
                    // check and the call; only the message is logged.
                    Log.Error("Failed to close driver: " + ex.Message);
                }
            }
        }
    }
}
