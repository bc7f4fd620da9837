/*
 * Decides from the command line whether to show the splash form in a message loop on the main
 * thread. With no arguments it shows the default message. Otherwise it cleans up the joined
 * arguments, and the form appears only when nothing is left or the text asks for update mode,
 * which also sets an update message.
 */
using System;
using System.Windows.Forms;

namespace Splash
{
     internal static class Program
     {
          /// <summary>
          ///     The main entry point for the application.
          /// </summary>
          private static void Main(string[] args)
          {
               // Any exception ends the program silently.
               try
               {
                    // With no arguments the splash runs with bridator default message.
                    if ((args == null) || (args.Length < 1))
                    {
                         Application.EnableVisualStyles();
                         Application.SetCompatibleTextRenderingDefault(false);
                         Application.Run(new Splash());
                         return;
                    }

                    // Example: "C:\tools\app.exe imode=up" becomes " imode=up", which matches
                    // below because that check ignores case.
                    var rargs = GetRelevantArgs(string.Join(" ", args));
                    // Any other arguments end the program without showing anything.
                    if (string.IsNullOrWhiteSpace(rargs) || (rargs.IndexOf("imode=UP", StringComparison.InvariantCultureIgnoreCase) >= 0))
                    {
                         if (rargs.IndexOf("imode=UP", StringComparison.InvariantCultureIgnoreCase) >= 0)
                              Splash.CurrentMessage = "Updates are being installed.";
                         Application.EnableVisualStyles();
                         Application.SetCompatibleTextRenderingDefault(false);
                         Application.Run(new Splash());
                    }
               }
               catch (Exception)
               {
               }
          }

          /// <summary>
          /// Drops everything up to and including the first ".exe" and removes every case-sensitive
          /// "CMD=" marker; the result is never null.
          /// </summary>
          private static string GetRelevantArgs(string cmdLine)
          {
               // The search runs on a lowercased copy, so ".EXE" is found too, and a match at
               // position 0 is left in place.
               var stripper = cmdLine.ToLower().IndexOf(".exe", StringComparison.Ordinal);
               if ((stripper > 0) && (stripper + 4 <= cmdLine.Length))
                    cmdLine = cmdLine.Substring(stripper + 4);
               cmdLine = cmdLine.Replace("CMD=", "");
               return cmdLine;
          }
     }
}
