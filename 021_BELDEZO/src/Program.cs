using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BELDEZO
{
    static class Program
    {
        /// <summary>
        /// SBrowser and BlankForm name the same flags in two ways.
        /// </summary>
        [Flags]
        public enum SetWindowPosFlags : uint
        {
            IgnoreResize = 0x0001,
            SWP_NOSIZE = 0x0001,
            IgnoreMove = 0x0002,
            SWP_NOMOVE = 0x0002,
            DoNotActivate = 0x0010,
            SWP_NOACTIVATE = 0x0010
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags);

        /// <summary>
        /// Compass starts beldezo.exe with /url"start URL" (the quotes fall away as the command
        /// line is split) or with no argument, when params.dat names the start URL.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string startURL = string.Join(" ", args);
            if (startURL.StartsWith("/url", StringComparison.OrdinalIgnoreCase))
            {
                startURL = startURL.Substring(4);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SBrowser(startURL.Trim('"')));
        }
    }
}
