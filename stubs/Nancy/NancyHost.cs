// Stands in for Nancy.Hosting.Self (Nancy 1.x): NancyHost and HostConfiguration, on System.Net.HttpListener.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nancy.Hosting.Self
{
    /// <summary>
    /// Only two of Nancy's host settings are here; UrlReservations and UnhandledExceptionCallback
    /// are absent.
    /// </summary>
    public class HostConfiguration
    {
        /// <summary>A base URI on "localhost" is listened to on every host name ("+").</summary>
        public bool RewriteLocalhost { get; set; } = true;

        public bool AllowChunkedEncoding { get; set; } = true;
    }

    public class NancyHost : IDisposable
    {
        private readonly DefaultNancyBootstrapper _bootstrapper;
        private readonly HostConfiguration _configuration;
        private readonly Uri[] _baseUris;
        private NancyEngine _engine;
        private HttpListener _listener;

        public NancyHost(params Uri[] baseUris) : this(null, null, baseUris)
        {
        }

        public NancyHost(HostConfiguration configuration, params Uri[] baseUris) : this(null, configuration, baseUris)
        {
        }

        public NancyHost(DefaultNancyBootstrapper bootstrapper, HostConfiguration configuration, params Uri[] baseUris)
        {
            _bootstrapper = bootstrapper;
            _configuration = configuration ?? new HostConfiguration();
            _baseUris = baseUris;
        }

        /// <summary>
        /// Mono reports a port that is taken as a SocketException; it is passed on as the
        /// HttpListenerException that Windows' listener throws, which the callers catch to try the
        /// next port.
        /// </summary>
        public void Start()
        {
            _engine = _engine ?? new NancyEngine(_bootstrapper);
            var listener = new HttpListener();
            foreach (var uri in _baseUris)
            {
                var host = _configuration.RewriteLocalhost && uri.Host == "localhost" ? "+" : uri.Host;
                listener.Prefixes.Add($"{uri.Scheme}://{host}:{uri.Port}/");
            }
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                listener.Close();
                throw new HttpListenerException(e.ErrorCode, e.Message);
            }
            _listener = listener;
            new Thread(() => Listen(listener)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var output = context.Response;
            try
            {
                Response response;
                // The whole body is buffered even when chunked encoding is allowed, whereas
                // Nancy's host writes it straight to the response stream in that case.
                var body = new MemoryStream();
                try
                {
                    response = _engine.Handle(new Request(context.Request));
                    response.Contents(body);
                }
                catch (Exception e)
                {
                    response = NancyEngine.ServerError(e);
                    body.SetLength(0);
                    response.Contents(body);
                }
                output.StatusCode = (int)response.StatusCode;
                output.ContentType = response.ContentType;
                foreach (var header in response.Headers)
                {
                    output.AddHeader(header.Key, header.Value);
                }
                if (_configuration.AllowChunkedEncoding)
                {
                    output.SendChunked = true;
                }
                else
                {
                    output.ContentLength64 = body.Length;
                }
                output.OutputStream.Write(body.GetBuffer(), 0, (int)body.Length);
                output.Close();
            }
            catch (Exception)
            {
                output.Abort(); // the client went away
            }
        }
    }
}
