/*
 * Stands in for the console in driver tests. An HttpListener on a free loopback port is served by
 * a background thread, which stores each driver POST body as JSON and replies from a fixed script.
 * Tests build it with the script, hand Url to the driver, and read Posts once the driver has
 * finished. Dispose closes the listener, which ends the serving thread. Run starts external
 * programs such as bash or mono and waits for them to exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obvorix.Tests.Driver
{
    /// <summary>
    /// Plays the console's DriverModule on loopback: records each POST from the driver under its
    /// endpoint (the path after v1/Driver/Obvorix.Driver.BusinessLogic.exe/) and answers with the
    /// scripted next command in the NextDriverFunction header and its input as the JSON body.
    /// </summary>
    internal sealed class FakeConsole : IDisposable
    {
        private const string Prefix = "/v1/Driver/Obvorix.Driver.BusinessLogic.exe/";
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Maps an endpoint to the command name sent back and the object serialized as the reply
        /// body. An endpoint missing from the script is answered with Close and a null input.
        /// </summary>
        private readonly Dictionary<string, (string Next, object Input)> _script;

        public Dictionary<string, JObject> Posts { get; } = new Dictionary<string, JObject>();

        public string Url { get; }

        public FakeConsole(Dictionary<string, (string Next, object Input)> script)
        {
            _script = script;
            Url = $"http://localhost:{FreePort()}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and returning on that
                // exception is how this loop stops.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                var path = context.Request.Url.AbsolutePath;
                var response = context.Response;
                if (context.Request.HttpMethod == "POST" && path.StartsWith(Prefix))
                {
                    var endpoint = path.Substring(Prefix.Length);
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        // A later post to the same endpoint replaces the earlier one, so Posts
                        // keeps only the last body for each endpoint.
                        lock (Posts) Posts[endpoint] = JObject.Parse(reader.ReadToEnd());
                    }
                    var (next, input) = _script.TryGetValue(endpoint, out var step) ? step : ("Close", null);
                    var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(input));
                    response.Headers.Add("NextDriverFunction", next);
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        internal static int FreePort()
        {
            // Binding port 0 makes the OS choose an unused loopback port, which is read back and
            // released so HttpListener can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Runs a program to its end and gives its exit code.
        /// </summary>
        internal static int Run(string file, string arguments, int timeoutMs = 60000)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                // On timeout the process is killed and the call throws instead of returning an
                // exit code.
                if (!process.WaitForExit(timeoutMs))
                {
                    process.Kill();
                    throw new TimeoutException($"{file} {arguments} did not end");
                }
                return process.ExitCode;
            }
        }
    }
}
