using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;

namespace Obvorix.Common
{
    /// <summary>
    /// Start-up diagnostics: folder rights and the programs that must not run beside an exam.
    /// </summary>
    public static class TELBEZODiagnostics
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(TELBEZODiagnostics));

        public enum DiagnosticResults
        {
            GeneralFailure,
            FontErrors,
            PreRunFolderPermissionsFail,
            ConsoleFontNotFound = FontErrors
        }

        /// <summary>
        /// True when a file can be created and deleted in every given folder.
        /// </summary>
        public static bool DoesCurrentUserHaveSufficientRights(params string[] directories)
        {
            foreach (var directory in directories)
            {
                try
                {
                    Directory.CreateDirectory(directory);
                    var probe = Path.Combine(directory, Guid.NewGuid().ToString("N") + ".tmp");
                    File.WriteAllText(probe, string.Empty);
                    File.Delete(probe);
                }
                catch (Exception e)
                {
                    Log.Warn($"Insufficient rights on {directory}: {e.Message}");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Kills every running process with one of the names (with or without ".exe").
        /// </summary>
        public static void KillProcesses(IEnumerable<string> processNames)
        {
            foreach (var name in processNames.Select(n => Path.GetFileNameWithoutExtension(n)))
            {
                foreach (var process in Process.GetProcessesByName(name))
                {
                    try
                    {
                        process.Kill();
                        Log.Info($"Killed process {name} ({process.Id})");
                    }
                    catch (Exception e)
                    {
                        Log.Warn($"Unable to kill process {name}: {e.Message}");
                    }
                }
            }
        }
    }
}
