using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Obvorix.Driver.Common
{
    public static class Utilities
    {
        /// <summary>
        /// The driver's folder: this assembly ships beside Obvorix.Driver.BusinessLogic.exe.
        /// </summary>
        public static string RootDir => Path.GetDirectoryName(typeof(Utilities).Assembly.Location);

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
