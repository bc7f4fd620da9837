/*
 * Hosts a CefSharp browser in a maximized WinForms window. When the form loads, Navigate builds a
 * ChromiumWebBrowser for Link, attaches the menu, download and keyboard handlers, and shows a
 * splash screen until the first page finishes loading. Once loading ends, the page gets the
 * machine name, the Compass URLs and the starting zoom, and, when Windows is in high contrast, the
 * system colors through localStorage. Other code drives the window through Exit, HideWindow,
 * CloseWindow, ShowWindow and DirectorySelectDialog; each reruns itself on the UI thread when
 * called from another thread and returns null or a selected path. Closing the form may report exam
 * completion before the application exits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Common.Web;
using Obvorix.Compass.Handlers;
using CefSharp;
using CefSharp.WinForms;
using log4net;
using Microsoft.Win32;
using Common;
using Common.Web.Services;

namespace Obvorix.Compass.Forms
{

    public class WebFrm : Form
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WebFrm));
        /// <summary>
        /// Set by each constructor, so it points at the most recently created form;
        /// WebFrm_FormClosed calls Exit and CloseWindow through it.
        /// </summary>
        public static WebFrm Instance;
        /// <summary>
        /// Ensures the Language cookie for Link is deleted only at the first main-frame load start
        /// of this form.
        /// </summary>
        private bool langCookieCleared = false;
        /// <summary>
        /// Navigate creates this only when Link is non-empty, so Link must be set before the first
        /// Navigate, or this is still null when its properties are set.
        /// </summary>
        public ChromiumWebBrowser ChromeBrowser;
        private ChromiumWebBrowser webBrowserCtl;
        private IContainer components = null;
        /// <summary>
        /// Static, so setCompassUrls and the starting zoom are applied once per process, after the
        /// first finished load of any WebFrm.
        /// </summary>
        private static bool _defaultSet = false;
        /// <summary>
        /// Limits the hidden-start sizing in Navigate to the first call.
        /// </summary>
        private bool _firstNavigateCall = true;
        private bool _hideByDefault { get; set; }
        public long CandidateId { get; set; }
        /// <summary>
        /// Start address; it is also the cookie URL for the Language deletion and for
        /// onDemandLabManagerUrl, and it is sent with cloud exam completion.
        /// </summary>
        public string Link { get; set; } = string.Empty;
        public string ScoreReportURL { get; set; }
        public string DriverName { get; set; }
        public bool IsAutomationRunning { get; set; }
        public string UseExamHubInd { get; set; } = string.Empty;
        public object Data { get; set; } = null;

        /// <summary>
        /// One handler instance for this form's browser, so the zoom value seeded after load is the
        /// one the shortcuts step from.
        /// </summary>
        public KeyboardHandler _keyboardHandler = new KeyboardHandler();
        /// <summary>
        /// Recorded only on a hidden first Navigate; otherwise it stays 0 by 0, which as a
        /// MinimumSize imposes no minimum.
        /// </summary>
        private Size _originalSize;

        /// <summary>
        /// nCmdShow values for the Win32 ShowWindow import below.
        /// </summary>
        private const int SW_SHOW = 5;
        private const int SW_MINIMIZE = 6;
        private const int SW_MAXIMIZE = 3;
        private const int SW_RESTORE = 9;
        [DllImport("User32")]
        private extern static int SetForegroundWindow(IntPtr hwnd);
        /// <summary>
        /// Overloads by parameter list with the public ShowWindow(string) method, which does
        /// something else.
        /// </summary>
        [DllImport("User32.DLL")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Initializes a new instance of the <see cref="WebFrm"/> class.
        /// </summary>
        public WebFrm(bool hideByDefault = false)
        {
            InitializeComponent();
            // Starts with an empty control collection, so the browser that Navigate adds is the
            // form's only child.
            Controls.Clear();
            Instance = this;
            _hideByDefault = hideByDefault;

            // Subscribe to Accessibility Events, to apply color scheme for High Contrast
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(checkForHighContrast);
            // Both events lead to page colors being reapplied: UserPreferenceChanged through
            // checkForHighContrast, SystemColorsChanged through colorsChanged.
            this.SystemColorsChanged += new EventHandler(colorsChanged);
        }
        /// <summary>
        /// Apply High Contrast Settings
        /// </summary>
        private void applyHighContrast()
        {
            // The color values are sent to the main frame before enableHighContrast() is.
            updateColors();
            ChromeBrowser.GetMainFrame().ExecuteJavaScriptAsync("enableHighContrast();");
        }
        /// <summary>
        /// Disable High Contrast Settings
        /// </summary>
        private void disableHighContrast()
        {
            ChromeBrowser.GetMainFrame().ExecuteJavaScriptAsync("disableHighContrast();");
        }

        /// <summary>
        /// Execute JavaScript to re-apply colors
        /// </summary>
        private void colorsChanged(object sender, EventArgs e)
        {
            // Removes elements with the highContrast class, which needs jQuery on the page, then
            // reapplies the colors whether or not high contrast is on.
            string script = @"
            $('.highContrast').remove();";
            ChromeBrowser.GetMainFrame().ExecuteJavaScriptAsync(script);
            applyHighContrast();
        }

        /// <summary>
        /// Convert color to RGB code
        /// </summary>
        private string getRGB(System.Drawing.Color color) 
        { 
            // Formats each channel as two upper-case hex digits: R 255, G 10, B 0 gives #FF0A00.
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"); 
        }

        /// <summary>
        /// update colors for System Color Scheme
        /// </summary>
        private void updateColors()
        {
            string Window = getRGB(SystemColors.Window); 

            string WindowText = getRGB(SystemColors.WindowText);

            string LinkColor = getRGB(SystemColors.HotTrack);

            string FocusColor = getRGB(SystemColors.Highlight);

            string ButtonBackground = getRGB(SystemColors.Control);

            string ButtonText = getRGB(SystemColors.ControlText);

            string Disabled = getRGB(SystemColors.GrayText);

            // The placeholders follow the argument order, so ButtonText is {4} and
            // ButtonBackground is {5}, the reverse of the order the variables are declared above.
            var script = string
                .Format
                (
                    "localStorage.setItem('Window', '{0}'); localStorage.setItem('WindowText', '{1}'); localStorage.setItem('LinkColor', '{2}'); " +
                    "localStorage.setItem('FocusColor', '{3}'); localStorage.setItem('ButtonText', '{4}'); localStorage.setItem('ButtonBackground', '{5}'); " +
                    "localStorage.setItem('Disabled', '{6}');", 
                    Window, WindowText, LinkColor, FocusColor, ButtonText, ButtonBackground, Disabled
                );

            ChromeBrowser.GetMainFrame().ExecuteJavaScriptAsync(script);
        }

        /// <summary>
        /// Check to see if user is using High Contrast mode in Windows
        /// </summary>
        private void checkForHighContrast(object sender, EventArgs e)
        {
            // Any user preference change lands here, so high contrast is applied or disabled again
            // even when an unrelated setting changed.
            if (SystemInformation.HighContrast) 
            { 
                // High Contrast
                applyHighContrast();
            } 
            else 
            {
                disableHighContrast();
            }
        }

        /// <summary>
        /// Raises the LoadEvent
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>Load the URI after the form is loaded.</remarks>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after the Load event handlers, so Link and the hide option must be set before
            // the form is shown.
            Navigate();
        }


        
        /// <summary>
        /// Raises the ClosedEvent
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // Clear the cookies and cache
            try
            {
                // Neither call is awaited; if either throws, base.OnClosed is skipped and only the
                // error is logged.
                ChromeBrowser.GetDevToolsClient().Storage.ClearDataForOriginAsync("*", "all");
                ChromeBrowser.GetCookieManager().DeleteCookies(null, null);
                base.OnClosed(e);
            }
            catch (Exception)
            {
                Log.Error("Unable to correctly close the CEF browser session.");
            }
        }

        /// <summary>
        /// Load the Page based on the Link.
        /// </summary>
        public void Navigate()
        {
            if (!String.IsNullOrEmpty(Link))
            {
                ChromeBrowser = new ChromiumWebBrowser(Link);
                // Records the start address for other code; Browser_AddressChanged updates it on
                // later navigations.
                TELBEZOApplicationSettings.Instance.CurrentBrowserUrl = Link;
            }

            ChromeBrowser.IsAccessible = true;
            ChromeBrowser.AccessibleName = "Obvorix Console";
            ChromeBrowser.AccessibleDescription = "Certification Exam Software Management";

            // Register for when the ChomeBrowser address changed.
            ChromeBrowser.AddressChanged += Browser_AddressChanged;

            // Clean up the Re-click button menu
            ChromeBrowser.MenuHandler = new MenuHandler();
            // Register to Monitor Downloads
            ChromeBrowser.DownloadHandler = new DownloadHandler();
            // Handle Keyboard events (Ctrl + or Ctrl -)
            ChromeBrowser.KeyboardHandler = _keyboardHandler;

            // Each call subscribes the handlers again and adds the current ChromeBrowser to
            // Controls.
            Controls.Add(ChromeBrowser);

            // When the form starts hidden, the browser stays invisible until the first load
            // finishes, and it keeps a minimum height of 1440 at the form's minimum width until
            // the saved size is restored.
            if (_hideByDefault && _firstNavigateCall)
            {
                // Only make this call on first navigate
                ChromeBrowser.Visible = false;
                _firstNavigateCall = false;

                _originalSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height);
                ChromeBrowser.MinimumSize = new Size(this.MinimumSize.Width, 1440);
            }

            Invalidate();
            // Captured by the loading handler below: true means no splash is open, so the splash
            // is closed there only when this call showed it.
            bool isSplashClosed = true;
            if (TELBEZOApplicationSettings.Instance.SignalRClient == null)
            {
                Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading; Splash.Splash.ShowSplashScreen();
                isSplashClosed = false;
            }

            ChromeBrowser.FrameLoadStart += (sender, args) =>
            {
                // Raised on a CEF thread at the start of each frame load; only the first main
                // frame triggers the deletion.
                if (args.Frame.IsMain && !langCookieCleared)
                {
                    langCookieCleared = true;
                    ChromeBrowser.GetCookieManager().DeleteCookies(Link, "Language");
                }
            };

            ChromeBrowser.LoadingStateChanged += (sender, args) =>
            {
                try
                {
                    // Called at both the start and the end of loading, so setMachineName and the
                    // lab manager cookie are sent twice for each page load.
                    SetDefaultCookies();

                    // Wait for the Page to finish loading
                    if (!args.IsLoading)
                    {
                        // Apply High contrast settings if present
                        if (SystemInformation.HighContrast)
                            applyHighContrast();

                        if (!isSplashClosed)
                        {
                            Splash.Splash.CloseSplashScreen();
                            isSplashClosed = true;
                        }

                        //Make sure to execute Javascript from the UI thread
                        this.Invoke(new MethodInvoker(() =>
                        {
                                // Makes a hidden-start browser visible at the end of every load.
                                ChromeBrowser.Visible = true;
                                if (!_defaultSet)
                                {
                                    // The registry URLs are placed inside single quotes in the
                                    // script text.
                                    ChromeBrowser.ExecuteScriptAsync(@"setCompassUrls('" + RegistryUtilities.ConsoleUrl + "', '" + RegistryUtilities.UpdateServiceUrl + "')");
                                    _defaultSet = true;
                                    // Seeds the keyboard handler with 0.5 for the JPN language
                                    // code, else 0; one Ctrl plus then gives 1.0 or 0.5.
                                    _keyboardHandler._zoomLevel = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode == "JPN" ? 0.5 : 0;
                                    ChromeBrowser.SetZoomLevel(_keyboardHandler._zoomLevel);
                                }

                        }));

                        //Keep Width & Height Restraints for only the first 5 seconds after Load has been finished - Helps deal with render/paint issues with CEF
                        Thread t = new Thread(new ThreadStart(() => 
                        {
                            Thread.Sleep(5000);

                            try
                            {
                                // These are checked from the worker thread; the form can still be
                                // disposed before Invoke runs, which the catches below absorb.
                                if (!IsDisposed && Visible)
                                {
                                    this.Invoke(new MethodInvoker(() =>
                                    {
                                        ChromeBrowser.MinimumSize = _originalSize;
                                    }));
                                }
                            }
                            catch (ObjectDisposedException) { } // Ignore
                            catch (InvalidOperationException) { } // Ignore
                        }));

                        // A new thread is built on every finished load but started only for a
                        // hidden-start form, restoring _originalSize 5 seconds later.
                        if (_hideByDefault)
                        {
                            t.Start();
                        }

                        // Replaces window.external in the page with an object whose
                        // IsSecureBrowser is true, after every finished load.
                        const string script = "window.external = { IsSecureBrowser: true };";
                        ChromeBrowser.ExecuteScriptAsync(script);
                    }
                }
                catch (ObjectDisposedException)
                {
                    //Unfortuantely we can miss calls to our LoadingState event which causes the page to load behind the Console
                    //Trying to execute JS at this point invokes an exception b/c the Control is no longer there
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            };

            // Place the Focus in the ChromeBrowser control to allow User to tab through controls.
            ChromeBrowser.Focus();

        }

        /// <summary>
        /// Exits the Application
        /// </summary>
        public string Exit(bool isUIEvent = false)
        {
            if (InvokeRequired)
            {
                try
                {
                    // When called from another thread, Exit reruns itself on the UI thread and
                    // returns null; an Invoke failure is logged and also yields null.
                    return (string)Invoke(new Func<string>(() => Exit(isUIEvent)));
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to Close CEF window. " + ex.Message, ex);
                    return null;
                }
            }

            try
            {
                // Forces the browser closed, then exits the application even if that step threw.
                ChromeBrowser.GetBrowser().CloseBrowser(true);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            
            Application.Exit();

            return null;
        }

        /// <summary>
        /// Handles navigation to the close or help address.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AddressChangedEventArgs" /> instance containing the event data.</param>
        private void Browser_AddressChanged(object sender, AddressChangedEventArgs e)
        {

            try
            {
                TELBEZOApplicationSettings.Instance.CurrentBrowserUrl = e.Address;

                // Matches Close anywhere in the address, ignoring case, for example a path ending
                // in /CloseSession; the Help check below runs independently, so an address
                // containing both words triggers both.
                if (e.Address.IndexOf("Close", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    e.Browser.CloseBrowser(true);
                    // If this handler runs off the UI thread, Exit marshals itself onto it.
                    Exit(true);
                }

                if (e.Address.IndexOf("Help", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    try
                    {
                        // BeginInvoke only posts the help event to the UI thread, so the browser
                        // is closed without waiting for it; errors from either step are ignored.
                        BeginInvoke(new MethodInvoker(() => { ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.LaunchHTMLHelpContent, null); }));                       
                        e.Browser.CloseBrowser(true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to handle browser navigation a this time. " + ex.Message, ex);
            }

            // Runs after every address change, outside the try, whether or not a splash was shown.
            Splash.Splash.CloseSplashScreen();
        }

        /// <summary>
        /// Hides the window.
        /// </summary>
        /// <returns></returns>
        public string HideWindow()
        {
            if (InvokeRequired)
            {
                try
                {
                    return (string)Invoke(new Func<string>(HideWindow));
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to Hide CEF window. " + ex.Message, ex);
                    return null;
                }
            }

            // Removes the form's accessible role while it sits off-screen; ShowWindow does not set
            // it back.
            AccessibleRole = AccessibleRole.None;
            // Normal state first so the new Location takes effect; the window is moved off-screen
            // rather than hidden, so it keeps bridator handle.
            this.WindowState = FormWindowState.Normal;

            Location = new Point(-10000, -10000);

            return null;
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        /// <returns></returns>
        public string CloseWindow()
        {
            if (InvokeRequired)
            {
                try
                {
                    return (string)Invoke(new Func<string>(() =>
                    {
                        return CloseWindow();
                    }));
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to Close CEF window. " + ex.Message, ex);
                    return null;
                }
            }

            // The form is hidden, made fully transparent and removed from the taskbar, but it is
            // not closed or disposed.
            Hide();
            this.Opacity = 0;
            this.ShowInTaskbar = false;

            return null;
        }

        public string ShowWindow(string url = null)
        {
            if (InvokeRequired)
            {
                try
                {
                    return (string) Invoke(new Func<string>(() => { return ShowWindow(url); }));
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to Close CEF window. " + ex.Message, ex);
                    return null;
                }
            }

            // The browser's minimum size goes back to _originalSize here, which ends any
            // hidden-start 1440 height before the 5-second thread does.
            WindowState = FormWindowState.Maximized;
            ChromeBrowser.MinimumSize = _originalSize;

            BringToFront();

            // With a url, the splash is left open for Browser_AddressChanged to close; without
            // one, it is closed here.
            if (!String.IsNullOrEmpty(url))
            {
                ChromeBrowser.Load(url);
            }
            else
            {
                Splash.Splash.CloseSplashScreen();
            }

            return null;
        }

        public object DirectorySelectDialog(string updateServicePath)
        {
            if (InvokeRequired)
            {
                try
                {
                    // Returns the chosen folder as a string despite the object return type; if
                    // Invoke fails, the page is refocused and null is returned.
                    return (string)Invoke(new Func<string>(() => { return (string)DirectorySelectDialog(updateServicePath); }));
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to select directory from Webform. " + ex.Message, ex);
                    FocusWebPage();
                    return null;
                }
            }

            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                DialogResult result = fbd.ShowDialog();

                // Only an OK result with a non-blank path yields the path; a cancel or a blank
                // path gives null, and the form is refocused either way.
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    FocusWebPage();
                    return fbd.SelectedPath;
                }
            }

            FocusWebPage();
            return null;
        }

        private void FocusWebPage()
        {
            // Invoke called from the UI thread runs the delegate directly, so this works from both
            // call sites in DirectorySelectDialog.
            this.Invoke(new MethodInvoker(() =>
            {
                this.Focus();
            }));
        }

        /// <summary>
        /// Brings the form forward, focuses the browser, then maximizes and foregrounds the window
        /// through Win32.
        /// </summary>
        private void WebFrm_Shown(object sender, EventArgs e)
        {
            Activate();
            this.BringToFront();

            ChromeBrowser.Focus();
            ActivateApplication();
        }

        private void ActivateApplication()
        {
                ShowWindow(this.Handle, SW_MAXIMIZE);  // Maximize Form
                SetForegroundWindow(this.Handle);      // Move Form to Foreground
        }

        private void WebFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // A cloud exam with a score report URL posts completion to the console; failing
                // that, a cloud exam launch posts to AzureAPI; other cases report nothing.
                if(IsEfhAndExamCompleted())
                {
                    Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading; Splash.Splash.ShowSplashScreen();
                    NotifyExamCompletion();
                    Splash.Splash.CloseSplashScreen();
                }
                else if(TELBEZOApplicationSettings.Instance.IsCompassCloudExamLaunch)
                {
                    AzureAPI.PostCompassCloudExamComplete(System.Environment.MachineName, Link, UseExamHubInd);
                    Splash.Splash.CloseSplashScreen();
                }

                CloseWindow();
                // Instance may be a different WebFrm than this one if several were created.
                Instance.Exit(true);
                Instance.CloseWindow();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            // Reached even if the steps above threw, so the application is told to exit after an
            // error as well.
            Application.Exit();
        }

        private void NotifyExamCompletion()
        {
            // Posted as JSON, with the machine name in upper case.
            var completedExamDetails = new
            {
                CandidateId = this.CandidateId,
                MachineName = System.Environment.MachineName.ToUpper(),
                ScoreReportURL = this.ScoreReportURL,
                DriverName = this.DriverName
            };

            var fullUrl = RegistryUtilities.ConsoleUrl;
            // Targets the ExamComplete path under the console URL from the registry.
            var client = new Client(fullUrl, "Console/LabManager/ExamComplete");

            client.Post(Obvorix.Common.JSONMethods.SerializeObject(completedExamDetails));
        }

        private bool IsEfhAndExamCompleted()
        {
            // Outside Compass Cloud this is always false.
            if (EnvironmentUtilities.IsCompassCloud())
            {
                return !string.IsNullOrEmpty(ScoreReportURL);
            }
            return false;
        }

        /// <summary>
        /// EFH is checked first, so an EFH machine that is also Compass Cloud never gets the lab
        /// manager cookie; the machine name reaches the page through setMachineName and is prefixed
        /// Azure_ in both cloud cases.
        /// </summary>
        private void SetDefaultCookies()
        {
            // If EFH (Exam From Home) then Machine Name is simply "Azure_" + System.Environment.MachineName
            if(EnvironmentUtilities.IsEfh())
                ChromeBrowser.ExecuteScriptAsync(@"setMachineName('Azure_" + System.Environment.MachineName + "')");
            else if(EnvironmentUtilities.IsCompassCloud())
            {
                ChromeBrowser.ExecuteScriptAsync(@"setMachineName('Azure_" + System.Environment.MachineName + "')");

                // The cookie value comes from the LabManagerURL environment variable, and the
                // cookie is skipped while automation runs.
                if (!IsAutomationRunning)
                    ChromeBrowser.GetCookieManager().SetCookie(Link, new Cookie()
                    {
                        Name = "onDemandLabManagerUrl",
                        Value = Environment.GetEnvironmentVariable("LabManagerURL")
                    });
            }
            else
            {
                ChromeBrowser.ExecuteScriptAsync(@"setMachineName('" + System.Environment.MachineName + "')");
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the starting size, the icon from resources, the maximized state, and the
        /// FormClosed and Shown handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebFrm));
            this.SuspendLayout();
            this.AccessibleDescription = "Compass is a tool to take certification exams. ";
            this.AccessibleName = "Compass";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 761);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "WebFrm";
            this.Text = "Compass";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosed += new FormClosedEventHandler(this.WebFrm_FormClosed);
            this.Shown += new EventHandler(this.WebFrm_Shown);
            this.ResumeLayout(false);
        }
    }
}
