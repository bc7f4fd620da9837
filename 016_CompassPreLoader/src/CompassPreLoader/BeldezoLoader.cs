/*
 * Starts the beldezo desktop client when a trigger file next to the console changes, and shuts
 * down Compass processes when that client exits. The constructor deletes both trigger files, then
 * attaches one FileSystemWatcher to the SSO file and one to the exam-launch file. An SSO change
 * starts beldezo with no arguments. An exam-launch change starts it with the launchUrl read from
 * that file's JSON. Static flags let each path start the client at most once per process, and both
 * paths attach the same Exited handler.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Common.Logging;
using Newtonsoft.Json;
using log4net;

namespace CompassPreLoader
{
    public class BeldezoLoader
    {
        /// <summary>
        /// Flags and watchers are static, so they are shared by every instance and outlive any one
        /// object. The static fields also keep the watchers referenced, so they are not garbage
        /// collected while events are expected.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(BeldezoLoader));
        private static bool IsBELDEZOLaunched = false;
        /// <summary>
        /// Holds 0 until the first exam launch claims it through Interlocked; it is never reset.
        /// </summary>
        private static int _examLaunchStarted = 0;
        private static FileSystemWatcher _beldezoFileWatcher;
        private static FileSystemWatcher _beldezoExamLaunchWatcher;

        public BeldezoLoader()
        {
            // Removes leftover trigger files before the watchers exist, so a launch only follows
            // files written after startup.
            CleanSSO();
            Log.Info("Creating file watcher");
            // The watcher covers the file's directory with a filter for that one file name, so
            // changes to sibling files are ignored.
            _beldezoFileWatcher = new FileSystemWatcher(Path.GetDirectoryName(Obvorix.Common.InputOutputOperations.CompassSsoFile), Path.GetFileName(Obvorix.Common.InputOutputOperations.CompassSsoFile));
            Log.Info("Adding Changed Event for sso file");
            _beldezoFileWatcher.Changed += LaunchBELDEZO;
            _beldezoFileWatcher.EnableRaisingEvents = true;

            _beldezoExamLaunchWatcher = new FileSystemWatcher(Path.GetDirectoryName(Obvorix.Common.InputOutputOperations.CompassExamLaunchFile), Path.GetFileName(Obvorix.Common.InputOutputOperations.CompassExamLaunchFile));
            Log.Info("Adding Changed Event for examlaunch file");
            _beldezoExamLaunchWatcher.Changed += LaunchExamLaunchBELDEZO;
            _beldezoExamLaunchWatcher.EnableRaisingEvents = true;
        }

        private void CleanSSO()
        {
            Obvorix.Common.InputOutputOperations.DeleteFile(Obvorix.Common.InputOutputOperations.CompassSsoFile);
            Obvorix.Common.InputOutputOperations.DeleteFile(Obvorix.Common.InputOutputOperations.CompassExamLaunchFile);
        }

        /// <summary>
        /// Kills every process named Compass or CompassPreLoader, so the Compass side closes once
        /// beldezo is gone.
        /// </summary>
        private static void KillCompassProcesses()
        {
            var processes = Process.GetProcessesByName("Compass").ToList();
            processes.AddRange(Process.GetProcessesByName("CompassPreLoader"));
            processes.ForEach(_process => _process.Kill());
        }

        private void LaunchBELDEZO(object sender, FileSystemEventArgs e)
        {
            // A single file write can raise Changed more than once; this flag stops later events
            // from starting a second client.
            if (!IsBELDEZOLaunched)
            {
                IsBELDEZOLaunched = true;
                // The folder under the console install location is "beldezo" when IsProd() is
                // true, otherwise "beldezo_uat".
                var appLocation = Path.Combine(Obvorix.Common.RegistryUtilities.ConsoleUninstallLocation,
                    Obvorix.Common.Web.Services.UpdateServicesAPI.IsProd() ? "beldezo" : "beldezo_uat",
                    "beldezo.exe");
                var startInfo = new ProcessStartInfo(appLocation)
                {
                    RedirectStandardError = false,
                    RedirectStandardOutput = false,
                    UseShellExecute = false,
                    CreateNoWindow = false
                };

                var beldezoProcess = Process.Start(startInfo);

                beldezoProcess.EnableRaisingEvents = true;
                // EnableRaisingEvents must be set for Exited to fire.
                beldezoProcess.Exited += (s, p) => KillCompassProcesses();
            }
        }

        private void LaunchExamLaunchBELDEZO(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Any read or parse failure here falls to the catch below and is logged.
                dynamic jsonData = JsonConvert.DeserializeObject(System.IO.File.ReadAllText(Obvorix.Common.InputOutputOperations.CompassExamLaunchFile));

                // A missing launchUrl key gives null through ?. rather than an exception.
                var launchUrlValue = jsonData["launchUrl"]?.Value;

                if (launchUrlValue != null && !string.IsNullOrWhiteSpace(launchUrlValue.ToString()))
                {
                    // Only the first caller swaps 0 to 1 and continues; every later event returns.
                    // Events whose URL is blank return earlier and do not use up the flag.
                    if (Interlocked.CompareExchange(ref _examLaunchStarted, 1, 0) != 0)
                    {
                        return;
                    }
                    string launchUrl = jsonData["launchUrl"].Value.ToString();

                    string appLocation = Obvorix.Common.RegistryUtilities.ConsoleUninstallLocation;
                    appLocation = Path.Combine(appLocation,
                        Obvorix.Common.Web.Services.UpdateServicesAPI.IsProd() ? "beldezo" : "beldezo_uat",
                        "beldezo.exe");

                    Log.Info($@"BELDEZO launching from:{appLocation} with arguments: {launchUrl}");
                    CompassStateOnVmLogger.Log(CompassState.Beldezo, null);
                    var startInfo = new ProcessStartInfo(appLocation)
                    {
                        RedirectStandardError = false,
                        RedirectStandardOutput = false,
                        UseShellExecute = false,
                        CreateNoWindow = false,
                        Arguments = launchUrl == null ? string.Empty : $"/url\"{ EscapeQuotedArgument(launchUrl) }\""
                    };

                    var beldezoProcess = Process.Start(startInfo);

                    beldezoProcess.EnableRaisingEvents = true;
                    beldezoProcess.Exited += (s, p) => KillCompassProcesses();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to launch beldezo", ex);
                // The error is logged and not rethrown onto the watcher's event thread.
            }

        }

        /// <summary>
        /// Escapes a value that will sit between double quotes, using Windows command-line parsing
        /// rules. Backslashes before a quote are doubled and one more is added to escape the quote,
        /// so a\"b becomes a\\\"b. Backslashes elsewhere are copied unchanged. Trailing backslashes
        /// are doubled, so C:\dir\ becomes C:\dir\\ and the closing quote the caller appends stays
        /// unescaped.
        /// </summary>
        private static string EscapeQuotedArgument(string value)
        {
            var builder = new StringBuilder();
            int backslashes = 0;
            foreach (var c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    builder.Append('\\', backslashes);
                }
                builder.Append(c);
                backslashes = 0;
            }
            builder.Append('\\', backslashes * 2);
            return builder.ToString();
        }
    }
}
