/*
 * Starts and stops a single self-hosted Nancy server kept in a static field. While a host exists,
 * further StartNancy calls do nothing, even with a different URL, so StopNancy must run first to
 * listen elsewhere.
 */
using log4net;
using Nancy.Hosting.Self;
using System;

namespace TorraVex.Logic
{
    public class NancyMethods
    {
        /// <summary>
        /// Null means no host is running, and both methods test it before acting.
        /// </summary>
        private static NancyHost host;
        public static void StartNancy(string compassUrl, ILog Log) 
        {
            if (host == null) 
            {
                try
                {
                    // A malformed URL throws here and is handled by the catch like a failed start.
                    var uri = new Uri(compassUrl);
                    var config = new HostConfiguration();
                    // Keeps the given host name instead of letting Nancy rewrite localhost to
                    // listen on all interfaces.
                    config.RewriteLocalhost = false;
                    host = new NancyHost(config, uri);
                    host.Start();
                    Log.Info($"Started Server, Listening to: {new Uri(compassUrl)?.ToString()}");
                }
                catch (Exception e)
                {
                    // Failures are logged and the unstarted instance is released so a later start
                    // can try again.
                    Log.Error("Error Starting Nancy", e); 
                    var failedHost = host;
                    host = null;
                    try
                    {
                        failedHost?.Dispose();
                    }
                    catch (Exception disposeError)
                    {
                        Log.Warn("Error releasing Nancy host", disposeError);
                    }
                }
            }
        }
        public static void StopNancy() 
        {
            if (host != null) 
            {
                host.Stop();
                host.Dispose();
                // Cleared so a later StartNancy call creates a new host.
                host = null;
            }
        }
    }
}
