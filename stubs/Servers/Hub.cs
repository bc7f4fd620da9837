// Stand-in for the SignalR hub (the exam backplane) that 007 SignalRClient connects to with
// Microsoft.AspNet.SignalR.Client 2.4.2. It speaks enough of the SignalR 2 HTTP protocol for that
// client: signalr/negotiate, connect and reconnect over serverSentEvents or longPolling, start,
// poll, send (hub invocations), ping and abort. Every hub call a client makes is recorded in
// servers.json's hub.calls (read with GET /_stub/hub/calls). Status is acknowledged with
// ReceiveStatusAck(status), ScoreReport with ReceiveStatusAck(108, result received), and
// TriggerPauseExamEvent/TriggerResumeExamEvent(seconds) are relayed as PauseExam/ResumeExam.
// Control route for tests: POST /_stub/send/{Method} with a JSON array of arguments sends that hub
// message (PauseExam, ResumeExam [60], Status, RegistrationID ["123"], Platform ["UAT"], ...) to
// every connected client.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Servers
{
    static class Hub
    {
        class Connection
        {
            public string Id, HubName, MachineId;
            public long MessageId;
            public readonly BlockingCollection<JObject> Outbox = new BlockingCollection<JObject>();
        }

        static readonly ConcurrentDictionary<string, Connection> Connections = new ConcurrentDictionary<string, Connection>();

        public static object Handle(Call c)
        {
            if (c.Path.StartsWith("_stub/send/"))
                return new { Sent = Broadcast(c.Path.Substring(11), c.Json as JArray ?? new JArray()) };
            var token = c.Query("connectionToken");
            Connection connection = null;
            if (token != null && !Connections.TryGetValue(token, out connection))
                throw new HttpError(403, "Unknown connection token.");
            var longPolling = c.Query("transport") == "longPolling";
            switch (c.Path.ToLowerInvariant())
            {
                case "signalr/negotiate":
                    var id = Guid.NewGuid().ToString();
                    Connections[id] = new Connection { Id = id, HubName = (string)((JObject)JArray.Parse(c.Query("connectionData"))[0]).GetValue("name", StringComparison.OrdinalIgnoreCase), MachineId = c.Request.Headers["MachineID"] };
                    return new
                    {
                        Url = "/signalr", ConnectionToken = id, ConnectionId = id, KeepAliveTimeout = 20.0, DisconnectTimeout = 30.0,
                        ConnectionTimeout = 110.0, TryWebSockets = false, ProtocolVersion = c.Query("clientProtocol"),
                        TransportConnectTimeout = 5.0, LongPollDelay = 0.0
                    };
                case "signalr/connect":
                    return longPolling ? Initialized(connection) : Stream(c, connection, true);
                case "signalr/reconnect":
                    return longPolling ? Poll(connection) : Stream(c, connection, false);
                case "signalr/poll": return Poll(connection);
                case "signalr/start": return new { Response = "started" };
                case "signalr/ping": return new { Response = "pong" };
                case "signalr/abort":
                    if (Connections.TryRemove(token, out _))
                        connection.Outbox.CompleteAdding();
                    return "";
                case "signalr/send":
                    var data = c.Body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).First(p => p[0] == "data")[1];
                    return Invoke(connection, JObject.Parse(WebUtility.UrlDecode(data)));
            }
            return null;
        }

        static JObject Initialized(Connection connection) => new JObject { ["C"] = "d-" + connection.MessageId, ["S"] = 1, ["M"] = new JArray() };

        /// <summary>Records a client's hub call, acts on it and gives the hub result.</summary>
        static JObject Invoke(Connection connection, JObject call)
        {
            var method = (string)call["M"];
            var args = (JArray)call["A"];
            lock (Program.Store)
                Program.Add("hub.calls", new JObject { ["ConnectionId"] = connection.Id, ["MachineID"] = connection.MachineId, ["Method"] = method, ["Args"] = args, ["Time"] = DateTime.UtcNow });
            switch (method.ToLowerInvariant())
            {
                case "status":
                    if (!int.TryParse((string)args.FirstOrDefault(), out var status))
                        return new JObject { ["I"] = call["I"], ["E"] = "Status must be a status code." };
                    Post(connection, "ReceiveStatusAck", new JArray(status));
                    break;
                case "scorereport":
                    if (!Uri.IsWellFormedUriString((string)args.FirstOrDefault(), UriKind.Absolute))
                        return new JObject { ["I"] = call["I"], ["E"] = "ScoreReport needs the score report URL." };
                    Post(connection, "ReceiveStatusAck", new JArray(108));
                    break;
                case "triggerpauseexamevent": Broadcast("PauseExam", new JArray()); break;
                case "triggerresumeexamevent": Broadcast("ResumeExam", args); break;
                default: return new JObject { ["I"] = call["I"], ["E"] = $"'{method}' method could not be resolved." };
            }
            return new JObject { ["I"] = call["I"] };
        }

        static void Post(Connection connection, string method, JArray args) =>
            connection.Outbox.Add(new JObject { ["H"] = connection.HubName, ["M"] = method, ["A"] = args });

        static int Broadcast(string method, JArray args)
        {
            var open = Connections.Values.Where(c => !c.Outbox.IsAddingCompleted).ToList();
            open.ForEach(c => Post(c, method, args));
            return open.Count;
        }

        /// <summary>A long poll: waits up to 10 s for messages.</summary>
        static JObject Poll(Connection connection)
        {
            var messages = new JArray();
            if (connection.Outbox.TryTake(out var message, 10000))
                do messages.Add(message); while (connection.Outbox.TryTake(out message));
            return new JObject { ["C"] = "d-" + (connection.MessageId += messages.Count), ["M"] = messages };
        }

        /// <summary>Server-sent events: holds the response open and writes each message as it comes, a keep-alive every 5 s.</summary>
        static object Stream(Call c, Connection connection, bool initialize)
        {
            c.Response.ContentType = "text/event-stream";
            c.Response.SendChunked = true;
            try
            {
                using (var writer = new StreamWriter(c.Response.OutputStream) { AutoFlush = true, NewLine = "\n" })
                {
                    writer.Write("data: initialized\n\n");
                    if (initialize)
                        writer.Write("data: " + Initialized(connection).ToString(Formatting.None) + "\n\n");
                    while (!connection.Outbox.IsCompleted)
                        writer.Write("data: " + (connection.Outbox.TryTake(out var message, 5000)
                            ? new JObject { ["C"] = "d-" + ++connection.MessageId, ["M"] = new JArray(message) }.ToString(Formatting.None)
                            : "{}") + "\n\n");
                }
            }
            catch (Exception) { } // the client went away
            c.Response.Abort();
            return Call.Handled;
        }
    }
}
