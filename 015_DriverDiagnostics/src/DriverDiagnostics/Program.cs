/*
 * Gathers diagnostic data about the machine into an output directory, zips it and prints a short
 * analysis to the console. Main runs a fixed sequence: create the output directory and a log4net
 * file logger, run the certificate steps, serialize machine state to JSON, capture gpresult and
 * netsh output, copy console logs when an install directory is known, then zip and print warnings.
 * Most steps catch and log their own exceptions, so one failure does not stop later steps.
 * ZipOutput shuts logging down, closing the log file before the directory is archived and deleted.
 */
namespace DriverDiagnostics {
    using log4net;
    using log4net.Appender;
    using log4net.Core;
    using log4net.Layout;
    using log4net.Repository;
    using log4net.Repository.Hierarchy;
    using Newtonsoft.Json;
    using Properties;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;

    internal class Program {
        private static readonly ILog Log =
        LogManager.GetLogger(typeof(Program));
        /// <summary>
        /// Set only when the first argument is \console; it suppresses the final wait for input.
        /// </summary>
        static bool calledFromConsole = false; // called by diagnostics from console.

        private static void Main(string[] args) {
            try {

                var col = Console.ForegroundColor;

                var cmd = "";
                if (args.Length > 0) {
                    // Only the first argument is tested, case-insensitively; if arguments exist
                    // but the first is not \console, cmd stays empty and nothing is printed.
                    if (args[0].ToLower().Equals(@"\console")) {
                        calledFromConsole = true;
                        cmd = "Command Line Arguments:";
                        foreach (var t in args) {
                            cmd += " " + t;
                        }

                        Console.WriteLine(cmd);
                    }
                } else {
                    cmd = "No Command Line Arguments";
                    Console.WriteLine(@"No Command Line Arguments");
                }

                Console.WriteLine(
                    @"Obvorix Console Diagnostics. Initializing... (Ctrl + C will exit the program)");
                // Creates the directory and file appender that the Log calls below write to.
                InitializeOutputDirectory();
                Log.Info(cmd);
                Log.Info(@"Obvorix Console Diagnostics.Initializing...");

                // CheckCert is not wrapped, so an exception from it reaches the outer catch and
                // skips every later step, while a CreateCert failure is logged and the run
                // continues.
                CertificateUtility.CheckCert();
                try {
                    CertificateUtility.CreateCert();
                } catch (Exception e1) {
                    Log.Error(string.Format("Error Reading/Writing to CertUtility. {0}", e1));
                }
                
                Console.WriteLine(@"Collecting and analyzing relevant machine information...");
                Log.Info(@"Collecting and analyzing relevant machine information...");
                CollectMachineState();

                // RunCmd Processes
                RunCmdProcess(@"gpresult", @"/z", Path.Combine(Resources.OutputDirectory, "GPResult.txt"));
                // gpresult writes the HTML report itself through /H, so this overload saves no
                // standard output.
                RunCmdProcess(@"gpresult", @"/H " + Path.Combine(Resources.OutputDirectory, @"GPReport.html"));
                RunCmdProcess(@"netsh", @"http show urlacl", Path.Combine(Resources.OutputDirectory, "claimedPorts.txt"));
                Console.Write(@"Console Version: ");
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine(MachineInfo.Instance.ConsoleVersion);
                Console.ForegroundColor = col;

                // Log copying needs the install directory, because CopyFile combines every path
                // with it.
                if (!string.IsNullOrEmpty(MachineInfo.Instance.ConsoleInstallDir)) {
                    Console.WriteLine(@"Reading Console Logs...");
                    CopyConsoleLogs();
                }

                Console.WriteLine(@"Zipping output...");
                ZipOutput();
                // Analyze writes only to the console, so its warnings are not part of the zip.
                Analyze();

                Console.ForegroundColor = ConsoleColor.Green;
                Console.Write("\r\n - " + Resources.OutputZip + " - ");
                Console.ForegroundColor = col;

                Console.WriteLine("includes console logs and a verbose output of this application.\r\n" +
                                  "Please save this for further escalation." +
                                  "\r\n\r\nDiagnostic data has been saved to: " + new FileInfo(Resources.OutputZip).FullName);
            } catch (Exception e) {
                Log.Error(e);
            }

            // console not called from console app. 
            if (!calledFromConsole) { 
                Console.WriteLine("Press enter to exit.");
                Console.Read();
            }
        }

