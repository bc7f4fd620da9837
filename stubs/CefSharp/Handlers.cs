// Stand-in for CefSharp's browser, frame and handler interfaces, event args, flag enums, cookie
// manager and DevTools client, as far as the callers name them. No page is rendered or run.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
        void CloseBrowser(bool forceClose);
        Task<double> GetZoomLevelAsync();
        void SetZoomLevel(double zoomLevel);
        void ExecuteScriptAsync(string script);
        void ShowDevTools();
    }

    public interface IFrame
    {
        bool IsMain { get; }
        void ExecuteJavaScriptAsync(string code);
    }

    public interface IRequest
    {
    }

    public interface IContextMenuParams
    {
    }

    public interface IMenuModel
    {
        bool Clear();
    }

    public interface IRunContextMenuCallback
    {
    }

    public interface IDownloadHandler
    {
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    /// <summary>
    /// Only two of CefSharp's four key types: KeyDown and Char are absent, so KeyUp has the value 1
    /// here rather than 2.
    /// </summary>
    public enum KeyType
    {
        RawKeyDown,
        KeyUp
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
        ShiftDown = 2,
        ControlDown = 4,
        AltDown = 8
    }

    /// <summary>
    /// There are no named commands here, unlike CefSharp's enum with Back, Copy, Paste and the
    /// rest, so only numbers cast to it occur.
    /// </summary>
    public enum CefMenuCommand
    {
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(IBrowser browser, string address)
        {
            Browser = browser;
            Address = address;
        }

        public IBrowser Browser { get; }
        public string Address { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; }
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IFrame frame)
        {
            Frame = frame;
        }

        public IFrame Frame { get; }
    }

    /// <summary>IsMainFrame is the older API's name for Frame.IsMain.</summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame, string url, int httpStatusCode)
        {
            IsMainFrame = frame.IsMain;
            Url = url;
            HttpStatusCode = httpStatusCode;
        }

        public bool IsMainFrame { get; }
        public string Url { get; }
        public int HttpStatusCode { get; }
    }

    /// <summary>Never raised: the stand-in fetches nothing, so no load fails.</summary>
    public class LoadErrorEventArgs : EventArgs
    {
        public string FailedUrl { get; }
        public int ErrorCode { get; }
        public string ErrorText { get; }
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>One store for the process, like CEF's global cookie manager; cookies are kept per URL.</summary>
    public class CookieManager
    {
        public List<KeyValuePair<string, Cookie>> Cookies { get; } = new List<KeyValuePair<string, Cookie>>();

        /// <summary>
        /// Always gives true, whereas CEF gives false when the url is not valid.
        /// </summary>
        public bool SetCookie(string url, Cookie cookie)
        {
            lock (Cookies)
            {
                DeleteCookies(url, cookie.Name);
                Cookies.Add(new KeyValuePair<string, Cookie>(url, cookie));
            }
            return true;
        }

        /// <summary>A null or empty url or name matches every one.</summary>
        public bool DeleteCookies(string url, string name)
        {
            lock (Cookies)
            {
                // An empty url with a name here deletes only cookies of that name, whereas CEF
                // deletes every cookie whenever the url is empty.
                Cookies.RemoveAll(c => (string.IsNullOrEmpty(url) || c.Key == url) && (string.IsNullOrEmpty(name) || c.Value.Name == name));
            }
            return true;
        }
    }

    public class DevToolsClient
    {
        public StorageClient Storage { get; } = new StorageClient();
    }

    /// <summary>The stand-in keeps no page storage, so there is nothing to clear.</summary>
    public class StorageClient
    {
        public Task ClearDataForOriginAsync(string origin, string storageTypes)
        {
            return Task.CompletedTask;
        }
    }
}
