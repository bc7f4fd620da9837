using System;
using System.Linq;
using System.Windows;
using log4net;

namespace Splash
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(App));
        private void Splash_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                var window = new MainWindow();
                //If we don't have any command-line arguments then we're in standard mode
                if (e.Args.Length < 1)
                {
                    Log.Info($"No arguments detected");
                    window.Show();   
                }
                var cmdLine = GetRelevantArgs(string.Join(" ", e.Args));

                //Determine if we're trying to launch the LAN Updater window
                MainWindow.IsLanUpdate = e.Args.Any(arg => arg.StartsWith("isLAN", StringComparison.InvariantCultureIgnoreCase));

                Log.Info($"Currently looking for LAN updates? - {MainWindow.IsLanUpdate}");

                //If we're seeing the update monitor mode or if we're looking for the console page coming up then just show the window
                if (string.IsNullOrWhiteSpace(cmdLine) || cmdLine.IndexOf("imode=up", StringComparison.InvariantCultureIgnoreCase) >= 0 || cmdLine.IndexOf("message=", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    if (cmdLine.IndexOf("imode=up", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        MainWindow.CurrentMessage = "Updates are being installed.";
                    }
                    if (cmdLine.IndexOf("message=", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        // Everything after "message=" up to the end of the command line becomes
                        // the text, with hyphens turned into spaces, so "message=Please-wait"
                        // shows "Please wait". It is set after the imode=up text, so it wins when
                        // both appear.
                        MainWindow.CurrentMessage = cmdLine
                            .Substring(cmdLine.IndexOf("message=", StringComparison.CurrentCultureIgnoreCase) + "message=".Length).Replace("-", " ");
                    }
                    window.Show();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drops everything up to and including the first ".exe", found in any case, then every
        /// "CMD=" marker. "C:\app\Console.exe CMD=imode=up" gives " imode=up".
        /// </summary>
        private static string GetRelevantArgs(string cmdLine)
        {
            //Grab any arguments passed after the launching executable
            var exeEnd = cmdLine.ToLower().IndexOf(".exe", StringComparison.Ordinal);
            if (exeEnd > 0 && exeEnd + 4 <= cmdLine.Length)
                cmdLine = cmdLine.Substring(exeEnd + 4);
            cmdLine = cmdLine.Replace("CMD=", "");
            return cmdLine;
        }
    }
}
