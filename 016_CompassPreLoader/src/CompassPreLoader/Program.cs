/*
 * Starts the pre-loader: it sets up logging, handles the restart and first-launch flags, and
 * builds a hidden launcher form. It runs that form until the form's Load handler closes it, then
 * on a first launch starts BeldezoLoader and waits. A first launch is one with neither /LAUNCH2
 * nor /Restart. Copies that the form relaunches pass /LAUNCH2, so they skip the ProcessHandler
 * step, the test-center settings update and the final loader and wait. /Restart first closes or
 * kills running Compass processes, and the administrator check made here is passed into the form
 * to decide its first launch path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Obvorix.Data;
using QuavoRix;
using log4net;
using Newtonsoft.Json;

namespace CompassPreLoader
{
    static class Program
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(Program));
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Common.Log4NetSetup.ConfigureLogger("Logs\\PreLoader.log", log4net.Core.Level.All);
            Log.Info("\r\n\r\nCompass Pre-Loader Started");

            // Flags are matched case-insensitively, so /launch2 or /restart also count.
            if (!args.Contains("/LAUNCH2", StringComparer.OrdinalIgnoreCase) && !args.Contains("/Restart", StringComparer.OrdinalIgnoreCase))
            {
                var pm = new ProcessHandler("CompassPreLoader");
                pm.ClosePreviousInstance();
            }

            if (args.Contains("/Restart", StringComparer.OrdinalIgnoreCase))
            {
                Log.Info("Restarting CompassPreLoader. Trying to close any existing Compass process...");
                // A console process that ignores the close request within the wait is ended.
                foreach (var p in Process.GetProcessesByName("Compass"))
                {
                    p.CloseMainWindow();
                    // Waits up to 10,000 ms (10 s) for a clean exit before killing; the second,
                    // unbounded wait makes sure the process is gone before the form starts a new
                    // one.
                    if (!p.WaitForExit(10000))
                    {
                        p.Kill();
                        p.WaitForExit();
                    }
                    Log.Debug("A Compass process has been closed!");
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            // IsInRole is true only when the current token carries the Administrators role; the
            // form then starts Compass.exe directly, without a UAC prompt.
            var isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            LogCompassStartup(isAdmin);

            // The form is built before the settings update but launches nothing until its Load
            // event, which fires inside Application.Run below.
            var form = new QuavoRix.QuavoRixFrm(isAdmin);

            if (!args.Contains("/LAUNCH2", StringComparer.OrdinalIgnoreCase) && !args.Contains("/Restart", StringComparer.OrdinalIgnoreCase))
            {
                CompassCenterSetup(args);
            }

            // Application.Run returns once Load has closed the form, because every path of that
            // handler either closes the form or rethrows.
            if (form != null && !form.IsDisposed) { Application.Run(form); }

            Log.Info("***** ARGS! " + String.Join(" ", args));

            if (!args.Contains("/LAUNCH2", StringComparer.OrdinalIgnoreCase) && !args.Contains("/Restart", StringComparer.OrdinalIgnoreCase))
            {
                Log.Info("First Launch - Running as " + WindowsIdentity.GetCurrent().Name);
                //We do not need to wait until any operation completed
                new BeldezoLoader();

                var wh = new CancellationTokenSource();
                wh.Token.WaitHandle.WaitOne();
            }

            Log.Info("Pre-Loader Closing.");
            //Cleanup
            Common.Log4NetSetup.CloseLogs();
        }

        private static void LogCompassStartup(bool isAdmin)
        {
            // The "Build Date" is the executable file's last write time, converted to local time
            // and printed in the "f" format (full date, short time).
            Log.Info("PreLoader v" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion +
                                " Started (Build Date: " + new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTimeUtc.ToLocalTime().ToString("f") + ")");
            Log.Info("\r\nPreLoader running as " + WindowsIdentity.GetCurrent().Name + ".\r\n" +
                String.Format("with impersonation level {0}.\r\n", WindowsIdentity.GetCurrent().ImpersonationLevel) +
                String.Format("Running as admin: {0}.\r\n", isAdmin) +
                String.Format("Running as power user: {0}.\r\n", new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.PowerUser)));
        }

        /// <summary>
        /// Updates the stored settings when the test center passed in the arguments
        /// differs from the one already stored.
        /// </summary>
        private static void CompassCenterSetup(string[] args)
        {
            ArgumentParser parser = new ArgumentParser(args);
            string TestCenterId = parser.TestCenterID;
            string ExistingTestCenterId = "";

            // An empty or missing test center ID in the arguments leaves the stored settings
            // untouched and skips the settings call.
            if (!TestCenterId.IsNullOrEmpty())
            {
                ExistingTestCenterId = ((dynamic)JsonConvert.DeserializeObject(UpdateServicesAPI.GetSettings())).testCenter.customerID;

                // The comparison is plain ordinal, so a stored "A12" and a passed "a12" count as
                // different and trigger the update from the full argument list.
                if (TestCenterId != ExistingTestCenterId)
                {
                    //update to the core settings
                    UpdateServicesAPI.UpdateFromArgs(args);
                }
            }
        }

        // Returns the value of an argument given as /Name=Value (quotes removed),
        // or the last argument when no argument starts with the given name.
        private static string GetArgument(string[] args, string argName)
        {
            try
            {
                // Example: for args {"/X=\"7\""} and argName "/X", Split('=').Last() gives "\"7\""
                // and the quotes are stripped to "7"; a value that itself contains '=' keeps only
                // the text after its last '='.
                return args?.FirstOrDefault(arg => arg.StartsWith(argName))?.Split('=').Last().Replace("\"", "")
                    ?? args?.LastOrDefault();
            }
            catch (Exception e)
            {
                Log.Error(argName + " was not passed in as an argument to the PreLoader.", e);
                return null;
            }
        }
    }
}
