/*
 * Hosts a Chromium browser in a WinForms control that reports when its child window is destroyed
 * and loads a set of URLs. WndProc watches parent-notify messages and, outside the designer, calls
 * BrowserQuit to raise WebBrowserQuit. Navigate hides the control, stores the URL array and calls
 * PerformLoad. PerformLoad sets up CEF once per process and resets the redirect count.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EllaRen.UI
{
  public class WebBrowserContainerControl
    : CefSharp.WinForms.ChromiumWebBrowser
  {

    #region "Constructor"

    public WebBrowserContainerControl(string address) : base(address)
    {
     
    }

    #endregion

    #region "Private ReadOnly Fields" 
    private const int WM_PARENTNOTIFY = 0x210;    // Parent notification message
    private const int WM_DESTROY = 0x2;           // Window destroyed

    #endregion

    #region "Public Events"
    // Event Handler for WebBrowserQuit event
		public event EventHandler WebBrowserQuit;

    public event EventHandler WebBrowserDocumentsCompleted;
    #endregion

    #region "Private Properties"
    private Obvorix.Data.WebBrowserUrl[] _Urls { get; set; }
    private int _CurrentRedirectCount { get; set; }

    private string _LastURLClicked { get; set; }

    private WindowDisablerFrm _DisablerFrm { get; set; }

    private Boolean _HaveCompletedInitialLoading { get; set; }

    #endregion

    #region "Overrides and Virtuals"

    /// <summary>
    /// Parent-notify messages go to DefWndProc instead of base.WndProc, so the Chromium base class
    /// never handles them; every other message goes to the base.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message m)
		{
      switch (m.Msg)
      {
        case WM_PARENTNOTIFY:
          // The DesignMode check keeps the quit event from firing while the control is in the
          // designer.
          if (!DesignMode)
          {
            if ((m.WParam.ToInt32() == WM_DESTROY))
            {
              this.BrowserQuit();
            }
          }
          DefWndProc(ref m);
          break;

        default:
          base.WndProc(ref m);
          break;
      }
		}

    /// <summary>
    /// Derived classes can override this; when nothing has subscribed, the event is not raised.
    /// </summary>
    protected virtual void OnDocumentsCompleted()
    {
      if (WebBrowserDocumentsCompleted != null)
      {
        WebBrowserDocumentsCompleted(this, EventArgs.Empty);
      }
    }

    // WebBrowser NewWindow event.
    private void axBrowser_NewWindow(string URL, int Flags, string TargetFrameName,
             ref object PostData, string Headers, ref bool Processed)
    {
      // Always process this event so it will not call the default method.
      Processed = true;
    }

    #endregion

    #region "Public Members"
    private void LinkClicked(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The control stays hidden until other code sets Visible again, and each call replaces the
    /// stored URL array.
    /// </summary>
    public void Navigate(Obvorix.Data.WebBrowserUrl[] Urls, System.Windows.Forms.Control Container)
    {
      this.Visible = false;
      _Urls = Urls;
      PerformLoad();
    }

    #endregion

    #region "Public Events Region"
    /// <summary>
    /// Setting event to raise when the web browser is navigating or has finished navigated
    /// </summary>
    /// <param name="EventType"> Navigating or Navigated </param>
    /// <param name="Data">Event data, may be null</param>
    public delegate void WebBrowserContainerControlEventDelegate(WebBrowserContainerControlEventType EventType, object Data);

    /// <summary>
    /// The delegate above passes one of these values as its EventType.
    /// </summary>
    public enum WebBrowserContainerControlEventType
    {
      Navigating,
      Navigated
    }

    #endregion

    #region "Private Members"


    private void PerformLoad()
    {
      // CEF can only be initialized once per process, so later calls skip it. GPU use is turned
      // off, and the subprocess executable is looked up in the calling assembly's directory.
      if (CefSharp.Cef.IsInitialized != true)
      CefSharp.Cef.Initialize(new CefSharp.CefSettings ()
			{
				CefCommandLineArgs = { { "disable-gpu", "" } },
				BrowserSubprocessPath = System.IO.Path.Combine(
				  System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location),
				  "CefSharp.BrowserSubprocess.exe")
			});
      // With null or empty URLs the redirect count keeps bridator previous value.
      if (_Urls != null && _Urls.Length > 0)
      {
        // The count resets only for a non-null, non-empty array; for example, three URLs reset it
        // to 0.
        _CurrentRedirectCount = 0;
      }
    }

    /// <summary>
    /// WndProc calls this when it sees a child window's WM_DESTROY notification.
    /// </summary>
    protected virtual void BrowserQuit()
    {
      // Raises browser quit event
      if (WebBrowserQuit != null)
      {
        WebBrowserQuit(this, EventArgs.Empty);
      }
    }

    private void c_WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
    {

    }

    private void c_WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
    {
    }
    #endregion
  }
}
