/*
 * Hosts the Nancy application on a self-hosted NancyHost and publishes its address through the
 * static WebUri, which other modules read to build links. Start tries ports in steps of 100 until
 * a host starts and answers a test request, updating WebUri to each port it tries; Dispose stops
 * the host. ValidateServerCertificate is added to ServicePointManager so the self-test request can
 * reach the local host even when its certificate has policy errors.
 */
using log4net;
using Nancy.Hosting.Self;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Obvorix.Driver.Common;

namespace Obvorix.Driver.BusinessLogic
{
    public class WebServer : IDisposable
    {
        private NancyHost _host;

        /// <summary>
        /// Static and overwritten by Start on every port attempt, so after Start it holds the port
        /// that succeeded, or the last one tried.
        /// </summary>
        public static Uri WebUri { get; private set; }

        public WebServer(Uri webUri)
        {
            WebUri = webUri;
        }

        public bool IsRunning { get; private set; }

        public void Start(int startPort=44301)
        {
            // With the default of 44301, the attempts are 44301, 44401 and so on up to 45301,
            // eleven ports in all.
            var endPort = startPort + 1000;

            for (var currentPort = startPort; currentPort <= endPort; currentPort+=100)
            {
                // With RewriteLocalhost false, the binding uses the exact host from WebUri instead
                // of rewriting localhost to a wildcard.
                var configuration = new HostConfiguration { RewriteLocalhost = false, AllowChunkedEncoding = false };

                try
                {
                    WebUri = new Uri($"{WebUri.Scheme}://{WebUri.DnsSafeHost}:{currentPort}");
                
                    _host = new NancyHost(new Bootstrapper(), configuration, WebUri);

                    _host.Start();

                    AssertWebServerStarted();

                    IsRunning = true;
                }
                catch (Exception)
                {
                    // Only the final port fails this test, e.g. 45301 is not below 45300, so the
                    // last failure is rethrown while earlier failures move on to the next port.
                    if(currentPort < (endPort-1))
                        continue;
                    
                    throw;
                }

                // Reached only after a successful start, which ends the search.
                break;
            }
        }

        public void Dispose()
        {
            // Repeated calls return early once the host has been cleared.
            if (_host == null)
            {
                return;
            }

            _host.Stop();
            _host.Dispose();
            _host = null;
            IsRunning = false;
        }

        public void AssertWebServerStarted()
        {
            var request = WebRequest.Create($"{WebUri}test");
            ServicePointManager.ServerCertificateValidationCallback +=
                ValidateServerCertificate;
            // GetResponse throws for error status codes, and Start treats that the same as a
            // failed check below: the port counts as failed.
            var webResponse = (HttpWebResponse) request.GetResponse();
            
            if (webResponse.StatusCode != HttpStatusCode.OK)
            {
                throw new PingException("Unable to initialize the Web Server!");
            }
        }

        public static bool ValidateServerCertificate(object sender,
            X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }

            // When there are policy errors, the certificate is accepted only for an HttpWebRequest
            // whose host and port equal WebUri's; any other sender or address is rejected.
            var webRequest = sender as HttpWebRequest;
            return webRequest != null && WebUri != null &&
                   string.Equals(webRequest.RequestUri.DnsSafeHost, WebUri.DnsSafeHost, StringComparison.OrdinalIgnoreCase) &&
                   webRequest.RequestUri.Port == WebUri.Port;
        }
    }
}
