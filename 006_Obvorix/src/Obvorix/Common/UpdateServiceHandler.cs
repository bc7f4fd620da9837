/*
 * Keeps the update service present and running on this machine by querying the Windows service
 * list and an uninstall registry entry. ValidateService is the entry point: a missing service
 * leads to Reinstall, which deletes any leftover registration and then runs the bundled setup
 * program, while an installed but stopped service is only started. Every status check calls
 * GetUpdateServiceInstances again, so each one sees a fresh snapshot rather than cached controller
 * state. The installer path comes from the console's uninstall location, or from this assembly's
 * own folder when that location is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using log4net;

namespace Obvorix.Common
{
    public static class UpdateServiceHandler
    {
        private const string InstallerFileName = @"Tools\ObvorixNowSetup.exe";
        private static readonly ILog Log = LogManager.GetLogger(typeof(UpdateServiceHandler));
        private static object _serviceLock = new object();

        /// <summary>
        /// If service is not there, then reinstall it. If it is there then verify it is running or start pending
        /// </summary>
        public static void ValidateService()
        {
            // A reinstall is not followed by a start here; only the installed-but-stopped case
            // reaches StartUpdateService.
            if (!IsUpdateServiceInstalled())
            {
                Reinstall();
            }
            else if (!IsUpdateServiceRunningOrStarting())
            {
                StartUpdateService();
            }
        }

        public static bool IsUpdateServiceInstalled()
        {
            // Both the uninstall registry entry and a registered service named ObvorixNow must
            // exist to count as installed.
            bool usInstalled = !string.IsNullOrEmpty(RegistryUtilities.GetRegistryKeyValue(
                                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\ObvorixNow",
                                    "UninstallString", true))
                               && GetUpdateServiceInstances().Count > 0;

            Log.Info($"Update Service installed: {usInstalled}");
            return usInstalled;

        }

        public static bool IsUpdateServiceRunningOrStarting(bool log = true)
        {
            if (log)
            {
                // This queries the services separately from the check below, so the logged status
                // can differ from the one tested.
                Log.Info($"Service status:{GetUpdateServiceInstances().FirstOrDefault()?.Status}");
            }

            return GetUpdateServiceInstances()
                .FirstOrDefault(sc => sc.Status == ServiceControllerStatus.Running 
                                      || sc.Status == ServiceControllerStatus.StartPending) != null;
        }

        public static bool IsUpdateServiceRunning(bool log = true)
        {
            if (log)
            {
                Log.Info($"Service status:{GetUpdateServiceInstances().FirstOrDefault()?.Status}");
            }

            return GetUpdateServiceInstances()
                .FirstOrDefault(sc => sc.Status == ServiceControllerStatus.Running
                                      || sc.Status == ServiceControllerStatus.StartPending) != null;
        }

        private static List<ServiceController> GetUpdateServiceInstances()
        {
            // The name match is exact and case-sensitive, and the list holds new controllers on
            // each call.
            return ServiceController.GetServices()
                .Where(sc => sc.ServiceName == "ObvorixNow")
                .ToList();
        }

        /// <summary>
        /// Restarts the C4C Update Service.
        /// </summary>
        public static void RestartUpdateService()
        {
            Log.Info("Restarting update service");
            try
            {
                var sc = GetUpdateServiceInstances().FirstOrDefault();
                // Stop is skipped when the service is already stopped or stopping, since stopping
                // it again would throw.
                if (sc != null && (!sc.Status.Equals(ServiceControllerStatus.Stopped))
                               && (!sc.Status.Equals(ServiceControllerStatus.StopPending)))
                {
                    sc.Stop();
                    // WaitForStatus throws if the service is not stopped within five seconds; the
                    // catch logs that and the start attempt still follows.
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5));
                }

                sc = null;
            }
            catch (Exception ex)
            {
                Log.Warn("Console was unable to restart the ObvorixNow Service. " + ex.Message);
            }

            // Runs even after a failed stop, relying on the retry loop in StartUpdateService to
            // outlast a slow shutdown.
            StartUpdateService();
        }

        private static void StartUpdateService(int attempt = 1)
        {
            try
            {
                // When no service with the name exists, the null-conditional skips Start and no
                // retry happens.
                if (!IsUpdateServiceRunningOrStarting())
                {
                    ServiceController.GetServices()
                        .FirstOrDefault(sc => sc.ServiceName == "ObvorixNow")?.Start();
                }
            }
            catch (Exception)
            {
                // Attempts run with 1 through 6: a failure at 1 to 5 waits one second and recurses
                // with the next number, and a failure at 6 logs and gives up, so at most six
                // starts are tried.
                if (attempt > 5)
                {
                    Log.Error("Unable to restart the ObvorixNow service in a timely fashon.");
                    return;
                }
                Thread.Sleep(1000);
                StartUpdateService(++attempt);
            }
        }

        #region service re-install
        private static void Reinstall()
        {
            if (CanReInstall())
            {
                Log.Info("Reinstalling the Update Service");
                // Update the CPUpdate service to latest version (silent self-update)
                DeleteUpdateService();
                RunInstaller();
            }
            else
            {
                Log.Error("Unable to reinstall the CPUpdateService.");
            }

        }

        public static bool CanReInstall()
        {
            return File.Exists(InstallerFile);
        }

        private static void RunInstaller()
        {
            Log.Info("Running the Update Service installer: " + InstallerFile);

            // Runs the c4c installer causing a self-update
            Process.Start(InstallerFile)
                ?.WaitForExit(10000);
        }

        private static void DeleteUpdateService()
        {
            Log.Info("Cleaning any current instances of Update Service on this machine");
            // Only running instances are stopped; each gets up to ten seconds before the delete
            // command runs.
            foreach (var updateService in GetUpdateServiceInstances().Where(sc => sc.Status == ServiceControllerStatus.Running))
            {
                updateService.Stop();
                updateService.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
            }
            // Kills the update service to reinstall a new version upon startup
            Process.Start("sc", "delete ObvorixNow")
                ?.WaitForExit(10000);
        }

        private static string InstallerFile => Path.Combine(ConsoleDirectory, InstallerFileName);

        private static string ConsoleDirectory
        {
            get
            {
                var dir = RegistryUtilities.ConsoleUninstallLocation;

                if (string.IsNullOrEmpty(dir))
                {
                    var localPath = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                    return Path.GetDirectoryName(Uri.UnescapeDataString(localPath.Path));
                }

                return dir;
            }
        }

        #endregion
    }
}
