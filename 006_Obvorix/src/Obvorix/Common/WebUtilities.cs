using System.Net.NetworkInformation;

namespace Obvorix.Common
{
    public static class WebUtilities
    {
        /// <summary>
        /// True when any network connection is up.
        /// </summary>
        public static bool IsConnectedToInternet() => NetworkInterface.GetIsNetworkAvailable();
    }
}
