using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Obvorix.Driver.Common
{
    public static class Utilities
    {
        private static GUIConsoleWriter _console;

        /// <summary>
        /// Created on first use, since it attaches to the parent process's console.
        /// </summary>
        public static GUIConsoleWriter Console => _console ?? (_console = new GUIConsoleWriter());

        /// <summary>
        /// Logs to the given file, or to DefaultLogFileName when none is given, at the given level
        /// (Info when null), in place of any appenders set before. The file is opened for each
        /// line, so the log can be read, moved or uploaded while the driver runs.
        /// </summary>
        public static void ConfigureLogger(string logFileName, Level logLevel = null)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.Root.RemoveAllAppenders();
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            var appender = new RollingFileAppender
            {
                File = string.IsNullOrEmpty(logFileName) ? DefaultLogFileName : logFileName,
                AppendToFile = true,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock(),
                MaximumFileSize = "10MB"
            };
            appender.ActivateOptions();
            hierarchy.Root.AddAppender(appender);
            hierarchy.Root.Level = logLevel ?? Level.Info;
            hierarchy.Configured = true;
        }

        /// <summary>
        /// The driver's folder: this assembly ships beside Obvorix.Driver.BusinessLogic.exe. Taken
        /// from CodeBase, the place it was loaded from, which stays so under shadow copying.
        /// </summary>
        public static string RootDir => Path.GetDirectoryName(new Uri(typeof(Utilities).Assembly.CodeBase).LocalPath);

        public static string AppDataDir => Path.Combine(RootDir, "App_Data");

        /// <summary>
        /// The log used until an exam moves logging to its own file.
        /// </summary>
        public static string DefaultLogFileName => Path.Combine(AppDataDir, "Driver.log");

        public static bool IsNarratorRunning => Process.GetProcessesByName("Narrator").Any();

        /// <summary>
        /// The 32-bit program files folder, where Chrome installs.
        /// </summary>
        public static string ProgramFilesPath => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);

        public static void CloseChrome()
        {
            foreach (var process in Process.GetProcessesByName("chrome"))
            {
                process.Kill();
            }
        }
    }
}