        /// <summary>
        /// Prints a red warning for each independent check that fails; on a machine passing all
        /// checks it prints nothing and only resets the colour.
        /// </summary>
        private static void Analyze() {
            var col = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;

            // 
            // Flag check for easy analyzation.
            // 
            if (!MachineInfo.Instance.IsUserMachineAdmin || !MachineInfo.Instance.WasDiagnosticsRanAsAdmin)
                Console.WriteLine(
                    "User may lack necessary Admin rights or privileges on this machine. Try running again as admin.");

            // Any single display below 1024x768 in either dimension triggers this, e.g. 1280x720
            // because 720 < 768.
            if (MachineInfo.Instance.Resolution.Any(res => res.Width < 1024 || res.Height < 768))
                Console.WriteLine("Screen size may be less than the minimum required specification.");

            // Warns only when both the client and full v4 values are empty.
            if (string.IsNullOrEmpty(MachineInfo.Instance.DotNet_v4_Client_Version) &&
                string.IsNullOrEmpty(MachineInfo.Instance.DotNet_v4_Full_Version))
                Console.WriteLine("Dot Net v4.0 may be missing or not registered.");

            if (string.IsNullOrEmpty(MachineInfo.Instance.DotNet_v2_Version) &&
                string.IsNullOrEmpty(MachineInfo.Instance.DotNet_v3_5_Version))
                Console.WriteLine(
                    @"Dot Net versions v2.0 or v3.5 are not installed. This will cause issues for MTA, IC3, Adobe, and other LMS or DnR based exam types.");

            Console.ForegroundColor = col;
        }

        /// <summary>
        /// Relative paths are resolved under the install directory; full paths from
        /// Directory.GetFiles pass through CopyFile unchanged because Path.Combine returns its
        /// second argument when it is rooted.
        /// </summary>
        private static void CopyConsoleLogs() {
            try {
                // copy the SoftwareManifest.xml
                CopyFile(@"Data\SoftwareManifest.xml");
                CopyFile(@"Data\ObvorixTestCenterLog.txt");
                CopyFile(@"Data\TELBEZOConfig.enc");

                if (Directory.Exists(Path.Combine(MachineInfo.Instance.ConsoleInstallDir, @"Logs"))) {
                    var logs = Directory.GetFiles(Path.Combine(MachineInfo.Instance.ConsoleInstallDir, @"Logs"));
                    foreach (var t in logs) {
                        CopyFile(t);
                    }
                }

                // copy BRIDATOR exam files
                if (Directory.Exists(Path.Combine(MachineInfo.Instance.ConsoleInstallDir, @"Exams\BRIDATOR_ITD\Driver\working"))) {

                    var logFiles = Directory.GetFiles(Path.Combine(MachineInfo.Instance.ConsoleInstallDir,
                        @"Exams\BRIDATOR_ITD\Driver\working"));
                    // Keeps only files with a .log extension, in any letter case.
                    var logs =
                        logFiles.Where(
                            file => Path.GetExtension(file).Equals(".log", StringComparison.InvariantCultureIgnoreCase));

                    foreach (var t in logs) {
                        CopyFile(t);
                    }
                }

                // copy Driver & Renderer logs
                try {
                    if (Directory.Exists(Path.Combine(MachineInfo.Instance.ConsoleInstallDir,
                        @"Exams\Driver and Renderers\Obvorix DnR\Driver\bin\App_Data"))) {
                        // Takes files one level down, inside each App_Data subdirectory; the files
                        // directly in App_Data are copied by the loop after it, and deeper levels
                        // are not visited.
                        var files = Directory.GetDirectories(Path.Combine(MachineInfo.Instance.ConsoleInstallDir,
                                @"Exams\Driver and Renderers\Obvorix DnR\Driver\bin\App_Data"))
                            .SelectMany(Directory.GetFiles);

                        foreach (var file in files) {
                            CopyFile(file);
                        }

                        var DnRlogs = Directory.GetFiles(Path.Combine(MachineInfo.Instance.ConsoleInstallDir,
                            @"Exams\Driver and Renderers\Obvorix DnR\Driver\bin\App_Data"));
                        foreach (var t in DnRlogs) {
                            CopyFile(t);
                        }
                    }
                } catch (DirectoryNotFoundException) {
                    // Reached if the directory disappears between the Exists check and its
                    // enumeration.
                    Log.Info(@"DnR not installed or has no saved logs.");
                }
            } catch (Exception e) {
                Log.Error("Console Log file copy was unable to complete.", e);
                var col = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("There was an error reading Console files.");
                Console.ForegroundColor = col;
            }
        }

