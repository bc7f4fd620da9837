/*
 * Entry point of the driver process. It fixes the main thread's culture, starts default logging
 * and records whether it runs as an administrator. It then takes a console server URL from the
 * first argument and probes it. Only when arguments were passed does it construct a
 * ConsoleApiClient for that URL. Either way the process ends with exit code 0, including after
 * that constructor throws.
 */
using Obvorix.Driver.Common;
using log4net;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Threading;

namespace Obvorix.Driver.BusinessLogic
{
    static class Program
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Logger));

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Only the calling thread gets en-US; threads started later keep their own culture
            // unless it is set, as ExamProcessor does for its browser thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Utilities.ConfigureLogger("");
            Log.Info($"Obvorix Exam Driver started.  **Version {Assembly.GetAssembly(typeof(Program)).GetName().Version}**");
            var runningAsAdmin = IsUserAdministrator();
            Log.Info("\r\n");
            Log.Info($"Running with admin rights: {runningAsAdmin}");

            var url = GetConsoleUrl(args);
            var isConsoleRunning = PingHost(url);
            Log.Info($"Console server running: {isConsoleRunning}");
            // With no arguments the default URL is still probed and logged, but no client is
            // created and the program goes straight to exit.
            if (args != null && args.Any())
            {
                try
                {
                    new ConsoleApiClient(url);
                }
                catch(Exception ex)
                {
                    Utilities.Console.WriteLine($"Fatal DnR exception has occured.\r\n{ex}");
                }
            }

            Log.Info("Exiting. Press enter to complete.");
            // Exits at once with code 0; no input is read here.
            Environment.Exit(0);
        }

        /// <summary>
        /// Parse args to check for a passed url reference and return if not
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static string GetConsoleUrl(string[] args)
        {
            if (args != null && args.Any())
            {
                return args[0];
            }
            // This fallback is used only when no argument is given; otherwise args[0] is used
            // exactly as passed.
            return "http://localhost:3579";
        }

        public static bool PingHost(string nameOrAddress)
        {
            var pingable = false;
            try
            {
                var req = WebRequest.Create(nameOrAddress);
                using (var stream = new StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream()))
                {
                    stream.ReadToEnd();
                    pingable = true;
                }
            }
            catch (WebException e)
            {
                // A 404 still proves a server answered, so it counts as reachable. A refused
                // connection has no Response, so the comparison is false, and any other status,
                // such as 500, also gives false.
                pingable = ((HttpWebResponse)e.Response)?.StatusCode == HttpStatusCode.NotFound;
            }
            catch (Exception)
            {
                pingable = false;
            }

            return pingable;
        }

        /// <summary>
        /// Check if the user is an administrator; we must have this level of access
        /// for the app to work correctly due to the necessity of writes to program files. 
        /// </summary>
        /// <returns></returns>
        private static bool IsUserAdministrator()
        {
            bool isAdmin;
            WindowsIdentity user = null;
            try
            {
                //get the currently logged in user
                user = WindowsIdentity.GetCurrent();
                var principal = new WindowsPrincipal(user);
                // Any failure to read the identity counts as not administrator, and the identity
                // is disposed in finally whether or not the role check ran.
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.Error(JsonConvert.SerializeObject(ex, Formatting.Indented));
                isAdmin = false;
            }
            catch (Exception ex)
            {
                Log.Error(JsonConvert.SerializeObject(ex, Formatting.Indented));
                isAdmin = false;
            }
            finally
            {
                user?.Dispose();
            }

            return isAdmin;
        }


    }
}
