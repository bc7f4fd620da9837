// Stands in for Nancy 1.x: Response and its kinds (Nancy.Responses), the JSON settings (Nancy.Json),
// the turning of a route's result into a response (Nancy.Responses.Negotiation), MimeTypes and
// HttpUtility (Nancy.Helpers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Nancy.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nancy
{
    public enum HttpStatusCode
    {
        OK = 200,
        NotFound = 404,
        NotAcceptable = 406,
        InternalServerError = 500
    }

    public class Response
    {
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;
        public string ContentType { get; set; } = "text/html";
        public IDictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Action<Stream> Contents { get; set; } = stream => { };

        public static implicit operator Response(string contents)
        {
            var bytes = Encoding.UTF8.GetBytes(contents ?? "");
            return new Response { Contents = stream => stream.Write(bytes, 0, bytes.Length) };
        }
    }

    public static class ResponseExtensions
    {
        public static Response WithHeader(this Response response, string header, string value)
        {
            response.Headers[header] = value;
            return response;
        }
    }

    public static class MimeTypes
    {
        public static string GetMimeType(string fileName) => System.Web.MimeMapping.GetMimeMapping(fileName);
    }
}

namespace Nancy.Responses
{
    /// <summary>Nancy's JSON serializer: property names in camel case unless RetainCasing is set.</summary>
    public class DefaultJsonSerializer
    {
        public bool RetainCasing { get; set; }

        internal string Serialize(object model)
        {
            var resolver = new DefaultContractResolver { NamingStrategy = RetainCasing ? null : new CamelCaseNamingStrategy() };
            return JsonConvert.SerializeObject(model, new JsonSerializerSettings { ContractResolver = resolver });
        }
    }

    public class JsonResponse : Response
    {
        public JsonResponse(object model, DefaultJsonSerializer serializer)
        {
            var bytes = Encoding.UTF8.GetBytes(serializer.Serialize(model));
            ContentType = "application/json; charset=utf-8";
            Contents = stream => stream.Write(bytes, 0, bytes.Length);
        }
    }

    public class StreamResponse : Response
    {
        public StreamResponse(Func<Stream> source, string contentType)
        {
            ContentType = contentType;
            Contents = stream =>
            {
                using (var content = source())
                {
                    content.CopyTo(stream);
                }
            };
        }
    }

    public class NotAcceptableResponse : Response
    {
        public NotAcceptableResponse()
        {
            StatusCode = HttpStatusCode.NotAcceptable;
        }
    }
}

namespace Nancy.Responses.Negotiation
{
    internal static class ResponseNegotiator
    {
        /// <summary>
        /// A Response goes out as it is, a string as HTML text, null as an empty 200 and any other
        /// object as JSON. A Task (a handler written async) is waited for and its result taken.
        /// </summary>
        internal static Response ToResponse(object result)
        {
            if (result is Task task)
            {
                task.GetAwaiter().GetResult();
                result = task.GetType().GetProperty("Result")?.GetValue(task);
            }
            switch (result)
            {
                case null:
                    return new Response();
                case Response response:
                    return response;
                case string text:
                    return text;
                default:
                    return new JsonResponse(result, new DefaultJsonSerializer());
            }
        }
    }
}

namespace Nancy.Json
{
    public static class JsonSettings
    {
        /// <summary>Raised by the callers before large lists; the stand-in's serializer sets no limit.</summary>
        public static int MaxJsonLength { get; set; }
    }
}

namespace Nancy.Helpers
{
    public static class HttpUtility
    {
        public static string UrlPathEncode(string str) => System.Web.HttpUtility.UrlPathEncode(str);
    }
}
