/*
 * Handles key releases in the CefSharp browser: Ctrl with plus, minus or zero changes the page
 * zoom, and F12 opens the developer tools when the letters of DeDevTools were typed just before
 * it. _zoomLevel is seeded by WebFrm after the first page load, stepped in halves here, and passed
 * to the page through displayZoom.
 */
using CefSharp;
using Obvorix.Data;
using System;
using System.Windows.Forms;

namespace Obvorix.Compass.Forms
{
    public class KeyboardHandler : IKeyboardHandler
    {
        private const string DeDevTools = "DeDevTools";
        private string previousKeysPressed = "";
        public double _zoomLevel = 1;
        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            try 
            {
                if (type != KeyType.KeyUp)
                    return false;

                var keyEvent = (Keys)windowsKeyCode;
                // Modifiers are compared for equality with ControlDown, so Ctrl combined with
                // Shift or Alt matches none of the shortcuts.
                var modifier = (int)modifiers;
                //Check For Zoom In Ctrl +
                if (modifier == (int)CefEventFlags.ControlDown && (keyEvent == Keys.Add || keyEvent == Keys.Oemplus))
                {
                    var zoomLevel = browser.GetZoomLevelAsync().Result;
                    // Adds 0.5 with no upper bound; from a seed of 0, two presses give 1.0.
                    _zoomLevel += 0.5;
                    browser.SetZoomLevel(_zoomLevel);
                    browser.ExecuteScriptAsync(string.Format("displayZoom('{0}')", _zoomLevel));
                }
                //Check For Zoom Out Ctrl -
                else if (modifier == (int)CefEventFlags.ControlDown && (keyEvent == Keys.Subtract || keyEvent == Keys.OemMinus))
                {
                    _zoomLevel -=  0.5;
                    browser.SetZoomLevel(_zoomLevel);
                    browser.ExecuteScriptAsync(string.Format("displayZoom('{0}')", _zoomLevel));
                }

                //Check For Reset to Default Zoom of 0
                if (modifier == (int)CefEventFlags.ControlDown && (keyEvent == Keys.D0 || keyEvent == Keys.NumPad0))
                {
                    // The value passed to displayZoom is 0.5 for the JPN language code and 0
                    // otherwise, while the browser itself is set to 0.
                    _zoomLevel = Obvorix.BusinessLogic.TELBEZOApplicationSettings.Instance.TELBEZOConfigurationManager.SystemConfiguration.TELBEZOLanguageCode == "JPN" ? 0.5 : 0;
                    browser.SetZoomLevel(0);
                    browser.ExecuteScriptAsync(string.Format("displayZoom('{0}')", _zoomLevel));
                }

                if (keyEvent == Keys.F12)
                {
                    // The buffer is checked before F12 is appended, so the letters must come
                    // immediately before F12.
                    if (previousKeysPressed.EndsWith(DeDevTools, StringComparison.OrdinalIgnoreCase))
                    {
                        browser.ShowDevTools();
                    }
                    
                }
                try
                {
                    // Letter keys cast to upper-case characters, so the buffer grows as DEDEV and
                    // so on, and it matches the constant only through the case-insensitive checks.
                    previousKeysPressed += ((char)keyEvent).ToString();
                    if (!DeDevTools.ContainsIgnoreCase(previousKeysPressed))
                    {
                        // A key that breaks the sequence clears the buffer, including that key, so
                        // typing D twice leaves it empty.
                        previousKeysPressed = "";
                    }
                }
                catch (Exception) { }

                
            } 
            catch (Exception) { } // Do not handle any exceptions

            // Returning false leaves every key event to the browser's normal handling.
            return false;
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool something)
        {
            return false;
        }
    }
}
