/*
 * Runs one process-wide Nancy self-hosted web server and keeps the list of URLs it listens on.
 * Static members share the singleton Instance, the static Urls list and the cached console Uri.
 * AddUrlToListenTo filters and appends URLs, then restarts the host. Start tears down any running
 * host and either binds to Urls as given or, when none mentions localhost, probes localhost ports
 * until one answers. ConsoleUri reads the localhost URL lazily and may start the server to obtain
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Obvorix.Data;
using Nancy;
using Nancy.Hosting.Self;
using log4net;

namespace Obvorix.Common
{
    public class ServerHost : IDisposable
    {
        #region Private Fields (2) 

        private static readonly ILog Log = LogManager.GetLogger(typeof(ServerHost));
        private NancyHost _host;
        /// <summary>
        /// Set at the end of Start and cleared by Dispose; Start uses it to decide whether to tear
        /// down first.
        /// </summary>
        private bool _isRunning;

        #endregion Private Fields 

        #region Public Properties (3) 

        /// <summary>
        /// The one instance used by the static helpers; the private constructor prevents others.
        /// </summary>
        public static ServerHost Instance { get; } = new ServerHost();

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        #endregion Public Properties 

        #region Private Constructors (1) 

        private ServerHost()
        {
        }

        #endregion Private Constructors 

        #region Public Methods (5) 

        /// <summary>
        /// Adds a url to listen to.
        /// </summary>
        /// <param name="url">The url.</param>
        public static void AddUrlToListenTo(string url)
        {
            AddUrlToListenTo(new[] {url});
        }

        /// <summary>
        /// Adds urls to listen to when they are for localhost or one of
        /// this machine's addresses and are not already listened to.
        /// </summary>
        /// <param name="urlsToAdd">The urls to add.</param>
        public static void AddUrlToListenTo(params string[] urlsToAdd)
        {
            Log.Debug("Adding the following urls to the nancy host: " + string.Join(", ", urlsToAdd));
            lock (AddUrlLockObj)
            {
                // Local addresses are looked up once per call; a new URL is accepted only if it
                // names localhost or one of them, and other URLs are dropped without logging.
                var currentIps = Dns.GetHostByName(Dns.GetHostName()).AddressList.Select(address => address.ToString());
                var hostRestartNeeded = false;
                foreach (var newUrl in urlsToAdd)
                {
                    // A URL counts as present when ContainsIgnoreCase matches it against an
                    // existing entry's AbsoluteUri, a text comparison rather than Uri equality.
                    if (!Urls.Any(url => url.AbsoluteUri.ContainsIgnoreCase(newUrl)))
                    {
                        if (newUrl.ContainsIgnoreCase("localhost") || currentIps.Any(address => newUrl.ContainsIgnoreCase(address)))
                        {
                            Urls.Add(new Uri(newUrl));
                            hostRestartNeeded = true;
                        }
                    }
                }
                // Restarts only when something was added, and inside the lock, so concurrent calls
                // restart one after another.
                if (hostRestartNeeded)
                {
                    Log.Debug("Attempting to restart the Nancy Server");
                    RestartNancyHost();
                }
            }
        }

        /// <summary>
        /// Restarts the nancy host.
        /// </summary>
        public static void RestartNancyHost()
        {
            Instance._host?.Dispose();
            Instance.Start();
        }

        public void Start()
        {
            Log.Info("Starting the Console Nancy Server for localhost access.");
            lock (StartHostLockObj)
            {
                // A running host is stopped first so the new NancyHost does not compete with it
                // for the same URLs.
                if (_isRunning)
                {
                    Log.Info("Console Nancy Server was running. Calling dispose before starting a new instance.");
                    Dispose();
                }
                Log.Info("Starting the Nancy Server Host");
                // Without a localhost URL a free localhost port is found and added; otherwise the
                // host binds exactly to Urls and _consoleUri is left for ConsoleUri to pick from
                // Urls.
                if (!Urls.Any(url => url.AbsoluteUri.ContainsIgnoreCase("localhost")))
                {
                    StartOnFirstAvailablePort();
                }
                else
                {
                    Log.Info($"Starting the nancy host listening to: {string.Join(", ", Urls)}");
                    _host = new NancyHost(Urls.ToArray());
                    _host.Start();
                }
                // Reached only when no exception escaped; a failed port search throws before this,
                // leaving _isRunning false.
                _isRunning = true;
            }
        }

        #endregion Public Methods 

        #region Private Properties (1) 

        private int DefaultPort
        {
            get
            {
                // 3580 when the app domain's friendly name contains ObvorixNow, else 3579; the
                // search steps by 3 and these differ by 1, so the two never probe the same port.
                return (AppDomain.CurrentDomain.FriendlyName.Contains("ObvorixNow")) ? 3580 : 3579;
            }
        }

        #endregion Private Properties 

        #region Public Properties (2) 

        public static Uri ConsoleUri
        {
            get
            {
                // Computed once and cached in the static field; later changes to Urls do not
                // change the returned value.
                if (_consoleUri == null)
                {
                    Log.Info("Console localhost Uri is being created and / or the value is being set.");
                    if (Urls.Any(url => url.AbsoluteUri.ContainsIgnoreCase("localhost")))
                    {
                        _consoleUri = Urls.First(url => url.AbsoluteUri.ContainsIgnoreCase("localhost"));
                    }
                    else
                    {
                        // Start finds a free localhost port and sets _consoleUri as a side effect,
                        // which the return below reads.
                        Instance.Start();
                    }
                }
                return _consoleUri;
            }
        }

        /// <summary>
        /// Shared by the whole process; AddUrlToListenTo and StartOnFirstAvailablePort append to
        /// it, and every start binds to its contents.
        /// </summary>
        public static List<Uri> Urls { get; } = new List<Uri>();

        #endregion Public Properties 

        #region Private Fields (4) 

        /// <summary>
        /// Three locks with separate scopes: AddUrlLockObj serializes URL additions,
        /// StartHostLockObj serializes Start, and DisposeLockObj guards teardown of _host.
        /// </summary>
        private static object AddUrlLockObj = new object();
        private static Uri _consoleUri;
        private static object StartHostLockObj = new object();
        private static readonly object DisposeLockObj = new object();

        #endregion Private Fields 

        #region Private Methods (3) 

        /// <summary>
        /// Starts the nancy server on the first available port.
        /// </summary>
        private void StartOnFirstAvailablePort()
        {
            // Tries DefaultPort and every third port after it below DefaultPort + 1000, 334 ports
            // in all: 3579, 3582, ... 4578 by default.
            for (var currentPort = DefaultPort; currentPort < (DefaultPort + 1000); currentPort += 3)
            {
                try
                {
                    var consoleUri = new Uri($"http://localhost:{currentPort}");
                    // RewriteLocalhost false keeps the localhost URL as given instead of Nancy
                    // rewriting it to a wildcard binding.
                    var hostConfiguration = new HostConfiguration
                    {
                        RewriteLocalhost = false
                    };
                    // The candidate is listened to alongside all URLs already in Urls, but joins
                    // Urls only after the probe succeeds.
                    var urlsToListenTo = new List<Uri>(Urls) { consoleUri };
                    Log.Info($"Attempting to starting the nancy host listening to: {string.Join(", ", urlsToListenTo)}");
                    _host = new NancyHost(hostConfiguration, urlsToListenTo.ToArray());
                    _host.Start();
                    // Start can succeed while the server still does not answer; this request
                    // checks that it responds, and a failure sends the loop to the next port.
                    AssertWebServerStarted(consoleUri);
                    _consoleUri = consoleUri;
                    Log.Info($"Console Uri set to {_consoleUri}");
                    Urls.Add(consoleUri);
                    return;
                }
                catch (WebException)
                {
                    // The half-started host is disposed so the next attempt starts clean; only
                    // these two exception types move to the next port, any other leaves the
                    // method.
                    _host?.Dispose();
                    continue;
                }
                catch (HttpListenerException)
                {
                    _host?.Dispose();
                    continue;
                }
            }

            // Thrown when all 334 candidates failed; Start lets it propagate.
            throw new NetworkInformationException();
        }

        #endregion Private Methods 

        /// <summary>
        /// Tells nancy what to do when we hit our route.  This is needed as
        /// we need the extra v1 route on construction since the NancyModule
        /// type generates bridator own v1 route for us my hitting the nancy server
        /// without our new extra segment.
        /// </summary>
        public class EmptyRoute : NancyModule
        {
            #region Public Constructors (1) 

            public EmptyRoute()
            {
                // Gives the probe path a route; without it GetResponse in AssertWebServerStarted
                // would receive a 404, throw WebException, and every port would count as failed.
                Get["/v1/"] = parameters => NANCY_MESSAGE;
            }

            #endregion Public Constructors 
        }

        #region Public Methods (1) 

        public void Dispose()
        {
            Log.Debug("Disposing of the current instance of Nancy");
            try
            {
                lock (DisposeLockObj)
                {
                    // The null check lets Dispose run repeatedly; _isRunning is cleared even when
                    // no host exists.
                    if (_host != null)
                    {
                        _host.Stop();
                        _host.Dispose();
                        _host = null;
                    }
                    _isRunning = false;
                }
            }
            catch (Exception ex)
            {
                // Teardown errors are logged and swallowed, so Start goes on to build a new host
                // after a failed Dispose.
                Log.Error("Exception disposing of Console Server.", ex);
            }
        }

        #endregion Public Methods 

        #region Public GET METH

        public const string NANCY_MESSAGE = "Hello Console!";

        public static void AssertWebServerStarted(Uri consoleUri)
        {
            var request = WebRequest.Create(consoleUri.AbsoluteUri + "v1");
            //We just want to ensure no timeout exception occurred, actually getting the welcome response isn't important to this test.
            var response = (HttpWebResponse)request.GetResponse();
        }

        public static string GetDriverPath(string driverPath)
        {
            var path = RegistryUtilities.ConsoleUrl;
            // The version segment is the name of the folder holding the file at driverPath; a file
            // in a folder named 2.41 gives 2.41.
            var version = new System.IO.FileInfo(driverPath).Directory.Name;
            System.Version result1;
            // A folder name like 2.41 parses as a Version, so the result is
            // RegistryUtilities.ConsoleUrl followed by 2.41/.
            if (Version.TryParse(version, out result1))
            {
                path += $"{version}/";
                //If it was parsible as a version we don't need an addition step to determine if we really care about the results as integers can parse into versions
            }
            else
            {
                int result2;
                // Version.TryParse needs at least two components, so a bare number like 75 fails
                // there and is caught here; any other folder name leaves the path as ConsoleUrl
                // alone.
                if (int.TryParse(version, out result2))
                {
                    path += $"{version}/";
                }
            }
            Log.Debug("Console URL: " + path);
            return path;
        }

        #endregion Public GET METH
    }
}
