/*
 * Starts programs and wraps the outcome in an OperationResult: a started process becomes a success
 * result holding the Process, and any exception becomes a failed result, so callers check the
 * result instead of catching. ShellExecute goes through the shell with a window style chosen from
 * ShowCommands, while CreateProcessWithLogon starts the program directly under the supplied
 * credentials.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using Obvorix.Data;

namespace Obvorix.Common.Windows
{
    /// <summary>
    /// Starts programs through the shell, or as another user.
    /// </summary>
    public static class ProcessUtilities
    {
        /// <summary>
        /// The values match the Win32 nCmdShow constants; SW_NORMAL is another name for
        /// SW_SHOWNORMAL.
        /// </summary>
        public enum ShowCommands
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = SW_SHOWNORMAL,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3
        }

        /// <summary>
        /// Opens the file with its associated program; the result holds the started process.
        /// </summary>
        public static OperationResult ShellExecute(string fileName, string arguments, ShowCommands show = ShowCommands.SW_SHOWNORMAL)
        {
            try
            {
                // Any value without its own branch, such as SW_SHOWNORMAL, gives a normal window.
                var style = show == ShowCommands.SW_HIDE ? ProcessWindowStyle.Hidden
                    : show == ShowCommands.SW_SHOWMINIMIZED ? ProcessWindowStyle.Minimized
                    : show == ShowCommands.SW_SHOWMAXIMIZED ? ProcessWindowStyle.Maximized : ProcessWindowStyle.Normal;
                // The file's folder, resolved against the current directory when the path is
                // relative, becomes the working directory.
                var process = Process.Start(new ProcessStartInfo(fileName, arguments ?? string.Empty)
                {
                    UseShellExecute = true,
                    WindowStyle = style,
                    WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(fileName))
                });
                return OperationResult.CreateSuccessResult(process);
            }
            catch (Exception e)
            {
                return OperationResult.CreateFailedResult(e);
            }
        }

        /// <summary>
        /// Runs the command line (program, then its arguments) from the directory as the given user.
        /// </summary>
        public static OperationResult CreateProcessWithLogon(string commandLine, string workingDirectory, SecureString userName, SecureString password, string domain)
        {
            try
            {
                // The program name ends at the first space: for "run.exe /a /b" the split is 7,
                // the program is run.exe and the arguments are "/a /b".
                var split = commandLine.Trim().IndexOf(' ');
                var program = split < 0 ? commandLine.Trim() : commandLine.Substring(0, split);
                // A relative program name is combined with the working directory.
                var process = Process.Start(new ProcessStartInfo(Path.Combine(workingDirectory, program), split < 0 ? string.Empty : commandLine.Substring(split + 1).Trim())
                {
                    UseShellExecute = false,
                    WorkingDirectory = workingDirectory,
                    UserName = userName.ConvertToUnsecureString(),
                    Password = password,
                    Domain = domain
                });
                return OperationResult.CreateSuccessResult(process);
            }
            catch (Exception e)
            {
                return OperationResult.CreateFailedResult(e);
            }
        }
    }
}
