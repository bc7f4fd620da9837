using System;

namespace Obvorix.Driver.Common
{
    /// <summary>
    /// The secure browser form as the driver sees it once it has loaded SecureBrowser.dll.
    /// </summary>
    public interface ISecureBrowser : IDisposable
    {
        string URL { get; set; }

        /// <summary>
        /// Adds a handler to the form's Disposed event.
        /// </summary>
        EventHandler Disposed { set; }

        bool IsLockedDown { get; }

        bool IsDisposed { get; }

        void LockdownMachine(bool async = true);

        void ReleaseLockdown();

        /// <summary>
        /// true shows the kiosk window, false the sizable debug window.
        /// </summary>
        void ShowBrowser(bool isFixed);

        void SetSWFPath(string path);
    }
}
