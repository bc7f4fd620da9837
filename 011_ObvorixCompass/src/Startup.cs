/*
 * Starts the background work that runs before the main window, then opens that window.
 * UpdateLanClient starts a thread that fetches the BRIDATOR_SB update titles and, on a LAN client,
 * a second thread that fetches LAN updates. It also clears Program.lanUpdatesComplete, which
 * WaitForLanClientUpdates then checks before it blocks behind the splash screen.
 * LoadApplicationSettings has to succeed first, because every other method reads
 * TELBEZOApplicationSettings.Instance. StartBrowser builds the start link from that configuration
 * and runs the form on the calling thread until the form closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obvorix.BusinessLogic;
using Obvorix.Common;
using Obvorix.Compass.Forms;
using Obvorix.Data;
using Obvorix.Data.Enums;
using ClientMetrics;
using CefSharp;
using System.Configuration;
using log4net;
using Obvorix.Common.Web.Services;
using static Obvorix.Common.Web.Services.UpdateServicesAPI;

namespace Obvorix.Compass
{
    public class Startup
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Startup));
        /// <summary>
        /// Set when a LAN update thread is started, and cleared by the WaitForLanUpdates callback
        /// once it reports nothing left to download.
        /// </summary>
        private static bool isStartingToUpdate = false;
        public static bool IsAutomationRunning = false;

        public static void UpdateLanClient()
        {
            // Runs on every call, even when no LAN update is started, so the title updates never
            // hold up startup.
            Thread beldezoValidationThread = new Thread(new ThreadStart(() => ValidateBeldezo()));
            beldezoValidationThread.Start();

            Thread startLanThread = null;

            LANConfig lanConfiguration = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.LANConfiguration;

            // LAN updates are fetched only when a LAN configuration exists, has a positive server
            // port and marks this machine as a client.
            if (lanConfiguration != null && lanConfiguration.LANServerPort > 0 && lanConfiguration.LANType == LanType.Client)
            {
                isStartingToUpdate = true;
                startLanThread = new Thread(new ThreadStart(() =>
                {
                    Program.lanUpdatesComplete = false;
                    try
                    {
                        Program.lanUpdatesComplete = UpdateServicesAPI.GetLANUpdates();
                    }
                    catch (Exception e)
                    {
                        Log.Error(e.Message);
                        // A failed LAN fetch still marks the updates complete, so
                        // WaitForLanClientUpdates skips the wait instead of blocking on a fetch
                        // that already ended.
                        Program.lanUpdatesComplete = true;
                    }
                }));
                startLanThread.Start();

            }
        }

        public static void WaitForLanClientUpdates() {
            // Waits only while the LAN thread has not reported completion, and shows the splash
            // screen for the length of that wait.
            if (!Program.lanUpdatesComplete)
            {
                bool hasLoadedMessage = false;

                Splash.Splash.CurrentMessage = "Checking with Server for latest updates."; Splash.Splash.ShowSplashScreen();
                UpdateServicesAPI.WaitForLanUpdates((int downloaded, int toDownload) =>
                {
                    // The callback receives the downloaded and still-to-download counts. A
                    // to-download count below 1 ends the starting-to-update state.
                    if (toDownload < 1)
                    {
                        if (isStartingToUpdate)
                        {
                            isStartingToUpdate = false;
                        }
                    }
                    else
                    {
                        if (!hasLoadedMessage)
                        {
                            hasLoadedMessage = true;
                        }
                    }
                });
            }
        }

        public static void ValidateBeldezo()
        {
            try
            {
                int serverType = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.ObvorixServerType;
                List<string> titles = new List<string>();
                // A configured server type of 2 selects the two non-UAT titles. Any other value
                // selects the two UAT titles.
                if (serverType == 2)
                {
                    titles.Add("BRIDATOR_SB_Edge");
                    titles.Add("BRIDATOR_SB");

                }
                else
                {
                    titles.Add("BRIDATOR_SB_UAT");
                    titles.Add("BRIDATOR_SB_Edge_UAT");
                }

                UpdateServicesAPI.GetSpecificUpdates(titles);

            }
            catch (Exception)
            {
                Log.Info("Not enough permissions");
            }
        }

        public static void UploadResultFiles()
        {
            // The upload runs on a background task only when the update service is running.
            // Otherwise it is skipped, and the log says whether the service is still starting or
            // stopped.
            if (UpdateServiceHandler.IsUpdateServiceRunning())
            {
                Task.Factory.StartNew(() => UploadAllFiles());
            }
            else
            {
                if (UpdateServiceHandler.IsUpdateServiceRunningOrStarting())
                    Log.Info("Service is PendingStart");
                else
                    Log.Info("Service not running. Did not Upload All");
            }
        }

        /// <summary>
        /// Starts the main window that loads the Obvorix website
        /// </summary>
        public static void StartBrowser(string url="", string useExamHubInd=null)
        {
            WebFrm cf = new WebFrm(false);
            cf.WindowState =  FormWindowState.Normal;
            cf.Size = Screen.PrimaryScreen.WorkingArea.Size;
            cf.IsAutomationRunning = IsAutomationRunning;
            string hubKey = "ConsoleAPIUrl";

            string surveyUrl = TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.GetServerUrl(hubKey);
            surveyUrl += "/CPWeb";
            // An empty or whitespace url falls back to the ConsoleAPIUrl server address with
            // "/CPWeb" appended. For example, passing "" opens that survey address.
            cf.Link = string.IsNullOrWhiteSpace(url) ? surveyUrl : url;
            cf.UseExamHubInd = useExamHubInd;
            // Blocks until the form closes, so this call is normally the last step of startup.
            Application.Run(cf);
        }

        //Handles all loading of application settings from config files ( Console, ExamDelivery, etc
       /// <summary>
       /// Load all application settings from all config files
       /// </summary>
        internal static bool LoadApplicationSettings()
        {
            try
            {
                var sw = new Stopwatch();
                sw.Start();
                // The Stopwatch times only this initialization. Its time is logged even though
                // Stop is called afterwards.
                TELBEZOApplicationSettings.Instance.InitializeTELBEZOApplicationSettings(RegistryUtilities.ConsoleUninstallLocation, true);
                Log.Info($"Time to LoadApplicationSettings: {sw.ElapsedMilliseconds} ms");
                sw.Stop();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                MessageBox.Show(string.Format("A critical error has occurred ({0}).  Please contact Obvorix Technical Support for assistance.", "Unable to load the Application Configuration Settings"));
                // The caller gets false after the user has already seen the error dialog, so it
                // needs to show no further message.
                return false;
            }

            return true;
        }
    }
}
