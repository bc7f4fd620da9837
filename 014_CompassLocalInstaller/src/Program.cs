using System;
using System.Windows.Forms;
using Obvorix.Common;

namespace CompassLocal.Installer
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs and the clipboard.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new InstallForm(new ArgumentParser(args)));
        }
    }
}
