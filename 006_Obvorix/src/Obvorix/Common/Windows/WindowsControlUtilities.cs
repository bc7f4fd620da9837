using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Obvorix.Common.Windows
{
    /// <summary>
    /// Window placement, full-screen mode, control layout and the localization-friendly font.
    /// </summary>
    public static class WindowsControlUtilities
    {
        public enum TextPositioningStyles
        {
            LeftJustified,
            RightJustified
        }

        private const int SW_RESTORE = 9;
        private const int ControlSpacing = 6;

        /// <summary>
        /// Segoe UI where it is installed, else the system's sans-serif family.
        /// </summary>
        public static FontFamily GetLocalizationFriendFontFamily()
        {
            try
            {
                return new FontFamily("Segoe UI");
            }
            catch (ArgumentException)
            {
                return FontFamily.GenericSansSerif;
            }
        }

        /// <summary>
        /// The default text size in pixels.
        /// </summary>
        public static float GetLocalizationFriendlyFontSize() => 12F;

        public static void RestoreWindowToViewable(IntPtr handle) => Win32Imports.User32.ShowWindow(handle, SW_RESTORE);

        /// <summary>
        /// Full screen drops the border and keeps the form on top; otherwise the sizable frame
        /// comes back.
        /// </summary>
        public static void ConfigureWindowsFormFullScreenMode(Form form, bool fullScreen)
        {
            form.FormBorderStyle = fullScreen ? FormBorderStyle.None : FormBorderStyle.Sizable;
            form.TopMost = fullScreen;
        }

        /// <summary>
        /// Stretches the window over the whole screen it is on.
        /// </summary>
        public static void SetWindowFullScreen(IntPtr handle)
        {
            var bounds = Screen.FromHandle(handle).Bounds;
            Win32Imports.User32.SetWindowPos(handle, IntPtr.Zero, bounds.X, bounds.Y, bounds.Width, bounds.Height, 0x0040);
        }

        /// <summary>
        /// Lines the controls up in a row at the anchor's height: right-justified they end at the
        /// anchor's X, left-justified they start there.
        /// </summary>
        public static void MoveAndAdjustControlsForSize(TextPositioningStyles style, List<Control> controls, Point anchor)
        {
            var x = anchor.X;
            if (style == TextPositioningStyles.RightJustified)
            {
                for (var i = controls.Count - 1; i >= 0; i--)
                {
                    x -= controls[i].Width;
                    controls[i].Location = new Point(x, anchor.Y);
                    x -= ControlSpacing;
                }
            }
            else
            {
                foreach (var control in controls)
                {
                    control.Location = new Point(x, anchor.Y);
                    x += control.Width + ControlSpacing;
                }
            }
        }
    }
}
