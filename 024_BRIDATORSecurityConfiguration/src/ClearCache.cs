/*
 * Exposes four exports of the native clearCache.dll as public static methods, each passing its
 * argument straight through by P/Invoke and adding no checks or state of its own.
 */
using System.Runtime.InteropServices;

namespace BRIDATOR.SecurityConfiguration
{
    public class ClearCache
    {
        [DllImport("clearCache.dll")]
        private static extern void setClearCacheStartTime();

        /// <summary>
        /// The string is marshalled using the default DllImport character set, because no CharSet
        /// is given.
        /// </summary>
        [DllImport("clearCache.dll")]
        private static extern void SetupDomainWhitelist(string domainWhitelist);

        [DllImport("clearCache.dll")]
        private static extern bool RemoveInternetCacheBefore();

        [DllImport("clearCache.dll")]
        private static extern bool RemoveInternetCacheAfter();

        /// <summary>
        /// The bool from the native call is dropped, so callers of Before and After get no success
        /// result.
        /// </summary>
        public static void Before()
        {
            RemoveInternetCacheBefore();
        }

        public static void After()
        {
            RemoveInternetCacheAfter();
        }

        public static void SetClearCacheTime()
        {
            setClearCacheStartTime();
        }

        public static void SetDomainWhitelist(string domainWhitelist)
        {
            SetupDomainWhitelist(domainWhitelist);
        }   
    }
}
