/*
 * Declares a COM-visible, IUnknown-based contract for controlling a locked-down browser: checking
 * and toggling lockdown, navigating, showing the browser, setting a Flash path and reading a
 * redirect URL.
 */
using System.Runtime.InteropServices;

namespace Obvorix.SecureBrowser
{
    /// <summary>
    /// BrowserLockdown interface definition.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBrowserLockdown
    {
        bool axPing();
        bool axIsLockedDown();
        bool axNavigate(string navUri);
        bool axIsLockDownAvailable();
        bool axLockDown();
        bool axShowBrowser();
        bool axReleaseLockDown();
        bool axSetIEBrowserFlashPath(string strPath);
        string axGetRedirectUrl();
    }
}
