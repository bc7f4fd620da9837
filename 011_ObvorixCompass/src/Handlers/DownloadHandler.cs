using CefSharp;

namespace Obvorix.Compass.Handlers
{
    /// <summary>
    /// WebFrm's download handler: it overrides none of Chromium's download steps, so a download goes
    /// where Chromium puts it.
    /// </summary>
    internal class DownloadHandler : IDownloadHandler
    {
    }
}
