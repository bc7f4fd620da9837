/*
 * Points the static ConsoleAPI client at a loopback HttpListener and checks what goes over the
 * wire. The checks cover a JSON POST with basic credentials, a multipart file upload under a
 * second set of credentials, and null results when no server is set. Loopback.Next is started
 * before each API call and awaited after it. The call runs on a pool thread and blocks until the
 * listener answers. ConsoleAPI's server and credentials are static, so each fact sets what it
 * uses.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Obvorix.Common;
using Obvorix.Common.Web.Services;
using Xunit;

namespace Obvorix.Tests.Common
{
    /// <summary>
    /// Runs the portal gateway against a listener on the loopback address that records one request
    /// and answers with an APIResult.
    /// </summary>
    public class GatewayTests
    {
        private class Recorded
        {
            /// <summary>
            /// Holds the parts of one request that the assertions compare; the body is read as
            /// UTF-8 text.
            /// </summary>
            public string Method, Path, Authorization, ContentType, Body;
        }

        /// <summary>
        /// Listens on a free loopback port; Next answers the next request with the reply and records it.
        /// </summary>
        private sealed class Loopback : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public string Server { get; }

            public Loopback()
            {
                // Binding to port 0 lets the operating system pick a free port. The probe is
                // stopped only to learn the number, which HttpListener then listens on.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Server = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
                probe.Stop();
                // HttpListener prefixes must end with a slash; this one takes every path on the
                // port.
                _listener.Prefixes.Add(Server + "/");
                _listener.Start();
            }

            public async Task<Recorded> Next(string reply)
            {
                // Each Next serves exactly one request, so a fact calls it once per API call.
                var context = await _listener.GetContextAsync();
                var request = context.Request;
                var recorded = new Recorded
                {
                    Method = request.HttpMethod,
                    Path = request.Url.AbsolutePath,
                    Authorization = request.Headers["Authorization"],
                    ContentType = request.ContentType,
                    Body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd()
                };
                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                // The length is set before writing, and Close sends the response and ends it,
                // letting the blocking API call return.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return recorded;
            }

            public void Dispose() => _listener.Close();
        }

        [Fact]
        public async Task ConsoleApiPostsJsonAndMultipartFormsWithBasicCredentials()
        {
            using (var loopback = new Loopback())
            {
                ConsoleAPI.Server = loopback.Server;
                ConsoleAPI.Authorization = new ServiceAuthorization { UserName = "console", Password = "pw" };
                // The listener waits for the request before the call is made. Task.Run keeps the
                // synchronous API call off the thread that awaits both.
                var served = loopback.Next("{\"Data\":\"ok\"}");
                var result = await Task.Run(() => ConsoleAPI.GetCompassCloudLaunchExamInfo(4711));
                var request = await served;
                Assert.Equal("ok", (string)result.Data);
                Assert.Equal("POST", request.Method);
                Assert.Equal("/services/console/GetLaunchExamInfo", request.Path);
                // Basic authorization is "Basic " plus base64 of the ASCII "user:password", here
                // "console:pw".
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("console:pw")), request.Authorization);
                // The exam ID is sent wrapped in an object under "Value".
                Assert.Equal("{\"Value\":4711}", request.Body);

                var file = Path.GetTempFileName();
                File.WriteAllText(file, "launch error");
                // The upload uses AuthorizationCompass rather than Authorization, which the
                // expected "compass:pw2" header confirms.
                ConsoleAPI.AuthorizationCompass = new CompassAuthorization { UserName = "compass", Password = "pw2" };
                served = loopback.Next("{\"Data\":\"stored\"}");
                result = await Task.Run(() => ConsoleAPI.UploadLaunchErrorFiles(file, 99L, "ENU"));
                request = await served;
                Assert.Equal("stored", (string)result.Data);
                Assert.Equal("/services/compass/UploadLaunchErrorFile", request.Path);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("compass:pw2")), request.Authorization);
                Assert.StartsWith("multipart/form-data; boundary=", request.ContentType);
                // Each form field is a part: its name header, a blank line, the value, then CRLF.
                // The file part also carries the file name and its text.
                Assert.Contains("name=\"fileName\"\r\n\r\n" + Path.GetFileName(file) + "\r\n", request.Body);
                Assert.Contains("name=\"candidateExamID\"\r\n\r\n99\r\n", request.Body);
                Assert.Contains("filename=\"" + Path.GetFileName(file) + "\"", request.Body);
                Assert.Contains("\r\n\r\nlaunch error\r\n", request.Body);
            }
        }

        [Fact]
        public void ConsoleApiReturnsNullWhenTheServerIsUnreachable()
        {
            // With no server set, both calls return null instead of throwing.
            ConsoleAPI.Server = null;
            Assert.Null(ConsoleAPI.GetIt("GetExamsForTestCenter"));
            Assert.Null(ConsoleAPI.GetOfflineStatus(null, "offline/UI/Status", false));
        }
    }
}
