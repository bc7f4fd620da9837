/*
 * Builds a System.Net.WebProxy from stored proxy settings: CreateWebProxy uses the configured
 * address, port and credentials when proxying is enabled, otherwise the system default proxy, and
 * caches the result in WebProxy.
 */
using Obvorix.Data;
using System;
using System.Net;

namespace Obvorix.Common
{

    public sealed class DSFProxyConfiguration : ProxySettings
    {

        /// <summary>
        /// Kept out of JSON so only the settings are saved; stays null until CreateWebProxy runs.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DSFWebProxy WebProxy { get; private set; }
        /// <summary>
        /// With these defaults CreateWebProxy returns the system default proxy.
        /// </summary>
        public DSFProxyConfiguration()
        {
            UseProxyServer = false;
            ProxyServerAddress = null;
            ProxyServerPort = 0;
        }
        public DSFWebProxy CreateWebProxy(
            ProtectedCredentials credentials = null
        )
        {
            // Credentials passed in override the stored ProxyCredentials.
            if (credentials == null)
            {
                credentials = ProxyCredentials;
            }
            // Both checks are needed: UseProxyServer true with an empty address still falls back
            // to the default proxy.
            if (UseProxyServer && !String.IsNullOrEmpty(ProxyServerAddress))
            {
                WebProxy = new DSFWebProxy(
                    ProxyServerAddress,
                    ProxyServerPort,
                    credentials
                );
            }
            else
            {
                WebProxy = new DSFWebProxy(
                    System.Net.WebProxy.GetDefaultProxy()
                );
            }
            return WebProxy;
        }
    }


    public class DSFWebProxy : WebProxy
    {
        /// <summary>
        /// Copies only the address of the given proxy, so bridator bypass list and credentials are not
        /// carried over.
        /// </summary>
        public DSFWebProxy(
            WebProxy ProxyObject
        ) : base(ProxyObject.Address)
        {

        }
        public DSFWebProxy(
            string Address,
            int Port,
            ProtectedCredentials UseCredentials
        ) : base(Address, Port)
        {
            // With no credentials the proxy carries none.
            if (UseCredentials != null)
            {
                this.Credentials = new NetworkCredential(
                    UseCredentials.Username,
                    UseCredentials.SecurePassword
                );

            }
        }

    }
}
