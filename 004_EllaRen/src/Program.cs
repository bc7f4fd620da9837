using System;
using System.Timers;
using Log = log4net.ILog;
using log4net;
using System.Threading;
using Splash;
using System.Windows.Forms;
using Obvorix.UI.Controls;
using Obvorix.UI.Controls.PathwayControls;
using Obvorix.Common;
using Obvorix.BusinessLogic;
using EllaRen.UI;
using System.Security.Principal;
using System.Net;
using Obvorix.Data.Enums;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using Obvorix.Data.Exams;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using global::Common;
using Control = System.Windows.Forms.Control;
using MessageBox = System.Windows.Forms.MessageBox;

namespace EllaRen
{
    /// <summary>
    ///   EllaRen.
    /// </summary>
    static class Program
    {

        private static readonly Log Log = LogManager.GetLogger(typeof(Program));

        private enum ApplicationStates
        {
            Init,
            Login,
            Desktop,
            ReInit
        }

        #region Data Members
        /// <summary>Log filename storage</summary>
        private static string _logFileName;

        /// <summary>
        /// Locking object to all sandboxing of the log to text file.
        /// </summary>
        private static readonly object FileLock = new object();

        private static Mutex _mutex = new Mutex(true, Assembly.GetExecutingAssembly().GetType().GUID.ToString());
        private static System.Timers.Timer _clientConnectedTimer;

        private static bool _readyForLanUpdates = true;  
        private static bool _clientAndServerLangMatch = true;

        #endregion

        #region Properties
        /// <summary>Main frm ptr</summary>
        private static ConsoleDesktopFrm MainFrm { get; set; }

        /// <summary>Indicates if the main loop should continue</summary>
        private static bool ContinueMainLoop { get; set; }

        /// <summary>If we are coming back from pathway after logout, so we don't nuke the app</summary>
        private static bool PathwayLogout { get; set; }

        /// <summary>Indicates whether initialization succeeded during startup.</summary>
        private static bool InitializationSucceeded { get; set; }

        /// <summary>Indicates whether we have currently acquired a named mutex for the console process group</summary>
        private static bool HaveAcquiredMutex { get; set; }

        /// <summary>Is this PC considered a server in the TELBEZO network?</summary>
        private static bool IsServer { get; set; }

        private static LoginFrm _loginFrm;

        private static ApplicationStates ApplicationState { get; set; }

        #endregion

        #region Methods

