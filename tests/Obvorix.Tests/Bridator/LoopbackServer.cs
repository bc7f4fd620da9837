/*
 * Provides the shared HTTP endpoint and collection for the Bridator tests. BridatorCollection
 * keeps every class tagged "Bridator" from running in parallel with the other test collections.
 * LoopbackServer binds an HttpListener to a free loopback port and answers on a background thread.
 * It returns the Configuration or Messages JSON the test set and records each request in a locked
 * list that WaitFor polls. NewPublicFolder makes a temp folder and points the process-wide
 * "public" variable at it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Obvorix.Tests.Bridator
{
    // Forms, the process-wide %public% and the plug-in's fixed port keep these tests to themselves.
    [CollectionDefinition("Bridator", DisableParallelization = true)]
    public class BridatorCollection { }

    /// <summary>
    /// The configured server on 127.0.0.1: answers GetConfiguration.aspx and GetMessages.aspx with
    /// the JSON it is given and records every request ("GET /page?query" or "POST /page body").
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Written by the serving thread and read by WaitFor. Both lock the list itself, so any
        /// other reader should lock it too.
        /// </summary>
        public readonly List<string> Requests = new List<string>();
        /// <summary>
        /// Read anew on every request, so a test can set it after construction and before the
        /// client asks.
        /// </summary>
        public string Configuration = "{}";
        public string Messages = "{}";
        public readonly string BaseURL;

        public LoopbackServer()
        {
            // Port 0 makes the OS pick a free port. The probe is stopped so the HttpListener can
            // take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // This is the configuration page's full URL, not the server root. LaunchURL appends a
            // query to it.
            BaseURL = "http://127.0.0.1:" + port + "/GetConfiguration.aspx";
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            // A background thread, so it does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The query values match the constructor arguments the tests pass to SecureConfiguration.
        /// </summary>
        public string LaunchURL => BaseURL + "?AgentIdentifier=AGENT&ProgramId=7&Environment=uat&IPAddress=127.0.0.1&InstitutionID=3&CandidateID=5&Language=en&Enc=1";

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = _listener.GetContext();
                    // The body is read before answering. The entry is "METHOD path?query", plus a
                    // space and the body when the body is not empty.
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    lock (Requests) Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + (body.Length > 0 ? " " + body : ""));
                    string path = context.Request.Url.AbsolutePath;
                    // Any other page gets an empty answer.
                    byte[] answer = Encoding.UTF8.GetBytes(path.EndsWith("GetConfiguration.aspx") ? Configuration : path.EndsWith("GetMessages.aspx") ? Messages : "");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Polls seconds×10 times 100 ms apart, so the default of 20 gives 200 polls. It returns
        /// the earliest recorded request that starts with the text.
        /// </summary>
        public string WaitFor(string start, int seconds = 20)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                lock (Requests)
                {
                    string found = Requests.Find(x => x.StartsWith(start));
                    if (found != null) return found;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no request " + start);
        }

        public void Dispose() => _listener.Close();

        /// <summary>
        /// A fresh folder that %public% names, where the browser stores files and backups.
        /// </summary>
        public static string NewPublicFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "bridator-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("public", folder);
            return folder;
        }
    }
}
