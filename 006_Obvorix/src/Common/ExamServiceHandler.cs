/*
 * Finds, starts and reinstalls the Windows service named in the service-name filters, logging each
 * step through log4net. Installed status needs both a non-empty install-path registry value and at
 * least one matching service, while running status needs one matching service in the Running
 * state. Reinstall goes ahead only when the setup executable exists under the tools folder next to
 * the executing assembly. It stops any running instances, removes the service with sc delete, then
 * launches the setup, waiting up to ten seconds for each process.
 */
using log4net;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Obvorix.Common;

namespace Common
{
    public static class ExamServiceHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ExamServiceHandler));
        private const string LockdownServiceKeyLocation = @"Software\Obvorix\LockdownService";
        private const string CpExamServiceSubKey = "InstallPath";
        private const string InstallerFileName = @"tools\RequiredInstallers\LockdownSetup.exe";
        /// <summary>
        /// Resolved on every read from ConsoleDirectory, e.g. a folder D gives
        /// D\tools\RequiredInstallers\LockdownSetup.exe.
        /// </summary>
        private static string InstallerFile => Path.Combine(ConsoleDirectory, InstallerFileName);

        public static bool IsExamServiceInstalled()
        {
            // The registry check runs first; when it returns null or empty, the service list is
            // never queried.
            var installed = !string.IsNullOrEmpty(RegistryUtilities.GetRegistryKeyValue(LockdownServiceKeyLocation, CpExamServiceSubKey, false))
                && GetExamServiceInstances().Count > 0;

            Log.Info($"Is the Obvorix Lockdown Service installed: {installed}");
            return installed;
        }

        public static bool IsExamServiceRunning()
        {
            var examServiceInstance = GetExamServiceInstances()
                .FirstOrDefault(sc => sc.Status == ServiceControllerStatus.Running);
            return examServiceInstance != null;
        }

        /// <summary>
        /// Matching is an exact, case-sensitive compare of the service name, and the list is empty
        /// when no such service is registered.
        /// </summary>
        private static System.Collections.Generic.List<ServiceController> GetExamServiceInstances()
        {
            return ServiceController.GetServices()
                .Where(sc => sc.ServiceName == "Obvorix.Lockdown.Service")
                .ToList();
        }

        public static void StartExamService()
        {
            var examService = ServiceController.GetServices()
                .FirstOrDefault(sc => sc.ServiceName == "Obvorix.Lockdown.Service");
            // Does nothing when no service matches the name.
            examService?.Start();

            // will re-open the ServiceController so previous running state is not cached
            examService?.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Checks whether the exam service installer exists, and runs it if it does
        /// </summary>
        public static void Reinstall()
        {
            if (!CanReInstall())
            {
                Log.Error("Unable to reinstall the Obvorix.Lockdown.Service.");
                return;
            }

            Log.Info("Reinstalling the Obvorix.Lockdown.Service");
            // The old service is stopped and removed before the setup is launched.
            DeleteExamService();
            RunInstaller();
        }

        public static bool CanReInstall()
        {
            return File.Exists(InstallerFile);
        }

        /// <summary>
        /// Runs the exam service installer
        /// </summary>
        private static void RunInstaller()
        {
            Log.Info("Running the Obvorix.Lockdown.Service installer: " + InstallerFile);
            var startInfo = new ProcessStartInfo(InstallerFile) {
                RedirectStandardError = false,
                RedirectStandardOutput = false,
                UseShellExecute = false,
                CreateNoWindow = false
            };


            // Waits at most 10000 ms; after that the method returns while the setup may still be
            // running.
            Process.Start(startInfo)?.WaitForExit(10000);
        }

        /// <summary>
        /// Deletes the exam service if it's installed
        /// </summary>
        private static void DeleteExamService(bool retry = false)
        {
            Log.Info("Cleaning any current instances of Obvorix.Lockdown.Service on this machine");
            // Only running instances are stopped, each given ten seconds to reach Stopped;
            // WaitForStatus throws a timeout exception if it does not get there.
            foreach (var examService in GetExamServiceInstances().Where(sc => sc.Status == ServiceControllerStatus.Running))
            {
                examService.Stop();
                examService.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
            }
            var startInfo = new ProcessStartInfo("sc", "delete Obvorix.Lockdown.Service") {
                RedirectStandardError = false,
                RedirectStandardOutput = false,
                UseShellExecute = false,
                CreateNoWindow = false
            };

            Process.Start(startInfo)?.WaitForExit(10000);

            // If a matching service still runs after sc delete, one more pass is made; the retry
            // flag caps this at two passes.
            if (IsExamServiceRunning() && !retry)
            {
                DeleteExamService(retry: true);
            }
        }

        private static string ConsoleDirectory
        {
            get
            {
                // CodeBase is a file URI, so the path is unescaped (e.g. %20 becomes a space)
                // before its folder is taken.
                var uriBuilder = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
            }
        }
    }
}
