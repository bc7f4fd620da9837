/*
 * Runs one unattended exam cycle driven by a SignalR backplane. It connects with the parsed hub
 * arguments, prelaunches the exam, then polls once a second until a registration ID arrives. After
 * registering, it compares the platform the backplane sends with the locally configured server
 * type. If they differ, it saves the new type, restarts the update service and downloads updates.
 * It then launches the exam, uploads result files and logs, and reports that all uploads are done.
 * Failures in registration or launch go through SendFatalErrorAndThrow, which notifies the
 * backplane before throwing, so the uploads at the end run only after a successful exam.
 */
using Obvorix.Common;
using System;
using System.Linq;
using Obvorix.BusinessLogic;
using Obvorix.Common.Web.Services;
using log4net;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using System.Threading;

namespace Obvorix.Compass
{
    public static class XtremeStartUp
    {
        /// <summary>
        /// Messages are logged under the Program logger name rather than this class.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(Program));


        public static void StartJanusForXtreme(ArgumentParser argParser)
        {
            // start signalR
            TELBEZOApplicationSettings.Instance.SignalRClient = new SignalRClient();
            TELBEZOApplicationSettings.Instance.SignalRClient.Connect(argParser.HubUrl, argParser.HubName);
            TELBEZOApplicationSettings.Instance.SignalRClient.Initializing();

            TELBEZOApplicationSettings.Instance.SignalRClient.JanusBaseURL = Obvorix.Common.ServerHost.ConsoleUri.AbsoluteUri;
            // request the client queue depth
            Program.Program_TELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.TELBEZOFrameworkEventCLIENT_QUEUE_DEPTH, null);
            // hook signalRClient command requests to TELBEZO framework requests
            ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkGlobalEvent += new ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventDelegate(Program.Program_TELBEZOFrameworkGlobalEvent);

            // Prelaunches with an empty registration ID before any registration exists. The real
            // launcher is created later with the received ID.
            CompassLauncher launcher = new CompassLauncher("", true);
            launcher.PrelaunchExam();

            // wait for RegID:
            // send Initialized client commmand to SignalR-Backplane
            // wait for registration event from backplane containing SignalR-id>RegID
            TELBEZOApplicationSettings.Instance.SignalRClient.AwaitRegID();
            // Throttles the idle log. The first entry comes when the counter reaches 300, roughly
            // 299 seconds in. The counter is then reset to 0 and the threshold raised to 600, so
            // later entries come about every 600 seconds.
            int idleLogAtSec = 1;
            int numTimesLogged = 300;
            Log.Info("Starting wait for RegID");
            DateTime idleStarted = DateTime.Now;
            // There is no timeout, so the loop waits for as long as it takes for a non-whitespace
            // registration ID to arrive.
            while (string.IsNullOrWhiteSpace(TELBEZOApplicationSettings.Instance.SignalRClient.RegistrationID))
            {
                if (idleLogAtSec == numTimesLogged)
                {
                    Log.Info($"Idle for {(DateTime.Now - idleStarted).TotalSeconds} seconds waiting for RegID");
                    numTimesLogged = 600;
                    idleLogAtSec = 0;
                }

                System.Threading.Thread.Sleep(1000);
                idleLogAtSec++;
            }
            TimeSpan diff = DateTime.Now - idleStarted;
            Log.Info("Waited " + diff.TotalSeconds.ToString("0.#") + " seconds for the RegistrationId");

