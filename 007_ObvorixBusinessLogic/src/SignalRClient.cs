/*
 * Keeps one SignalR hub connection that reports an exam client's progress to a server and carries
 * out server commands, plus a few HTTP routes under /SignalR for driving it by hand. Step methods
 * set ClientStatusCode and call SendStatus. SendStatus sends the numeric code, then polls until
 * the server's ReceiveStatusAck callback writes the same code into LastStatusServerReceived, and
 * resends if that takes too long. Most members read and write the instance held in
 * TELBEZOApplicationSettings.Instance.SignalRClient rather than this, so that shared instance must
 * have run Connect before any status or command method is used. Connection changes go to
 * State_Changed, which either leaves a finished or failed exam disconnected, throttles rapid
 * automatic reconnects, or runs a bounded Reconnect.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.AspNet.SignalR.Client;
using System.Management;
using System.Threading.Tasks;
using Obvorix.Common;
using log4net;
using Nancy;
using RestSharp;
using System.Threading;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;

namespace Obvorix.BusinessLogic
{
    /// <summary>
    /// The numbers are the HTTP status codes 200, 400, 401 and 500.
    /// </summary>
    public enum SignalRServerStatusCodes
    {
        OK = 200,

        Invalid = 400, 
        ConnectionAlreadyRegistered = 401,

        UnknownError = 500,
    }

    /// <summary>
    /// SendStatus sends (int)code as a string, and ReceiveStatusAck casts the int it gets back to
    /// this type, so the numbers, not the names, are what gets compared against the
    /// acknowledgement.
    /// </summary>
    public enum SignalRClientStatusCodes
    {
        // Happy Path
        Initializing                = 100, 
        Awaiting_RegistrationId     = 101,
        Registering                 = 102,
        Ready                       = 103,

        // Bad Path
        Error                       = 104,
        /// <summary>
        /// Set by SendDriverCommand once the driver answers a pause request with HTTP 200.
        /// </summary>
        Paused                      = 105,

        Complete                    = 106,
        /// <summary>
        /// Alias sharing value 106 with Complete, so an acknowledgement of either name compares
        /// equal and makes ReceiveStatusAck close the connection.
        /// </summary>
        AllClientUploadsComplete    = Complete,
        UploadError                 = 107,

        /// <summary>
        /// No step method sends this code; it is only the acknowledgement that SendScoreReport
        /// waits for.
        /// </summary>
        Result_Received             = 108,
        /// <summary>
        /// One of the four pre-exam codes for which a 500 acknowledgement makes SendStatus throw.
        /// </summary>
        Awaiting_Platform           = 109,

        FatalError                  = 400,
        /// <summary>
        /// Alias sharing value 400 with FatalError; once the server acknowledges this value,
        /// SendStatus sends nothing more.
        /// </summary>
        FatalErrorNotified          = FatalError,

        /// <summary>
        /// A 500 acknowledgement from the server is stored as this value, which drives the pre-exam
        /// rethrow in SendStatus.
        /// </summary>
        UnknownError                = 500,
    }

    /// <summary>
    /// Route handlers registered in the constructor act on the shared instance in application
    /// settings, not on whichever module instance is handling the request.
    /// </summary>
    public class SignalRClient : NancyModule
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SignalRClient));

        /// <summary>
        /// Created in Connect and null until then, so every method that touches hub needs Connect
        /// to have run first.
        /// </summary>
        private HubConnection hub;
        /// <summary>
        /// Proxy for the named hub; both the server callbacks and every Invoke go through it.
        /// </summary>
        private IHubProxy connection;

        /// <summary>
        /// Number of times we've reconnected in a given time period
        /// </summary>
        private int dosCount;
        /// <summary>
        /// Date of the reconnect that started the time period
        /// </summary>
        private DateTime InitialReconnect = DateTime.MinValue;
        /// <summary>
        /// Written only by the server's RegistrationID callback; Reconnect checks whether it is
        /// blank to decide whether to resend Awaiting_RegistrationId.
        /// </summary>
        public string RegistrationID { get; private set; } = null;
        /// <summary>
        /// SendStatus reads this once on entry, so each step method must set it before calling
        /// SendStatus.
        /// </summary>
        public SignalRClientStatusCodes ClientStatusCode { get; private set; } = SignalRClientStatusCodes.Initializing;
        /// <summary>
        /// Written from the ReceiveStatusAck callback and polled by WaitAck; a value of Complete or
        /// FatalError here makes SendStatus send nothing.
        /// </summary>
        public SignalRClientStatusCodes LastStatusServerReceived { get; private set; } = SignalRClientStatusCodes.Initializing;
        /// <summary>
        /// Must be non-blank before SendScoreReport is called; a blank value is logged and nothing
        /// is sent.
        /// </summary>
        public string ScoreReportURL { get; set; }
        /// <summary>
        /// Used as the RestClient base in SendDriverCommand, with DriverURL as the prefix of the
        /// resource path.
        /// </summary>
        public string JanusBaseURL { get; set; }
        public string DriverURL { get; set; }
        /// <summary>
        /// Null until the Platform callback stores a parsed value; AwaitPlatform treats non-null as
        /// the signal to stop waiting.
        /// </summary>
        private ObvorixServerTypes? RequestedPlatform;

        /// <summary>
        /// True while Reconnect runs, so Disconnected changes caused by its own failed Start calls
        /// do not start a second Reconnect.
        /// </summary>
        private bool reconnecting;
        /// <summary>
        /// While true, SendStatus returns without sending; it is cleared when the hub reaches
        /// Connected or Reconnect succeeds.
        /// </summary>
        public bool Disconnected { get; set; } = false;
        /// <summary>
        /// Flipped by every call to the /FailUpload route.
        /// </summary>
        public bool UploadPass = true;

        /// <summary>
        /// Every route below is relative to the /SignalR base path.
        /// </summary>
        public SignalRClient() : base("/SignalR")
        {
            // Pause and Resume only ask the server to raise its pause or resume event through the
            // test methods; they do not call the driver themselves.
            Post["Pause"] = Pause;
            Post["Resume"] = Resume;
            Post["/FailUpload"] = FailUpload;
            // Stopping the hub raises a Disconnected state change, so State_Changed tries to
            // reconnect unless ClientStatusCode is Complete, FatalError or UploadError.
            Post["/Disconnect"] = DisconnectSignalR;
        }

        /// <summary>
        /// This lets us turn on/off the upload error field
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private object FailUpload(dynamic parameters)
        {
            // Toggles on every POST, and the response text reports the new value.
            TELBEZOApplicationSettings.Instance.SignalRClient.UploadPass = !TELBEZOApplicationSettings.Instance.SignalRClient.UploadPass;
            Log.Info(string.Format("Set UploadPass to {0}",TELBEZOApplicationSettings.Instance.SignalRClient.UploadPass));
            return (string.Format("UploadPass: {0}",TELBEZOApplicationSettings.Instance.SignalRClient.UploadPass));
        }
        private object DisconnectSignalR(dynamic parameters)
        {
            TELBEZOApplicationSettings.Instance.SignalRClient.hub.Stop();
            return ("Disconnected");
        }

        public object Pause(dynamic args)
        {
            // The method is async void, so this returns before the hub call finishes, and any
            // failure is only logged.
            TELBEZOApplicationSettings.Instance.SignalRClient.TemporaryTestMethod_PauseExam();

            return (null);
        }

        public object Resume(dynamic args)
        {
            // Random.Next(1, 60) excludes the upper bound, so the server is asked to add between 1
            // and 59 seconds.
            Random random = new Random();

            // Temporary method to test resuming functionality
            TELBEZOApplicationSettings.Instance.SignalRClient.TemporaryTestMethod_ResumeExam(random.Next(1, 60));

            return (null);
        }

        /// <summary>
        /// This has to be async void to serve as the StateChanged handler, and the awaited
        /// Reconnect keeps running after the event has returned.
        /// </summary>
        private async void State_Changed(StateChange state)
        {
            Log.Info(string.Format("Detected SignalR State Change from {0} to {1}. ConnectionID: {2}",
                state.OldState,
                state.NewState,
                hub.ConnectionId));
            // Only a drop that is not part of Reconnect's own attempts leads to a reconnect; the
            // client library's own Reconnecting state is only throttled below.
            if (state.NewState == ConnectionState.Disconnected && !reconnecting)
            {
                // Complete, FatalError and UploadError are end states, so a drop in any of them is
                // left alone.
                if (TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode == SignalRClientStatusCodes.Complete ||
                    TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode == SignalRClientStatusCodes.FatalError ||
                    TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode == SignalRClientStatusCodes.UploadError)
                {
                    Log.Info("Lost connection to server but exam is complete or a fatal/upload error was thrown. Will not attempt to reconnect.");
                    return;
                }
                Log.Info("Lost connection to Server before exam complete, attempting to reconnect.");
                await Reconnect();
            }
            else if (state.NewState == ConnectionState.Reconnecting)
            {
                // DOS Protection
                int timeLimit = 5; //5 seconds
                int maxReconnectAmt = 5; // 5 times
                // Example: the window starts at MinValue, so the first Reconnecting event is far
                // past 5 s, opens a window at now and makes dosCount 1. Further events within 5 s
                // raise it to 2 through 6, and at 6, which is more than 5, the hub is stopped and
                // both counters are reset. An event more than 5 s after the window opened starts a
                // new window and adds one to the existing count.
                if (DateTime.Now.Subtract(InitialReconnect).TotalSeconds > timeLimit)
                {
                    Log.Info("Recording reconnect time for DOS protection");
                    InitialReconnect = DateTime.Now;
                    dosCount++;
                }
                else
                {
                    dosCount++;
                    Log.Info(string.Format("We've seen {0} reconnects since {1}", dosCount, InitialReconnect.ToLongTimeString()));

                    // DOS PROTECTION
                    if (dosCount > maxReconnectAmt)
                    {
                        Log.Error(string.Format("ERROR - Exceeded max reconnect amount of {0} per {1} seconds", maxReconnectAmt, timeLimit));
                        // This stop produces a Disconnected change, which starts Reconnect's
                        // slower retries unless a reconnect is already running or the exam has
                        // reached an end state.
                        hub.Stop();
                        dosCount = 0;
                        InitialReconnect = DateTime.MinValue;
                    }
                }
            }
            else if (state.NewState == ConnectionState.Connected)
            {
                // Clears the flag that SendStatus checks, so status sends resume.
                TELBEZOApplicationSettings.Instance.SignalRClient.Disconnected = false;
            }
        }

        /// <summary>
        /// Restarts the existing hub at most three times and sleeps before each attempt: 5 s, then
        /// 10 s after a failure, then 20 s, so up to 35 s in total. Thread.Sleep blocks the running
        /// thread for each wait.
        /// </summary>
        private async Task Reconnect()
        {
            // Makes State_Changed ignore the Disconnected transitions these restart attempts
            // cause.
            reconnecting = true;

            int retryCount = 0;
            int waitTime = 5000;
            // The loop also ends as soon as the hub leaves the Disconnected state, for example on
            // reaching Connecting or Connected.
            while (hub.State == ConnectionState.Disconnected && retryCount < 3)
            {
                retryCount++;
                Log.Info(string.Format("Waiting {0} seconds to reconnect", waitTime / 1000));
                Thread.Sleep(waitTime);
                Log.Info(string.Format("Attempt #{0} to reconnect", retryCount));
                try
                {
                    await hub.Start();
                }
                catch (Exception e)
                {
                    Log.Error("Failed to reconnect. " + e.Message);
                    // The wait doubles only after a Start call fails.
                    waitTime *= 2;
                }
            }

            // If the hub is still down after three tries, the exam is stopped through the
            // framework's global event.
            if (hub.State == ConnectionState.Disconnected)
            {
                Log.Error(string.Format("Failed to connect to signalr server after {0} tries! Closing down.", retryCount));
                RaiseTELBEZOFrameworkGlobalEvent(TELBEZOFrameworkEventType.CTCFStopExam, null);
            }
            else
            {
                // The reconnect worked, so SendStatus may send again.
                TELBEZOApplicationSettings.Instance.SignalRClient.Disconnected = false;
                // We were never able to connect initially
                if (TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode == SignalRClientStatusCodes.Awaiting_RegistrationId
                    && string.IsNullOrWhiteSpace(TELBEZOApplicationSettings.Instance.SignalRClient.RegistrationID))
                {
                    // Reregister
                    new Task(() =>
                    {
                        // A client still awaiting a registration ID with none received resends
                        // that status. Running it on its own task lets Reconnect finish and clear
                        // reconnecting without waiting through the ack loop.
                        TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
                    }).Start();
                }
            }

            reconnecting = false;
        }

        /// <summary>
        /// Registers the methods the server can call on this client; Connect runs this before
        /// hub.Start.
        /// </summary>
        private void SetEndpoints()
        {
            // Status Ack from server
            connection.On<int>("ReceiveStatusAck", (status) =>
            {
                // Casting the int to the enum accepts any number, including one that has no named
                // member.
                Log.Info(string.Format("ReceiveStatusAck: Server sent us back status ack. Value: {0} ({1})", (SignalRClientStatusCodes)status, status));
                TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived = (SignalRClientStatusCodes)status;

                // If we see the "Complete" status ACK - close the connection
                if (TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived == SignalRClientStatusCodes.Complete)
                {
                    // The connection closes once the server acknowledges Complete. State_Changed
                    // still skips reconnecting only if ClientStatusCode is Complete, FatalError or
                    // UploadError.
                    TELBEZOApplicationSettings.Instance.SignalRClient.Close();
                }
            });

            // Initialization result from server
            connection.On<int>("ReceiveInitializeResult", (initResult) =>
            {
                // The result is only logged, and no state changes.
                Log.Info(string.Format("InitializationResult received.  Value: {0}", initResult));
            });

            // Receive Registration ID
            connection.On<string>("RegistrationID", (registrationID) =>
            {
                // Any value received, including a blank one, replaces the stored ID.
                Log.Info("RegistrationID received: " + registrationID);
                TELBEZOApplicationSettings.Instance.SignalRClient.RegistrationID = registrationID;
            }
            );

            // Server wants our Status
            connection.On("Status", () =>
            {
                // A status request resends the current ClientStatusCode through the full ack and
                // retry loop of SendStatus.
                Log.Info(string.Format("Server requested Status: {0}", (int)ClientStatusCode));
                TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
            }
            );

            // Pause the exam
            connection.On("PauseExam", () =>
            {
                Log.Info("PauseExam request received from Server.");
                // The driver's reply decides the next status: HTTP 200 gives Paused, and anything
                // else gives Error.
                TELBEZOApplicationSettings.Instance.SignalRClient.SendDriverCommand("pause");
            }
            );

            // Resume the exam
            connection.On<int>("ResumeExam", (seconds) =>
            {
                Log.Info(string.Format("ResumeExam request received. Adding {0} seconds.", seconds));
                // The seconds are passed to the driver as TimeinSeconds in the resume body.
                TELBEZOApplicationSettings.Instance.SignalRClient.SendDriverCommand("resume", seconds);
            }
            );

            // Receive Platform
            connection.On<string>("Platform", (platform) =>
            {
                // Example: " prod " is trimmed and upper-cased to "PROD", then mapped to
                // "PRODUCTION" before parsing.
                Log.Info("Received Platform from server: " + platform);

                // User could have typed different casing
                string platformStr = platform.Trim().ToUpper();

                // Prod is an alias
                if (platformStr.Equals("PROD"))
                {
                    platformStr = "PRODUCTION";
                }
                // The configured platform is only logged and compared here; AwaitPlatform falls
                // back to it when no platform arrives.
                ObvorixServerTypes currentPlatform = (ObvorixServerTypes)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType;
                Log.Info(string.Format("Current Platform: {0}", currentPlatform));

                ObvorixServerTypes requestedPlatform;
                // Enum.TryParse without ignoreCase is case-sensitive, so the upper-cased text must
                // match a member name exactly; it also accepts a numeric string. On failure
                // RequestedPlatform keeps its earlier value.
                if (!Enum.TryParse(platformStr, out requestedPlatform))
                {
                    Log.Error("Failed to translate platform to a valid Platform. Janus will continue in it's current platform");
                    return;
                }

                // Success! We could translate our platform
                if (currentPlatform == requestedPlatform)
                {
                    Log.Info(string.Format("The requested platform and the current platform match: {0}", requestedPlatform));
                }

                // Stored even when it matches the current platform, because AwaitPlatform waits
                // for any non-null value.
                TELBEZOApplicationSettings.Instance.SignalRClient.RequestedPlatform = requestedPlatform;
            });
        }

        /// <summary>
        /// Blocks until hub.Start completes and rethrows any failure after logging it. It must run
        /// before any other method that uses hub or connection.
        /// </summary>
        public void Connect(string HubUrl, string HubName)
        {
            if (string.IsNullOrWhiteSpace(HubUrl) || string.IsNullOrWhiteSpace(HubName))
            {
                throw new Exception("Invalid HubUrl or HubName!");
            }

            try
            {
                // Get UUID
                ManagementObjectCollection moc = new ManagementObjectSearcher(new ManagementScope("\\\\localhost\\ROOT\\CIMV2"), new ObjectQuery("SELECT UUID FROM Win32_ComputerSystemProduct")).Get();

                // The UUID from the first row the WMI query returns is sent as the MachineID
                // header.
                string uuid = "";
                foreach (ManagementObject o in moc)
                {
                    uuid = o["UUID"].ToString();
                    break;
                }

                // Trace log writer
                StreamWriter w = new StreamWriter(Path.Combine(RegistryUtilities.ConsoleUninstallLocation, "Logs", "SignalRTraceLogs.txt"));

                // Headers, tracing and credentials are set on the HubConnection before Start so
                // they apply to the requests the connection makes.
                hub = new HubConnection(HubUrl);
                // Add Headers
                hub.Headers.Add("MachineID", uuid);
                // Every trace level is written to SignalRTraceLogs.txt in the Logs folder under
                // the install location, and the StreamWriter stays open while the connection
                // lives.
                hub.TraceLevel = TraceLevels.All;
                hub.TraceWriter = w;
                Log.Info("UUID added to headers: " + uuid);


                // Don't use credentials for localhost
                if (!HubUrl.ToLower().Contains("localhost"))
                {
                    // The localhost test is a substring check on the lower-cased URL, so any URL
                    // that contains "localhost" anywhere gets no credentials.
                    hub.Credentials = new NetworkCredential("SIGNALR_USERNAME", "SIGNALR_PASSWORD"); ;
                }


                // The SignalR client only accepts new hub proxies before the connection starts, so
                // the proxy and its handlers are set up before Start.
                connection = hub.CreateHubProxy(HubName);

                // Add all endpoints
                SetEndpoints();

                // For connectivity
                hub.StateChanged += State_Changed;

                // StateChanged is hooked before Start, so the transitions of the first connect are
                // logged as well.
                Log.Info("Connecting to Server");
                // Wait() blocks the caller, and a failed start shows up as an AggregateException
                // whose Message is logged below.
                hub.Start().Wait();
            }
            catch (Exception e)
            {
                Log.Error("Failed to connect to Server: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Change the current ClientStatusCode to Initialized and 
        /// Send our status to the server 
        /// </summary>
        public void Initializing()
        {
            // Each step method sets the code before calling SendStatus because SendStatus reads
            // ClientStatusCode once on entry. For pre-exam codes like this one, SendStatus can
            // throw when the server acknowledges with 500.
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Initializing;
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// Change the current ClientStatusCode to AwaitRegID and 
        /// Send our status to the server 
        /// </summary>
        public void AwaitRegID()
        {
            // Reconnect looks for this status together with a blank RegistrationID to decide
            // whether to resend it.
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Awaiting_RegistrationId;
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// Change the current ClientStatusCode to Registering and 
        /// Send our status to the server 
        /// </summary>
        public void Register()
        {
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Registering;
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// Change the current ClientStatusCode to AwaitPlatform and 
        /// Send our status to the server 
        /// </summary>
        public ObvorixServerTypes AwaitPlatform()
        {
            // Never throws: every failure, including the timeout below and the 500 rethrow from
            // SendStatus, falls back to the configured platform.
            try
            {
                TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Awaiting_Platform;
                TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();

                // Wait 10 seconds for the requested platform
                for(int i = 0; i < 10; i++)
                {
                    // We received the platform from the server
                    if (TELBEZOApplicationSettings.Instance.SignalRClient.RequestedPlatform != null)
                    {
                        // The check runs at most 10 times, one second apart, so there is about 10
                        // s of waiting after SendStatus returns, and SendStatus itself can block
                        // far longer.
                        break;
                    }

                    // Wait for an update
                    Thread.Sleep(1000);
                }

                // Timed out
                if (TELBEZOApplicationSettings.Instance.SignalRClient.RequestedPlatform == null)
                {
                    // The empty message only serves to jump to the catch, which falls back to the
                    // configured platform.
                    throw new Exception("");
                }

                // Nothing in this class clears RequestedPlatform, so a later call returns a
                // platform received earlier without waiting.
                return TELBEZOApplicationSettings.Instance.SignalRClient.RequestedPlatform.Value;
            }
            catch(Exception e)
            {
                Log.Error("Failed to get platform from server. Proceeding with current configuration. " + e.Message);
                return (ObvorixServerTypes)TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType;
            }
        }

        /// <summary>
        /// Set the ClientStatusCode to "Exam Started"
        /// </summary>
        public void ExamStarted()
        {
            // Ready is the code sent when the exam starts; SendErrorResolved sends the same code.
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Ready;
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// Send the URL for the score report to the server and wait for 
        /// the server to acknowledge that it received it.
        /// </summary>
        public void SendScoreReport()
        {
            // Never throws: a blank URL, a connection that never comes up, or acks that never
            // arrive end in a log entry only.
            try
            {
                if (string.IsNullOrWhiteSpace(TELBEZOApplicationSettings.Instance.SignalRClient.ScoreReportURL))
                {
                    throw new Exception("Cannot send score report unless URL isn't blank");
                }

                // Can block for up to about 65 s before throwing, and that exception is only
                // logged.
                WaitConnected();

                // Retry up to 10 times
                int tryCount = 0;
                // Example: at most 10 sends. Worst case is 2 + 9 × (15 + 2) = 155 s of ack
                // waiting, because the first send is followed by nine rounds that each wait 15 s,
                // resend and wait 2 s.
                int maxRetries = 10;
                int timeout = 15000;// 15 seconds, timeout in ms

                Log.Info(string.Format("Sending Score Report to server. URL: {0} (Try #{1})", TELBEZOApplicationSettings.Instance.SignalRClient.ScoreReportURL, ++tryCount));
                // The task Invoke returns is not awaited; success is judged only by a
                // Result_Received acknowledgement.
                connection.Invoke("ScoreReport", TELBEZOApplicationSettings.Instance.SignalRClient.ScoreReportURL);

                // Try for 2 seconds
                WaitAck(2, SignalRClientStatusCodes.Result_Received);

                // Try the loop earlier in case we never got ACK the first time
                while (TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived != SignalRClientStatusCodes.Result_Received && tryCount < maxRetries)
                {
                    Log.Info(string.Format("Have not seen correct status ack from server. Expected: {0}, Actual: {1}. Sleeping {2} seconds",
                        SignalRClientStatusCodes.Result_Received,
                        TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived,
                        timeout / 1000));

                    // Waits up to 15 s for the acknowledgement before sending again.
                    if (WaitAck(timeout / 1000, SignalRClientStatusCodes.Result_Received))
                    {
                        // Received
                        break;
                    }

                    // A failed resend is logged, and the loop keeps going until tryCount reaches
                    // 10.
                    try
                    {
                        Log.Info(string.Format("Sending Score Report to server. URL: {0} (Try #{1})", TELBEZOApplicationSettings.Instance.SignalRClient.ScoreReportURL, ++tryCount));
                        connection.Invoke("ScoreReport", TELBEZOApplicationSettings.Instance.SignalRClient.ScoreReportURL);

                        // Try for 2 seconds
                        WaitAck(2, SignalRClientStatusCodes.Result_Received);
                    }
                    catch(Exception e)
                    {
                        Log.Error("Failed to send status. " + e.Message);
                    }
                }

                // Running out of attempts is only logged, and callers get no signal.
                if (TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived != SignalRClientStatusCodes.Result_Received)
                {
                    Log.Error(string.Format("Failed to send score report after {0} attempts.", tryCount));
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed to send score report: " + e.Message);
            }
        }

        /// <summary>
        /// Change the current ClientStatusCode to Complete and 
        /// Send our status to the server 
        /// </summary>
        public void AllUploadsDone()
        {
            // When the server acknowledges Complete, ReceiveStatusAck closes the connection, and
            // SendStatus sends nothing after that.
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Complete;
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// Calls Stop only when the hub is not already Disconnected and ignores any error. The
        /// Disconnected change that follows still goes through State_Changed, which reconnects
        /// unless ClientStatusCode is Complete, FatalError or UploadError.
        /// </summary>
        public void Close()
        {
            try
            {
                if (hub.State == ConnectionState.Disconnected)
                {
                    return;
                }

                Log.Info("Closing Connection to the SignalR Server.");
                hub.Stop();
            }
            catch (Exception)
            {
                //Swallow
            }
        }
        /// <summary>
        /// Sends ClientStatusCode and blocks until the server acknowledges it or the retries run
        /// out. That is at most 5 sends and about 2 + 4 × (15 + 2) = 70 s of ack waiting, plus up
        /// to about 65 s in WaitConnected. Only the pre-exam 500 case throws; every other failure
        /// is logged and swallowed.
        /// </summary>
        private void SendStatus()
        {
            // Nothing is sent while the client is marked disconnected or after the server has
            // acknowledged Complete or FatalError.
            if (TELBEZOApplicationSettings.Instance.SignalRClient.Disconnected ||
                TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived == SignalRClientStatusCodes.Complete ||
                TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived == SignalRClientStatusCodes.FatalError)
            {
                return;
            }

            // Reading the code once keeps the awaited value fixed even if a callback changes
            // ClientStatusCode during the wait.
            SignalRClientStatusCodes codeToSend = TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode;
            // The message text works as a marker: the catch rethrows only an exception whose
            // message is exactly this string.
            string bypassString = "Server returned a 500 error. Cannot proceed because it errored out before the exam";
            try
            {
                WaitConnected();

                // Retry up to 5 times
                int tryCount = 0;
                int maxRetries = 5;
                int timeout = 15000;// 15 seconds, timeout in ms

                Log.Info(string.Format("Sending Status Code {0} ({1}) to Server (Try #{2})", codeToSend, (int)codeToSend, ++tryCount));
                // The code goes out as its decimal string, for example Awaiting_Platform as "109",
                // and the returned task is not awaited.
                connection.Invoke<string>("Status", ((int)codeToSend).ToString());

                // Try for 2 seconds
                WaitAck(2, codeToSend);

                // Try the loop earlier in case we never got ACK the first time
                while (TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived != codeToSend && tryCount < maxRetries)
                {
                    Log.Info(string.Format("Have not seen correct status ack from server. Expected: {0}, Actual: {1}",
                        codeToSend,
                        TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived));

                    // Waits up to 15 s for the matching acknowledgement before sending again.
                    if (WaitAck(timeout / 1000, codeToSend))
                    {
                        // Received
                        break;
                    }

                    try
                    {
                        Log.Info(string.Format("Sending Status Code {0} ({1}) to Server (Try #{2})", codeToSend, (int)codeToSend, ++tryCount));
                        connection.Invoke<string>("Status", ((int)codeToSend).ToString());

                        // Try for 2 seconds
                        WaitAck(2, codeToSend);
                    }
                    catch (Exception e)
                    {
                        Log.Error("Failed to send status. " + e.Message);
                    }
                }

                // Re-reads the latest acknowledgement to judge the outcome once the retry loop has
                // ended.
                SignalRClientStatusCodes lastServerStatus = TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived;
                if (lastServerStatus != codeToSend)
                {
                    Log.Error(string.Format("Failed to receive Ack from server after {0} attempts. Expected: {1}, Actual: {2}", tryCount, codeToSend, lastServerStatus));

                    // A 500 acknowledgement for one of the four pre-exam codes ends the call with
                    // the marker exception; for any other code the mismatch is only logged.
                    if(lastServerStatus == SignalRClientStatusCodes.UnknownError)
                    {
                        // We exited before the exam got going -- but still need to record the proctor activity
                        if(codeToSend == SignalRClientStatusCodes.Initializing ||
                            codeToSend == SignalRClientStatusCodes.Awaiting_RegistrationId ||
                            codeToSend == SignalRClientStatusCodes.Registering ||
                            codeToSend == SignalRClientStatusCodes.Awaiting_Platform)
                        {
                            // This will get caught just below
                            throw new Exception(bypassString);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Error in sending Status Code ({0}): {1}", codeToSend, e.Message));

                // We need to bypass this error if the server failed before exam started
                if (e.Message.Equals(bypassString))
                {
                    // Only the marker exception leaves this method; timeouts from WaitConnected
                    // and all other errors stop here.
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends Error (104), which does not stop State_Changed from reconnecting, unlike
        /// FatalError and UploadError.
        /// </summary>
        public void SendError()
        {
            Log.Info("Sending notification of error to Server");

            // Send Error message to server
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Error;

            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// A resolved error is reported by going back to Ready.
        /// </summary>
        public void SendErrorResolved()
        {
            Log.Info("Sending notification of error resolution to Server");

            // Send Ready message 
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Ready;

            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        public void SendErrorFatal()
        {
            Log.Info("Sending notification of fatal error to Server");

            // Send Error message to server
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.FatalError;

            // Once the server acknowledges FatalError, SendStatus sends nothing further, and
            // State_Changed no longer reconnects after a drop.
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        public void SendErrorUploads()
        {
            Log.Info("Sending upload error to Server");

            // Send Error message to server
            TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.UploadError;

            // UploadError is one of the end states that stop State_Changed from reconnecting.
            TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
        }

        /// <summary>
        /// Polls every 5 s and throws once more than 60 s have passed. Example: the state is
        /// checked at about 0, 5 and so on up to 60 s, and the check at about 65 s throws, after 13
        /// sleeps.
        /// </summary>
        private void WaitConnected()
        {
            DateTime startTime = DateTime.Now;

            int sleep = 5; //5 seconds
            int waitTime = 60; // 60 seconds

            while (hub.State != ConnectionState.Connected)
            {
                // Timed out
                if (DateTime.Now.Subtract(startTime).TotalSeconds > waitTime)
                {
                    Log.Error("Connection was never in Connected state. Could not send status");
                    throw new Exception(string.Format("Connection was never in Connected state. Could not send status. Waited {0} seconds", waitTime));
                }
                Log.Info(string.Format("Connection not in connected state. Waiting {0} second. Current state: {1}", sleep, hub.State.ToString()));
                Thread.Sleep(sleep * 1000);
            }
            Log.Info("Connected");
        }

        /// <summary>
        /// Polls once a second and returns whether the last acknowledgement equals code when it
        /// stops. Example: seconds = 2 checks at about 0, 1 and 2 s, while seconds = 0 checks once
        /// without sleeping.
        /// </summary>
        private bool WaitAck(int seconds, SignalRClientStatusCodes code)
        {
            DateTime startTime = DateTime.Now;

            while (TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived != code && DateTime.Now.Subtract(startTime).TotalSeconds < seconds)
            {
                Thread.Sleep(1 * 1000);
            }

            return TELBEZOApplicationSettings.Instance.SignalRClient.LastStatusServerReceived == code;
        }

        /// <summary>
        /// Example: "pause" posts to JanusBaseURL with the resource DriverURL + "pauseExam" and the
        /// body {Reason: "pause"}. Any command other than resume, in any casing, gets the Reason
        /// body.
        /// </summary>
        private void SendDriverCommand(string command, int time = 0)
        {
            RestClient client = new RestClient(TELBEZOApplicationSettings.Instance.SignalRClient.JanusBaseURL);
            var request = new RestRequest(TELBEZOApplicationSettings.Instance.SignalRClient.DriverURL + command + "Exam", Method.POST);
            request.RequestFormat = DataFormat.Json;
            if (command.ToUpper().Equals("RESUME"))
            {
                request.AddBody(new { ResultObj = new { TimeinSeconds = time } });
            }
            else
            {
                // Pause
                request.AddBody(new { Reason = command });
            }

            // Send command to Driver
            IRestResponse response = client.Execute(request);
            // Any non-200 result sets Error, including a request that got no response.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // A 200 reply for a command other than pause or resume leaves the status
                // unchanged, but the status is still resent.
                if (command.ToUpper().Equals("PAUSE"))
                {
                    TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Paused;
                }
                else if (command.ToUpper().Equals("RESUME"))
                {
                    TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Ready;
                }
            }
            else
            {
                TELBEZOApplicationSettings.Instance.SignalRClient.ClientStatusCode = SignalRClientStatusCodes.Error;
            }

            // Sending on a separate task lets the hub callback return without waiting through the
            // ack loop of SendStatus.
            new Task(() =>
            {
                TELBEZOApplicationSettings.Instance.SignalRClient.SendStatus();
            }).Start();
        }


        /// <summary>
        /// Fire and forget: callers return right away, and a failing Invoke is only logged.
        /// </summary>
        public async void TemporaryTestMethod_PauseExam()
        {
            try
            {
                Log.Info("Sending TriggerPauseExamEvent to Server");
                await connection.Invoke(@"TriggerPauseExamEvent");
            }
            catch (Exception e)
            {
                Log.Error("Failure sending TriggerPauseExamEvent to Server: " + e.Message);
            }
        }

        public async void TemporaryTestMethod_ResumeExam(int seconds)
        {
            try
            {
                Log.Info("Sending TriggerResumeExamEvent to Server");
                // The seconds value is passed as the hub method's only argument.
                await connection.Invoke("TriggerResumeExamEvent", seconds);
            }
            catch (Exception e)
            {
                Log.Error("Failure sending TriggerResumeExamEvent to Server: " + e.Message);
            }
        }
    }
}
