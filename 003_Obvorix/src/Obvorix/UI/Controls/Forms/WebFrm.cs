/*
 * Hosts a Chromium browser in a maximized WinForms window, loads the page in Link, shows a splash
 * screen until the first load finishes, and turns certain navigated addresses into framework
 * events. The constructor clears the controls and stores itself in the static Instance. OnLoad
 * then calls Navigate to build and attach the browser, and installs a global keyboard hook.
 * Ctrl+plus and Ctrl+minus from that hook change a zoom level that every instance shares through
 * static fields. When the form is hidden by default, the browser stays invisible and tall until
 * loading ends, and a background thread restores its minimum size five seconds later.
 */
using CefSharp;
using CefSharp.WinForms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Splash;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Obvorix.UI.Controls.Forms
{
    public class WebFrm : Form
    {
        #region Variables
        private static readonly ILog Log = LogManager.GetLogger(typeof(WebFrm));

        /// <summary>
        /// Shared by all WebFrm instances. It is set once from the language code on the first
        /// finished load, and after that only the key handler changes it, in steps of 0.5.
        /// </summary>
        private static double _zoomLevel = 1;
        /// <summary>
        /// Set true by the first finished load in the process, so later loads and later forms keep
        /// the current zoom instead of resetting it.
        /// </summary>
        private static bool _defaultSet = false;
        #endregion

        #region Properties

        /// <summary>
        /// Each constructor overwrites this, so it always points at the most recently created form.
        /// </summary>
        public static WebFrm Instance = null;
        /// <summary>
        /// Created in Navigate from Link, then used by the load handler, the zoom keys and Exit.
        /// </summary>
        public ChromiumWebBrowser ChromeBrowser;
        /// <summary> The data to display / pass back to the application</summary>
        public Object Data { get; set; }

        public string Link { get; set; } = string.Empty;
        /// <summary>
        /// When true, the first Navigate call keeps the browser hidden until loading ends and arms
        /// the delayed minimum-size restore.
        /// </summary>
        private bool _hideByDefault { get; set; }
        #endregion
        /// <summary>
        /// Limits the hidden-by-default setup to the first Navigate call on this form.
        /// </summary>
        bool _firstNavigateCall = true;
        private char previousKeyPressed = ' ';
        /// <summary>
        /// Created in OnLoad and unhooked in OnClosed and Exit. It delivers key presses to
        /// WebFrm_KeyPress even when this form does not have focus.
        /// </summary>
        private GlobalKeyboardHook gHook { get; set; }
        private System.ComponentModel.IContainer components;
        private ChromiumWebBrowser webBrowserCtl;
        /// <summary>
        /// Creates a new instance of the Web Frm Form
        /// </summary>
        public WebFrm(bool hideByDefault=false)
        {
            InitializeComponent();

            // Empties the control collection so the browser that Navigate adds is the only child.
            this.Controls.Clear();
            this.BackColor = System.Drawing.Color.FromArgb(3, 61, 107);

            Instance = this;
            _hideByDefault = hideByDefault;
        }


        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Navigate runs before the hook is installed, so the browser already exists when a
            // zoom key first reaches WebFrm_KeyPress.
            Navigate();
            gHook = new GlobalKeyboardHook();
            gHook.KeyDown += WebFrm_KeyPress;

            // Registers every value of the Keys enumeration, so the hook reports all keys and
            // WebFrm_KeyPress picks out the zoom shortcuts.
            foreach (Keys k in Enum.GetValues(typeof(Keys)))
            {
                gHook.HookedKeys.Add(k);
            }
            gHook.hook();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // After the window closes, this raises WindowsAppFocus with no sender, then stops the
            // global hook so later key presses no longer reach this form.
            ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.WindowsAppFocus, null);

            gHook.unhook();
            
        }
        #endregion

        public void Navigate()
        {
            if (!string.IsNullOrEmpty(Link))
            {
                ChromeBrowser = new ChromiumWebBrowser(Link);
            }

            ChromeBrowser.IsAccessible = true;
            ChromeBrowser.AccessibleName = "Obvorix Console";
            ChromeBrowser.AccessibleDescription = "Certification Exam Software Management";

            // Each call adds this handler again, so address routing applies to every browser that
            // Navigate creates.
            ChromeBrowser.AddressChanged += Browser_AddressChanged;
            this.Controls.Add(ChromeBrowser);
            // Hidden-by-default setup: the browser starts invisible with a minimum height of 1440
            // pixels, and the form's minimum size is saved in _originalSize so the delayed thread
            // can put it back.
            if (_hideByDefault && _firstNavigateCall)
            {
                ChromeBrowser.Visible = false;
                _firstNavigateCall = false;

                _originalSize = new System.Drawing.Size(this.MinimumSize.Width, this.MinimumSize.Height);

                ChromeBrowser.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, 1440);
            }

            // Show a splash screen with our loading message:
            Splash.Splash.CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading;
            Splash.Splash.ShowSplashScreen();
            // The handler below captures this flag, so the splash closes only once, when loading
            // first stops, even though LoadingStateChanged fires again on later navigations.
            bool isSplashClosed = false;

            // The event may fire on a thread other than the form's, so the UI changes below go
            // through Invoke.
            ChromeBrowser.LoadingStateChanged += delegate (object sender, LoadingStateChangedEventArgs args)
            {
                try
                {
                    if (!args.IsLoading)
                    {
                        if (!isSplashClosed)
                        {
                            // Close the splash screen with our loading message:
                            Splash.Splash.CloseSplashScreen();
                            isSplashClosed = true;
                        }
                        
                        this.Invoke(new MethodInvoker(() =>
                        {
                            ChromeBrowser.Visible = true;

                            if (!_defaultSet)
                            {
                                _defaultSet = true;
                                // Example: with language code JPN the first load sets zoom 0.5;
                                // any other code sets 0. The key handler then moves the zoom from
                                // that value.
                                _zoomLevel = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode == "JPN" ? 0.5 : 0;

                                ChromeBrowser.SetZoomLevel(_zoomLevel);
                            }
                        }));
                        
                        // Created on every finished load but started only when the form was hidden
                        // by default. It waits 5000 ms, then copies _originalSize back only if the
                        // form is still undisposed and visible. It ignores the two exceptions
                        // Invoke can throw while the form is going away.
                        System.Threading.Thread t = new System.Threading.Thread(() =>
                        {
                            System.Threading.Thread.Sleep(5000); // a little hack to wait until zooming is finished
                            try
                            {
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
                        });
                        if (_hideByDefault)
                        {
                            t.Start();
                        }
                    }
                }

                catch (ObjectDisposedException) { } // Ignore
                catch (Exception ex)
                {
                    // Any other failure in the load handler is logged, so it does not propagate
                    // into the browser's event.
                    Log.Error(ex);
                }
            };
        }

        /// <summary>
        /// Stops the hook, then force-closes the browser on the UI thread. The form itself stays
        /// open.
        /// </summary>
        public void Exit()
        {
            gHook.unhook();
            this.Invoke(new MethodInvoker(delegate
            {
                ChromeBrowser.GetBrowser().CloseBrowser(true);
            }));
        }

        /// <summary>
        /// Routes by case-insensitive substring of the new address. Close force-closes the browser.
        /// Settings, checked only when Close is absent, hides the form, raises SettingsLinkClicked
        /// with this form as sender and closes the browser. Help is tested on its own, so an
        /// address containing both Settings and Help runs both branches. Example: an address ending
        /// in "HELP" raises HelpLinkClicked and closes the browser.
        /// </summary>
        private void Browser_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            // Close Running Web Frm
            // ReInitialize SLE View

            if (e.Address.IndexOf("Close", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                e.Browser.CloseBrowser(true);
            }

            else if (e.Address.IndexOf("Settings", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                try
                {
                    // BeginInvoke queues the hide and the event on the UI thread without waiting,
                    // so the browser closes right after queuing. Any exception here is swallowed.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        this.Hide();
                        ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.SettingsLinkClicked, this);
                    }));
                    e.Browser.CloseBrowser(true);
                }
                catch (Exception)
                {
                }
            }

            if (e.Address.IndexOf("Help", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                try
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.HelpLinkClicked, null);
                    }));
                    e.Browser.CloseBrowser(true);
                }
                catch (Exception)
                {
                }
            }
        }

        public bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool isRedirect)
        {
            // Returns false for every request, which CefSharp treats as letting the navigation
            // proceed.
            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form and returns true, so the key goes no further. All other keys
            // take the default path.
            if (keyData == Keys.Escape)
            {
                Close();

                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Uses the same substring tests as Browser_AddressChanged, but closes the form instead of
        /// the browser, and each test is independent. Close runs inside try, so the finally block
        /// raises the event even if closing throws.
        /// </summary>
        private void webBrowserCtl_Navigating(object sender, AddressChangedEventArgs e)
        {
            // Close Running Web Frm
            // ReInitialize SLE View

            if (e.Address.IndexOf("Close", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                Close();
            }

            if (e.Address.IndexOf("Settings", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                try
                {
                    Close();
                }
                finally
                {
                    ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.SettingsLinkClicked, this);
                }
            }

            if (e.Address.IndexOf("Help", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                try
                {
                    Close();
                }
                finally
                {
                    ObvorixTestCenterFrameworkDefines.RaiseTELBEZOFrameworkGlobalEvent(ObvorixTestCenterFrameworkDefines.TELBEZOFrameworkEventType.HelpLinkClicked, null);
                }
            }
        }

        /// <summary>
        /// When called from another thread, this re-enters itself through Invoke and returns that
        /// result. It gives back the chosen folder path, or null when the dialog is cancelled or
        /// the path is blank.
        /// </summary>
        public dynamic DirectorySelectDialog(string updateServicePath)
        {
            if (InvokeRequired)
            {
                return Invoke(new Func<string>(() =>
                {
                    return DirectorySelectDialog(updateServicePath);
                }));
            }

            using (var folderPath = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (folderPath.ShowDialog() == DialogResult.OK && !string.IsNullOrWhiteSpace(folderPath.SelectedPath))
                {
                    return folderPath.SelectedPath;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// The form's minimum size as recorded in Navigate when hidden by default. The delayed
        /// thread copies it back to the browser.
        /// </summary>
        private System.Drawing.Size _originalSize;

        /// <summary>
        /// Reached from the form's KeyDown and from the global hook. The modifiers must be exactly
        /// Ctrl. Plus adds 0.5 and minus subtracts 0.5 from the static zoom, with no bounds.
        /// Example: from 0, two Ctrl+plus presses give 1.0, and a Ctrl+minus then gives 0.5.
        /// </summary>
        private void WebFrm_KeyPress(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
                {
                    var zm = ChromeBrowser.GetZoomLevelAsync().Result;
                    _zoomLevel += 0.5;
                    ChromeBrowser.SetZoomLevel(_zoomLevel);
                }
            }
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus)
                {
                    _zoomLevel -= 0.5;
                    ChromeBrowser.SetZoomLevel(_zoomLevel);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: an 863x484 client area shown maximized, the accessible name and title,
        /// and KeyDown wired to WebFrm_KeyPress, so zoom keys also work through the focused form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebFrm));
            this.SuspendLayout();
            // 
            // WebFrm
            // 
            this.AccessibleDescription = "Obvorix Console Web Viewer";
            this.AccessibleName = "Obvorix Console Web Viewer";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(863, 484);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WebFrm";
            this.Text = "Obvorix Console Web Viewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WebFrm_KeyPress);
            this.ResumeLayout(false);

        }
    }
}
