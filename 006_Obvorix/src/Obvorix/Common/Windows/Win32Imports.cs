/*
 * Declares user32.dll entry points; each method maps onto the Windows function of the same name,
 * with window handles passed as IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace Obvorix.Common.Windows
{
    /// <summary>
    /// Windows API calls the UI makes directly.
    /// </summary>
    public static class Win32Imports
    {
        public static class User32
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

            [DllImport("user32.dll")]
            public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

            /// <summary>
            /// flags is a bitmask of SWP_ values, and hWndInsertAfter sets the z-order.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
        }
    }
}
