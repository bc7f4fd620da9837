// Stands in for Nancy 1.x: NancyContext, Request with its headers, query and body, RequestStream
// (Nancy.IO) and Stream.AsString() (Nancy.Extensions).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Nancy.IO;

namespace Nancy
{
    public class NancyContext
    {
        public Request Request { get; internal set; }
        public Response Response { get; set; }
        internal string RootPath;
    }

    public class Request
    {
        internal Request(HttpListenerRequest request)
        {
            Method = request.HttpMethod.ToUpperInvariant();
            Url = request.Url;
            Path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            Headers = new RequestHeaders(request.Headers);
            Body = RequestStream.FromStream(request.InputStream);
            var query = new DynamicDictionary();
            foreach (var key in request.QueryString.AllKeys.Where(key => key != null))
            {
                query[key] = request.QueryString[key];
            }
            Query = query;
        }

        public string Method { get; }
        public Uri Url { get; }

        /// <summary>The unescaped path, starting with "/".</summary>
        public string Path { get; }

        public dynamic Query { get; }
        public RequestHeaders Headers { get; }
        public RequestStream Body { get; }
    }

    public class RequestHeaders
    {
        private readonly NameValueCollection _headers;

        internal RequestHeaders(NameValueCollection headers)
        {
            _headers = headers;
        }

        public string Referrer => _headers["Referer"] ?? "";

        /// <summary>Media ranges with their quality, best first; no Accept header means */*.</summary>
        public IEnumerable<Tuple<string, decimal>> Accept
        {
            get
            {
                var ranges = new List<Tuple<string, decimal>>();
                foreach (var range in (_headers["Accept"] ?? "*/*").Split(','))
                {
                    var parts = range.Split(';');
                    var quality = parts.Skip(1).Select(part => part.Trim()).FirstOrDefault(part => part.StartsWith("q="));
                    ranges.Add(Tuple.Create(parts[0].Trim(), quality == null ? 1m : decimal.Parse(quality.Substring(2), CultureInfo.InvariantCulture)));
                }
                return ranges.OrderByDescending(range => range.Item2).ToList();
            }
        }
    }
}

namespace Nancy.IO
{
    /// <summary>A request body held in memory, so it can be measured and read again.</summary>
    public class RequestStream : MemoryStream
    {
        public static RequestStream FromStream(Stream stream)
        {
            var copy = new RequestStream();
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            stream.CopyTo(copy);
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            copy.Position = 0;
            return copy;
        }
    }
}

namespace Nancy.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>The whole stream as UTF-8 text, read from the start; the position goes back to 0.</summary>
        public static string AsString(this Stream stream)
        {
            stream.Position = 0;
            var text = new StreamReader(stream, Encoding.UTF8, true, 4096, true).ReadToEnd();
            stream.Position = 0;
            return text;
        }
    }
}
