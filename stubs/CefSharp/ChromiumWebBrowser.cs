// Stand-in for CefSharp.WinForms' ChromiumWebBrowser. Chromium is a renderer and is not rebuilt:
// this WinForms control draws no page and runs no script. It keeps its address, raises the load
// events in Chromium's order, keeps the zoom level, the scripts handed to it and the objects
// bound for page script, and passes its keys to the KeyboardHandler.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IBrowser, IFrame
    {
        private static readonly CookieManager CookieManager = new CookieManager();
        private string _pendingAddress;
        private double _zoomLevel;
        private bool _closed;

        public ChromiumWebBrowser(string address)
        {
            _pendingAddress = address;
        }

        public event EventHandler<AddressChangedEventArgs> AddressChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public string Address { get; private set; }
        public bool IsBrowserInitialized { get; private set; }
        public bool IsDevToolsOpen { get; private set; }
        public IKeyboardHandler KeyboardHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }

        /// <summary>Every script handed over, in order; none is run.</summary>
        public List<string> ExecutedScripts { get; } = new List<string>();

        /// <summary>Objects bound for page script, by the name the page would see.</summary>
        public Dictionary<string, object> JsObjects { get; } = new Dictionary<string, object>();

        bool IFrame.IsMain => true;

        /// <summary>
        /// Like Chromium, the load runs later, from the message loop, so handlers attached right
        /// after this call still see its events. Before the control has a handle, the address
        /// waits for it.
        /// </summary>
        public void Load(string url)
        {
            _pendingAddress = url;
            if (IsHandleCreated)
            {
                BeginInvoke((Action)(() => Navigate(url)));
            }
        }

        public void Reload()
        {
            Load(Address);
        }

        public void RegisterJsObject(string name, object objectToBind)
        {
            JsObjects[name] = objectToBind;
        }

        public void ExecuteScriptAsync(string script)
        {
            lock (ExecutedScripts)
            {
                ExecutedScripts.Add(script);
            }
        }

        void IFrame.ExecuteJavaScriptAsync(string code)
        {
            ExecuteScriptAsync(code);
        }

        public Task<double> GetZoomLevelAsync()
        {
            return Task.FromResult(_zoomLevel);
        }

        public void SetZoomLevel(double zoomLevel)
        {
            _zoomLevel = zoomLevel;
        }

        public void ShowDevTools()
        {
            IsDevToolsOpen = true;
        }

        public void CloseDevTools()
        {
            IsDevToolsOpen = false;
        }

        public IBrowser GetBrowser()
        {
            return this;
        }

        public IFrame GetMainFrame()
        {
            return this;
        }

        public CookieManager GetCookieManager()
        {
            return CookieManager;
        }

        public DevToolsClient GetDevToolsClient()
        {
            return new DevToolsClient();
        }

        /// <summary>
        /// As in Chromium, closing a browser that has no close handler closes the form that holds
        /// it. A closed browser raises no more events.
        /// </summary>
        public void CloseBrowser(bool forceClose)
        {
            var form = FindForm();
            if (!_closed && form != null && IsHandleCreated)
            {
                BeginInvoke((Action)(() =>
                {
                    if (!form.IsDisposed)
                    {
                        form.Close();
                    }
                }));
            }
            _closed = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!IsBrowserInitialized)
            {
                IsBrowserInitialized = true;
                if (!string.IsNullOrEmpty(_pendingAddress))
                {
                    Load(_pendingAddress);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            PassKey(KeyType.RawKeyDown, e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            PassKey(KeyType.KeyUp, e);
        }

        private void PassKey(KeyType type, KeyEventArgs e)
        {
            if (KeyboardHandler == null)
            {
                return;
            }
            var modifiers = (e.Shift ? CefEventFlags.ShiftDown : 0) | (e.Control ? CefEventFlags.ControlDown : 0) | (e.Alt ? CefEventFlags.AltDown : 0);
            var isShortcut = false;
            if (!KeyboardHandler.OnPreKeyEvent(this, this, type, (int)e.KeyCode, 0, modifiers, e.Alt, ref isShortcut))
            {
                KeyboardHandler.OnKeyEvent(this, this, type, (int)e.KeyCode, 0, modifiers, e.Alt);
            }
        }

        private void Navigate(string url)
        {
            if (_closed)
            {
                return;
            }
            Raise(LoadingStateChanged, new LoadingStateChangedEventArgs(true));
            Address = url;
            Raise(AddressChanged, new AddressChangedEventArgs(this, url));
            Raise(FrameLoadStart, new FrameLoadStartEventArgs(this));
            Raise(FrameLoadEnd, new FrameLoadEndEventArgs(this, url, 200));
            Raise(LoadingStateChanged, new LoadingStateChangedEventArgs(false));
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (!_closed && !IsDisposed)
            {
                handler?.Invoke(this, args);
            }
        }
    }
}
