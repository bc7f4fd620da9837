/*
 * Serves the console web window's UI calls under the "/Console/UI" route base. Each handler reads
 * the raw request body as JSON, as a quoted JSON string, or as a string dictionary. The handlers
 * exit the process, write launch or SSO files and start the beldezo executable, launch local exams
 * through DriverManager and TELBEZOExamManager, start installed applications found through
 * registry data, and serve localizations, exam lists and the index view. Most launch handlers
 * hide, show or close WebFrm.Instance and the splash screen around their work. Static fields hold
 * state that every request shares: whether the preloader was running at startup, whether it was
 * killed on purpose, and the last registration passed to LaunchOldBridator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Compass.Forms;
using Obvorix.Data;
using Obvorix.Data.CandidateExam;
using Obvorix.Data.Enums;
using Obvorix.Data.ExamResults;
using Obvorix.Data.Exams;
using Common;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.IO;
using Newtonsoft.Json;

namespace Obvorix.Compass.Modules
{
    /// <summary>
    /// Nancy builds the module and registers the routes in the constructor; the handlers are
    /// instance methods, but the state they share is static.
    /// </summary>
    public class UiModule : NancyModule
    {
        #region Private Variables       

        /// <summary>
        /// The initializer runs once, when the type is first used, so this records whether
        /// CompassPreLoader was running at that moment. IsPreLoaderCrashed compares it with a fresh
        /// process check.
        /// </summary>
        internal static bool IsEntryFromPreloader { get; set; } = IsPreloaderRunning();

        /// <summary>
        /// ClosePreLoader sets this before it kills processes. From then on IsPreLoaderCrashed
        /// reports true, because no code here sets it back to false.
        /// </summary>
        internal static bool PreLoaderOverride = false;

        private static readonly ILog Log = LogManager.GetLogger(typeof(UiModule));
        private static double _downloadProgress;
        private static readonly object _downloadProgressLock = new object();
        /// <summary>
        /// Set by process_Exited and returned by RunApplication. The field is static, so its value
        /// carries over from one request to the next.
        /// </summary>
        private static bool _eventHandled = false;

        /// <summary>
        /// Holds the registration last passed to LaunchOldBridator, and the OldBridatorRegistration
        /// route returns it as it is. It stays null until that path has run.
        /// </summary>
        private static CompassRegistration _examRegistration;
        private static CandidateResults _oldBridatorResults;
        private static ManualResetEvent _oldBridatorWait;
        /// <summary>
        /// Holds the result URL from the last successful non-level-5 LaunchOldBridator call.
        /// </summary>
        private static string _examResultUrl;

        #endregion

        #region Constructors

        /// <summary>
        /// Routes are relative to this base, so Get["Index"] answers GET /Console/UI/Index.
        /// </summary>
        public UiModule() : base("/Console/UI")
        {
            Get["Localizations"] = GetLocalizations;
            // Nancy serializes whatever registration is stored at the time of the request.
            Get["OldBridatorRegistration"] = _ => _examRegistration;

            Post["UpdateContent"] = UpdateContent;
            Post["exit"] = Exit;

            // Each of these three POST handlers reads the request body itself, so it can be read
            // only once per request.
            Post["LaunchBELDEZO"] = LaunchBELDEZO;
            Post["WriteBELDEZOFile"] = WriteBELDEZO;
            Post["LaunchLocalDriver"] = LaunchLocalDriver;

            // Returns true if the preloader was running (used by BELDEZO) 
            Get["IsPreLoaderCrashed"] = _ => IsPreLoaderCrashed();

            // Checks if the preloader is running
            Get["IsPreLoaderRunning"] = GetPreloaderRunningStatus;

            // Handlers return plain objects, and Nancy's content negotiation turns them into the
            // response.
            Get["UpdateServiceUrl"] = GetUpdateServiceUrl;
            Get["AvailableExams"] = GetAvailableExamVersions;

            Get["Index"] = GetIndex;

            Post["RunApplication"] = RunApplication;

            Post["LaunchCompassCloudExam"] = LaunchCompassCloudExam;
        }
        #endregion

        #region Module Handlers

        /// <summary>
        /// Method called by Invoker to shut down Compass console. 
        /// Note: Nancy not invoking OnShutdown for Events.TriggerEvent when window is closed.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object Exit(object parameters)
        {
            // A failure in Dispose is only logged, so it can never stop the process exit that
            // follows.
            try
            {
                ServerHost.Instance.Dispose();
            }
            catch (Exception e)
            {
                Log.Info("Error in Exit:" + e.Message);
            }

            // Environment.Exit ends the process with code 0 at once, so no HTTP response is sent
            // to the caller.
            Environment.Exit(0);
            return true; // dummy, not called due to Environment.Exit
        }

        public object GetUpdateServiceUrl(object parameters)
        {
            // The anonymous object is serialized to a JSON object with the properties success and
            // url.
            return new { success = true, url = RegistryUtilities.UpdateServiceUrl };
        }

        public object WriteBELDEZO(object parameters)
        {
            // The page may post the JSON as a quoted string literal. TrimStart and TrimEnd remove
            // every leading and trailing quote, not just one, so both "{...}" and ""{...}"" become
            // {...}. Escaped inner quotes are not unescaped.
            using (RequestStream body = RequestStream.FromStream(Request.Body))
            {
                var json = body.AsString();
                if (json.StartsWith("\"") && json.EndsWith("\""))
                    json = json.TrimStart('\"').TrimEnd('\"');
                // WriteAllText creates the file or overwrites it completely.
                File.WriteAllText(InputOutputOperations.CompassExamLaunchFile, json);
            }

            // The null-conditional call lets this run when no web form instance exists.
            WebFrm.Instance?.CloseWindow();

            return null;
        }

        public object LaunchCompassCloudExam(object parameters)
        {
            // The preloader check only chooses what gets logged; the launch goes ahead in both
            // cases.
            if (!IsPreloaderRunning())
            {
                Log.Error("ERROR - PreLoader not running. BELDEZO launch will fail");
            }
            else
            {
                // The property is attached only for this one Info call and removed right after, so
                // later log entries on this logical thread don't carry it.
                LogicalThreadContext.Properties["SAK"] = true;
                Log.Info("PreLoader is running");
                LogicalThreadContext.Properties.Remove("SAK");
            }

            // The order is: close the splash, write the launch file and close the window inside
            // WriteBELDEZO, then block this request thread for 10 seconds and close the window
            // again.
            Splash.Splash.CloseSplashScreen();
            WriteBELDEZO(parameters);
            
            Thread.Sleep(10000);
            WebFrm.Instance?.CloseWindow();

            return null;
        }

        public object LaunchBELDEZO(object parameters)
        {
            // The quotes are stripped the same way as in WriteBELDEZO, but the result goes to the
            // SSO file.
            using (RequestStream body = RequestStream.FromStream(Request.Body))
            {
                var json = body.AsString();
                if (json.StartsWith("\"") && json.EndsWith("\""))
                    json = json.TrimStart('\"').TrimEnd('\"');
                File.WriteAllText(InputOutputOperations.CompassSsoFile, json);
            }

            // When the module started while the preloader was running, only the window closes and
            // no executable is started from here.
            if (IsEntryFromPreloader)
            {
                WebFrm.Instance.CloseWindow();
                return null;
            }

            // Calls the private overload with prelaunch false, which leaves launchUrl null and so
            // passes no arguments.
            LaunchBELDEZO();
            WebFrm.Instance.CloseWindow();
            return null;
        }

        /// <summary>
        /// With prelaunch true, it takes launchUrl from the JSON in CompassExamLaunchFile if that
        /// value is not blank. Either way it starts beldezo.exe and exits the WinForms application
        /// when that process exits.
        /// </summary>
        private void LaunchBELDEZO(bool prelaunch = false)
        {
            var launchUrl = (string) null;

            if (prelaunch)
            {
                // The result is dynamic, so the indexer gives null for a missing property, which
                // the next two lines check before reading Value.
                dynamic ssoRequest = JsonConvert.DeserializeObject(File.ReadAllText(InputOutputOperations.CompassExamLaunchFile));
                var resp = ssoRequest["launchUrl"];
                var launchUrlValue = resp == null ? null : resp.Value;
                if (launchUrlValue != null && !string.IsNullOrWhiteSpace(launchUrlValue.ToString()))
                    launchUrl = ssoRequest["launchUrl"].Value.ToString();
            }

            // Open BELDEZO sso page
            var path2Beldezo = RegistryUtilities.ConsoleUninstallLocation;
            // For example, if ObvorixServerType equals Production the path is
            // <ConsoleUninstallLocation>\beldezo\beldezo.exe; any other value gives
            // <ConsoleUninstallLocation>\beldezo_uat\beldezo.exe.
            path2Beldezo = Path.Combine(path2Beldezo, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType == (int)ObvorixTestCenterFrameworkDefines.ObvorixServerTypes.Production ? "beldezo" : "beldezo_uat", "beldezo.exe");

            // UseShellExecute is false, so the path must point straight at the executable file.
            var beldezoLaunch = Process.Start(new ProcessStartInfo(path2Beldezo)
            {
                RedirectStandardError = false,
                RedirectStandardOutput = false,
                UseShellExecute = false,
                CreateNoWindow = false,
                Arguments = launchUrl == null ? string.Empty : "/url\"" + launchUrl.Replace("\"", string.Empty) + "\""
            });

            // Exited is raised only when EnableRaisingEvents is true.
            beldezoLaunch.EnableRaisingEvents = true;
            // The handler runs when beldezo exits. Form cleanup errors are only logged, so
            // Application.Exit is reached in every case.
            beldezoLaunch.Exited += (sender, args) =>
            {
                try
                {
                    WebFrm.Instance.Exit(false);
                    WebFrm.Instance.CloseWindow();
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }

                Application.Exit();
            };
        }

        /// <summary>
        /// Like LaunchBELDEZO, but it takes the URL directly, logs the arguments and the path, and
        /// exits the application when beldezo exits without touching WebFrm.
        /// </summary>
        private void LaunchBELDEZOWithUrl(string url)
        {
            // Open BELDEZO sso page
            var path2Beldezo = RegistryUtilities.ConsoleUninstallLocation;
            path2Beldezo = Path.Combine(path2Beldezo, TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType == (int)ObvorixTestCenterFrameworkDefines.ObvorixServerTypes.Production ? "beldezo" : "beldezo_uat", "beldezo.exe");

            var args = url == null ? string.Empty : "/url\"" + url.Replace("\"", string.Empty) + "\"";
            Log.Info("BELDEZO args: " + args);
            Log.Info("BELDEZO dir: " + path2Beldezo);

            var beldezoLaunch = Process.Start(new ProcessStartInfo(path2Beldezo)
            {
                RedirectStandardError = false,
                RedirectStandardOutput = false,
                UseShellExecute = false,
                CreateNoWindow = false,
                Arguments = args
            });

            beldezoLaunch.EnableRaisingEvents = true;
            beldezoLaunch.Exited += (sender, eventArgs) =>
            {
                Application.Exit();
            };
        }
        
        /// <summary>
        /// This checks the processes now, not the startup value stored in IsEntryFromPreloader.
        /// </summary>
        public object GetPreloaderRunningStatus(object parameters)
        {
            // The preloader is always running if CXL was launched by preloader
            return IsPreloaderRunning();
        }

        /// <summary>
        /// Condition to be called before launching a local exam
        /// </summary>
        /// <returns></returns>
        private bool IsPreLoaderCrashed()
        {
            // True if the preloader was killed on purpose, or if it was running at startup but is
            // gone now. If it was not running at startup, the result is false unless
            // ClosePreLoader has run.
            return PreLoaderOverride || (IsEntryFromPreloader && !IsPreloaderRunning());
        }

        /// <summary>
        /// Checks if the preloader is running
        /// </summary>
        /// <returns></returns>
        public static bool IsPreloaderRunning()
        {
            // Process names are matched without the ".exe" extension; any number of matches above
            // zero means the preloader is running.
            var processes = Process.GetProcessesByName("CompassPreLoader");
            return processes.Length != 0;
        }

        /// <summary>
        /// Closes all instances of the preloader
        /// </summary>
        private void ClosePreLoader()
        {
            try
            {
                // The flag is set before any Kill, so IsPreLoaderCrashed reports true even if
                // killing fails part way.
                PreLoaderOverride = true;
                Process[] prcs = Process.GetProcessesByName("CompassPreLoader");
                foreach (Process process in prcs)
                {
                    // The first Kill that throws jumps to the catch, and any remaining instances
                    // are left running.
                    process.Kill();
                }
            }
            catch (Exception e)
            {
                Log.Error("Unable to close all instances of the preloader before launching a local exam.", e);
            }
        }

        public object LaunchLocalDriver(object parameters)
        {
            try
            {
                #region setup

                // The splash is shown before the body is parsed, so it is already visible if
                // parsing fails.
                string GENERAL_MSG = Obvorix.Common.LocalizationManager.localStrings.General_PleaseWait_Loading;
                Splash.Splash.CurrentMessage = GENERAL_MSG; Splash.Splash.ShowSplashScreen();
                            
                LocalLaunchRequest request;
                using (RequestStream body = RequestStream.FromStream(Request.Body))
                {
                    var json = body.AsString();
                    // The body must match the shape of LocalLaunchRequest. A null request or a
                    // null registration throws, and the outer catch handles it.
                    request = JsonConvert.DeserializeObject<LocalLaunchRequest>(json);
                }

                var compassRegistration = request.CandidateExamLaunch;
                var product = request.SelectedExam;
                // Indexing [0] needs at least one CandidateExam; an empty list throws, and the
                // outer catch returns the exception.
                Log.Info(compassRegistration.CandidateExam[0].CandidateExamID);
                var count = DriverManager.Instance.Drivers.Count;
                Log.Info($"There are {count} drivers available");
                Log.Info("Adding exam driver");

                // The selected exam replaces any list the registration already had, so every later
                // ExamVersion[0] or First() refers to it.
                compassRegistration.ExamVersion = new List<ExamVersion> { product };

                // Close the PreLoader window only for performance exams
                // otherwise subsequent exam launches will become slow
                if (compassRegistration.ExamVersion.First()?.ExamLevelID != 5 && compassRegistration.ExamVersion.First()?.ExamLevelID != 6)
                    ClosePreLoader();

                #endregion

                string ssoUrl;
                try
                {
                    // The window is hidden during the launch, and every path below shows it again.
                    WebFrm.Instance.HideWindow();

                    // Engine ID 2 goes through LaunchOldBridator, which returns a result URL.
                    // Every other engine gets a driver from AddDriver and is started through
                    // LaunchExam.
                    if (product.ExamEngineID == 2)
                    {
                        ssoUrl = LaunchOldBridator(compassRegistration);
                    }
                    else
                    {
                        var driver = DriverManager.Instance.AddDriver(product.ExamEngineID, product.ExamEngineFilePath, product.ExamEngineFileName, product.ExamFilePath);

                        count = DriverManager.Instance.Drivers.Count;
                        Log.Info($"There are {count} drivers available");

                        Log.Info($"Compass Options Number: {compassRegistration.CompassOptions}");
                        Log.Info($"Compass Options Flags: {(WTDFlags)compassRegistration.CompassOptions}");

                        // LaunchExam may return null; then ssoUrl and ScoreReportURL are null.
                        var response = TELBEZOExamManager.Instance.LaunchExam(compassRegistration, driver, request.AcaCompOptIn, request.User);

                        ssoUrl = response?.LaunchUrl;

                        // Must set CandidateId and ScoreReportURL. Required to display "View Results"
                        // button after exam is complete, even for failed attempts. Record 'is_testout = 2'
                        WebFrm.Instance.CandidateId = compassRegistration.CandidateExam[0].CandidateID;
                        WebFrm.Instance.ScoreReportURL = response?.ResultUrl;
                        WebFrm.Instance.DriverName = product.ExamEngineFileName;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn("Returning an exam error to the UI", ex);
                    // The error text is chosen in three steps. A message longer than 150
                    // characters, one starting with "(" or "Object" in any case, or one that is
                    // blank is replaced by the localized exam-failed text with the
                    // InstalledApplicationsException number. A short message such as "Driver
                    // missing" is passed through unchanged.
                    var s = ex.Message.Length > 150
                        ? LocalizationManager.localStrings.TestCandidate_Exam_Failed.AppendErrorNumber(
                            ErrorNumber.InstalledApplicationsException)
                        : ex.Message;
                    s = (s.Trim().StartsWith("(") ||
                         s.Trim().StartsWith("Object", StringComparison.InvariantCultureIgnoreCase))
                        ? LocalizationManager.localStrings.TestCandidate_Exam_Failed.AppendErrorNumber(
                            ErrorNumber.InstalledApplicationsException)
                        : s;
                    var sReason = string.IsNullOrWhiteSpace(s)
                        ? LocalizationManager.localStrings.TestCandidate_Exam_Failed.AppendErrorNumber(
                            ErrorNumber.InstalledApplicationsException)
                        : s;

                    // Nancy's implicit string-to-Response conversion makes a text body, and the
                    // status is then set to 500.
                    Response r = sReason;
                    r.StatusCode = HttpStatusCode.InternalServerError;

                    WebFrm.Instance.ShowWindow(null);
                    return r; 
                }

                // For a level-5 exam the window is shown with no URL, the splash is closed and the
                // body is "true". Other exams show the window at ssoUrl and return an empty body.
                if (compassRegistration.ExamVersion[0].ExamLevelID == 5)
                {
                    WebFrm.Instance.ShowWindow(null);
                    Splash.Splash.CloseSplashScreen();

                    return "true";
                }

                WebFrm.Instance.ShowWindow(ssoUrl);
                return "";
            }
            catch (Exception ex)
            {
                // The outer catch returns the exception object itself as the response model.
                Log.Error(ex);
                WebFrm.Instance.ShowWindow(null);
                return ex;
            }
        }

        /// <summary>
        /// Stores the registration for the OldBridatorRegistration route, then runs the exam
        /// synchronously through ExecuteExam.
        /// </summary>
        private string LaunchOldBridator(CompassRegistration examRegistration)
        {
            _examRegistration = examRegistration;

            OperationResult result;
            var examVersion = examRegistration.ExamVersion[0];
            // Uses the AddDriver overload that takes only the engine path and file name, with no
            // engine ID.
            var driver = DriverManager.Instance.AddDriver(examVersion.ExamEngineFilePath, examVersion.ExamEngineFileName);

            var count = DriverManager.Instance.Drivers.Count;
            Log.Info($"There are {count} drivers available");

            // For a level-5 exam the flag passed is true and the result value is returned
            // directly, with no failure check.
            if (examVersion.ExamLevelID == 5)
            {
                result = Obvorix.BusinessLogic.TELBEZOExamManager.Instance.ExecuteExam(examRegistration, driver, true);
                return result.GetResultValue(true);
            }

            result = Obvorix.BusinessLogic.TELBEZOExamManager.Instance.ExecuteExam(examRegistration, driver, false);

            // On failure, the thrown message is ExamResultErrorData when the value is
            // CandidateResults, otherwise the raw value. LaunchLocalDriver's inner catch turns it
            // into a 500 response.
            if (OperationResult.IsResultNullOrFailed(result))
            {
                var todo = result.ResultValue as CandidateResults;
                var todoReason = todo != null ? todo.ExamResultErrorData : result.ResultValue;

                Log.Info(string.Format("Error in OnLaunchExam: {0}", todoReason));
                throw new Exception(todoReason.ToString());
            }

            // On success, the URL from GetExamResult is kept in the static field and returned as
            // the SSO URL.
            _examResultUrl = TELBEZOExamManager.Instance.GetExamResult(result.ResultValue as CandidateResults);
            return _examResultUrl;
        }

        /// <summary>
        /// Maps an ExamVersion to a Product. ExamForms[0] must exist because two properties read
        /// it. IsInstalled and Visible come from two separate calls to the same installed check.
        /// </summary>
        private Product CreateExamProduct(ExamVersion examVersion)
        {
            var examAppData = TELBEZOExamManager.Instance.GetExamAppData(examVersion);

            //Ref# R23.1.0.1 - To add variable "examAppData" to the product object.
            Product product = new Product
            {
                ExamVersionID = examVersion.ExamVersionID,
                ProductType = examVersion.DisplayName,
                ShortName = examVersion.ExamLevelID == 5 ? examVersion.ExamVersionDesc : examVersion.DisplayName,
                Description = examVersion.ExamVersionDesc,
                ProductDescriptionIdentifier = examVersion.DisplayName,
                EngineID = examVersion.ExamEngineID,
                EngineFilePath = examVersion.ExamEngineFilePath,
                ExamVersionObj = examVersion,
                FilePath = examVersion.ExamFilePath,
                ExamFileName = examVersion.ExamFileName,
                ProcessName = examVersion.ApplicationProcessName,
                HasInventory = examVersion.HasInventory == "Y",
                ExamLevelID = examVersion.ExamLevelID,
                ConfigTest = examVersion.ExamLevelID == 5,
                PackageID = examVersion.PackageID ?? string.Empty,
                IsInstalled = TELBEZOExamManager.Instance.IsExamInstalledForProduct(examVersion),
                Visible = TELBEZOExamManager.Instance.IsExamInstalledForProduct(examVersion),
                ExamApplicationInstalled = BusinessLogic.ExamMapper.IsExamApplicationInstalled(examVersion, examAppData),
                ExamForms = examVersion.ExamForms.ToList(),
                ExamAppData = examAppData,
                ExamFileRunFrom = examVersion.ExamEngineID == ExamEngineType.Ccna7 ? examVersion.ExamFileName : (RegistryUtilities.ConsoleUninstallLocation + examVersion.ExamFilePath + examVersion.ExamForms[0].ExamFormFileName),
                MaxAllowedInvolvedTime = examVersion.ExamForms[0].MaxAllowedInvolvedTime,
            };

            // ExamFileRunFrom joins its parts by plain string concatenation, so any separators
            // must already be in the stored paths.
            return product;
        }

        public object UpdateContent(object parameters)
        {
            // Both keys must be present, or the dictionary indexer throws KeyNotFoundException.
            // The response is the RemovableMedia value.
            var request = Request.Body.AsString();
            var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(request);

            var connected = dictionary["IsConnectedToInternet"].EqualsIgnoreCase("true");
            var removeableMedia = dictionary["RemovableMedia"];

            return removeableMedia;
        }

        public object RunApplication(object parameters)
        {
            // The body is a JSON object of strings. Its examappdata value is itself JSON text, and
            // the appname value picks the property that holds the ApplicationVersion list.
            var request = Request.Body.AsString();
            var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(request);

            dynamic examappdata = JsonConvert.DeserializeObject(dictionary["examappdata"]);
            var appData = (List<ApplicationVersion>) JsonConvert.DeserializeObject<List<ApplicationVersion>>(examappdata[dictionary["appname"]].ToString());

            // Only the part before the first "|" is used: "app.exe|alt.exe" gives "app.exe".
            var processname = dictionary["processname"].Split(new[] { "|" }, StringSplitOptions.None)[0];
            foreach (var app in appData)
            {
                foreach (var appReg in app.RegData)
                {
                    // The registry value is taken as an install folder. The candidate file is
                    // folder\Extension\processname, or folder\processname when Extension is empty.
                    var url = RegistryUtilities.GetRegistryKeyValue(appReg.Path, appReg.Subkey, false);

                    if (!string.IsNullOrEmpty(url) && File.Exists(!string.IsNullOrEmpty(appReg.Extension) ? Path.Combine(url, appReg.Extension, processname) : Path.Combine(url, processname)))
                    {
                        appReg.FileName = !string.IsNullOrEmpty(appReg.Extension) ? Path.Combine(url, appReg.Extension, processname) : Path.Combine(url, processname);
                        if (File.Exists(appReg.FileName))
                        {
                            var process = new Process();
                            process.StartInfo.FileName = appReg.FileName;
                            if (!string.IsNullOrEmpty(appReg.Arguments))
                                process.StartInfo.Arguments = appReg.Arguments;

                            Log.Info("Process " + appReg.FileName + " started");

                            process.EnableRaisingEvents = true;
                            process.Exited += process_Exited;
                            process.Start();
                            Log.Info("Process " + appReg.FileName + " load");
                            // WaitForExit blocks the request thread until the application closes.
                            // break leaves only the inner loop, so later ApplicationVersion
                            // entries can start another process.
                            process.WaitForExit();
                            break;
                        }
                    }
                }
            }
            // The response is true once process_Exited has run for a process started here.
            return _eventHandled;
        }

        void process_Exited(object sender, EventArgs e)
        {
            _eventHandled = true;
        }


        /// <summary>
        /// Gets the available exam versions as a json serialized string.
        /// </summary>
        /// <param name="parameters">Required parameter. It will be ignored.</param>
        /// <returns>
        /// Json serialized string with the available exam versions.
        /// </returns>
        public object GetAvailableExamVersions(object parameters)
        {
            try
            {
                // Brings all available exam versions
                var examVersions = ProgramManager.Instance.Programs;
                // Json.NET serializes the program list here; any exception gives false instead of
                // JSON.
                var jsonVersion = JsonConvert.SerializeObject(examVersions);

                return jsonVersion;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private object GetLocalizations(object arg)
        {
            // Nancy serializes the localization object for the page.
            return LocalizationManager.localStrings;
        }

        private object GetIndex(object arg)
        {
            // The title is set in the ViewBag before the Razor view Index.cshtml is rendered.
            ViewBag.Title = LocalizationManager.localStrings.General_Login;
            return View["Index.cshtml"];
        }

        #endregion

        /// <summary>
        /// The shape of the LaunchLocalDriver body. Json.NET matches JSON property names to these
        /// properties without regard to case.
        /// </summary>
        private class LocalLaunchRequest
        {
            public CompassRegistration CandidateExamLaunch { get; set; }
            public ExamVersion SelectedExam { get; set; }
            public User User { get; set; }
            public bool AcaCompOptIn { get; set; }
        }
    }
}
