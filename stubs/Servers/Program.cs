// Stand-in host for the servers the client calls (portal console/compass services and metrics, the
// local update service, the LAN server, lab manager, remote logging, the SignalR hub). One
// HttpListener on 127.0.0.1 serves each of them on its own port from servers.json, and every
// handler works on one in-memory copy of that file (the file itself is never written back).
// Tests set and read that copy through GET/POST /_stub/{path} on any port: a POST appends its JSON
// body to an array, or puts it in place of a value, e.g. POST /_stub/vouchers {"VoucherString":"V1"}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Servers
{
    /// <summary>An answer other than 200, with a message.</summary>
    class HttpError : Exception
    {
        public readonly int Status;
        public HttpError(int status, string message) : base(message) { Status = status; }
    }

    /// <summary>One request as the handlers read it.</summary>
    class Call
    {
        /// <summary>Returned by a handler that has written its own response.</summary>
        public static readonly object Handled = new object();

        public readonly HttpListenerRequest Request;
        public readonly HttpListenerResponse Response;
        public readonly string Verb, Path, Body;
        public readonly byte[] Raw;
        JToken json;

        public Call(HttpListenerContext context)
        {
            Request = context.Request;
            Response = context.Response;
            Verb = Request.HttpMethod;
            // Servers are given with or without a trailing slash and routes with or without a leading one.
            Path = Regex.Replace(Request.Url.AbsolutePath, "/+", "/").Trim('/');
            using (var buffer = new MemoryStream())
            {
                Request.InputStream.CopyTo(buffer);
                Raw = buffer.ToArray();
            }
            Body = Encoding.UTF8.GetString(Raw);
        }

        public JToken Json => json ?? (json = Body.Trim().Length == 0 ? JValue.CreateNull() : JToken.Parse(Body));

        /// <summary>A member of the JSON body, whatever the case of its name.</summary>
        public string Arg(string name) => (Json as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase)?.ToString();

        public int Int(string name) => int.TryParse(Arg(name), out var value) ? value : -1;

        public string Query(string name) => Request.QueryString[name];

        /// <summary>Verb and path in lower case, e.g. "get status/service", to switch on.</summary>
        public string Route => (Verb + " " + Path).ToLowerInvariant();
    }

    static class Program
    {
        public static JObject Store;
        static readonly Dictionary<int, Func<Call, object>> Handlers = new Dictionary<int, Func<Call, object>>();

        static void Main(string[] args)
        {
            var file = args.Length > 0 ? args[0] : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "servers.json");
            Store = JObject.Parse(File.ReadAllText(file));
            var families = new Dictionary<string, Func<Call, object>>
            {
                ["portal"] = Portal.Handle, ["update"] = UpdateService.Handle, ["lan"] = Services.Lan,
                ["labManager"] = Services.LabManager, ["sak"] = Services.Sak, ["hub"] = Hub.Handle
            };
            var listener = new HttpListener();
            foreach (var port in ((JObject)Store["ports"]).Properties())
            {
                Handlers[(int)port.Value] = families[port.Name];
                listener.Prefixes.Add($"http://127.0.0.1:{port.Value}/");
                listener.Prefixes.Add($"http://localhost:{port.Value}/");
                Console.WriteLine($"{port.Name}: http://127.0.0.1:{port.Value}/");
            }
            listener.Start();
            while (true)
            {
                var context = listener.GetContext();
                new Thread(() => Serve(context)) { IsBackground = true }.Start();
            }
        }

        static void Serve(HttpListenerContext context)
        {
            try
            {
                var call = new Call(context);
                var handler = Handlers[context.Request.Url.Port];
                object result;
                if (handler == Hub.Handle && !call.Path.StartsWith("_stub/") || call.Path.StartsWith("_stub/send/"))
                    result = Hub.Handle(call);
                else
                    lock (Store)
                        result = call.Path == "_stub" || call.Path.StartsWith("_stub/") ? Admin(call) : handler(call);
                if (result == null)
                    throw new HttpError(404, "No route " + call.Verb + " /" + call.Path);
                if (result != Call.Handled)
                    Send(context.Response, 200, JsonConvert.SerializeObject(result));
            }
            catch (Exception e)
            {
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + ": " + e.Message);
                try { Send(context.Response, (e as HttpError)?.Status ?? (e is FormatException || e is JsonException ? 400 : 500), JsonConvert.SerializeObject(new { error = e.Message })); }
                catch (Exception) { }
            }
        }

        public static void Send(HttpListenerResponse response, int status, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>GET /_stub/a/b reads Store.a.b; POST appends the body to an array or sets the value.</summary>
        static object Admin(Call call)
        {
            var keys = call.Path.Split('/').Skip(1).ToList();
            JToken parent = null, node = Store;
            foreach (var key in keys)
            {
                parent = node;
                node = node is JArray ? node[int.Parse(key)] : node[key];
                if (node == null && key != keys.Last())
                    throw new HttpError(404, "Nothing at " + call.Path);
            }
            if (call.Verb == "GET")
                return node ?? throw new HttpError(404, "Nothing at " + call.Path);
            if (node is JArray list)
            {
                list.Add(call.Json);
                return list.Count;
            }
            if (node != null)
                node.Replace(call.Json);
            else
                parent[keys.Last()] = call.Json;
            return call.Json;
        }

        /// <summary>The objects of a list in the store, by path ("update.packages").</summary>
        public static IEnumerable<JObject> All(string list) =>
            Store.SelectToken(list)?.Children<JObject>() ?? Enumerable.Empty<JObject>();

        /// <summary>The first object of a list whose member equals the value, compared as text without case.</summary>
        public static JObject Find(string list, string member, object value) =>
            All(list).FirstOrDefault(item => Same(item[member], value));

        public static bool Same(JToken token, object value) =>
            token != null && token.Type != JTokenType.Null && value != null
            && string.Equals(token.ToString(), value.ToString(), StringComparison.OrdinalIgnoreCase);

        /// <summary>Appends an item to a list in the store and gives the new count.</summary>
        public static int Add(string list, JToken item)
        {
            var array = (JArray)Store.SelectToken(list);
            array.Add(item);
            return array.Count;
        }
    }
}
