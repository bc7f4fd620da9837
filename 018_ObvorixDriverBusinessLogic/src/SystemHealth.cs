/*
 * Checks that the machine can run an exam and collects a readable list of problems. HealthCheck
 * replaces the shared static issue list, kills other running copies of the driver process, then
 * checks for Flash Player and the lockdown service. Each failed check appends a message.
 * IsExamReady appends further issues about exam data and folders and creates missing working
 * directories; its messages stay in the list until the next HealthCheck replaces it. SystemIssues
 * renders the list one issue per line.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Obvorix.Driver.BusinessLogic
{
    public class SystemHealth
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SystemHealth));

        /// <summary>
        /// Shared by every check and replaced only by HealthCheck; the other checks only append to
        /// it.
        /// </summary>
        private static List<string> _configIssues = new List<string>();

        public static bool HealthCheck()
        {
            _configIssues = new List<string>();

            // Runs before the checks, and its outcome does not affect the returned result.
            KillRunningInstances();

            return AreProgramsInstalled();
        }

        public static void KillRunningInstances()
        {
            
            // GetProcessesByName takes a name without extension, so the .exe is stripped; the
            // current process is excluded by Id so it is never killed.
            var processesWithName = Process.GetProcessesByName("Obvorix.Driver.BusinessLogic.exe".Replace(".exe", "")).Where(proc => proc.Id != Process.GetCurrentProcess().Id).ToArray();

            if (processesWithName.Length != 0)
            {
                Log.Info($"{processesWithName.Length} instances of Obvorix.Driver.BusinessLogic.exe are currently running. Attempting to shut them down.");

                foreach (var candidateDriverSession in processesWithName)
                {
                    // A failed kill is logged and the loop moves on, so the remaining processes
                    // are still attempted.
                    try
                    {
                        candidateDriverSession.Kill();
                    }
                    catch (Exception e)
                    {
                        Log.Error("Unable to kill an instance of Obvorix.Driver.BusinessLogic.exe.",e);
                    }
                }
            }
        }

        public static string SystemIssues
        {
            get
            {
                // Returns an empty string when no issue is recorded; otherwise each issue is
                // followed by a line break.
                var configErrors = new StringBuilder();

                foreach (var configIssue in _configIssues)
                {
                    configErrors.AppendLine(configIssue);
                }

                return configErrors.ToString();
            }
        }

        public static bool AreProgramsInstalled()
        {
            // All three checks always run instead of stopping at the first failure, so every
            // missing prerequisite is reported.
            var healthy = true;

            if (!IsFlashInstalled())
            {
                _configIssues.Add("Flash Player is not installed");
                healthy = false;
            }

            if (!IsExamServiceInstalled())
            {
                _configIssues.Add("Obvorix Exam Service is not installed");
                healthy = false;
            }

            if (!IsExamServiceRunning())
            {
                _configIssues.Add("Obvorix Exam Service is not running");
                healthy = false;
            }

            return healthy;
        }

        public static bool IsExamReady()
        {
            var healthy = true;

            // ExamProcessor.StartExamData must be set; a null or empty form name is recorded as a
            // path issue, but the remaining steps still run.
            if (string.IsNullOrEmpty(ExamProcessor.StartExamData.ExamFormName))
            {
                _configIssues.Add("Incorrect or non-existing exam path");
                healthy = false;
            }

            // App_Data under the root and ClientExamDir are created when missing rather than
            // reported, so they never make the result false.
            var parentDir = System.IO.Path.Combine(Common.Utilities.RootDir, "App_Data");
            if (!System.IO.Directory.Exists(parentDir))
            {
                System.IO.Directory.CreateDirectory(parentDir);
            }

            // Make sure the ClientExamDir path exists
            if (!System.IO.Directory.Exists(Directories.ClientExamDir))
            {
                System.IO.Directory.CreateDirectory(Directories.ClientExamDir);
            }

            // Make sure the Tutorials directory exists
            if (!System.IO.Directory.Exists(System.IO.Path.Combine(Directories.ExamContentPath,"Tutorials")))
            {
                // Among the directories, only a missing Tutorials folder under the exam content
                // path makes the result false.
                _configIssues.Add("Missing Tutorials Directory! Exam will not start");
                healthy = false;
            }

            return healthy;
        }

        private static bool IsFlashInstalled()
        {
            // Reads the Flash plugin key under HKLM; a missing key, an empty PlayerPath, or a
            // PlayerPath file that does not exist counts as not installed.
            const string keyString = @"Software\Macromedia\FlashPlayerPlugin";
            const string playerPathValue = "PlayerPath";
            const string versionValue = "Version";
            const double minVersion = 12.0;
            var isInstalled = true;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyString, false))
            {
                if (key == null)
                {
                    isInstalled = false;
                }
                else if ((String.IsNullOrEmpty(key.GetValue(playerPathValue).ToString())) ||
                         (!System.IO.File.Exists(key.GetValue(playerPathValue).ToString()))) 
                {
                    isInstalled = false;
                }
                else if ((Convert.ToInt32(key.GetValue(versionValue).ToString().Substring(0, 2)) < minVersion))
                {
                    isInstalled = false;
                }
            }

            return isInstalled;
        }

        private static bool IsExamServiceInstalled()
        {
            const string keyString = @"Software\Obvorix\LockdownService";
            const string installPathValue = "InstallPath";

            var installed = true;

            // On a 64-bit OS the 64-bit registry view is opened explicitly, so a 32-bit process
            // reads the native key rather than the redirected WOW6432Node copy.
            var key = Environment.Is64BitOperatingSystem
                ? Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                    Microsoft.Win32.RegistryView.Registry64).OpenSubKey(keyString, false)
                : Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                    Microsoft.Win32.RegistryView.Registry32).OpenSubKey(keyString, false);

            if (key == null)
            {
                installed = false;
            }
            else if ((String.IsNullOrEmpty(key.GetValue(installPathValue).ToString())) ||
                     (!System.IO.Directory.Exists(key.GetValue(installPathValue).ToString())))
            {
                installed = false;
            }

            return installed;
        }

        private static bool IsExamServiceRunning()
        {
            return GetExamServiceInstance() != null;
        }

        private static System.ServiceProcess.ServiceController GetExamServiceInstance()
        {
            // A service with this name that exists but is not in the Running state yields null, so
            // a stopped service reads as not running.
            return
                System.ServiceProcess.ServiceController.GetServices()
                    .FirstOrDefault(
                        sc => sc.ServiceName == "Obvorix.Lockdown.Service" &&
                              sc.Status == System.ServiceProcess.ServiceControllerStatus.Running);
        }
    }
}
