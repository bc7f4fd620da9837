using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Obvorix.Common
{
    /// <summary>
    /// Machine checks made before the console runs: server reachability, screen size, fonts and
    /// the .NET release.
    /// </summary>
    public static class DiagnosticUtilities
    {
        public enum InternetStates
        {
            Unknown,
            Connected,
            NotConnected
        }

        public enum AllowedResolution
        {
            /// <summary>
            /// At least 1280 wide and 720 high.
            /// </summary>
            ONE_TWENTY_EIGHT_FOURTY_THREE
        }

        /// <summary>
        /// Tries the server up to attempts times: with ICMP it pings the URL's host, otherwise any
        /// HTTP answer (even an error status) counts as reached.
        /// </summary>
        public static bool CanPingServer(string url, bool useIcmp, int timeoutMilliseconds, int attempts)
        {
            for (var attempt = 0; attempt < attempts; attempt++)
            {
                try
                {
                    if (useIcmp)
                    {
                        using (var ping = new Ping())
                        {
                            if (ping.Send(new Uri(url).Host, timeoutMilliseconds)?.Status == IPStatus.Success)
                            {
                                return true;
                            }
                        }
                        continue;
                    }
                    var request = WebRequest.Create(url);
                    request.Timeout = timeoutMilliseconds;
                    using (request.GetResponse())
                    {
                        return true;
                    }
                }
                catch (WebException e) when (e.Response != null)
                {
                    return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        public static bool CheckMachineResolution(AllowedResolution resolution)
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            return bounds.Width >= 1280 && bounds.Height >= 720;
        }

        public static bool IsFontInstalled(string fontName)
        {
            using (var fonts = new InstalledFontCollection())
            {
                return fonts.Families.Any(f => f.Name.Equals(fontName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public static class DotNetVersion
        {
            /// <summary>
            /// 4.5.2 and later record a Release value above 379893.
            /// </summary>
            public static bool DotNetVersion_4_5_2_OrLaterIsInstalled()
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    return key?.GetValue("Release") is int release && release >= 379893;
                }
            }
        }
    }
}
