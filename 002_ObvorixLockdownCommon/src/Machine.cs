using System;
using System.IO;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// Facts about this machine that the lockdown parts use.
    /// </summary>
    public class Machine
    {
        public static string GetProgramFilesDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// The folder of the lockdown log files, in the user's local application data.
        /// </summary>
        public static string GetLogFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obvorix", "Logs");
        }
    }
}