        private static void CollectMachineState() { 
            // Retrieve Machine Info
            try {
                // The whole MachineInfo instance is written as indented JSON.
                File.WriteAllText(Path.Combine(Resources.OutputDirectory, @"MachineInfo.json"),
                    JsonConvert.SerializeObject(MachineInfo.Instance, Formatting.Indented));

                if (!string.IsNullOrEmpty(MachineInfo.Instance.ConsoleInstallDir)) {
                    var dir = new Dir(MachineInfo.Instance.ConsoleInstallDir);

                    File.WriteAllText(Path.Combine(Resources.OutputDirectory, @"ConsoleDirectoryStructure.json"),
                        JsonConvert.SerializeObject(dir, Formatting.Indented));
                }

                // The query is deferred, so the process list is read while it is serialized; the
                // file holds a JSON array of formatted strings.
                var processes = from proc in Process.GetProcesses()
                                select
                                    string.Format(
                                        "Process Id: {0}        Process Name: {1}        Main Window Title: {2}",
                                        proc.Id, proc.ProcessName, proc.MainWindowTitle);
                File.WriteAllText(Path.Combine(Resources.OutputDirectory, @"RunningProcesses.json"),
                    JsonConvert.SerializeObject(processes, Formatting.Indented));

            } catch (Exception e) {
                Log.Error("Diagnostic analyzer unable to complete.", e);
                var col = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("There was an error analyzing the machine state.");
                Console.ForegroundColor = col;
            }
        }

        /// <summary>
        /// Runs the command and waits for it to exit without saving any output.
        /// </summary>
        private static void RunCmdProcess(string processName, string argument) {
            try {
                var process = new Process {
                    StartInfo =
                    new ProcessStartInfo(processName, argument) {
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    }
                };

                process.Start();
                process.WaitForExit();
            } catch (Exception e) {
                Log.Error(string.Format("{0} threw an error during Execution. {1}", processName, e));
            }
        }

        private static void RunCmdProcess(string processName, string argument, string saveFile) {
            Log.Info(@"Executing " + processName + " " + argument + " \t ... which will save to " + saveFile);
            try {
                var startInfo = new ProcessStartInfo(processName, argument) {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };

                // ReadToEnd blocks until the process closes its standard output, and that text
                // becomes the file's whole content.
                using (var process = Process.Start(startInfo)) {
                    using (var reader = process.StandardOutput) {
                        var result = reader.ReadToEnd();
                        File.WriteAllText(saveFile, result);
                    }
                }

            } catch (Exception e) {
                Log.Error(string.Format("{0} threw an error during execution. {1}", processName, e));
            }
        }

        /// <summary>
        /// The copy keeps only the file name in the flat output directory; File.Copy does not
        /// overwrite, so a second file with the same name throws and is logged here.
        /// </summary>
        private static void CopyFile(string path) {
            Log.Info(@"Copying " + path + " to be included in the report");
            try {
                if (File.Exists(Path.Combine(MachineInfo.Instance.ConsoleInstallDir, path)))
                    File.Copy(Path.Combine(MachineInfo.Instance.ConsoleInstallDir, path),
                        Path.Combine(Resources.OutputDirectory, Path.GetFileName(path) ?? path));
            } catch (Exception e) {
                Log.Error(path + " was not able to be copied.", e);
            }
        }

        /// <summary>
        /// On failure the error is logged and the run continues, possibly without the file
        /// appender.
        /// </summary>
        private static void InitializeOutputDirectory() {
            try {
                Directory.CreateDirectory(Resources.OutputDirectory);
                ConfigureLogger(Path.Combine(Resources.OutputDirectory, @"Diagnostics.log"));
                Log.Info("Output directory and log have been created. Initialization complete.");
            } catch (Exception e) {
                Log.Error(string.Format("Initializing Output Directory threw an exception. {0}", e));
            }
        }

        private static void ZipOutput() {
            // Shutdown flushes and closes all appenders, releasing Diagnostics.log so it can be
            // zipped and deleted.
            LogManager.Shutdown();
            try {
                Log.Info(@"Zipping " + Resources.OutputZip);
                // CreateFromDirectory throws if the zip already exists, so any earlier archive is
                // deleted first.
                File.Delete(Resources.OutputZip);
                ZipFile.CreateFromDirectory(Resources.OutputDirectory, Resources.OutputZip);
                // Only the zip remains afterwards; any failure here is swallowed, which can leave
                // the directory in place.
                Directory.Delete(Resources.OutputDirectory, true);

            } catch {
                // do nothing, it's ok. 
            }
        }

        /// <summary>
        /// Adds a file appender and a memory appender to the root logger of the default hierarchy,
        /// with events below Info dropped.
        /// </summary>
        public static void ConfigureLogger(String logFileName) {
            var repository = (Hierarchy)LogManager.GetRepository();

            var patternLayout = new PatternLayout {
                ConversionPattern = "%date [%thread] %-5level %logger - %message%newline"
            };
            // log4net components take effect only after ActivateOptions is called once their
            // properties are set.
            patternLayout.ActivateOptions();

            var appender = new FileAppender {
                AppendToFile = true,
                File = logFileName,
                Layout = patternLayout
            };
            appender.ActivateOptions();

            var memoryappender = new MemoryAppender();
            memoryappender.ActivateOptions();

            repository.Root.AddAppender(appender);
            repository.Root.AddAppender(memoryappender);
            repository.Root.Level = Level.Info;
            // Marks the repository configured so loggers use the appenders added above.
            repository.Configured = true;
        }
    }
}
