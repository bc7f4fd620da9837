/*
 * Hosts a Chromium browser in a Windows Forms window and ties it to a desktop lockdown service.
 * Page script reaches the form through ScriptObj, which is registered on the view as external.
 * ScriptObj's navigate, lockDown, releaseLockDown, setSWFPath and show, hide and close events land
 * in the _ScriptObj_ handlers, which drive the lazily built LockdownServices instance and the
 * window state. Keys and right clicks that the service reports as blocked come back through its
 * events and are replayed into the page by filling placeholders in a script template. A
 * desktop-wide low-level mouse hook filters middle-button input, and a DebugLockdown file on the
 * desktop turns on debug controls, a windowed layout and looser lock options.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Obvorix.Driver.Common;
using Obvorix.Lockdown.API;
using Obvorix.Lockdown.API.UIEvent;
using Obvorix.Lockdown.Common;
using Obvorix.SecureBrowser.Properties;
using CefSharp;
using CefSharp.WinForms;
using log4net;
using mshtml;
using Control = System.Windows.Forms.Control;
using Encryption = Obvorix.Driver.Common.Encryption;

namespace Obvorix.SecureBrowser
{
    /// <summary>
    /// Handlers that touch controls check InvokeRequired and post their work with BeginInvoke,
    /// because they may be called from threads other than the UI thread.
    /// </summary>
    [ComVisible(false)]
    public class LockdownBrowserFormCef : Form, ISecureBrowser
    {
        /// <summary>
        /// Signature of the native hook callback; a negative nCode means the call must be passed
        /// straight on.
        /// </summary>
        private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Handle returned by SetWindowsHookEx, or zero when installation failed. It is static, so
        /// every instance shares it, and OnClosed releases it.
        /// </summary>
        private static int _hHook;
        /// <summary>
        /// Keeps the delegate handed to native code reachable, so the garbage collector cannot
        /// collect it while the hook is installed.
        /// </summary>
        private static HookProc _themouseHook;

        /// <summary>
        /// Left and right Windows and Alt key states are tracked from the service's key events and
        /// fill the winKey and altKey placeholders in _Lockdown_OnKeyPress.
        /// </summary>
        bool _lWinDown;
        bool _rWinDown;
        bool _lAltDown;
        bool _rAltDown;
        private static readonly ILog Log = LogManager.GetLogger(typeof(LockdownBrowserFormCef));
        private const Int32 MouseeventfLeftdown = 0x0002;
        private const Int32 MouseeventfLeftup = 0x0004;

        /// <summary>
        /// Static lock taken by both AsyncLockDown and AsyncReleaseLockDown, so a lock and a
        /// release never run at the same time, across all instances.
        /// </summary>
        public static object AsyncFuncLockObj = new object();
        private Assembly _project = Assembly.GetExecutingAssembly();
        private string _versionNumber = string.Empty;
        /// <summary>
        /// Holds the "un" and "pw" entries that the Lockdown property passes to
        /// Authorization.GetToken when it builds the service.
        /// </summary>
        private StringDictionary _ldServAuthTok = new StringDictionary();

        /// <summary>
        /// Generic virtual key codes. GetKeyValueString reports the left and right Shift, Control
        /// and Alt keys as these values, so the page sees one code per modifier.
        /// </summary>
        public enum VirtualKeyType
        {
            VkShift = 0x10,
            VkControl = 0x11,
            VkMenu = 0x12,
            VkLshift = 0xA0,
            VkRshift = 0xA1,
            VkLcontrol = 0xA2,
            VkRcontrol = 0xA3,
            VkLmenu = 0xA4,
            VkRmenu = 0xA5
        }

        /// <summary>
        /// UI synchronization context captured by the constructor. LockdownMachine and
        /// ReleaseLockdown call Send on it, which runs the work on that thread and blocks the
        /// caller until it finishes.
        /// </summary>
        private static SynchronizationContext _mainContext;
        private Lockdown.API.LockdownServices _lockdown;
        private Settings _settings = new Settings();

        /// <summary>
        /// Builds the controls, wires the ScriptObj events to the handlers below and installs the
        /// mouse hook. In debug mode the navigation controls stay, and if the machine is already
        /// locked the Lockdown button becomes Release. Otherwise those controls are removed from
        /// the form.
        /// </summary>
        public LockdownBrowserFormCef()
        {
            var sw = new Stopwatch();
            sw.Start();

            InitializeComponent();

            // Setup the version number
            var version = _project.GetName().Version;
            _versionNumber = version.ToString();

            // Initialize main thread synchronization context
            _mainContext = SynchronizationContext.Current;

            // Authenticate lock down service
            _ldServAuthTok.Add("un", "YOUR_SERVICE_USERNAME");
            _ldServAuthTok.Add("pw", "YOUR_SERVICE_PASSWORD");

            // Setup defaults
            _bLockedDown = false;
            KeysToNotBlock = new List<string>();
            _pathToFlashObject = string.Empty;

            // Optional XML list of keys to leave unblocked; AdjustLockdownOptions reads it only if
            // the file exists.
            _keysToNotBlockFile = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Obvorix\\Browser Lockdown 2\\cklonbot.xml";

            // setup the script objects
            ScriptObj = new ScriptObj();

            // bind the script objected events
            ScriptObj.navigate += _ScriptObj_Navigate;
            ScriptObj.lockDown += _ScriptObj_LockDown;
            ScriptObj.releaseLockDown += _ScriptObj_ReleaseLockDown;
            ScriptObj.setSWFPath += _ScriptObj_SetSWFPath;
            ScriptObj.showBrowserHostDlg += _ScriptObj_ShowBrowserHostDlg;
            ScriptObj.hideBrowserHostDlg += _ScriptObj_HideBrowserHostDlg;
            ScriptObj.closeBrowserHostDlg += _ScriptObj_CloseBrowserHostDlg;

            SetStyle(ControlStyles.ResizeRedraw, true);

            if (IsDesktopDebug)
            {
                Log.Info("We are running in debug mode");
                if (IsLockedDown())
                {
                    _lockdownBtn.Text = "Release";
                    _lockdownBtn.Width += 20;
                    // Existing Click handlers are stripped first, so the button only releases and
                    // no longer also locks.
                    RemoveClickEvent(_lockdownBtn);
                    _lockdownBtn.Click += btnDisable_Click;
                }
            }
            else
            {
                // Force no navigation controls
                Controls.Remove(_closeBtn);
                Controls.Remove(_tbUrl);
                Controls.Remove(btnGo);
                Controls.Remove(_lockdownBtn);
                Controls.Remove(_versionLbl);
            }

            _versionLbl.Text = _versionNumber;

            // Stored in the static field before hooking, so the delegate outlives this call.
            _themouseHook = MouseHookProc;

            // WhMouseLl with thread id 0 installs a low-level mouse hook for the whole desktop.
            // Such hooks are called on the installing thread, which must keep pumping messages.
            _hHook = SetWindowsHookEx(HookType.WhMouseLl,
                _themouseHook, LoadLibrary("user32.dll"), 0);

            //If SetWindowsHookEx fails.
            if (_hHook == 0)
            {
                // A zero handle means installation failed. The error code is shown to the user,
                // and startup continues without the hook.
                MessageBox.Show("GetLastError: " + GetLastError());
            }
            Log.Info("Lockdown Browser" + _versionNumber + " (switchable(CEF)): startup done");
            sw.Stop();
            Log.Info(string.Format("\n\n\tLockdown initialized in {0} seconds", sw.Elapsed.TotalSeconds));


        }

        /// <summary>
        /// Built on first access with a token made from _ldServAuthTok, and with its key and
        /// right-click events bound to the replay handlers. Setting it to null, as btnDisable_Click
        /// does, makes the next access build a fresh instance with fresh subscriptions.
        /// </summary>
        private Lockdown.API.LockdownServices Lockdown
        {
            get
            {
                if (_lockdown == null)
                {
                    _lockdown = new Lockdown.API.LockdownServices
                    {
                        AuthorizationToken = Authorization.GetToken(
                            _ldServAuthTok
                            ["un"],
                            _ldServAuthTok
                            ["pw"]),

                        MaximizePrimaryWindow = true
                    };
                    _lockdown.OnKeyPress += _Lockdown_OnKeyPress;
                    _lockdown.OnRightClick += _Lockdown_OnRightClick;
                }
                return _lockdown;
            }
            set
            {
                _lockdown = value;
            }
        }

        // public properties

        public ScriptObj ScriptObj { get; set; }

        public string URL { get; set; }

        public List<string> KeysToNotBlock { get; set; }

        /// <summary>
        /// True when a file named DebugLockdown exists on the user's desktop. The result is cached
        /// in Debug on first read, so creating or deleting the file later changes nothing until the
        /// process restarts.
        /// </summary>
        public static bool IsDesktopDebug
        {
            get
            {
                if (!Debug.HasValue)
                {
                    var filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "DebugLockdown");

                    Debug = File.Exists(filename);
                }

                return Debug.Value;
            }
        }

        /// <summary>
        /// With async true, the lock runs through AsyncLockDown on the UI context under
        /// AsyncFuncLockObj. With false, it calls ScriptObj.exeLockDown directly on the calling
        /// thread and takes no lock.
        /// </summary>
        public void LockdownMachine(bool async = true)
        {
            if (async)
            {
                _mainContext.Send(AsyncLockDown, null);
            }
            else
            {
                ScriptObj.exeLockDown();
            }
        }

        /// <summary>
        /// Always goes through the UI context and AsyncFuncLockObj, so the call blocks until
        /// _ScriptObj_ReleaseLockDown has finished.
        /// </summary>
        public void ReleaseLockdown()
        {
            _mainContext.Send(AsyncReleaseLockDown, null);
        }

        // public methods

        public bool IsLockedDown()
        {
            // The lock state is read from ScriptObj, not from _bLockedDown.
            return ScriptObj.IsLockedDown();
        }

        /// <summary>
        /// true selects kiosk mode, which has no control box; false selects the sizable 1024 by 788
        /// debug window. The choice is kept in _windowState, which MaximizeWindow and
        /// setupWebkit_new check later.
        /// </summary>
        public void ShowBrowser(bool isFixed)
        {
            _windowState = isFixed
                ? BrowserShowState.Keosk
                : BrowserShowState.Normal; // kiosk or normal mode

            ShowBrowser(_windowState);
        }

        public void SetSWFPath(string path)
        {
            // Only stores the path. Unlike _ScriptObj_SetSWFPath, it neither strips markers nor
            // creates the browser.
            _pathToFlashObject = path;
        }

        // public event methods

        public event UnlockEventHandler UnlockBrowser;
        public event LockEventHandler LockedDown;

        /// <summary>
        /// Raises LockedDown with null event args; _ScriptObj_LockDown calls it after a successful
        /// lock.
        /// </summary>
        protected virtual void OnLockedDown()
        {
            if (LockedDown != null)
            {
                LockedDown(this, null);
            }
        }

        // Private methods

        public static List<string> GetStringsFromXmlFile(string fileName)
        {
            // Reads the text of each string element under a root ArrayOfString, which is the
            // layout XmlSerializer writes for a List<string>. A null file name throws; a load or
            // parse error is logged and yields an empty list.
            var strings = new List<string>();
            var doc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while it
            // loads.
            doc.XmlResolver = null;

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            try
            {
                // Load the XML file
                doc.Load(fileName);

                // Obtain each of the required XML elements
                var nodes = doc.SelectNodes("ArrayOfString/string");

                // read each strings value into the array
                if (nodes != null)
                    foreach (XmlNode node in nodes)
                    {
                        strings.Add(node.InnerText);
                    }
            }
            catch (Exception ex)
            {
                Log.Error("Secure Browser 37 failed whilst loading strings from an XML file", ex);
            }

            return strings;
        }

        /// <summary>
        /// Releases the shared mouse hook when the form closes. A failure is only logged, so
        /// closing continues.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                UnhookWindowsHookEx(_hHook); // Release the mouse hook
            }
            catch (Exception ex)
            {
                Log.Error($"Secure Browser {ProductVersion} failed to unhook mouse", ex);
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// Passes every event to the next hook except a middle-button up whose down this hook did
        /// not see; that one is swallowed by returning 1. Example: a down sets _middleMousedown,
        /// and the matching up clears it and passes. A second up with no down in between returns 1.
        /// </summary>
        private int MouseHookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes are handed on untouched, as the hook contract requires.
            if (code < 0)
            {
                return CallNextHookEx(_hHook,
                            code, wParam, lParam);
            }

            // For low-level mouse hooks, wParam carries the mouse message id.
            var mouseEventCode = wParam.ToInt32();

            if (mouseEventCode == (Int32)MouseEvents.wmMBUTTONDOWN)
            {
                _middleMousedown = true;
            }
            var passthrough = true;
            if (mouseEventCode == (Int32)MouseEvents.wmMBUTTONUP)
            {
                if (!_middleMousedown) passthrough = false;
                _middleMousedown = false;
            }
            if (!passthrough) return 1;
            return (CallNextHookEx(_hHook,
                           code, wParam, lParam));
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int SetWindowsHookEx(HookType hook, HookProc callback,
                                                   IntPtr hInstance, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int UnhookWindowsHookEx(int hookid);

        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string fileName);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int CallNextHookEx(int hook, int code,
                                                 IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern int GetLastError();

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, int dx, int dy,
                                              uint cButtons, uint dwExtraInfo);
        [StructLayout(LayoutKind.Sequential)]
        struct Pointer
        {
            public int PX;
            public int PY;

            // Declare the explicit conversion operator.
            public static implicit operator System.Drawing.Point(Pointer point)
            {
                return new System.Drawing.Point(point.PX, point.PY);
            }
        }
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out Pointer lpPoint);

        /// <summary>
        /// Window message ids that the hook compares against wParam; only the middle button is
        /// filtered.
        /// </summary>
        private enum MouseEvents
        {
            wmMBUTTONUP = 0x0208,
            wmMBUTTONDOWN = 0x0207
        }

        /// <summary>
        /// Values of the Windows hook type constants; the constructor uses only WhMouseLl.
        /// </summary>
        private enum HookType
        {
            WhJournalrecord = 0,
            WhJournalplayback = 1,
            WhKeyboard = 2,
            WhGetmessage = 3,
            WhCallwndproc = 4,
            WhCbt = 5,
            WhSysmsgfilter = 6,
            WhMouse = 7,
            WhHardware = 8,
            WhDebug = 9,
            WhShell = 10,
            WhForegroundidle = 11,
            WhCallwndprocret = 12,
            WhKeyboardLl = 13,
            WhMouseLl = 14
        }

        /// <summary>
        /// Keosk is the full-screen mode without a control box; Normal is the sizable debug window.
        /// </summary>
        private enum BrowserShowState
        {
            Keosk,
            Normal
        }

        /// <summary>
        /// Sizes the form to the primary screen, creates the browser or reloads it, applies the
        /// chrome for the chosen mode, and shows the form. Layout is suspended across these changes
        /// and resumed with a layout pass before Show.
        /// </summary>
        private void ShowBrowser(BrowserShowState sState)
        {
            Bounds = Screen.PrimaryScreen.Bounds;

            SuspendLayout();


            setupWebkit_new();

            switch (sState)
            {
                case BrowserShowState.Keosk:
                    ControlBox = false;
                    break;
                case BrowserShowState.Normal:
                    DebugSize();
                    break;
            }

            ResumeLayout(true);
            Show();
        }

        /// <summary>
        /// Turns the form into a normal sizable 1024 by 788 window at the top-left of the primary
        /// working area. If the machine is already locked, it also swaps the debug button to
        /// Release, as the constructor does.
        /// </summary>
        private void DebugSize()
        {
            var workingArea = Screen.PrimaryScreen.WorkingArea;
            ControlBox = true;
            MaximizeBox = true;
            MinimizeBox = true;
            FormBorderStyle = FormBorderStyle.Sizable;
            WindowState = FormWindowState.Normal;
            Top = workingArea.Top;
            Left = workingArea.Left;
            Width = 1024;
            Height = 788;
            if (IsLockedDown())
            {
                _lockdownBtn.Text = "Release";
                _lockdownBtn.Width += 20;
                RemoveClickEvent(_lockdownBtn);
                _lockdownBtn.Click += btnDisable_Click;
            }
        }

        /// <summary>
        /// Removes every Click handler from a button by reading Control's private EventClick key
        /// and the button's private Events list through reflection. The list indexer returns the
        /// combined delegate, so all handlers go at once. If either member is not found, the method
        /// returns and changes nothing.
        /// </summary>
        private void RemoveClickEvent(Button b)
        {
            var f = typeof(Control).GetField("EventClick",
                BindingFlags.Static | BindingFlags.NonPublic);
            if (f == null) return;
            var obj = f.GetValue(b);
            var pi = b.GetType().GetProperty("Events",
                BindingFlags.NonPublic | BindingFlags.Instance);
            if (pi == null) return;
            var list = (EventHandlerList)pi.GetValue(b, null);
            list.RemoveHandler(obj, list[obj]);
        }

        /// <summary>
        /// The first call initialises Chromium, creates the view and sets _browserStarted; later
        /// calls only reload the current page. Errors are logged rather than thrown, so callers
        /// carry on with whatever state was reached.
        /// </summary>
        private void setupWebkit_new()
        {
            try
            {
                var sw = new Stopwatch();
                sw.Start();
                // Cef.Initialize may run only once per process, so the started flag sends repeat
                // calls to Reload.
                if (_browserStarted)
                {
                    _webView.Reload();
                }
                else
                {
                    SuspendLayout();

                    if (_webBrowser != null)
                    {
                        Controls.Remove(_webBrowser);
                    }

                    // Debug info

                    var platform = System.Environment.Is64BitProcess ? "x64" : "x86";

                    Log.Debug("Environment: " + platform);

                    Log.Info($"Chrome version: {(global::CefSharp.Cef.ChromiumVersion)}" +
                             $"\nCEF Embedded version: {(global::CefSharp.Cef.CefVersion)}" +
                             $"\nChromium version: {(global::CefSharp.Cef.CefSharpVersion)}");

                    // Chromium setup

                    var settings = new CefSettings
                    {
                        CefCommandLineArgs =
                        {
                            {
                                "--disable-gpu",
                                "1"
                            },
                            {
                                "--disable-application-cache",
                                "1"
                            },
                            {
                                "--disable-cache",
                                "1"
                            },
                            {
                                "--disable-gpu-program-cache",
                                "1"
                            },
                            {
                                "--disable-gpu-shader-disk-cache",
                                "1"
                            }
                        }
                    };

                    // The switches above turn off GPU use and the application, HTTP and GPU disk
                    // caches. In debug mode, Chromium writes warnings and above to cefsharp.log in
                    // the current directory, and that file is recreated empty on each start.
                    if (IsDesktopDebug)
                    {
                        settings.LogSeverity = LogSeverity.Warning;

                        File.Create("cefsharp.log").Dispose();

                        settings.LogFile = "cefsharp.log";
                    }

                    // The subprocess executable is expected in the same folder as the assembly
                    // that called this method.
                    settings.BrowserSubprocessPath = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetCallingAssembly().Location),
                        "CefSharp.BrowserSubprocess.exe");

                    // Must run before any ChromiumWebBrowser is created.
                    Cef.Initialize(settings);

                    var url = string.Empty;

                    // Set initial url

                    if (URL != null)
                    {
                        url = URL;
                    }

                    // An unset URL starts the view on an empty address.
                    _webView = new ChromiumWebBrowser(url);

                    // Update url text

                    _tbUrl.Text = url;

                    // Apply view settings

                    _webView.Dock = DockStyle.Fill;
                    _webView.Visible = true;

                    // Attach event listeners

                    _webView.FrameLoadEnd += chromium_FrameLoadEnd;
                    _webView.AddressChanged += web_view_AddressChanged;
                    _webView.LoadError += web_view_LoadError;

                    // Finally attach to form

                    Log.Info("Browser initialized: " + _webView.IsBrowserInitialized);

                    Controls.Add(_webView);

                    // Kiosk mode maximises here only once the machine is locked; MaximizeWindow
                    // repeats this check after each frame load.
                    if (IsLockedDown() && _windowState == BrowserShowState.Keosk)
                    {
                        WindowState = FormWindowState.Maximized;
                    }

                    // Exposes ScriptObj to page script under the name external. The rebuild in
                    // web_view_AddressChanged repeats this on each new view.
                    _webView.RegisterJsObject("external", ScriptObj);

                    ResumeLayout(false);
                    _webView.AccessibleName = "Chromium Web Browser";
                    _webView.AccessibleDescription = "Chromium web browser for displaying tests";
                    _webView.IsAccessible = true;
                    PerformLayout();
                    Invalidate();

                    Log.Info("Lockdown Browser  " + ProductVersion + " . WEBKIT mode");

                    _browserStarted = true;

                    sw.Stop();
                    Log.Debug(string.Format("\n\n\tChromium initialized in : {0} seconds", sw.Elapsed.TotalSeconds));

                    // In debug mode, any existing developer tools window is closed first, with
                    // errors ignored, and a new one is opened.
                    if (IsDesktopDebug)
                    {
                        try
                        {
                            _webView.CloseDevTools();
                        }
                        catch (Exception)
                        {
                        }

                        _webView.ShowDevTools();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("There was an error whilst trying to initialize the Chromium browser control \n", e);
            }
        }

        /// <summary>
        /// Total working set, in bytes, of every process named CefSharp.BrowserSubprocess,
        /// whichever application started it. Returns 0 when none are running.
        /// </summary>
        private long BrowserSubprocessMemory
        {
            get
            {
                var processes = Process.GetProcessesByName("CefSharp.BrowserSubprocess");

                if (!processes.Any())
                {
                    return 0;
                }

                return processes.Sum(process => process.WorkingSet64);
            }
        }

        /// <summary>
        /// On each address change, if those processes together exceed 600,000,000 bytes (about 572
        /// MiB), the view is disposed and replaced by a new one opened at the new address, with the
        /// same handlers and script object. The rebuild is posted with BeginInvoke because this
        /// event may arrive off the UI thread. Separately, high-contrast mode calls the page's
        /// createHighContrast function on the current view.
        /// </summary>
        private void web_view_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            // https://github.com/cefsharp/CefSharp/issues/1414

            if (BrowserSubprocessMemory > 600000000L)
            {
                // recreate the chromium control so we get back the memory used.

                this.BeginInvoke((Action)(() =>
                {
                    Log.Info(
                        "CefSharp.BrowserSubprocess used all of the memory possible- closing the current browser.");

                    Controls.Remove(_webView);

                    _webView.Dispose();

                    Invalidate();

                    Log.Info("Opening a new ChromiumWebBrowser control");

                    // e is captured by the closure, so the new view starts at the address that
                    // triggered the rebuild.
                    _webView = new ChromiumWebBrowser(e.Address);

                    // Update url text
                    _tbUrl.Text = e.Address;

                    // Apply view settings
                    _webView.Dock = DockStyle.Fill;
                    _webView.Visible = true;

                    // Attach event listeners

                    _webView.FrameLoadEnd += chromium_FrameLoadEnd;
                    _webView.AddressChanged += web_view_AddressChanged;
                    _webView.LoadError += web_view_LoadError;

                    // Finally attach to form

                    Controls.Add(_webView);
                    _webView.RegisterJsObject("external", ScriptObj);

                    Log.Info("New ChromiumWebBrowser control showing on page.");
                }));
            }

            if (SystemInformation.HighContrast)
            {
                _webView.ExecuteScriptAsync("createHighContrast()");
            }
        }

        /// <summary>
        /// Load failures are only logged; no retry or error page follows.
        /// </summary>
        private void web_view_LoadError(object sender, LoadErrorEventArgs e)
        {
            Log.Error($"SecureBrowser {ProductVersion} failed during Chromium load for url {e.FailedUrl} with error code " +
                      $"'{e.ErrorCode}': '{e.ErrorText}'");
        }

        /// <summary>
        /// When locked down, the release path closes and disposes the form itself. Otherwise the
        /// form is closed and disposed here.
        /// </summary>
        private void ReleaseAndDispose()
        {
            // close down the browser
            if (IsLockedDown())
            {
                ReleaseLockdown();
            }
            else
            {
                Close();
                Dispose();
            }
        }

        /// <summary>
        /// Maximises only in kiosk mode while the machine is locked; it runs after each frame load.
        /// </summary>
        private void MaximizeWindow()
        {
            if (IsLockedDown() && _windowState == BrowserShowState.Keosk)
            {
                WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// The URL box is updated only in debug mode, the only mode where it stays on the form.
        /// Which focus message is logged depends on whether the URL contains tutorial, ignoring
        /// case.
        /// </summary>
        private void SetUrlText(string url)
        {
            if (IsDesktopDebug)
            {
                _tbUrl.Text = url;
            }

            Log.Debug(url.ToLower().Contains("tutorial") ? "FrameLoadEnd SetFocusOnTutorial()" : "FrameLoadEnd SetFocusOnDriver()");
        }

        /// <summary>
        /// Runs for every frame that finishes loading. A URL ending in close, in any case, ends the
        /// session through ReleaseAndDispose: .../exam/Close matches, but .../close?x=1 does not.
        /// Other loads maximise in kiosk mode and update the URL text, posted with BeginInvoke when
        /// the event arrives off the UI thread.
        /// </summary>
        private void chromium_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            try
            {
                Log.Debug("Chrome navigated to: " + e.Url);

                if (e.Url.ToLower().EndsWith("close"))
                {
                    if (InvokeRequired)
                    {
                        this.BeginInvoke((Action)(ReleaseAndDispose));
                    }
                    else
                    {
                        ReleaseAndDispose();
                    }
                }
                else if (InvokeRequired)
                {
                    Log.Debug($"FrameLoadEnd event was invoked from another thread, " +
                              $"HttpStatusCode = {e.HttpStatusCode}, IsMainFrame = {e.IsMainFrame}  ");

                    this.BeginInvoke((Action)(() =>
                    {
                        MaximizeWindow();
                        SetUrlText(e.Url);
                    }));
                }
                else
                {
                    Log.Debug($"FrameLoadEnd from this thread, HttpStatusCode = {e.HttpStatusCode}, IsMainFrame = {e.IsMainFrame}  ");

                    MaximizeWindow();
                    SetUrlText(e.Url);
                }
            }
            catch (Exception ex)
            {
                Log.Error("chromium_FrameLoadEnd error - Lockdown Browser " + ProductVersion +
                                   " failed on FrameLoadEnd event", ex);
            }
        }

        /// <summary>
        /// Wired to the Close button. It releases the lockdown and drops the view only when locked,
        /// and then always closes and disposes the form.
        /// </summary>
        private void web_view_Disposed(object sender, EventArgs e)
        {
            if (IsLockedDown())
            {
                ReleaseLockdown();
                _webView.Dispose();
                _browserStarted = false;
            }

            Close();
            Dispose();
        }

        /// <summary>
        /// Script template used to replay blocked input, built once and cached. It comes from
        /// ContentKeys.js beside the assembly, passed through Encryption for its clear text, or
        /// from the embedded ContentKeys resource when that file is absent. Errors are logged.
        /// Because the cache test is IsNullOrEmpty, an empty result is tried again on the next
        /// read.
        /// </summary>
        public static string ContentKeyFile
        {
            get
            {
                if (string.IsNullOrEmpty(_contentKeyFile))
                {
                    try
                    {
                        if (File.Exists(ContentKeyDirectory))
                        {
                            _contentKeyFile = File.ReadAllText(ContentKeyDirectory);

                            var encrypted = new Encryption(Encoding.UTF8, null)
                            {
                                EncryptedText = _contentKeyFile
                            };

                            _contentKeyFile = encrypted.ClearText;
                        }
                        else
                        {
                            _contentKeyFile = Resources.ContentKeys;
                        }
                    }
                    catch (Exception x)
                    {
                        Log.Error(x);

                        LogEntry.Write(x.Message, LogEntry.ErrorLevel.Error, x);
                    }
                }

                return _contentKeyFile;
            }
        }

        /// <summary>
        /// Despite the name, this returns the full path of ContentKeys.js in the assembly's folder.
        /// CodeBase is a file URI, so it is unescaped first; for example, %20 in the URI becomes a
        /// space in the path.
        /// </summary>
        public static string ContentKeyDirectory
        {
            get
            {
                var assemblyPath = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.Combine(Path.GetDirectoryName(Uri.UnescapeDataString(assemblyPath.Path)),
                    "ContentKeys.js");
            }
        }

        private static string _contentKeyFile;
        private bool _bExamContentDisplayed;
        /// <summary>
        /// Set by _ScriptObj_LockDown and cleared on a failed lock or on release; IsLockedDown
        /// reads ScriptObj instead.
        /// </summary>
        private bool _bLockedDown;
        /// <summary>
        /// Set when the hook sees a middle-button down and cleared on the next middle-button up.
        /// </summary>
        private bool _middleMousedown;
        private string _keysToNotBlockFile;
        private string _pathToFlashObject;
        private IHTMLDocument2 _hDoc;
        /// <summary>
        /// Mode chosen by the last ShowBrowser(bool) call; MaximizeWindow and setupWebkit_new
        /// maximise only for Keosk.
        /// </summary>
        private BrowserShowState _windowState;
        private System.Windows.Forms.WebBrowser _webBrowser;
        private ChromiumWebBrowser _webView;
        /// <summary>
        /// Set after the first successful setupWebkit_new. It prevents a second Cef.Initialize, and
        /// web_view_Disposed clears it.
        /// </summary>
        private bool _browserStarted;
        /// <summary>
        /// Cache for IsDesktopDebug; null until its first read.
        /// </summary>
        private static bool? Debug;

        /// <summary>
        /// Replays a right-button press blocked by the service into the page, with keyCode 3 and
        /// rightMouseUp or rightMouseDown as the event name. Ctrl, Alt and Shift come from
        /// ModifierKeys and are true only when that modifier is held alone.
        /// </summary>
        private void _Lockdown_OnRightClick(MouseEventArgs e, MouseRightClickEventType type)
        {
            if (IsDesktopDebug) Log.Debug("MouseClick = " + (type == MouseRightClickEventType.CLICK_UP ? "RightClickUp" : type == MouseRightClickEventType.CLICK_DOWN ? "RightClickDown" : "Unknown"));

            var keyEvent = type == MouseRightClickEventType.CLICK_UP ? "rightMouseUp" : type == MouseRightClickEventType.CLICK_DOWN ? "rightMouseDown" : "Unknown";

            try
            {
                // Each placeholder in the template is replaced as plain text, and booleans are
                // written as lower-case true or false to match script literals.
                var code = ContentKeyFile
                    .Replace("{keyEventCammel}", keyEvent)
                    .Replace("{keyEventLower}", keyEvent.ToLower())
                    .Replace("{keyCode}", "3")
                    .Replace("{ctrlKey}", (ModifierKeys == Keys.Control).ToString().ToLower())
                    .Replace("{altKey}", (ModifierKeys == Keys.Alt).ToString().ToLower())
                    .Replace("{shiftKey}", (ModifierKeys == Keys.Shift).ToString().ToLower())
                    .Replace("{winKey}", (ModifierKeys == Keys.LWin || ModifierKeys == Keys.RWin).ToString().ToLower());
                Log.Debug(code);

                RunJavascript(code);
            }
            catch (Exception x)
            {
                Log.Error(x);

                LogEntry.Write(x.Message, LogEntry.ErrorLevel.Error, x);
            }
        }

        /// <summary>
        /// Logs every key the service reports but replays only blocked ones. Win and Alt state
        /// comes from the flags updated below; Ctrl and Shift come from ModifierKeys compared for
        /// equality. So with Ctrl and Shift both held, ModifierKeys is Control|Shift, and both
        /// placeholders become false.
        /// </summary>
        private void _Lockdown_OnKeyPress(String keyName, KeyEventArgs e, KeyBoardEventType type, bool blocked)
        {
            LogKeyPress(keyName, e, type, blocked);
            if (!blocked)
                return;

            var keyEvent = type == KeyBoardEventType.KEY_UP ? "keyUp" : type == KeyBoardEventType.KEY_DOWN ? "keyDown" : "Unknown";
            var mods = ModifierKeys;

            // A down sets the flag for the pressed side and keeps the other; an up clears only
            // that side; any other event type clears both. Example: LWin down followed by RWin up
            // leaves _lWinDown true.
            if (e.KeyCode == Keys.LWin || e.KeyCode == Keys.RWin)
            {
                switch (type)
                {
                    case KeyBoardEventType.KEY_DOWN:
                        _lWinDown = e.KeyCode == Keys.LWin || _lWinDown;
                        _rWinDown = e.KeyCode == Keys.RWin || _rWinDown;
                        break;
                    case KeyBoardEventType.KEY_UP:
                        _lWinDown = e.KeyCode != Keys.LWin && _lWinDown;
                        _rWinDown = e.KeyCode != Keys.RWin && _rWinDown;
                        break;
                    default:
                        _rWinDown = _lWinDown = false;
                        break;
                }
            }

            // The same bookkeeping for the left and right Alt keys.
            if (e.KeyCode == Keys.LMenu || e.KeyCode == Keys.RMenu)
            {
                switch (type)
                {
                    case KeyBoardEventType.KEY_DOWN:
                        _lAltDown = e.KeyCode == Keys.LMenu || _lAltDown;
                        _rAltDown = e.KeyCode == Keys.RMenu || _rAltDown;
                        break;
                    case KeyBoardEventType.KEY_UP:
                        _lAltDown = e.KeyCode != Keys.LMenu && _lAltDown;
                        _rAltDown = e.KeyCode != Keys.RMenu && _rAltDown;
                        break;
                    default:
                        _lAltDown = _rAltDown = false;
                        break;
                }
            }

            try
            {
                // keyCode comes from GetKeyValueString, so the left and right versions of a
                // modifier share one code.
                var code = ContentKeyFile
                    .Replace("{keyEventCammel}", keyEvent)
                    .Replace("{keyEventLower}", keyEvent.ToLower())
                    .Replace("{keyCode}", GetKeyValueString(e))
                    .Replace("{ctrlKey}", (mods == Keys.Control).ToString().ToLower())
                    .Replace("{altKey}", (_lAltDown || _rAltDown).ToString().ToLower())
                    .Replace("{shiftKey}", (mods == Keys.Shift).ToString().ToLower())
                    .Replace("{winKey}", (_lWinDown || _rWinDown).ToString().ToLower());
                Log.Debug(code);

                RunJavascript(code);
            }
            catch (Exception x)
            {
                Log.Error(x);

                LogEntry.Write(x.Message, LogEntry.ErrorLevel.Error, x);
            }
        }

        /// <summary>
        /// Writes the key value to both logs. The fuller line with key name, blocked state and
        /// modifiers is written only in debug mode. Exceptions are caught, so a logging failure
        /// never stops the key handler.
        /// </summary>
        private void LogKeyPress(string keyName, KeyEventArgs e, KeyBoardEventType type, bool blocked)
        {
            try
            {
                var mods = ModifierKeys;
                var keyValue = GetKeyValueString(e);

                Log.Debug($"Secure Browser {ProductVersion}: KeyValue = " + keyValue);
                LogEntry.Write($"Secure Browser {ProductVersion}: KeyValue = " + keyValue);

                if (IsDesktopDebug)
                {
                    Log.Debug((type == KeyBoardEventType.KEY_UP ? "KeyUp" : type == KeyBoardEventType.KEY_DOWN ? "KeyDown" : "Unknown") +
                        $"{keyValue} = {keyName}; Blocked: {blocked.ToString().ToUpper()}; Mods: {mods}");
                }
            }
            catch (Exception x)
            {
                Log.Error("SecureBrowser 37: Exception thrown while logging KeyPress event", x);

                LogEntry.Write("SecureBrowser 37: Exception thrown while logging KeyPress event - " + x.Message + Environment.NewLine + x.StackTrace, LogEntry.ErrorLevel.Error);
            }
        }

        /// <summary>
        /// Maps side-specific modifier keys to generic codes and leaves other keys as their numeric
        /// value. Example: RShiftKey (0xA1) gives "16", LMenu (0xA4) gives "18", and A gives "65".
        /// </summary>
        private string GetKeyValueString(KeyEventArgs e)
        {
            string key_value;
            switch (e.KeyCode)
            {
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                    key_value = ((Int32)VirtualKeyType.VkShift).ToString();
                    break;
                case Keys.LControlKey:
                case Keys.RControlKey:
                    key_value = ((Int32)VirtualKeyType.VkControl).ToString();
                    break;
                case Keys.LMenu:
                case Keys.RMenu:
                    key_value = ((Int32)VirtualKeyType.VkMenu).ToString();
                    break;
                default:
                    key_value = e.KeyValue.ToString(); break;
            }

            return key_value;
        }

        /// <summary>
        /// The script is queued on the current view and its result is not awaited. Only exceptions
        /// raised while queuing are logged.
        /// </summary>
        private void RunJavascript(string sFullScript)
        {
            try
            {
                _webView.ExecuteScriptAsync(sFullScript);
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}: Error running script to call method on flash object - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}: Error running script to call method on flash object - " + x.Message, LogEntry.ErrorLevel.Error, x);
            }
        }

        // ScripObj Events

        public bool _ScriptObj_LockDown()
        {
            // Handler for ScriptObj.lockDown. It returns true at once if already locked; otherwise
            // it waits 500 ms, adjusts options and calls LockDesktop until it succeeds. retries
            // starts at 5, and the post-decrement test runs the body once more than that, so there
            // are up to six attempts, each failure followed by a 500 ms pause. It returns
            // _bLockedDown, which stays false after failure or an exception.
            Log.Info($"Secure Browser {ProductVersion}:_ScriptObj_LockDown: Locking down the browser...");
            LogEntry.Write($"Secure Browser {ProductVersion}:_ScriptObj_LockDown: Locking down the browser...");
            try
            {
                if (ScriptObj.IsLockedDown())
                {
                    Log.Info($"Secure Browser {ProductVersion}:_ScriptObj_LockDown: already locked down");
                    return true;
                }
                Thread.Sleep(500);
                Log.Info($"Secure Browser {ProductVersion}:_ScriptObj_LockDown - pausing");
                // The options must be set before LockDesktop reads them.
                AdjustLockdownOptions();
                Log.Info($"Secure Browser {ProductVersion}: Calling Lockdown.LockDesktop...");
                LogEntry.Write($"Secure Browser {ProductVersion}: Calling Lockdown.LockDesktop...");


                var retries = 5;
                bool success = false;
                RequestStatus lockDesktop;
                do
                {
                    lockDesktop = Lockdown.LockDesktop();

                    Log.Info($"Secure Browser {ProductVersion}: Finished calling Lockdown.LockDesktop...");
                    LogEntry.Write($"Secure Browser {ProductVersion}: Finished calling Lockdown.LockDesktop...");



                    // Only SUCCESS counts; any other status type leads to another attempt.
                    if (lockDesktop.RequestType == RequestStatusType.SUCCESS)
                    {
                        Log.Info($"Secure Browser {ProductVersion}: Lockdown successful. focusing");
                        LogEntry.Write($"Secure Browser {ProductVersion}: Lockdown successful. focusing");
                        // Display chrome window if using debug lockdown mode
                        if (IsDesktopDebug)
                        {
                            // In debug mode the form shrinks to a sizable tool window after
                            // locking.
                            ShowMeSmaller();
                        }

                        _bLockedDown = true;
                        OnLockedDown();
                        success = true;
                        break;
                    }
                    else
                    {
                        Thread.Sleep(500);
                        Log.Error($"Secure Browser {ProductVersion}:_ScriptObj_LockDown - retrying");

                    }

                } while (retries-- > 0);


                // lockDesktop holds the status of the last attempt, and its message is logged.
                if (!success)
                {
                    var errorMessage = $"Secure Browser {ProductVersion}:_ScriptObj_LockDown: Error locking down desktop - " + lockDesktop.Message;
                    _bLockedDown = false;
                    Log.Error(errorMessage);

                    LogEntry.Write(errorMessage, LogEntry.ErrorLevel.Error);
                }
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}:_ScriptObj_LockDown: EXCEPTION - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}:_ScriptObj_LockDown: EXCEPTION - " + x.Message + Environment.NewLine + x.StackTrace, LogEntry.ErrorLevel.Error);
            }

            Log.Info("Secure Browser " + ProductVersion + " : finished locking down the browser...");
            LogEntry.Write("Secure Browser " + ProductVersion + " : finished locking down the browser...");

            return _bLockedDown;
        }


        /// <summary>
        /// Sizable tool window of 1024 by 788 at the top-left of the working area, shown again
        /// after the change.
        /// </summary>
        private void ShowMeSmaller()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ControlBox = true;
            WindowState = FormWindowState.Normal;
            var workingArea = Screen.PrimaryScreen.WorkingArea;
            Top = workingArea.Top;
            Left = workingArea.Left;
            Width = 1024;
            Height = 788;
            Invalidate();
            Show();
        }


        /// <summary>
        /// Relaxes the service options before locking. The desktop marker files
        /// DoNotBlockTaskManager and DoNotBlockAdditionalScreens, or debug mode, clear the matching
        /// flags, and LO_LockOtherApps is cleared on every call.
        /// </summary>
        private void AdjustLockdownOptions()
        {
            Log.Debug($"Secure Browser {ProductVersion}: Adjusting lockdown options...");
            LogEntry.Write($"Secure Browser {ProductVersion}: Adjusting lockdown options...");

            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            if (File.Exists(Path.Combine(desktop, "DoNotBlockTaskManager")) || IsDesktopDebug)
            {
                Lockdown.LockOptions &= ~LockdownOptions.LO_CtrlAltDeleteAndTaskManager;
            }

            if (File.Exists(Path.Combine(desktop, "DoNotBlockAdditionalScreens")) || IsDesktopDebug)
            {
                Lockdown.LockOptions &= ~LockdownOptions.LO_LockDesktop;
            }

            Lockdown.LockOptions &= ~LockdownOptions.LO_LockOtherApps;

            // Keys from the XML file are appended on every call, and then each listed key is
            // removed from the service's block list.
            if (File.Exists(_keysToNotBlockFile))
            {
                KeysToNotBlock.AddRange(GetStringsFromXmlFile(_keysToNotBlockFile));

            }
            foreach (var key in KeysToNotBlock)
            {
                Lockdown.KeysToBlock.Remove(key);
            }

            // Adds one registry item for each zone key from 0 to 4 under the current user's
            // Internet Settings. Each item writes the DWORD value named 1609 as 0, creating or
            // overwriting it.
            for (var i = 0; i < 5; i++)
            {
                Lockdown.RegistryActionItems.Add(
                    new RegistryActionItem(
                        Microsoft.Win32.Registry.CurrentUser,
                        @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\" + i,
                        Microsoft.Win32.RegistryValueKind.DWord,
                        "1609",
                        0,
                        RegistryActionItem.RegistryValueActionType.CreateOverwrite));
            }

            Log.Info($"Secure Browser {ProductVersion}: Finished adjusting lockdown options...");
            LogEntry.Write($"Secure Browser {ProductVersion}: Finished adjusting lockdown options...");

        }

        /// <summary>
        /// Handler for ScriptObj.releaseLockDown. It unlocks at the minimum level and clears
        /// _bLockedDown whatever the status, then hides, closes and disposes the form on the UI
        /// thread. It returns true even after an exception.
        /// </summary>
        public bool _ScriptObj_ReleaseLockDown()
        {
            try
            {
                // The status message is logged, but its type is not checked.
                var status = Lockdown.UnlockDesktop(LockdownServices.UnlockLevel.Minimum);

                Log.Info($"Secure Browser {ProductVersion}: Unlocking Desktop - \"{status.Message}\"");
                LogEntry.Write($"Secure Browser {ProductVersion}: Unlocking Desktop - \"" + status.Message + "\"", LogEntry.ErrorLevel.Debug);

                _bLockedDown = false;

                if (InvokeRequired)
                {
                    this.BeginInvoke((Action)(() =>
                    {
                        Hide();
                        Visible = false;
                        _ScriptObj_CloseBrowserHostDlg();
                    }));
                }

                else
                {
                    Hide();
                    Visible = false;
                    _ScriptObj_CloseBrowserHostDlg();
                }
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}: EXCEPTION while releasing lockdown - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}: EXCEPTION while releasing lockdown - " + x.Message, LogEntry.ErrorLevel.Error, x);
            }

            return true;
        }

        /// <summary>
        /// Loads url only once the view's browser is initialised; before that the call does nothing
        /// and still returns true. It returns false only when logging or Load throws, or when
        /// _webView is null.
        /// </summary>
        private bool _ScriptObj_Navigate(string url)
        {
            var bRetVal = true;

            try
            {
                try
                {
                    Log.Debug($"Secure Browser {ProductVersion}: navigating to" + url);

                    LogEntry.Write($"Secure Browser {ProductVersion}: navigating to" + url, LogEntry.ErrorLevel.Debug);

                    if (_webView.IsBrowserInitialized)
                    {
                        _webView.Load(url);
                    }
                }
                catch (Exception x)
                {
                    Log.Error($"Secure Browser {ProductVersion}: EXCEPTION thrown while navigating: ", x);

                    LogEntry.Write($"Secure Browser {ProductVersion}: EXCEPTION thrown while navigating: "
                        + x.Message, LogEntry.ErrorLevel.Error, x);

                    bRetVal = false;
                }
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}:_ScriptObj_Navigate: EXCEPTION  - ");

                LogEntry.Write($"Secure Browser {ProductVersion}:_ScriptObj_Navigate: EXCEPTION  - "
                    + x.Message, LogEntry.ErrorLevel.Error, x);
            }

            return bRetVal;
        }

        /// <summary>
        /// Loads the URL box text; a failed Load clears the box, and empty text is ignored.
        /// </summary>
        private void ManualNav()
        {
            if (_webBrowser == null && _webView == null) return;

            if (_tbUrl.Text != "")
            {
                try
                {
                    _webView.Load(_tbUrl.Text);
                }
                catch (Exception)
                {
                    _tbUrl.Text = "";
                }
            }
        }

        /// <summary>
        /// Strips every [V3] marker from the path, stores the result, and builds the browser if
        /// none exists yet. Returns false for an empty path, and also for null, because Replace
        /// then throws and the exception is caught.
        /// </summary>
        private bool _ScriptObj_SetSWFPath(String path)
        {
            var bRetVal = false;

            Log.Debug($"Secure Browser {ProductVersion}: Setting flash path to \"" + path + "\"");
            LogEntry.Write($"Secure Browser {ProductVersion}: Setting flash path to \"" + path + "\"",
                LogEntry.ErrorLevel.Debug);

            try
            {
                if (path != string.Empty)
                {
                    _pathToFlashObject = path.Replace("[V3]", "");

                    if (_webView == null)
                        setupWebkit_new();
                    bRetVal = true;

                    Log.Debug($"Secure Browser {ProductVersion}:_ScriptObj_SetSWFPath:set to:" + _pathToFlashObject);
                }
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}: EXCEPTION while setting Flash Path - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}: EXCEPTION while setting Flash Path - "
                    + x.Message, LogEntry.ErrorLevel.Error, x);
            }

            return bRetVal;
        }

        /// <summary>
        /// Shows the form. Off the UI thread the mode follows ScriptObj.bLocked; on the UI thread
        /// kiosk mode is used.
        /// </summary>
        private void _ScriptObj_ShowBrowserHostDlg()
        {
            try
            {
                if (InvokeRequired)
                {
                    this.BeginInvoke((Action)(() =>
                    {
                        ShowBrowser(ScriptObj.bLocked
                                                ? BrowserShowState.Keosk
                                                : BrowserShowState.Normal);
                    }));
                }
                else
                {
                    ShowBrowser(BrowserShowState.Keosk);
                }

                Log.Debug($"Secure Browser {ProductVersion}:_ScriptObj_ShowBrowserHostDlg: done: ");
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}: EXCEPTION trying to show browser Host dialog - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}: EXCEPTION trying to show browser Host dialog - "
                    + x.Message, LogEntry.ErrorLevel.Error, x);
            }
        }

        /// <summary>
        /// Hides the form on the UI thread, posting the call when it comes from another thread.
        /// </summary>
        private void _ScriptObj_HideBrowserHostDlg()
        {
            try
            {
                if (InvokeRequired)
                {
                    this.BeginInvoke((Action)(Hide));
                }
                else
                {
                    Hide();
                }
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}: EXCEPTION trying to hide browser Host dialog - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}: EXCEPTION trying to hide browser Host dialog - "
                    + x.Message, LogEntry.ErrorLevel.Error, x);
            }
        }

        /// <summary>
        /// Dispose sits in finally, so the form is disposed even if Close throws. The release path
        /// calls this after hiding the form.
        /// </summary>
        private void _ScriptObj_CloseBrowserHostDlg()
        {
            try
            {
                Close();

                Log.Warn($"Secure Browser {ProductVersion}: exiting..");
            }
            catch (Exception x)
            {
                Log.Error($"Secure Browser {ProductVersion}: EXCEPTION trying to close browser Host dialog - ", x);

                LogEntry.Write($"Secure Browser {ProductVersion}: EXCEPTION trying to close browser Host dialog - " + x.Message, LogEntry.ErrorLevel.Error, x);
            }
            finally
            {
                Log.Debug("this.Dispose();");
                Dispose();
            }
        }

        #region Event Handlers

        /// <summary>
        /// Debug Go button; navigates to the URL box text.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            ManualNav();
        }

        /// <summary>
        /// Debug button. It locks, shows the window, then swaps bridator own handler so the next click
        /// releases.
        /// </summary>
        private void btnLockdown_Click(object sender, EventArgs e)
        {
            ScriptObj.exeLockDown();
            ScriptObj.exeShowBrowserHostDlg();
            _lockdownBtn.Text = "Release";
            RemoveClickEvent(_lockdownBtn);
            _lockdownBtn.Click += btnDisable_Click;
        }

        /// <summary>
        /// Reached through SynchronizationContext.Send from LockdownMachine.
        /// </summary>
        private void AsyncLockDown(object state)
        {
            lock (AsyncFuncLockObj)
            {
                ScriptObj.exeLockDown();
            }
        }

        private void AsyncReleaseLockDown(object state)
        {
            lock (AsyncFuncLockObj)
            {
                _ScriptObj_ReleaseLockDown();
            }
        }

        #endregion

        #region ISecureBrowser Implementation

        /// <summary>
        /// Setter-only property that hides Component.Disposed for ISecureBrowser. Assigning a
        /// handler adds it to the base event instead of replacing earlier ones.
        /// </summary>
        public EventHandler Disposed
        {
            set
            {
                base.Disposed += value;
            }
        }

        bool ISecureBrowser.IsLockedDown { get { return IsLockedDown(); } }

        bool ISecureBrowser.IsDisposed { get { return IsDisposed; } }

        #endregion

        #region Controls

        /// <summary>
        /// Debug Release button. It unlocks, and on success returns to the debug window layout. In
        /// either case it then hides the button and drops the service instance, so a later lock
        /// builds a new one.
        /// </summary>
        private void btnDisable_Click(object sender, EventArgs e)
        {
            var status = Lockdown.UnlockDesktop(LockdownServices.UnlockLevel.Minimum);
            if (status.RequestType == RequestStatusType.SUCCESS)
            {
                DebugSize();
                ResumeLayout(true);
                Show();
                Log.Info("Unlocked desktop successfully");
            }
            else
            {
                Log.Error("Error unlocking desktop - " + status.Message);
            }

            _lockdownBtn.Visible = false;
            Lockdown = null;
        }



        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer components and then the form; any exception during disposal is
        /// swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private TextBox _tbUrl;
        private Button btnGo;
        private Label _versionLbl;
        private Button _lockdownBtn;
        private Button _closeBtn;

        /// <summary>
        /// Designer layout: the debug toolbar across the top and the version label at the bottom
        /// right. Close is wired to web_view_Disposed and Lockdown to btnLockdown_Click. KeyPreview
        /// lets the form see key events before its child controls do.
        /// </summary>
        private void InitializeComponent()
        {
            this._tbUrl = new System.Windows.Forms.TextBox();
            this.btnGo = new System.Windows.Forms.Button();
            this._versionLbl = new System.Windows.Forms.Label();
            this._lockdownBtn = new System.Windows.Forms.Button();
            this._closeBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // _tbUrl
            //
            this._tbUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbUrl.Location = new System.Drawing.Point(381, 0);
            this._tbUrl.Name = "_tbUrl";
            this._tbUrl.Size = new System.Drawing.Size(540, 20);
            this._tbUrl.TabIndex = 6;
            this._tbUrl.TabStop = false;
            //
            // btnGo
            //
            this.btnGo.BackColor = System.Drawing.Color.SlateBlue;
            this.btnGo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnGo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGo.ForeColor = System.Drawing.Color.Yellow;
            this.btnGo.Location = new System.Drawing.Point(353, 1);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(31, 23);
            this.btnGo.TabIndex = 9;
            this.btnGo.TabStop = false;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = false;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            //
            // _versionLbl
            //
            this._versionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._versionLbl.AutoSize = true;
            this._versionLbl.BackColor = System.Drawing.Color.SlateBlue;
            this._versionLbl.Font = new System.Drawing.Font("Stencil", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._versionLbl.ForeColor = System.Drawing.Color.Yellow;
            this._versionLbl.Location = new System.Drawing.Point(862, 455);
            this._versionLbl.Margin = new System.Windows.Forms.Padding(0);
            this._versionLbl.Name = "_versionLbl";
            this._versionLbl.Size = new System.Drawing.Size(59, 18);
            this._versionLbl.TabIndex = 13;
            this._versionLbl.Text = "4.0.0.0";
            //
            // _lockdownBtn
            //
            this._lockdownBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._lockdownBtn.BackColor = System.Drawing.Color.SlateBlue;
            this._lockdownBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._lockdownBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lockdownBtn.ForeColor = System.Drawing.Color.Yellow;
            this._lockdownBtn.Location = new System.Drawing.Point(0, 0);
            this._lockdownBtn.Margin = new System.Windows.Forms.Padding(0);
            this._lockdownBtn.Name = "_lockdownBtn";
            this._lockdownBtn.Size = new System.Drawing.Size(65, 20);
            this._lockdownBtn.TabIndex = 14;
            this._lockdownBtn.TabStop = false;
            this._lockdownBtn.Text = "Lockdown";
            this._lockdownBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lockdownBtn.UseVisualStyleBackColor = false;
            this._lockdownBtn.Click += new System.EventHandler(this.btnLockdown_Click);
            //
            // _closeBtn
            //
            this._closeBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._closeBtn.BackColor = System.Drawing.Color.SlateBlue;
            this._closeBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this._closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._closeBtn.ForeColor = System.Drawing.Color.Yellow;
            this._closeBtn.Location = new System.Drawing.Point(65, 0);
            this._closeBtn.Margin = new System.Windows.Forms.Padding(0);
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.Size = new System.Drawing.Size(41, 20);
            this._closeBtn.TabIndex = 15;
            this._closeBtn.TabStop = false;
            this._closeBtn.Text = "Close";
            this._closeBtn.UseVisualStyleBackColor = false;
            this._closeBtn.Click += new System.EventHandler(this.web_view_Disposed);
            //
            // LockdownBrowserFormCef
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(933, 501);
            this.ControlBox = false;
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this._lockdownBtn);
            this.Controls.Add(this._versionLbl);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this._tbUrl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LockdownBrowserFormCef";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
