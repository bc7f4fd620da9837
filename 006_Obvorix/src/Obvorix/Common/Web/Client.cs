using System;
using System.IO;
using System.Net;
using System.Text;
using Obvorix.Data;

namespace Obvorix.Common.Web
{
    /// <summary>
    /// The HTTP client behind every gateway: one request to server + route, with Basic credentials
    /// from a ServiceAuthorization or CompassAuthorization and an optional proxy. Each call returns
    /// the response body as text; a failed request throws the WebException, which the gateways catch.
    /// </summary>
    public class Client
    {
        public string Url { get; }
        public object Authorization { get; }
        public IWebProxy Proxy { get; }

        public Client(string server, string route, object authorization = null, DSFWebProxy proxy = null)
        {
            if (string.IsNullOrEmpty(server))
            {
                throw new ArgumentNullException(nameof(server), "No server is configured for " + route);
            }
            Url = string.IsNullOrEmpty(route) ? server : server.TrimEnd('/') + "/" + route.TrimStart('/');
            Authorization = authorization;
            Proxy = proxy;
        }

        /// <summary>
        /// GETs the URL. json asks the server for JSON; a zero timeout means the framework default.
        /// </summary>
        public string Get(bool json = true, TimeSpan timeout = default(TimeSpan))
        {
            var request = CreateRequest("GET", timeout);
            if (json)
            {
                request.Accept = "application/json";
            }
            return Read(request);
        }

        /// <summary>
        /// POSTs a JSON body.
        /// </summary>
        public string Post(string json)
        {
            var request = CreateRequest("POST", default(TimeSpan));
            request.ContentType = "application/json";
            return Send(request, Encoding.UTF8.GetBytes(json ?? string.Empty));
        }

        /// <summary>
        /// POSTs the fields and files as multipart/form-data.
        /// </summary>
        public string Post(FormData formData)
        {
            var boundary = "----ObvorixFormBoundary" + Guid.NewGuid().ToString("N");
            var request = CreateRequest("POST", default(TimeSpan));
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            return Send(request, formData.ToMultipart(boundary));
        }

        private HttpWebRequest CreateRequest(string method, TimeSpan timeout)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = method;
            request.Timeout = timeout > TimeSpan.Zero ? (int)timeout.TotalMilliseconds : FrameworkConstants.WEB_REQUEST_TIMEOUT;
            if (Proxy != null)
            {
                request.Proxy = Proxy;
            }
            string user = null, password = null;
            if (Authorization is ServiceAuthorization service)
            {
                user = service.UserName;
                password = service.Password;
            }
            else if (Authorization is CompassAuthorization compass)
            {
                user = compass.UserName;
                password = compass.Password;
            }
            if (user != null)
            {
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + password));
            }
            return request;
        }

        private static string Send(HttpWebRequest request, byte[] body)
        {
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            return Read(request);
        }

        private static string Read(HttpWebRequest request)
        {
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
