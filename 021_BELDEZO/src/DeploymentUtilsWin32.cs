using System;
using System.Runtime.InteropServices;

namespace BELDEZO
{
    /// <summary>
    /// The window calls DeploymentUtils makes to find the ClickOnce uninstall dialog and press its
    /// OK button.
    /// </summary>
    public class DeploymentUtilsWin32
    {
        /// <summary>
        /// The Windows message that makes a button act as if clicked.
        /// </summary>
        private const int BM_CLICK = 0x00F5;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public IntPtr SearchForTopLevelWindow(string windowTitle)
        {
            // A null class matches any class; the title must match exactly. Returns IntPtr.Zero
            // when none is found.
            return FindWindow(null, windowTitle);
        }

        public IntPtr SearchForChildWindow(IntPtr parentWindow, string caption)
        {
            // Searches only direct children of the parent, from the first, matching the button's
            // caption.
            return FindWindowEx(parentWindow, IntPtr.Zero, null, caption);
        }

        public static void DoButtonClick(IntPtr button)
        {
            // SendMessage waits until the click is handled, so the dialog may be gone when this
            // returns.
            SendMessage(button, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