        [STAThread]
        private static void Main(string[] args = null)
        {
            // Connections made through ServicePointManager use only TLS 1.2 from this point on.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var argParser = new ArgumentParser(args);

            // Headless driver-only and service installs run without a splash screen.
            if (argParser.InstallMode != InstallModes.DriversOnly && 
                argParser.InstallMode != InstallModes.Service)
            {
                Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading;
                Splash.Splash.ShowSplashScreen();
            }

            try
            {
                global::Common.Log4NetSetup.ConfigureLogger();

                var processHandler = new ProcessHandler("EllaRen");

                // Any earlier instance is closed before this one starts logging and creating
                // services.
                processHandler.ClosePreviousInstance();

                Log.Info("Console v" + System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion + " Started (Build Date: " + new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).LastWriteTimeUtc.ToLocalTime().ToString("f") + ")");
                Log.Info("\r\n"
                    + string.Format("Console running as {0}.\r\n", System.Security.Principal.WindowsIdentity.GetCurrent().Name)
                    + string.Format("with impersonation level {0}.\r\n", System.Security.Principal.WindowsIdentity.GetCurrent().ImpersonationLevel)
                    + string.Format("Running as admin: {0}.\r\n", new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                    + string.Format("Running as power user: {0}.\r\n", new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.PowerUser)));

                //validate the Console in the registry
                Thread validateConsoleRegistryThread = new Thread(RegistryUtilities.ValidateConsole);
                validateConsoleRegistryThread.Start();

                // ReleaseGlobalMutex only releases the mutex while this flag is true.
                HaveAcquiredMutex = true;

                // CatchException sends UI thread exceptions to Application_ThreadException instead
                // of the default dialog.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += Application_ThreadException;
                Application.ApplicationExit += Application_ApplicationExit;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                ContinueMainLoop = true;

                ApplicationState = ApplicationStates.Init;

                // Subscribing before the loop lets events raised from forms, such as Logout or
                // Relogin, change the loop state.
                ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkGlobalEvent += new ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventDelegate(Program_TELBEZOFrameworkGlobalEvent);

                while (ContinueMainLoop)
                {
                    if (ApplicationState == ApplicationStates.Init)
                    {
                        InitializationSucceeded = false;

                        #region Initialize application environment

                        InitializeConsole();

                        InitializeBrowser();

                        Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading;

                        // A failed initialization breaks out of the loop, so only the mutex
                        // release and exit cleanup run.
                        if (InitializationSucceeded == false)
                        {
                            ContinueMainLoop = false;
                            break;
                        }

                        ApplicationState = ApplicationStates.Login;

                        #endregion
                    }

                    ExecutePostInitTestMethod();

                    //Setup what to do when there is an error to show to the user
                    TELBEZOApplicationSettings.Instance.ShowErrorDialog = (string message) =>
                    {
                        UI.MessageBox errMessageBox = new UI.MessageBox(message, "", UI.MessageBox.MessageTypes.ERROR, UI.MessageBox.MessageButtonOptions.OK);
                        errMessageBox.TopMost = true;
                        errMessageBox.BringToFront();
                        errMessageBox.ShowDialog();
                    };

                    // Start the local server host
                    ServerHost.Instance.Start();

                    // Validating the service install needs to happen anyway, we do not want this thread to run while we try to setup the update schedule so we join in on it.
                    Thread serviceStartThread = new Thread(UpdateServiceHandler.ValidateService);
                    // This thread is started again on every pass of the loop and is joined only on
                    // the offline path.
                    serviceStartThread.Start();

                    // Restart the update service if offline mode is enabled
                    if (TELBEZOApplicationSettings.Instance
                         .TELBEZOConfigurationManager
                         .OfflineEnabled)
                        UpdateServiceHandler.RestartUpdateService();

                    // The wait is a fixed 15 second sleep, not a join. If the service thread is
                    // still running after that, the settings are sent anyway. Outside Service mode
                    // no wait happens at all.
                    argParser.SaveScheduleing = () => 
                    {
                        if (serviceStartThread.IsAlive 
                            && argParser.InstallMode == InstallModes.Service)
                        {
                            Log.Info("Waiting for the service to complete installing and starting before sending new configuration information from the arguments.");
                            // We need to sleep until the service has installed
                            //  Otherwise we will be sending the settings to a service that is not installed.
                            //  This is a requirement for a headless installation that may not block the running of the console because it is installing the driver service.
                            System.Threading.Thread.Sleep(15000); // Wait for 15 seconds
                        }
                        else
                        {
                            Log.Info("Did not wait before sending custom arguments for the update service");
                        }

                        // Setup the schedule on when ObvorixNow should update
                        Log.Info("Sending update schedule to ObvorixNow.");
                        SettingsLogic.SendSettingsToUpdateService(argParser);

                        // because we need to align with the machine urls first lets send the url args
                        Log.Info("Sending arguments directly to ObvorixNow.");
                        SettingsLogic.SendArgumentsToUpdateService(args);

                        // Restart the update service because it may not have fully synced and needs the new schedule / settings
                        Log.Info("Restarting the ObvorixNow service to apply the new settings.");
                        UpdateServiceHandler.RestartUpdateService();


                    };

                    // SaveScheduleing is assigned before this call so it is already in place if
                    // the parser invokes it while applying the arguments.
                    argParser.UpdateConfigFromArgs(TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager);

                    // Non-empty feedback from the arguments is written to the log and the console,
                    // and then the program ends.
                    if (!string.IsNullOrEmpty(argParser.UserFeedback))
                    {
                        Log.Info(string.Format("\r\n\r\n{0}\r\n\r\n", argParser.UserFeedback));
                        new GUIConsoleWriter().WriteLine(string.Format("\r\n\r\n{0}\r\n\r\n", argParser.UserFeedback));
                        ContinueMainLoop = false;
                        break;
                    }

                    // A service or driver only install without an offline configuration ends here
                    if (string.IsNullOrEmpty(argParser.OfflineConfigFileName) && 
                            (argParser.InstallMode == InstallModes.Service || argParser.InstallMode == InstallModes.DriversOnly))
                    {
                        ContinueMainLoop = false;
                        break;
                    }

                    // The console URL is published only after ServerHost has been started.
                    RegistryUtilities.ConsoleUrl = ServerHost.ConsoleUri.AbsoluteUri;

                    var lanConfig = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration;
                    var lanUpdatesComplete = true;

                    // LAN update checks only run on LAN clients with a positive server port.
                    if (lanConfig != null && lanConfig.LANServerPort > 0 && lanConfig.LANType == LanType.Client)
                    {
                        lanUpdatesComplete = false;

                        // Check to see if the LAN Server has updates available
                        var checkForLanUpdateThread = new Thread(() =>
                        {
                            // The worker writes the captured local when GetLANUpdates returns. The
                            // login path reads that local later and waits for LAN updates only
                            // while it is still false.
                            lanUpdatesComplete = UpdateServicesAPI.GetLANUpdates(0);
                        });

                        checkForLanUpdateThread.Start();

                        // The LAN server is queried only while this machine is not offline yet.
                        // Any failure leaves the setting unchanged.
                        if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled)
                        {
                            try
                            {
                                //Check to see if the server is in offline mode and if so set this to offline as well.
                                Log.Info(string.Format("Attempting to get offline availability from LAN server. {0}:{1}", lanConfig.LANServerAddress, lanConfig.LANServerPort));
                                var lanApi = new global::Common.Web.Services.LANAPI();
                                //Over JSON GET key value can't evalutate false as gateway mode and is stored as a string.

                                dynamic jsonLastSync = ConsoleAPI.GetOfflineStatus(string.Format("http://{0}:{1}/", lanConfig.LANServerAddress, lanConfig.LANServerPort), "offline/UI/Status", false);

                                // Any non-empty syncStatus counts as the LAN server being offline.
                                // A null response or an empty status leaves this machine's offline
                                // setting unchanged.
                                if((jsonLastSync != null) && (!string.IsNullOrEmpty((string)jsonLastSync.syncStatus)))
                                {
                                    Log.Info("LAN server is configured as offline but this machine was not. Setting Offline Enabled.");
                                    TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled = true;
                                    TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SaveConfigurationSettings(System.IO.Path.Combine(
                                            RegistryUtilities.ConsoleUninstallLocation,
                                            "Data"),
                                        TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager);

                                    ApplicationState = ApplicationStates.Init;
                                    // Going back to Init reruns settings loading and the
                                    // diagnostics so the newly saved offline flag takes effect.
                                    // InitializeBrowser is skipped on that pass because CEF is
                                    // already initialized.
                                    continue;
                                }
                                else
                                {
                                    Log.Info(string.Format("No Sync LastSyncData was returned. Value that was returned:\r\n\r\n\t{0}\r\n\r\n", jsonLastSync));
                                }
                            }
                            catch (Exception e)
                            {
                                // Do nothing because this method is only for when a client is trying to find the server
                            }
                        }
                    }

                    // Enable logging for client and setDataHandler for offline webserices requests
                    if (!string.IsNullOrEmpty(argParser.OfflineConfigFileName) || TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.OfflineEnabled)
                    {
                        //Wait for the service installation thread to complete before continuing because this uses the offline feature and would fail if the service was not already installed.
                        serviceStartThread.Join();   // Blocks the current thread until the thread terminates
                        Log.Info("Service Start Thread has completed.");

                        // Running up here because during testing there was an odd rare race condition folder does not exist exception for console updates.
                        TELBEZOApplicationSettings.InitOffline();
                        //Logging performed deep within so needs to be here after offline setup
                        var offlineApiConfig = TELBEZOApplicationSettings.ConfigureConsoleAPI();

                        // Service mode with an offline configuration stops after the first sync,
                        // without showing any UI.
                        TELBEZOApplicationSettings.WaitForFirstTimeSync(offlineApiConfig, argParser.OfflineConfigFileName);
                        if (argParser.InstallMode == InstallModes.Service)
                        {
                            // All we wanted to do was install the service with configuration options.
                            ContinueMainLoop = false;
                            break;
                        }
                    }
                    else
                    {
                        TELBEZOApplicationSettings.ConfigureConsoleAPI();
                    }

                    HighContrast();

                    // For a server, every 60 seconds the timer clears IsDownloadingToClient.
                    if (IsServer == true)
                    {
                        // Create a timer with a 1 minute interval.
                        _clientConnectedTimer = new System.Timers.Timer(60000);
                        // Hook up the Elapsed event for the timer. 
                        _clientConnectedTimer.Elapsed += OnTimedEvent;
                        _clientConnectedTimer.Enabled = true;
                        GC.KeepAlive(_clientConnectedTimer);
                    }

                    if (ApplicationState == ApplicationStates.Login ||
                        ApplicationState == ApplicationStates.ReInit)
                    {
                        //Attempt to upload client metrics and console statistis that failed during the previous session or while online.
                        TELBEZOUploadManager.Instance.ReAttemptUploadFailedResults();

                        // Any result other than success or cancel restarts the loop in Login
                        // state. The setup steps above then run again before the login form
                        // reappears.
                        ObvorixTestCenterFrameworkDefines.LoginResponseCodes responseCode = PerformUserLogin();

                        if (responseCode == ObvorixTestCenterFrameworkDefines.LoginResponseCodes.LoginCanceled)
                        {
                            // End the main loop.
                            ContinueMainLoop = false;
                            break;
                        }
                        else if (responseCode != ObvorixTestCenterFrameworkDefines.LoginResponseCodes.LoginSucceeded)
                        {
                            ContinueMainLoop = true;
                            continue;
                        }

                        ApplicationState = ApplicationStates.Desktop;

                        Splash.Splash.ShowSplashScreen();
                        // The LAN update wait only happens after a successful login and only for
                        // LAN clients.
                        if (lanUpdatesComplete == false)
                        {
                            Log.Info("Waiting on updates from the LAN server.");
                            UpdateServicesAPI.WaitForLanUpdates((downloaded, toDownload) =>
                                {
                                    // A total below 1 means there is nothing to count, so the
                                    // generic loading text is shown.
                                    if (toDownload < 1)
                                    {
                                        Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading;
                                    }
                                    else
                                    {
                                        // The counter shows the item now in progress, so it is one
                                        // ahead of the finished count until the last item. For
                                        // example, 2 of 5 downloaded shows "(3 / 5)", and 5 of 5
                                        // shows "(5 / 5)" rather than "(6 / 5)".
                                        var currentUpdateDownloaded = downloaded == toDownload ? downloaded : downloaded + 1;
                                        Splash.Splash.CurrentMessage = LocalizationManager.localStrings.ConsoleUpdater_Label_Header + string.Format(" ({0} / {1})", currentUpdateDownloaded, toDownload);
                                    }
                                },
                                1);
                        }
                    }

                    // This may throw an exception. 
                    try
                    {
                        Log.Info("Before update from portal");
                        // A failure here ends the program after a message box, because the desktop
                        // cannot work without this data.
                        ProgramManager.Instance.UpdateProgramFromManifest();
                        Log.Info("After update from portal");
                    }
                    catch (Exception e)
                    {
                        Log.Error("Unable obtain Exam Version data. Can not use Console at this time.", e);

                        ContinueMainLoop = false;
                        var result = MessageBox.Show(null,
                            "Unable obtain Exam Version data. Can not use Console at this time.",
                            "EllaRen",
                            MessageBoxButtons.OK);
                        break;
                    }

                    // This thread is never joined. The desktop is built and shown while the update
                    // and metric upload continue.
                    Thread consoleDesktopUpdatePreParseThread = new Thread(() =>
                    {
                        Log.Info("Before console update");
                        if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.MigrateComplete)
                        {
                            //Only migrate once
                            ProgramManager.Instance.UpdateConsole();
                            ProgramManager.Reset();
                        }
                        Log.Info("After console update");

                        Log.Info("Before client metric upload");
                        if (!TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ClientMetricUpload)
                        {
                            TELBEZOUploadManager.Instance.UploadClientMetrics(true);
                        }
                        Log.Info("After client metric upload");

                        TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
                        Log.Info("After config save");
                    });

