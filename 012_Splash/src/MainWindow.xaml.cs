/*
 * Shows a splash window whose status label can be changed from any thread, and can report LAN
 * update download progress. The static CurrentMessage setter stores the text under a lock and,
 * once a window has registered itself in _instance, sends the change to that window's dispatcher
 * through SetStatusText. Window_Loaded fills the label from the stored text, registers the window
 * and, if IsLanUpdate is already set, starts a thread whose progress callback feeds UpdateMessage.
 * ShowSplashScreen builds the window on its own STA thread with its own dispatcher loop, and
 * CloseSplashScreen closes it through that dispatcher.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using log4net;

namespace Splash
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        private delegate void CloseDelegate();

        /// <summary>
        /// The one window the static members act on; it stays null until Window_Loaded or
        /// ShowSplashScreen assigns it.
        /// </summary>
        private static MainWindow _instance;
        /// <summary>
        /// Holds the latest requested text so that a window loaded or shown later can still display
        /// it.
        /// </summary>
        private static string _currentMessage = "Loading, please wait...";
        private static object lockObj = new object();
        private static readonly ILog Log = LogManager.GetLogger(typeof(MainWindow));
        /// <summary>
        /// Determines whether this is a LAN update or not
        /// </summary>
        public static bool IsLanUpdate { get; set; }

        public static string CurrentMessage
        {
            set
            {
                // Serializes writers so the stored text and the label update happen as one step;
                // the label update may block inside Dispatcher.Invoke while the lock is held.
                lock (lockObj)
                {
                    _currentMessage = value;
                    Log.Debug("Setting splash screen message to:\t" + _currentMessage);
                    if (_instance != null)
                        _instance.SetStatusText(_currentMessage);
                }
            }
        }
        
        private string SetStatusText(string message)
        {
            // Off the UI thread, the method calls itself again through Dispatcher.Invoke, which
            // waits for the UI thread and passes back the message.
            if (Dispatcher.CheckAccess() == false)
                return Dispatcher.Invoke(() => SetStatusText(message));
            _instance.label1.Content = message;
            Log.Info("Status message is now currently:\t" + _currentMessage);
            return message;
        }

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            var host = new System.Windows.Forms.Integration.WindowsFormsHost();
            var tabs = new System.Windows.Forms.TabControl();
            tabs.TabPages.Add("Tab1");
            tabs.TabPages.Add("Tab2");
            host.Child = tabs;
            SplashGrid.Children.Add(host);
            label1.Content = _currentMessage;
            // The window is registered only after its label is filled, so any earlier
            // CurrentMessage change is just stored and then picked up above.
            _instance = this;
            if(IsLanUpdate)
                WatchForUpdates();
        }

        private void WatchForUpdates()
        {
            Log.Debug("Watching for LAN Client updates");
            // This catch covers only creating and starting the thread; exceptions thrown inside
            // the thread body are not caught here.
            try
            {
                new Thread(() =>
                {
                    //First see if we can fetch the current number of updates to expect and get any that may already be available
                    UpdateServicesAPI.GetLANUpdates(0);
                    Log.Debug("In a new thread to watch for LAN Client updates");
                    //Then watch for any remaining ones coming in
                    UpdateServicesAPI.WaitForLanUpdates((downloaded, toDownload) =>
                    {
                        Log.Debug("Attempting to update the message with the download counter.");
                        try
                        {
                            UpdateMessage(downloaded, toDownload);
                        }
                        catch (Exception erp)
                        {
                            Log.Error(erp);
                        }
                    }, 1);
                }).Start();
            }
            catch (Exception e)
            {
                Log.Error("Completely exited the watch for updates method.", e);
            }
        }

        private void UpdateMessage(int downloaded, int toDownload)
        {
            Log.Info($"Attempting to update the user message with the current download count. Currently on {downloaded} out of {toDownload}");
            // Calls from the watcher thread are re-run synchronously on the UI thread before the
            // label is touched.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() =>
                {
                    UpdateMessage(downloaded, toDownload);
                });
                return;
            }
            try
            {
                // An expected count below one means no progress can be shown, so the generic
                // loading text is set through CurrentMessage instead.
                if (toDownload < 1)
                {
                    CurrentMessage = LocalizationManager.localStrings.General_PleaseWait_Loading;  
                }
                else
                {
                    Log.Info($"Setting the label");
                    // Shows the item in progress, counted from one and capped at the total: 2 of 5
                    // shows "(3 / 5)", and 5 of 5 shows "(5 / 5)".
                    var updDownload = downloaded == toDownload ? downloaded : downloaded + 1;
                    _instance.label1.Content = $"{LocalizationManager.localStrings.ConsoleUpdater_Label_Header} ({updDownload} / {toDownload})";
                    Log.Info($"Invalidating layout to force the UI to update");
                    _instance.UpdateLayout();
                    _instance.InvalidateVisual();
                }
            }
            catch (Exception e)
            {
                Log.Error("Unable to update label", e);
            }
        }

        private void Splash_Shown(object sender, EventArgs e)
        {
            // Brings the window to the front, reapplies the stored text and shows the busy cursor.
            Topmost = true;
            Activate();
            label1.Content = _currentMessage;
            Cursor = System.Windows.Input.Cursors.AppStarting;
        }

        public static void ShowSplashScreen()
        {
            try
            {
                //Single instance
                if (_instance != null) 
                    return;
                    
                var thread = new Thread(() =>
                {
                    _instance = new MainWindow();
                    // Closed fires on this window's thread, so CurrentDispatcher is this thread's
                    // loop; shutting it down makes Dispatcher.Run return and ends the thread.
                    _instance.Closed += (s, e) => System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
                    _instance.Show();
                    System.Windows.Threading.Dispatcher.Run();
                }) {IsBackground = true};

                // WPF windows need an STA thread, and the apartment state must be set before
                // Start.
                thread.SetApartmentState(ApartmentState.STA);

                thread.Start();
            }
            catch (Exception exp)
            {
                //Pushes the error to the Event Application Log
                using (var eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "EllaRenSplash";
                    // Logged at Information level with event id 101 and category 0.
                    eventLog.WriteEntry("Unhandled " + exp.GetType().Name + " exception is preventing the Console Splash page from being shown. Details:" +
                                             "\r\n" + exp.Message + "\r\n" +
                                              exp.StackTrace + "\r\n\r\n" +
                                              "InnerException:" + "\r\n" +
                                              exp.InnerException?.Message + "\r\n" +
                                              exp.InnerException?.StackTrace
                                              , EventLogEntryType.Information, 101, (short)0);
                }
            }
        }

        /// <summary>
        /// Calls close on the instance of the Splash window.
        /// </summary>
        public static void CloseSplashScreen()
        {
            try
            {
                // Close runs on the window's own thread; with no window the call does nothing.
                _instance?.Dispatcher.Invoke(() =>
                {
                    _instance.Close();
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private static void CloseFormInternal()
        {
            _instance.Close();
        }
    }
}
