/*
 * Empties each browser context menu before it is built, so right-clicking the page shows nothing;
 * the other callbacks leave CEF's default handling in place.
 */
using CefSharp;

namespace Obvorix.Compass.Handlers
{
    internal class MenuHandler : IContextMenuHandler
    {
        #region IContextMenuHandler Members

        /// <summary>
        /// Clearing the model removes every item, including those CEF adds by default.
        /// </summary>
        public void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            //Sample of how to clear the context menu
            model.Clear();
        }

        public bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;
        }


        public void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {

        }

        /// <summary>
        /// Returning false lets CEF show its own menu, which is empty after the clear.
        /// </summary>
        public bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            return false;
        }
        #endregion
    }
}