                    consoleDesktopUpdatePreParseThread.Start();

                    // With no authenticated user, or none of these three role IDs, the candidate
                    // flow decides which form to show.
                    if (TELBEZOApplicationSettings.Instance.AuthenticatedUser != null &&
                        (TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsInRole(394) || 
                         TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsInRole(23) ||
                         TELBEZOApplicationSettings.Instance.AuthenticatedUser.IsInRole(76))
                        )
                    {
                        MainFrm = new ConsoleDesktopFrm();
                    }
                    else
                    {
                        HandleCandidateFlow();
                    }

                    // Stay within the main loop if someone clicks settings, but hasn't made any changes yet.
                    if ((MainFrm != null && !MainFrm.IsDisposed || ContinueMainLoop) && ApplicationState != ApplicationStates.Login)
                    {
                        Splash.Splash.CloseSplashScreen();

                        ApplicationState = ApplicationStates.Desktop;

                        TELBEZOApplicationSettings.Instance.ApplicationMainForm = MainFrm;
                        Application.Run(MainFrm);
                        Splash.Splash.ShowSplashScreen();
                        Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading;

                        // Closing the desktop with Cancel or None ends the program unless a
                        // pathway logout asked to stay.
                        if ((MainFrm.DialogResult == DialogResult.Cancel ||
                             MainFrm.DialogResult == DialogResult.None) &&
                            !PathwayLogout)
                        {
                            ContinueMainLoop = false;
                        }

                        //if exit was clicked break out of the mainLoop
                        if (ContinueMainLoop == false &&
                            PathwayLogout == false)
                        {
                            break;
                        }

                        // The flag is consumed here so that one logout keeps the app alive only
                        // once.
                        if (PathwayLogout == true)
                        {
                            PathwayLogout = false;
                            ContinueMainLoop = true;
                        }
                    }
                }
                ReleaseGlobalMutex();
            }
            catch (Exception ex)
            {
                NotifyExceptionAndRestartApplication(ex);
            }

            OnApplicationExit();
        }

        private static void HandleCandidateFlow()
        {
            var practice = ProgramManager.Instance.PracticePrograms;
            var certify = ProgramManager.Instance.CertifyPrograms;
            PathwayWizardFrm pathwayWizard = null;
            // If there are no practice or certify then don't offer Pathway
            if ((practice == null || !practice.Any()) && !(certify?.Any() == true))
            {
                MainFrm = new ConsoleDesktopFrm();
            }
            else
            {
                Splash.Splash.CloseSplashScreen();
                pathwayWizard = new PathwayWizardFrm(ObvorixTestCenterFrameworkDefines.PathwayModes.Candidate);
                pathwayWizard.Show();
                Application.Run(pathwayWizard);
            }

            // A Logout raised inside the wizard sets the Login state. In that case only the splash
            // is shown and the main loop returns to login.
            if (ApplicationState == ApplicationStates.Login)
            {
                Splash.Splash.ShowSplashScreen();
            }
            else if (pathwayWizard?.DialogResult == DialogResult.OK)
            {
                Splash.Splash.ShowSplashScreen();
                pathwayWizard = null;

                MainFrm = new ConsoleDesktopFrm();
            }
            else
            {
                // Closing the wizard without OK ends the main loop.
                ContinueMainLoop = false;
            }
        }

        private static void DetermineIfCorrectDotNetVersionIsInstalled()
        {
            TELBEZOApplicationSettings.Instance.DotNet_4_5_2_OrLaterIsInstalled = DiagnosticUtilities.DotNetVersion.DotNetVersion_4_5_2_OrLaterIsInstalled();
        }

        /// <summary>
        /// Helper method to simplify code. If High contrast is enabled, it will set the IsHighContrast flag. 
        /// </summary>
        private static void HighContrast()
        {
            if (SystemInformation.HighContrast)
            {
                TELBEZOApplicationSettings.Instance.IsHighContrast = true;
            }
        }

        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            TELBEZOApplicationSettings.Instance.IsDownloadingToClient = false;
        }

        private static void ExecutePostInitTestMethod()
        {
        }

        #region Private functions

        /// <summary>
        /// CEF is shut down on every call, whether or not the mutex is held. _mutex is nulled after
        /// release, so a second call skips the release.
        /// </summary>
        private static void ReleaseGlobalMutex()
        {
            CefSharp.Cef.Shutdown();
            if (_mutex != null && HaveAcquiredMutex)
            {
                try
                {
                    _mutex.ReleaseMutex();
                    _mutex = null;
                }
                catch (Exception ex)
                {
                    Log.Debug(ex);
                }
            }
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            OnApplicationExit();
        }

        /// <summary>
        /// The guard keeps a form's message loop from ending the app while the main loop is still
        /// meant to continue, for example on logout. Exceptions are swallowed so the exit path
        /// always runs to the end.
        /// </summary>
        private static void OnApplicationExit()
        {
            try
            {
                if (ContinueMainLoop == false)
                {
                    // Now we are sure we are really exiting...
                    ReleaseGlobalMutex();
                    KillDriverDiagnosticsInstances();
                    ServerHost.Instance.Dispose();
                    CloseLogs();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Cleanly closes log appenders.
        /// </summary>
        /// <remarks>
        /// As of this time it is considered a best practice for all dependent applications to not
        /// explicitly call LogManager.Shutdown but rather use the call to CloseLogAppenders. This
        /// should be the last call attempted before exiting the application.
        /// </remarks>
        private static void CloseLogs()
        {
            try
            {
                global::Common.Log4NetSetup.CloseLogAppenders();
                // If closing the appenders or the shutdown throws, the shutdown is tried once more
                // after a one second pause.
                LogManager.Shutdown();
            }
            catch (Exception ex)
            {
                // Since this is the last entry to the log and we don't know what we have here we will give it a second chance in case another thread has a lock on the file.
                Thread.Sleep(1000);
                LogManager.Shutdown();
            }
        }

        private static void Program_TELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType eventType, object data)
        {
            // ContinueMainLoop is cleared first because OnApplicationExit only tears down when it
            // is false. Application.Restart launches the new instance before this one cleans up
            // and exits.
            if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.SixteenBit)
            {
                ContinueMainLoop = false;
                Application.Restart();
                OnApplicationExit();
                System.Environment.Exit(System.Environment.ExitCode);
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.ShowSettings)
            {
                var settings = new Settings();

                if (data is Form parent)
                {
                    // The owner is hidden while settings are open. When the language changed it
                    // stays hidden, and PathwayLogout makes the main loop keep running after its
                    // form closes.
                    parent.Opacity = 0;

                    settings.ShowInTaskbar = false;
                    settings.ShowDialog(parent);

                    // Update the localization immediately afterwards, even if the user decides
                    //  to cancel out. We don't want to have a different localization on the screen
                    //  than what the user is actually using in the settings
                    if (settings.LanguageChanged)
                    {
                        TELBEZOControlLocalizationManager.ControlLocalize(parent);

                        PathwayLogout = true;
                    }
                    else
                    {
                        parent.Opacity = 1;
                        parent.BringToFront();
                    }
                }
                else
                {
                    settings.ShowInTaskbar = false;
                    settings.ShowDialog();
                }

                if (settings.UpdateSettingsChanged || settings.LANSettingsChanged)
                {
                    SettingsLogic.SendSettingsToUpdateService(null);
                    // Restart the service so sync will proceed with the new settings
                    UpdateServiceHandler.RestartUpdateService();
                }

                // A user or LAN settings change forces a full restart by raising SixteenBit, which
                // this same method handles recursively.
                if (settings.UserSettingsChanged || settings.LANSettingsChanged)
                    ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.SixteenBit, null);
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.Logout)
            {
                ProgramManager.Reset();
                TELBEZOApplicationSettings.Instance.AuthenticatedUser = null;
                TELBEZOApplicationSettings.Instance.CandidateExamData = null;
                ContinueMainLoop = true;
                ApplicationState = ApplicationStates.Login;
                // Close can be cancelled by the form's closing handlers, so the call repeats until
                // the form reports it is disposed. Once the desktop's Application.Run returns, the
                // main loop sees the Login state and continues.
                while (MainFrm?.IsDisposed == false)
                {
                    MainFrm.Close();
                }
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.Relogin)
            {
                ProgramManager.Reset();
                TELBEZOApplicationSettings.Instance.AuthenticatedUser = null;
                TELBEZOApplicationSettings.Instance.CandidateExamData = null;
                ApplicationState = ApplicationStates.Login;

                // Call for an update to ObvorixNow in case a supervisor or higher role requested it.
                SettingsLogic.SendSettingsToUpdateService(null);
                UpdateServiceHandler.RestartUpdateService();

                // The state goes from Login to ReInit here. Both states lead the main loop back to
                // PerformUserLogin, but Relogin also pushes settings and restarts the update
                // service first. PathwayLogout is not set on this path.
                ApplicationState = ApplicationStates.ReInit;//will be waiting anyway in the update service restart method
                ContinueMainLoop = true;
                while (MainFrm?.IsDisposed == false)
                {
                    MainFrm.Close();
                }
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.ShowSupport)
            {
                LaunchDriverDiagnostics();
                Form currentWindow = MainFrm;
                if (currentWindow == null)
                {
                    // When no desktop exists yet, the login form is used as the owner of the
                    // support window.
                    currentWindow = _loginFrm;
                }
                TELBEZOCommonUIBusinessFunctionality.ShowWebForm(currentWindow, ObvorixTestCenterFrameworkDefines.URL_SupportCenterTarget);
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.LanguageLocalization)
            {
                if (data != null)
                {
                    TELBEZOControlLocalizationManager.ControlLocalize(data as Control);
                }
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.LogoutRelogin)
            {
                // PathwayLogout is set after the Logout handling so that, when Application.Run
                // returns, the main loop continues to the login form instead of exiting.
                Program_TELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.Logout, null);
                PathwayLogout = true;
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.ConsoleRestart)
            {
                // This exits the process through the same teardown as SixteenBit, but without
                // calling Application.Restart.
                ContinueMainLoop = false;
                OnApplicationExit();
                System.Environment.Exit(System.Environment.ExitCode);
            }
            else if (eventType == ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.ShowServiceStatus)
            {
                if (MainFrm?.IsDisposed == false) MainFrm.ShowServiceStatus();
            }
        }

        /// <summary>
        ///   Launches the Diagnostic process.
        /// </summary>
        private static void LaunchDriverDiagnostics()
        {
            try
            {
                var findDriverDiagnostics = TELBEZOApplicationSettings.Instance.TELBEZOBaseDirectory + "\\Diagnostics\\DriverDiagnostics.exe";

                Process driverDiagnosticsProcess = new Process();
                driverDiagnosticsProcess.StartInfo.UseShellExecute = false;
                driverDiagnosticsProcess.StartInfo.FileName = findDriverDiagnostics;
                driverDiagnosticsProcess.StartInfo.CreateNoWindow = true;
                driverDiagnosticsProcess.StartInfo.WorkingDirectory = TELBEZOApplicationSettings.Instance.TELBEZOBaseDirectory + "\\Diagnostics";
                driverDiagnosticsProcess.StartInfo.Arguments = "\\Console";
                // Running instances are killed first, so only the newly started one remains.
                KillDriverDiagnosticsInstances();
                driverDiagnosticsProcess.Start();

            }
            catch (Exception e)
            {
                Log.Info(string.Format("Unable to run DriverDiagnostics.exe. {0}", e.Message));
            }
        }

        private static void KillDriverDiagnosticsInstances()
        {
            Process[] processArray = Process.GetProcessesByName("DriverDiagnostics");
            if (processArray.Count() > 0)
            {
                foreach (Process eachProcess in processArray)
                {
                    eachProcess.Kill();
                }
            }
        }

        /// <summary>
        ///   Handles on unhandled exceptions
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            NotifyExceptionAndRestartApplication(e.ExceptionObject as Exception);
        }

        /// <summary>
        ///   Handles on unhanded GUI exceptions.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            NotifyExceptionAndRestartApplication(e.Exception);
        }

        /// <summary>
        ///   Provides unhandled exception notification to the user prior to exiting.
        /// </summary>
        private static void NotifyExceptionAndRestartApplication(Exception ex)
        {
            // The main form is hidden so the exception dialogs are not covered.
            if (MainFrm != null)
            {
                MainFrm.Visible = false;
            }

            DialogResult result;
            bool restart;

            try
            {
                using (var eventLog = new System.Diagnostics.EventLog("Application"))
                {
                    eventLog.Source = "EllaRen";
                    // Null-conditional access still produces an entry when no exception object is
                    // available.
                    eventLog.WriteEntry(string.Format("Unhandled {0} exception was thrown and is being displayed to the user. Details:\r\n{1}\r\n{2}\r\n\r\nInnerException:\r\n{3}\r\n{4}",
                        ex?.GetType()?.Name,
                        ex?.Message,
                        ex?.StackTrace,
                        ex?.InnerException?.Message,
                        ex?.InnerException?.StackTrace),
                        System.Diagnostics.EventLogEntryType.Information, 101);
                }
            }
            catch (ArgumentException aex)
            {
                Log.Warn($"Unable to write details to the eventlog: {aex}", aex);
            }

            result = MessageBox.Show(null, "An unhandled exception has occurred.  Would you like more information?", "EllaRen", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                MessageBox.Show(ex.Message + (string.IsNullOrEmpty(ex.StackTrace)?"" : " " + ex.StackTrace));
            }

            restart = false;
            result = MessageBox.Show(null, "Would you like to restart the application?", "EllaRen", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                restart = true;
            }

            Log.Error($"\r\n****An Unhandled exception in Console was thrown and caught at the topmost level****\r\nConsole will need to be restarted to continue.\r\n", ex.InnerException ?? ex);

            // Restart launches the new instance before the cleanup and Exit(0) below.
            if (restart) Application.Restart();

            OnApplicationExit();

            ReleaseGlobalMutex();
            System.Environment.Exit(0);
        }

        private static void GetImpersionationCreds()
        {
            if (TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager != null)
            {
                var proxyConfiguration = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.ProxyConfiguration;
                if (proxyConfiguration?.ProxyCredentials != null)
                {
                    var proxyCreds = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetProxyCredentials();
                }
            }
        }

        /// <summary>
        ///   Provides message notification to the user prior to restarting.
        /// </summary>
        private static void NotifyMessageAndRestartApplication(string message)
        {
            if (MainFrm != null)
            {
                MainFrm.Visible = false;
            }

            ContinueMainLoop = false;
            UI.MessageBox dlg = new UI.MessageBox(message);
            dlg.ShowDialog();

            Application.Restart();

            OnApplicationExit();

            ReleaseGlobalMutex();
            System.Environment.Exit(0);
        }

        /// <summary>
        ///   Initializes necessary console functionality.
        /// </summary>
        private static void InitializeConsole()
        {
            // Each step runs only if every earlier step succeeded. Settings are loaded first
            // because the later steps read from TELBEZOApplicationSettings.Instance.
            if (LoadApplicationSettings() == false)
            {
                InitializationSucceeded = false;
            }
            else if (RegisterApplicationFont() == false)
            {
                InitializationSucceeded = false;
            }
            else if (PrepareUserImpersonation() == false)
            {
                InitializationSucceeded = false;
            }
            else if (PerformStartupSystemDiagnostics() == false)
            {
                InitializationSucceeded = false;
            }
            else
            {
                InitializationSucceeded = true;
            }
        }

        private static void InitializeBrowser()
        {
            // CefSharp allows Cef.Initialize only once per process. Later passes through the Init
            // state must therefore skip this block.
            if (!CefSharp.Cef.IsInitialized)
            {
                //This will stop CEF from necessarily shutting down even when close is called
                // closing causes the browser to restart on the next screen because CEF is being used
                CefSharp.CefSharpSettings.ShutdownOnExit = false;

                var settings = new CefSharp.CefSettings
                {
                    CefCommandLineArgs =
                    {
                        // Remove the white flash that shows up behind external sites that CEF is trying to render
                        { "disable-gpu", "1" },

                        // This forces ALL requests to be CORS and not just ajax requests that did already exist.
                        { "disable-web-security", "1" }
                    },

                    // This forces CEF to use the Console Executable directory for CefSharp.BrowserSubprocess.exe file.
                    BrowserSubprocessPath = Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "CefSharp.BrowserSubprocess.exe")
                };

                // If the culture cannot be resolved, CEF keeps its default language and
                // initialization continues.
                SetCulture(TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode, ref settings);

                CefSharp.Cef.Initialize(settings);
            }
        }

        private static void SetCulture(string languageCode, ref CefSharp.CefSettings settings)
        {
            try
            {
                var culture = LocalizationManager.GetCultureInfo(languageCode);
                // The lang switch and Locale both get the same culture name.
                settings.CefCommandLineArgs.Add("lang", culture.TextInfo.CultureName);
                settings.Locale = culture.TextInfo.CultureName;
            }
            catch (Exception ex)
            {
                Log.Warn($"Unable to set CEF Language rendering for {languageCode}.", ex);
            }
        }

        /// <summary>
        ///   Loads pertinent application settings.
        /// </summary>
        /// <returns>Result of the load effort.</returns>
        private static bool LoadApplicationSettings()
        {
            try
            {
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(ReflectionUtilities.GetCurrentExecutingDirectory());
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                MessageBox.Show(string.Format("A critical error has occurred ({0}).  Please contact Obvorix Technical Support for assistance.", "Unable to load the Application Configuration Settings"));
                return false;
            }

            return true;
        }

        /// <summary>
        ///   Register the application's fonts with the OS
        /// </summary>
        /// <returns>Result of the init effort.</returns>
        private static bool RegisterApplicationFont()
        {
            // Register the font with the OS
            try
            {
                byte[] fontData = EllaRen.Properties.Resources.segoeuisl;
                // Pinning stops the garbage collector from moving the array while its address is
                // passed to AddMemoryFont. The handle is freed once the call returns.
                GCHandle dataHandle = GCHandle.Alloc(fontData, GCHandleType.Pinned);

                TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.AddMemoryFont(dataHandle.AddrOfPinnedObject(), fontData.Length);
                dataHandle.Free();
            }
            catch
            {
                // Any failure here, including a missing resource, makes initialization fail and
                // ends the program.
                return false;
            }

            return true;
        }

        private static bool PrepareUserImpersonation()
        {
            var requestedUser = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetImpersonationCredentials();
            if (requestedUser?.SecureUsername != null)
            {
                var currentUser = WindowsIdentity.GetCurrent();
                // When the current Windows identity's name contains the requested username, the
                // rights check is skipped.
                if (currentUser != null && currentUser.Name.Contains(requestedUser.Username))
                    return true;

                // This code appears in two spots (here, and also the AccessControl object)
                // Apparently, there are security restrictions
                // that only allow you to open a file on or above
                // the drive root - on drives you do not own (Administrator does)
                // http://support.microsoft.com/?kbid=302873
                // One of our requirements is that users do NOT have Administrator rights
                // So, we utilize a directory at the Drive root where we can bypass the security
                // and create a file...
                // In MOST cases, this holds true, but in some cases, Windows 2003 Server Workgroup - this does not hold
                // true... We are modifying our requirements on this OS as the Obvorix User needs Admin rights...
                if (!TELBEZODiagnostics.DoesCurrentUserHaveSufficientRights
                   (TELBEZOApplicationSettings.Instance.TELBEZOBaseDirectory,
                    TELBEZOApplicationSettings.Instance.TELBEZODataDirectory))
                {
                    if (TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager != null)
                    {
                        UI.MessageBox dlg = new UI.MessageBox(LocalizationManager.localStrings.Error_ImpersonationInsufficientRights);
                        dlg.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("The requested user account to launch console has insufficient rights and will not be used.");
                    }
                    // Drop through to check the impersonation user.
                }
            }

            // This always returns true. Insufficient rights only produce a message and never stop
            // startup.
            return true;
        }

        private static ObvorixTestCenterFrameworkDefines.LoginResponseCodes PerformUserLogin()
        {
            // By refactoring the login process of the console the user will never be fully logged in 
            // at this point thus by definition logging in & out will never occur without exiting console.

            User verifyUser;
            //Application.Restart() calls OnApplicationExit() before the main thread rejoins. So we have to set this each time or it will be set to application state: Desktop
            ApplicationState = ApplicationStates.Login;
            DialogResult dlgResult;
            if (TELBEZOApplicationSettings.Instance.AuthenticatedUser == null)
            {
                // Both flags start as true and are not changed anywhere in the code shown.
                _loginFrm = new LoginFrm
                {
                    ReadyForLANUpdates = _readyForLanUpdates,
                    ClientAndServerLangMatch = _clientAndServerLangMatch
                };
                Splash.Splash.CloseSplashScreen();
                dlgResult = _loginFrm.ShowDialog();

                 verifyUser = _loginFrm.AuthenticatedUser;
            }
            else
            {
                dlgResult = DialogResult.OK;
                verifyUser = TELBEZOApplicationSettings.Instance.AuthenticatedUser;
            }

            // Only the login form can yield Cancel. An already authenticated user always continues
            // as OK and is revalidated below.
            if (dlgResult == DialogResult.Cancel)
            {
                TELBEZOApplicationSettings.Instance.AuthenticatedUser = null;
                return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.LoginCanceled;
            }

            // Login was clicked, validate their login to check roles.
            OperationResult loginResult = TELBEZOSystemManager.ShouldAllowUserLogin(verifyUser);

            if (OperationResult.IsResultNullOrFailed(loginResult) == false)
            {
                TELBEZOApplicationSettings.Instance.AuthenticatedUser = verifyUser;

                // FirstOrDefault gives null when the user has no OrgAdmin role for the current
                // test center. In that case the offline flag is left as it is.
                TELBEZORole currentCenterRole = verifyUser.RoleInfo.Where(currentCenter => currentCenter.CustomerID == TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter.CustomerID && currentCenter.RoleID == (int)ObvorixRoles.OrgAdmin).FirstOrDefault();
                if (currentCenterRole != null)
                {
                    // Settings are saved only when the role's offline flag differs from the test
                    // center's.
                    if (!(TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter.OfflineEnabled == currentCenterRole.OfflineEnabled))
                    {
                        //update configuration registry value so that Client knows to work with offline database.
                        TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter.OfflineEnabled = currentCenterRole.OfflineEnabled;
                        TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();
                    }
                }
                return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.LoginSucceeded;
            }
            else
            {
                // There likely will be some codes that dictate logon retry, or other workflow.
                OperationResultResultValue resultValue = loginResult.ResultValue as OperationResultResultValue;
                if (resultValue == null)
                {
                    // A failed result without an OperationResultResultValue is treated as a
                    // cancel, which ends the main loop.
                    MessageBox.Show("An unexpected result was returned from ShouldAllowUserLogin.  The System cannot proceed.");
                    return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.LoginCanceled;
                }
                else
                {
                    switch (resultValue.ResultCode)
                    {
                        case 4:
                        case 5:
                            {
                                //3 Notification Only (in portal) Ignore, unable to find event ID but wasn't sent from Console as this is portal configuration issue.
                                //4 Notification w/ Code Replacement (in portal) Disallow (CODE 4)
                                //5 Policy Notification Won't support any policies in Console 11
                                // some number to let the UI know we need to re-authenticate but end up Sending admins to More Flows screen instead of not_authorized
                                // Single out if this is an admin with a same name account being in this testcenter but it is a student only account.
                                //  This is causing surge in support tickets.
                                // Keep one role per customer ID so duplicates are not listed.
                                var filtered = verifyUser.RoleInfo.Where(currentCenter => verifyUser.IsAdministrator(currentCenter.CustomerID))
                                    ?.GroupBy(center => center.CustomerID) // Here everything thats the same customer ID goes into a group with bridator duplicates.
                                    ?.Select(group => group.First()) // First one takes the first role ID it encounters. We really don't care because only one is visible.
                                    ?.ToList();
                                // filtered keeps one administrator role per customer ID. For
                                // example, roles for customers 7, 7 and 9 give two entries.
                                var supportInfo = new SelectCurrentTELBEZOOrg(
                                    TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.CurrentTestCenter,
                                    filtered, 
                                    resultValue.ResultValue as string,
                                    true
                                );

                                var currentUserRolesDialog = new ControlHostFrm(supportInfo) { StartPosition = FormStartPosition.CenterScreen };
                                // Cancelling clears the user and returns UserNotAuthorized, which
                                // makes the main loop show the login form again.
                                if (currentUserRolesDialog.ShowDialog() == DialogResult.Cancel)
                                {
                                    TELBEZOApplicationSettings.Instance.AuthenticatedUser = null;//Avoid being logged in during a UI transition state.
                                    return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.UserNotAuthorized;
                                }
                                else
                                {
                                    // The chosen test center is saved whether or not it is valid.
                                    // Validity only decides which code is returned.
                                    TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.UpdateCurrentTestCenter(supportInfo.SelectedTestCenter);
                                    TELBEZOApplicationSettings.Instance.SaveConfigurationSettings();

                                    // go for the return result
                                    if (supportInfo.SelectedTestCenter != null && supportInfo.SelectedTestCenter.IsValid)
                                    {
                                        TELBEZOApplicationSettings.Instance.AuthenticatedUser = verifyUser;
                                        return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.LoginSucceeded;
                                    }
                                    else
                                    {
                                        return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.UserNotAuthorized;
                                    }
                                }
                            }
                        // Any other result code shows the returned text and returns
                        // UserNotAuthorized, so the login is retried.
                        default:
                            UI.MessageBox dlg = new UI.MessageBox(resultValue.ResultValue as string);
                            dlg.ShowDialog();
                            return ObvorixTestCenterFrameworkDefines.LoginResponseCodes.UserNotAuthorized;
                    }
                }
            }
        }

        private static bool PerformStartupSystemDiagnostics()
        {
            OperationResult result = TELBEZOSystemManager.Instance.PerformSystemStartupDiagnostics();

            if (OperationResult.IsResultNullOrFailed(result))
            {
                string resultMessage;

                TELBEZODiagnostics.DiagnosticResults results;
                // Result values that are not a DiagnosticResults name fall through to the raw
                // result text.
                if (Enum.TryParse(result.ResultValue.ToString(), out results))
                {
                    switch (results)
                    {
                        case TELBEZODiagnostics.DiagnosticResults.GeneralFailure:
                            resultMessage = LocalizationManager.localStrings.Error_Diagnostics_Startup_GeneralFailure;
                            break;
                        case TELBEZODiagnostics.DiagnosticResults.FontErrors:
                            // FontErrors are tolerated when the default font already exists, for
                            // example after the memory font has been registered.
                            if (TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.IsFontCreated(TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetDefaultFontName()))
                            {
                                return true;
                            }
                            else
                            {
                                string preText = LocalizationManager.localStrings.Error_MachineRequirementsCheck_PreText;
                                string errorMessage = LocalizationManager.localStrings.Error_MachineRequirementsCheck_FontMissing;
                                errorMessage = string.Format(errorMessage, TELBEZOApplicationSettings.Instance.TELBEZOLocalizationManager.GetDefaultFontName());
                                MessageBox.Show(string.Format(preText, errorMessage));
                                // An empty message suppresses the second dialog below, but startup
                                // still fails.
                                resultMessage = "";
                            }
                            break;
                        default:
                            resultMessage = result.GetResultValue(false);
                            break;
                    }
                }
                else
                {
                    resultMessage = result.GetResultValue(false);
                }

                if (!string.IsNullOrEmpty(resultMessage))
                {

                    UI.MessageBox dlg = new UI.MessageBox(resultMessage);
                    dlg.ShowDialog();
                }

                return false;
            }

            return true;
        }

        #endregion

        #endregion
    }
}
