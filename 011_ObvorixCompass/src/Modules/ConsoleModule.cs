/*
 * Exposes an HTTP API under the "console" route prefix. Its handlers check whether an exam driver
 * process is running, restart the Compass preloader or the update service, run diagnostics, kill
 * processes, validate LAN settings and an admin password, ping the server environments, and write
 * offline exam results. Most handlers read a JSON request body, hand the work to shared singletons
 * such as TELBEZOApplicationSettings, TELBEZOExamManager and UpdateServiceHandler, and return a
 * bool or an anonymous object for Nancy to serialize. LAN validation chains several private
 * helpers and sets the static LANAPI.LanServer address before it queries a server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.IO;
using Nancy;
using Obvorix.BusinessLogic;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.ExamResults;
using Obvorix.Drivers;
using Obvorix.Common;
using Obvorix.Common.Windows;
using Obvorix.Common.Web.Services;
using log4net;
using Nancy.Responses;
using Nancy.Responses.Negotiation;
using Newtonsoft.Json;
using System.Net;
using Common;
using Obvorix.Common.Metrics;
using static Obvorix.Common.ObvorixTestCenterFrameworkDefines;
using Common.Web.Services;
using Nancy.Extensions;

namespace Obvorix.Compass.Modules
{
    /// <summary>
    /// Nancy finds and builds this module itself, so each request gets the routes that the
    /// constructor registers.
    /// </summary>
    public class ConsoleModule : NancyModule
    {
        /// <summary>
        /// A single static logger is shared by every instance, because the static AreExamsRunning
        /// helper also logs through it.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConsoleModule));

        #region Constructors

        /// <summary>
        /// The "console" base path puts every route below under /console, so Get[""] answers
        /// /console itself and, for example, RestartCompass answers /console/RestartCompass.
        /// </summary>
        public ConsoleModule() : base("console")
        {
            // The root GET tells the caller whether a driver process is alive, using the process
            // scan in AreExamsRunning.
            Get[""] = IsExamRunning;
            Get["RestartCompass"] = RestartCompass;
            Get["RestartUpdateService"] = RestartUpdateService;
            Get["ServiceStatus"] = GetServiceStatus;
            Get["ConsoleRunning"] = IsConsoleRunning;
            Get["DownloadComplete"] = DownloadComplete;
            // Routes registered with Post read their input from the raw request body, while the
            // Get routes take none.
            Post["WriteJson"] = WriteJson;
            Get["versioninfo"] = GetVersionInfo;
            Post["verifylan"] = VerifyLAN;
            Get["register"] = GetRegisterLink;
            Post["killProcess"] = KillProcess;
            Post["validateadminpassword"] = ValidateAdminPassword;
            Get["pingtest"] = PingObvorixTest;
            Get["pingstage"] = PingObvorixStage;
            Get["pingsandbox"] = PingObvorixSandbox;
            Post["RunExamDiagnostics"] = RunExamDiagnostics;
            Get["InstallVBScript"] = InstallVBScript;
            Get["VBScriptInstallStatus"] = GetVBScriptInstallationStatus;
            Get["RunDriverDiagnostics"] = RunDriverDiagnostics;
            Post["KillProcesses"] = KillProcesses;
            Post["SetAppversion"] = SetAppVersion;
            Get["RestartUpdateServiceIfNotRunning"] = RestartUpdateServiceIfNotRunning;
            Get["DeviceIdentifier"] = GetDeviceIdentifier;
        }
        #endregion Constructors

        #region Object Escape URL String Patterns  


        /// <summary>        
        ///  * REPLACEMENT PATTERN *<br/>            
        ///  %ServerName% - Server URL of the Obvorix applications.<br/>          
        ///  %roleid% - User’s current role (Login_TutorID is equal to User.CurrentRole.RoleID<br/>          
        ///  %orgid% - Organization ID (Login_CenterID is equal to CandidateExam.CustomerConfiguration.CustomerID)<br/>          
        ///  %SessionID% - Not Used by the .NET panels but will be in the future.<br/>          
        ///  %ProgramID% - CandidateExam.Program.ID <br/>          
        ///  %LanguageCode% - CandidateExam.CustomerConfiguration.TELBEZOLanguageCode.<br/>          
        ///  %ResultID% - Driver assigned ID for the exam result [Ex: 15boZhhb8GhGijgZxNAbTf].<br/>  
        ///  </summary>           
        /// <param name="URL">URL pattern for object run</param>
        /// <param name="UserWithSettings">User with settings object</param>
        /// <param name="CandidateExamData">CandidateExam object</param>
        /// <returns>Full URL with attributes</returns>
        public string ObjectEscapeURLString(string URL, User UserWithSettings, CandidateExam CandidateExamData)
        {

            // The organization ID comes from the current test center in configuration, not from
            // the CandidateExamData argument, and falls back to an empty string when no center is
            // set.
            var currentRole = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter;
            string customerID = currentRole?.CustomerID ?? "";
            //lets start by copying the task's objectrun property.
            string ObjectRun = URL;
            //and the language of the user for the session
            string userLanguage = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode;
            //Now, let's escape the obvious variables...


            ObjectRun = ObjectRun.Replace("https://%ServerName%", ConsoleAPI.Server);
            // Each Replace returns a new string, so ObjectRun is reassigned at every step, and a
            // placeholder missing from the pattern leaves the string unchanged.
            ObjectRun = ObjectRun.Replace("%roleid%",
                            (UserWithSettings != null && UserWithSettings.CurrentRole != null) ? UserWithSettings.CurrentRole.RoleID.ToString() : "");
            ObjectRun = ObjectRun.Replace("%orgid%", customerID);
            ObjectRun = ObjectRun.Replace("%LanguageCode%", userLanguage);
            // This inserts the language after every "defaultlang=" in the string, including one
            // that already carries a value, so "defaultlang=fr" would become "defaultlang=enfr".
            ObjectRun = ObjectRun.Replace("defaultlang=", "defaultlang=" + userLanguage);
            // The outer ?? covers a user whose SessionID is null, so Replace never gets a null
            // replacement.
            ObjectRun = ObjectRun.Replace("%SessionID%", (UserWithSettings != null ? UserWithSettings.SessionID : string.Empty) ?? string.Empty);

            // A program ID of 0 counts as absent and yields an empty string rather than "0".
            ObjectRun = ObjectRun.Replace("%ProgramID%",
                                (CandidateExamData != null && CandidateExamData.Program.ID != 0) ? CandidateExamData.Program.ID.ToString() : "");

            ObjectRun = ObjectRun.Replace("%LanguageCode%", TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode);
            // With no exam data, the %ResultID% placeholder is removed rather than left in the
            // URL.
            ObjectRun = ObjectRun.Replace("%ResultID%", CandidateExamData == null ? "" : CandidateExamData.ResultID.ToString());
            return ObjectRun;
        }


        #endregion Object Escape URL String Patterns

        #region Client Request handlers

        public object KillProcess(object parameters)
        {
            // The body is expected to hold a JSON string with a process name, given without the
            // ".exe" extension because GetProcessesByName matches on names without it.
            string content = Request.Body.AsString();
            dynamic Data = JsonConvert.DeserializeObject(content);
            // Only the first process that matches the name is killed, and others with the same
            // name keep running.
            Process prcs = System.Diagnostics.Process.GetProcessesByName(Data)[0];
            prcs.Kill();
            return true;
        }

        /// <summary>
        /// Run client side diagnostics, Takes exam version and language as arguments
        /// </summary>
        /// <param name="parameters">Request body contains exam version and language</param>
        /// <returns>Returns Diagnostics data </returns>
        private object RunExamDiagnostics(object parameters)
        {
            // Reads ExamVersionID and Language from the JSON body, and the casts throw if either
            // one is absent or of the wrong type.
            string content = Request.Body.AsString();
            dynamic Data = JsonConvert.DeserializeObject(content);
            // The error code is set to 0 before the diagnostics run, so a successful response
            // always reports 0, and an exception from RunDiagnostics propagates instead of being
            // stored here.
            var result = new APIResult<Diagnostics>() { StatusInfo = new StatusInfo() { ErrorCode = 0 } };
            // A null version is passed here, which sets this route apart from SetAppVersion, where
            // the version comes from the body.
            result.Data = Obvorix.BusinessLogic.TELBEZOExamManager.Instance.RunDiagnostics((int)Data.ExamVersionID, null, (string)Data.Language);

            return result;
        }

        private object InstallVBScript(object parameters)
        {

            return TELBEZOExamManager.Instance.InstallVBScript();
        }

        private object GetVBScriptInstallationStatus(object parameters)
        {
            // The progress value and the completed flag are read in two separate calls, so
            // together they are a snapshot that can lag an installation still in progress.
            return new { progress = TELBEZOExamManager.Instance.VBScriptInstallationProgress, completed = TELBEZOExamManager.Instance.VBScriptInstallationCompleted };
        }

        /// <summary>
        /// Run client side diagnostics to check for client driver or browser version
        /// </summary>
        /// <param name="parameters">Not used</param>
        /// <returns>Returns Diagnostics data </returns>
        private object RunDriverDiagnostics(object parameters)
        {
            // The diagnostics folder is built by joining the base directory with a Windows-style
            // relative path, so the base directory is expected to have no trailing separator.
            var result = Program.LaunchDriverDiagnostics(TELBEZOApplicationSettings.Instance.TELBEZOBaseDirectory+"\\Diagnostics\\", false);
          
            return new APIResult<bool>() { StatusInfo = new StatusInfo() { ErrorCode = 0 }, Data = result };
        }

        /// <summary>
        /// Run Client side diagnostics, takes app version,package name as parameters
        /// </summary>
        /// <param name="parameters">Request body contains exam code data [Required paramers: ExamVersionId,Version,Language ]</param>
        /// <returns>Returns diagnostics data</returns>
        private object SetAppVersion(object parameters)
        {
            string content = Request.Body.AsString();
            dynamic Data = JsonConvert.DeserializeObject<dynamic>(content);
            var result = new APIResult<Diagnostics>() { StatusInfo = new StatusInfo() { ErrorCode = 0 } };
            // Same call as RunExamDiagnostics, but it also forwards the Version field from the
            // body.
            result.Data = Obvorix.BusinessLogic.TELBEZOExamManager.Instance.RunDiagnostics((int)Data.ExamVersionID, (string)Data.Version, (string)Data.Language);
            return result;
        }

        private object KillProcesses(object parameters)
        {
            string content = Request.Body.AsString();
            // The body is expected to look like {"Processes": ["name1", "name2"]}, and the
            // Processes array is converted to a string array.
            dynamic processNames = JsonConvert.DeserializeObject(content);
            string[] Data = (string[])processNames.Processes.ToObject<string[]>();
            // A null array is swapped for an empty sequence, so KillProcesses is still called with
            // no names.
            Obvorix.Common.TELBEZODiagnostics.KillProcesses(Data ?? Enumerable.Empty<string>());
            return true;
        }

        private bool ValidateLANSettings(dynamic LANData)
        {
            int portNumber = 0;

            // A lantype of 0 skips all the address, port and server checks, so control goes
            // straight to the final block with a port of 0 and returns true.
            if (LANData.lantype != 0) //Client types LAN
            {
                // Lantype 1 (client) and lantype 2 both require a valid IP before the port is
                // looked at.
                if (LANData.lantype == 2 && !LanHelper.IsIPValid(LANData.ip.ToString()))
                {
                    return false;
                }
                if (LANData.lantype == 1 && !LanHelper.IsIPValid(LANData.ip.ToString()))
                {
                    return false;
                }
                if (!Int32.TryParse(LANData.port.ToString(), out portNumber))
                {
                    return false;
                }
                // The port must fall in the dynamic or private range 49152 to 65535, so 8080 fails
                // while 50000 passes.
                if (portNumber < 49152 || portNumber > 65535)
                {
                    return false;
                }
                if (LANData.lantype == 1) //Client - Check if existing server is runnning
                {
                    // The static LANAPI.LanServer address is set before a LANAPI instance is
                    // created, so later LANAPI calls in this process target that server.
                    string serverURLBase = "http://{0}:{1}/api/v2/";
                    LANAPI.LanServer = string.Format(serverURLBase, (object)LANData.ip, portNumber);
                    var lanApi = new LANAPI();
                    bool isLanServerRunning = lanApi.IsServerRunning();
                    Log.Info(isLanServerRunning.ToString());
                    if (isLanServerRunning)
                    {
                        // For example, if a server answers on 50000, the configured LAN port is
                        // 50001, and a local listener already holds 50000, validation fails. When
                        // the port equals the configured one, the local-listener check is skipped.
                        if(portNumber != TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration.LANServerPort && PortInUse(portNumber))
                        {
                            return false;
                        }
                    }
                }
            }
            bool result = true;
            // Only lantype 2 has to reach the server and have a matching language; a client that
            // passed the checks above keeps result as true.
            if (LANData.lantype == 2)
            {
                if (CanTalkToServer(LANData.ip.ToString(), portNumber))
                {
                    bool? languagesMatch = DoClientAndServerLangMatch(LANData.ip.ToString(), portNumber);
                    // GetValueOrDefault turns a null match result into false.
                    result = languagesMatch.GetValueOrDefault();
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        private static bool PortInUse(int port)
        {
            bool inUse = false;

            // Reads the table of TCP listeners on this machine, so only ports with a local
            // listening socket count as in use, not ports used by outbound connections.
            IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipEndPoints = ipProperties.GetActiveTcpListeners();

            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    inUse = true;
                    break;
                }
            }

            return inUse;
        }

        public object GetDeviceIdentifier(object parameters)
        {
            // The machine GUID is returned as {"DeviceIdentifier": "..."} with a 200 status.
            string DeviceIdentifier = OperatingSystemMetrics.GetMachineGuid();
            return Response.AsJson(new { DeviceIdentifier }, Nancy.HttpStatusCode.OK);
        }

        private bool CanTalkToServer(string ipAddress, int port)
        {
            // The server counts as reachable when the helper returns a non-empty address, and any
            // empty or null result counts as failure.
            string server = LanHelper.GetActiveServerIP(ipAddress, port);
            if (String.IsNullOrEmpty(server))
            {
                return false;
            }
            return true;
        }

        private bool? DoClientAndServerLangMatch(string IPAddress, int Port)
        {

            bool? result = null;
            LANAPI service = new LANAPI();

            // The server language comes from a fresh LANAPI instance, which depends on the static
            // server address set earlier in ValidateLANSettings.
            var serverLanguage = (String)service.GetServerLanguage();
            var clientLanguage = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode;

            // The comparison is ordinal and case-sensitive, so "en" and "EN" do not match.
            if (clientLanguage != serverLanguage)
            {
                result = false;
            }
            else
                result = true;

            return result;
        }

        private object IsExamRunning(object arg)
        {
            return AreExamsRunning();
        }

        private object IsConsoleRunning(object arg)
        {
            // This handler always returns false, and its only other effect is to show the
            // restart-required dialog when a dialog callback is registered.
            bool result = false;
            Log.Info("Looking for Console update available");
            TELBEZOApplicationSettings.Instance.ShowErrorDialog?.Invoke(LocalizationManager.localStrings.General_ChangesRequireRestartNeedLogout);
            return result;
        }

        private void SetTestCenter(dynamic customerID)
        {
            // The == between the dynamic customerID and c.CustomerID is resolved at run time, and
            // a missing match leaves newTestCenter null, which is still stored and saved.
            TELBEZORole newTestCenter = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.AvailableCenters.FirstOrDefault(c =>
                    c.CustomerID == customerID);
            TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter = newTestCenter;
            // The settings are saved first so that the program update and the restarted update
            // service start from the new test center.
            TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
            ProgramManager.Instance.UpdateProgramFromManifest(false);
            Obvorix.Common.UpdateServiceHandler.RestartUpdateService();
        }

        public object RestartCompass(object parameters)
        {

            string compassPreloaderProcessPath = InputOutputOperations.CombinePaths(RegistryUtilities.CompassUninstallLocation, "CompassPreLoader.exe");
            Log.Info("Restart Compass, PreLoader Path: " + InputOutputOperations.CombinePaths(RegistryUtilities.CompassUninstallLocation, "CompassPreLoader.exe"));
            // The preloader is started with the /Restart argument in a normal window, and only its
            // launch is checked here, not whether the restart finishes.
            var compassPreLoaderStartResult = ProcessUtilities.ShellExecute(compassPreloaderProcessPath, "/Restart", Obvorix.Common.Windows.ProcessUtilities.ShowCommands.SW_SHOWNORMAL);

            // Returns true unless the launch result is null or reports failure.
            return (!Obvorix.Common.OperationResult.IsResultNullOrFailed(compassPreLoaderStartResult)) ? true : false;

        }
        public object RestartUpdateService(object parameters)
        {

            Obvorix.Common.UpdateServiceHandler.RestartUpdateService();
            return true;

        }
        public object GetServiceStatus(object parameters)
        {

            return Obvorix.Common.UpdateServiceHandler.IsUpdateServiceRunning(false);

        }
        public object RestartUpdateServiceIfNotRunning(object parameters)
        {

            // The service is restarted only when it reports that it is not running, and the route
            // returns true either way.
            if (!Obvorix.Common.UpdateServiceHandler.IsUpdateServiceRunning(false))
                Obvorix.Common.UpdateServiceHandler.RestartUpdateService();
            return true;

        }
        public object ValidateAdminPassword(object parameters)
        {
            string content = Request.Body.AsString();
            // The whole raw body is compared to the stored password as one exact string, without
            // JSON parsing or trimming.
            var containsAdminUser = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ConsoleAdmin != null && TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ConsoleAdmin.Password == content;
            // When no console admin is configured, every body validates as true.
            return (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ConsoleAdmin == null || containsAdminUser);
        }

        public object PingObvorixTest(object parameters)
        {
            // The three ping routes differ only in the server type passed to the base URL lookup,
            // and all three send the same timeout and count arguments.
            string serverURL = "https://" + TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetObvorixServerBaseURL("ObvorixRegistrationUrl", ObvorixServerTypes.RELEASE_TEST);
            return DiagnosticUtilities.CanPingServer(serverURL, false, 30000, 3);
        }

        public object PingObvorixStage(object parameters)
        {
            string serverURL = "https://" + TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetObvorixServerBaseURL("ObvorixRegistrationUrl", ObvorixServerTypes.RELEASE_TEST_2);
            return DiagnosticUtilities.CanPingServer(serverURL, false, 30000, 3);
        }

        public object PingObvorixSandbox(object parameters)
        {
            string serverURL = "https://" + TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetObvorixServerBaseURL("ObvorixRegistrationUrl", ObvorixServerTypes.SANDBOX);
            return DiagnosticUtilities.CanPingServer(serverURL, false, 30000, 3);
        }

        public object GetRegisterLink(object parameters)
        {
            return new { registerLink = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetServerUrl("ObvorixRegistrationUrl") };
        }

        /// <summary>
        /// Method to validate if the console is running the currnet latest version
        /// </summary>
        /// <returns>Object with properties from the preferences file</returns>
        public static object GetVersionInfo(object parameters)
        {

            // The version info is serialized here, so the handler returns a JSON string instead of
            // an object for Nancy to negotiate.
            return JsonConvert.SerializeObject(ConfigManager.GetVersionInfo());

        }

        /// <summary>
        /// Validates the the lan is setup correctly to run an exam
        /// </summary>
        /// <returns>True if LAN can be used to run an exam else false</returns>
        public object VerifyLAN(object parameters)
        {
            string content = Request.Body.AsString();
            dynamic Data = JsonConvert.DeserializeObject(content);
            // The parsed body must carry lantype, ip and port fields, as read by
            // ValidateLANSettings.
            return ValidateLANSettings(Data);
        }

        private object WriteJson(object arg)
        {
            try
            {
                string content = Request.Body.AsString();
                dynamic Data = JsonConvert.DeserializeObject(content);
                // The body must contain an ExamResults object, converted to DriverExamResultData,
                // and a ResultsDirectory that sets where the results are written.
                DriverExamResultData examResult = Data.ExamResults.ToObject<DriverExamResultData>();
                IonicZipUtilities.WriteJsonResults(examResult, Data.ResultsDirectory.ToString());
                return JsonConvert.SerializeObject(examResult);
            }
            catch (Exception ex)
            {
                // Any failure in parsing, converting or writing is logged, and the route returns
                // false instead of the serialized result.
                Log.Error("Error in offline write json: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Method to Validate if the preloader has finished downloading the newest version of exam console
        /// </summary>
        /// <returns>True if files have been downloaded successfully else false</returns>
        private object DownloadComplete(object arg)
        {
            // Resets the program manager's state and reports true every time, without checking any
            // downloaded files.
            ProgramManager.Reset();
            return true;
        }

        #endregion Client Request Handlers

        #region Helpers

        /// <summary>
        /// Method to check if an exam is currently running.
        /// </summary>
        /// <returns>True if an exam is currently running else false.</returns>
        private static bool AreExamsRunning()
        {
            try
            {
                // The drivers are iterated as dynamic so that DriverName can be read from each
                // HostDriver without a cast.
                foreach (dynamic driverObj in DriverManager.Instance.Drivers)
                {
                    if (driverObj is HostDriver)
                    {
                        // The ".exe" suffix is removed because process names are matched without
                        // their extension, so "ExamDriver.exe" is looked up as "ExamDriver".
                        Process[] prcs = System.Diagnostics.Process.GetProcessesByName(driverObj.DriverName.Replace(".exe", ""));
                        if (prcs != null && prcs.Count() > 0) return true;
                    }

                }
                // After the registered host drivers, a process named TestDriver is also treated as
                // a running exam.
                Process[] defaultDriverProcess = Process.GetProcessesByName("TestDriver");
                if (defaultDriverProcess != null && defaultDriverProcess.Count() > 0) return true;
                return false;
            }
            catch (Exception ex)
            {
                // Any exception during the scan is logged and treated as no exam running.
                Log.Error("Examrunning exception:" + ex.Message);
                return false;
            }
        }

        #endregion Helpers
    }
}