            CompassLauncher compassLauncher = null;
            if (!string.IsNullOrEmpty(TELBEZOApplicationSettings.Instance.SignalRClient.RegistrationID))
            {
                //send Registered command to SignalR-Backplane
                TELBEZOApplicationSettings.Instance.SignalRClient.Register();

                // wait for platform Info from backplane
                ObvorixServerTypes serverTypeFromArgs = TELBEZOApplicationSettings.Instance.SignalRClient.AwaitPlatform();
                // The configured integer server type is cast to the enum so it can be compared
                // with the platform the backplane reports.
                ObvorixServerTypes serverType = (ObvorixServerTypes)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType;
                if (serverTypeFromArgs != serverType)
                {
                    // to update the serverType:
                    // 1) Update TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType
                    // 2) SaveConfigurationSettings()
                    // 3) Restart obvorixnow
                    // 4) Assure obvorixnow has restarted
                    Log.Info($"Saving platform settings from {serverType} to {serverTypeFromArgs}");
                    TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.UpdateObvorixServerType(serverTypeFromArgs);
                    OperationResult resSave = TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
                    // The service restart and update download happen only when the save returns a
                    // non-null, non-failed result. Otherwise the flow continues on the current
                    // platform.
                    if (!OperationResult.IsResultNullOrFailed(resSave))
                    {
                        Log.Info("Restarting the ObvorixNow service to apply the new settings.");
                        UpdateServiceHandler.RestartUpdateService();

                        // wait to be assured obvorixnow has restarted
                        for (int attempt = 0; attempt < 10; ++attempt) {
                            if (!UpdateServiceHandler.IsUpdateServiceRunning()) {
                                 Thread.Sleep(1000);
                                 continue;
                            }
                            else {
                                break;
                            }
                        }

                        // The check is repeated because the loop can end after all 10 attempts
                        // with the service still stopped.
                        if (UpdateServiceHandler.IsUpdateServiceRunning()) {
                            TELBEZOApplicationSettings.ConfigureConsoleAPI();
                            Log.Info("Grabbing exam updates");
                            UpdateServicesAPI.GetAllUpdates();

                            dynamic downloadStatus = UpdateServicesAPI.GetDownloadStatus();
                            if (downloadStatus != null)
                            {
                                bool isDownloading = (bool)downloadStatus.IsDownloading;
                                // Polls every 500 ms until the service reports that it is no
                                // longer downloading. There is no upper limit on the wait.
                                while (isDownloading)
                                {
                                    Thread.Sleep(500);
                                    downloadStatus = UpdateServicesAPI.GetDownloadStatus();
                                    isDownloading = (bool)downloadStatus.IsDownloading;
                                }
                                Log.Info("Downloads complete");
                            }
                            else
                                Log.Error("Unable to get download status from service");
                        }
                        else {
                            Log.Error("Service still not running--cannot update exams at this time. Continuing through flow.");
                        }
                    }
                    else
                    {
                        Log.Error("Unable to save new settings; continuing with current platform. " + resSave.ResultValue.ToString());
                    }
                }

                // try to start exam sequence:
                try
                {
                    // Thrown here so that a non-interactive session is reported through the same
                    // fatal-error path as a failed launch.
                    if (!Environment.UserInteractive)
                        throw new Exception("Cannot launch the exam while UserInteractive = false");
                    compassLauncher = new CompassLauncher(TELBEZOApplicationSettings.Instance.SignalRClient.RegistrationID, false);
                    Log.Info($"User Interactive (exam launch time): {Environment.UserInteractive}");
                    compassLauncher.LaunchExam();
                }
                catch (Exception ex)
                {
                    Log.Error("Exam failed to complete successfully", ex);
                    // An upload failure is rethrown with the same message and skips the
                    // fatal-error notification. Every other launch failure notifies the backplane
                    // before throwing.
                    if (ex.Message.Equals("Failed to upload exam result"))
                        throw new Exception(ex.Message);
                    SendFatalErrorAndThrow("Exam failed to complete successfully");
                }
            }
            else
            {
                SendFatalErrorAndThrow("No RegID was provided");
            }

            // try to upload all logs
            UpdateServicesAPI.UploadAllFiles();

            Log.Info("Gathering and uploading azure logs");
            // Uses the literal text "null" when there is no launcher or registration ID, so the
            // log upload always receives two strings.
            string candidateExamID = compassLauncher?.CandidateExam.CandidateExamID.ToString() ?? "null";
            string registrationID = TELBEZOApplicationSettings.Instance.SignalRClient?.RegistrationID == null ? "null" : TELBEZOApplicationSettings.Instance.SignalRClient.RegistrationID;
            UpdateServicesAPI.UploadAzureLogs(candidateExamID, registrationID);


            // all requested upload complete
            TELBEZOApplicationSettings.Instance.SignalRClient.AllUploadsDone();

            // wait up to ~5 sec for AllUploadsComplete
            int numWaitsOf100ms = 50;
            int waitedLoop=0;
            // Allows at most 50 waits of 100 ms, about 5 seconds, for the server to confirm the
            // uploads. The method returns whether or not the confirmation arrives.
            while ((TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived != SignalRClientStatusCodes.AllClientUploadsComplete) && waitedLoop<numWaitsOf100ms)
            {
                Thread.Sleep(100);
                waitedLoop++;
            }
        }

        /// <summary>
        /// Notifies the backplane of a fatal error, waits for an acknowledgement, and always ends
        /// by throwing an exception with the given message.
        /// </summary>
        public static void SendFatalErrorAndThrow(string message)
        {
            TELBEZOApplicationSettings.Instance.SignalRClient.SendErrorFatal();

            // wait up to ~5 sec for SignalRClientStatusCodes.FatalErrorNotified 
            int numWaitsOf100ms = 50;
            int waitedLoop = 0;
            // Waits up to 50 × 100 ms for the FatalErrorNotified status. It throws after that even
            // if the status never arrives.
            while ((TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived != SignalRClientStatusCodes.FatalErrorNotified) && waitedLoop < numWaitsOf100ms)
            {
                Thread.Sleep(100);
                waitedLoop++;
            }

            throw new Exception(message);
        }
    }
}
