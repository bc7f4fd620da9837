using Obvorix.Driver.Common;
using Obvorix.Driver.Data.Api;
using log4net;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Obvorix.Driver.BusinessLogic
{
    /// <summary>
    /// State is mostly static, so a second processor shares the manager, start data, browser and
    /// finish event of the first.
    /// </summary>
    public class ExamProcessor
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ExamProcessor));
        private static readonly object Lockobj = new object();

        public static ExamManager ExamManager { get; set; }
        public static ExamStartData StartExamData { get; set; }
        /// <summary>
        /// This event is created unsignalled once per process and reset at each StartExam, so
        /// every exam waits for its own browser.
        /// </summary>
        public static ManualResetEvent ChromeFinishedEvent = new ManualResetEvent(false);

        // private browser form variables
        private WebServer _nancyServer;
        private static ISecureBrowser _secureBrowser;
        private Exception _browserError;

        public ExamProcessor(ExamStartData startData)
        {
            StartExamData = startData;
            Logger.SetCandidateExamId(
                StartExamData.CandidateExamID, 
                StartExamData.QAMode ? log4net.Core.Level.Debug : log4net.Core.Level.Info
                );
            Log.Debug(JsonConvert.SerializeObject(StartExamData));
        }

        public bool ExamDisposed { get; set; }



        /// <summary>
        /// Closes and kills all the processes. This is time sensitive so that we put a strict time limit on the final cleanup steps
        /// to ensure that nothing hangs. 
        /// </summary>
        public void Dispose()
        {
            Log.Info("SecureBrowser Disposing");
            // Lockdown is released before the form is disposed, so the machine is not left locked
            // when the form goes away.
            if (_secureBrowser != null)
            {
                if (_secureBrowser.IsLockedDown)
                {
                    _secureBrowser.ReleaseLockdown();
                }

                if(!_secureBrowser.IsDisposed)
                {
                    _secureBrowser.Dispose();
                }
            }

            Log.Info("Processor Disposing Driver Web Server");
            if (_nancyServer != null)
            {
                if (_nancyServer.IsRunning)
                {
                    _nancyServer.Dispose();
                }

                _nancyServer = null;
            }

            Log.Info("Processor Disposing Secure Browser");
            // if the exam has an error thrown, we should alert the VCE that we have an error.
            if ((ExamManager?.Exam?.Error).GetValueOrDefault())
            {
                throw new ApplicationException("Unable to complete exam due to error having been logged.");
            }

            // Notepad processes are left alone in QA mode, and any other run kills every notepad
            // process on the machine.
            if (StartExamData?.QAMode != true)
            {
                KillNotepad();
            }

            Log.Info("Processor Disposing Exam ExamManager");

            ExamDisposed = true;
        }

        /// <summary>
        /// Loads the secure browser form from the versioned SecureBrowser folder on the file system.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private static ISecureBrowser LoadSecureBrowser(int version = 25)
        {
            string currentFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Allow overriding the version number at launch via registry
            version = StartExamData.SecureBrowserOverRide > 0 ? StartExamData.SecureBrowserOverRide : version;
            // The path climbs two folders above this assembly's folder, so the versioned
            // SecureBrowser folders must sit beside the install root.
            var secureBrowserAssembly = Assembly.LoadFrom(
                currentFolder + $"\\..\\..\\SecureBrowser{version}\\SecureBrowser.dll"
                );

            Log.Info($"Secure Browser loaded **Version {secureBrowserAssembly.GetName().Version}");
            // Only the first exported type whose name contains LockdownBrowserFormCEF is created,
            // and the result is null when none matches.
            foreach (var lbform in secureBrowserAssembly.GetExportedTypes()
                .Where(ty => ty.Name.IndexOf("LockdownBrowserFormCEF", StringComparison.InvariantCultureIgnoreCase) > -1)
                .Select(ty => (ISecureBrowser)Activator.CreateInstance(ty)))
            {
                Log.Info("Created an instance of the Obvorix Secure Browser form");
                return lbform;
            }

            return null;
        }

        public void StartNancyServer(int port = 44301)
        {
            Log.Info("Attempting to launch Web Server");

            _nancyServer = new WebServer(new Uri("https://localhost/"));
            _nancyServer.Start(port);

            Log.Info("Web Server Launched with URI " + WebServer.WebUri);
        }

        public void StartExam()
        {
            ChromeFinishedEvent.Reset();
            try
            {
                Log.Debug($"\r\nStartExamData:\r\n{JsonConvert.SerializeObject(StartExamData, Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore })}\r\n");

                // start listening for client-side api calls (AJAX) on the port listed
                StartNancyServer();

                // default start to the tutorial
                string startUri = WebServer.WebUri + "Tutorial/";

                // handle manager
                Log.Info("ExamManager initializing");
                ExamManager = new ExamManager();
                if (ExamManager.Exam == null)
                {
                    throw new FileLoadException("ExamManager failed to load Exam");
                }

                // handle launch pages
                if ((StartExamData.IsSurvey && string.IsNullOrEmpty(ExamManager.Exam.TutorialDirectory))
                    || StartExamData.UseDefaultBrowser
                    || StartExamData.SpecificItems != null
                    )
                {
                    startUri = WebServer.WebUri + "StartExam/";
                }

                Log.Info("Finished Processing Assessment File");

                Log.Info("Preparing CEF Form");
                // start exam
                if (Utilities.IsNarratorRunning && StartExamData.IsADAExam)
                {
                    Utilities.CloseChrome();
                    var chromeProcess = new ProcessStartInfo
                    {
                        FileName = Path.Combine(Utilities.ProgramFilesPath, @"Google\Chrome\Application\chrome.exe"),
                        Arguments = "--kiosk --ignore-certificate-errors --disable-gpu --disable-session-crashed-bubble --disable-settings-window --disable-restore-background-contents --disable-session-storage --disable-sync --disable-web-security --disable-plugins --restore-last-session=0 " + startUri
                    };
                    var proc = new Process
                    {
                        StartInfo = chromeProcess,
                        EnableRaisingEvents = true
                    };

                    proc.Exited += (sender, args) =>
                    {
                        ChromeFinishedEvent.Set();
                    };

                    proc.Start();
                }

                // open default browser if QA mode, or specified in registry
                else if (StartExamData.QAMode && StartExamData.UseDefaultBrowser)
                {
                    var proc = new Process
                    {
                        StartInfo = new ProcessStartInfo(startUri),
                        EnableRaisingEvents = true
                    };

                    proc.Start();
                }
                // else open the Secure Browser / Kiosk
                else
                {
                    // allow overriding the secure-browser version from registry when started via the Session Launcher
                    int sbVersion = StartExamData.IsLauncherStart && StartExamData.SecureBrowserOverRide > 0
                        ? StartExamData.SecureBrowserOverRide
                        : ExamManager.Exam.SecureBrowserVersion;
                    // Capture the outer QA mode from the outside at the time that this code is run so that we have consistent QA behavior
                    //  always enable the lockdown functionality unless we are running in QA mode without lockdown enabled. 
                    var isLockdownEnabled = !StartExamData.QAMode || StartExamData.QALockdownEnabled;
                    var isQaMode = StartExamData.QAMode;

                    // The form runs bridator own message loop on a separate thread with a fixed en-us
                    // culture, so StartExam can wait on the event.
                    // A failure on that thread, such as a lockdown that does not engage, ends the wait and
                    // is thrown from StartExam after the cleanup.
                    var browserThread = new Thread(() =>
                    {
                        try { SetUpSecureBrowser(startUri, sbVersion, isLockdownEnabled, isQaMode); }
                        catch (Exception ex) { _browserError = ex; ChromeFinishedEvent.Set(); }
                    })
                    {
                        CurrentCulture = new CultureInfo("en-us"),
                        CurrentUICulture = new CultureInfo("en-us")
                    };
                    browserThread.Start();
                }

                Log.Info("Exam Loaded and Started");
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("An Exception was thrown ending the exam.\r\n{0}", ex));
                // Disposal is guarded by ExamDisposed under a lock, so this call and the later one
                // run the cleanup at most once.
                _secureBrowser_Disposed();
                throw;
            }
            // This blocks the caller until the kiosk process exits, the secure browser form is
            // disposed, or a disposal sets the event.
            ChromeFinishedEvent.WaitOne();
            _secureBrowser_Disposed();
            if (_browserError != null)
                throw _browserError;
            return;

        }

        private void SetUpSecureBrowser(string startUri, int sbVersion, bool isLockdownEnabled, bool isQaMode)
        {
            _secureBrowser = LoadSecureBrowser(sbVersion);
            _secureBrowser.URL = startUri;
            // When the form is disposed it signals the event, which releases the wait in
            // StartExam.
            _secureBrowser.Disposed = (sender, args) => ChromeFinishedEvent.Set();

            Log.Info("CEF Form Prepared");
            // Lockdown the machine so that profile is switched to the lockdown user.
            // Trying to do this after the browser starts up causes a disconnect and thus defeats the 
            // purpose of the browser.Disposed event above and leaves the browser hanging. 
            if (isLockdownEnabled)
            {
                Log.Info("Preparing Secure Browser");

                // try for 12 seconds
                var lockDownWait = DateTime.Now;
                var isSecure = false;

                Log.Info("Initiating the Obvorix Lockdown");
                // Lockdown comes before the form is shown, because a later profile switch drops
                // the Disposed hook and leaves the browser hanging.
                _secureBrowser.LockdownMachine(true);
                // This loop polls without sleeping until the browser reports lockdown, and it
                // throws after more than 12 seconds; StartExam then throws it to its caller.
                while (!isSecure)
                {
                    if (!_secureBrowser.IsLockedDown)
                    {
                        if ((DateTime.Now - lockDownWait).TotalSeconds > 12)
                        {
                            throw new System.TimeoutException("Unable to engage Secure Browser in reasonable time.");
                        }
                        continue;
                    }
                    isSecure = true;
                }

            }

            Log.Info("Showing the Secure Browser Form");
            // The argument is true outside QA mode and false in QA mode.
            _secureBrowser.ShowBrowser(!isQaMode);

            _secureBrowser.SetSWFPath("document.getElementsByTagName('iframe')[0].contentWindow.document.getElementById('flash')");
            // Starts a message loop on this thread without a main form, so the thread keeps
            // running after the form is disposed.
            System.Windows.Forms.Application.Run();
        }

        private void KillNotepad()
        {
            var lockdownBrowserProcesses = Process.GetProcessesByName("notepad");
            Log.Info(string.Format(
                "ExamProcessor noticed {0} instances of notepad.exe running after an exam.",
                lockdownBrowserProcesses.Length
                ));
            foreach (var p in lockdownBrowserProcesses)
            {
                try
                {
                    p.Kill();
                }
                catch (Exception ex)
                {
                    Log.Error("ExamProcessor was not able to kill notepad processes while disposing.", ex);
                }
            }
        }

        public ExamResultData GetResult()
        {
            Log.Info("Processor Getting Results");
            ExamProcessor.ExamManager = ExamProcessor.ExamManager ?? new ExamManager();
            Log.Info("Processor Finished Getting Results");
            return ExamProcessor.ExamManager.GetResults();
        }

        /// <summary>
        /// Determine if the exam is actually available on the machine before firing off the rest of the VCE to
        /// allow us to call into the driver to begin an exam that isn't already downloaded. 
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public static bool IsExamAvailable(string courseId)
        {
            Log.Info("Processor Testing if Exam Available");
            try
            {
                // An exam counts as available only when bridator folder holds Assessment.xml.
                if(File.Exists(
                        Path.Combine(Directories.ExamContentPath, courseId, "Assessment.xml")
                        ))
                {
                    Log.Info("Processor Finished Testing if Exam Available");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error Checking Exam Availability: " + ex.Message, ex);
            }
            
            Log.Error(string.Format(
                "Exam {0} was not available. File checked: {1}", 
                courseId, 
                File.Exists(
                    Path.Combine(Directories.ExamContentPath, courseId, "Assessment.xml")
                    )
                ));
            return false;

        }

        private void _secureBrowser_Disposed()
        {
            lock (Lockobj)
            {
                if (!this.ExamDisposed)
                {
                    Log?.Info("Processor Handling Secure Browser Disposal");
                    this.Dispose();
                    ChromeFinishedEvent?.Set();
                }
            }
        }
    }
}
