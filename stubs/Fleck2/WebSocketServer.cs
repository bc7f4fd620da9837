// Stand-in for Fleck2 (a WebSocket server library that no registry serves): the members 023's
// WebSocketManager calls, handing on to WebSocketSharp's server.
using System;
using System.Net;
using Fleck2.Interfaces;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Fleck2
{
    public class WebSocketServer
    {
        private readonly Uri _location;
        private WebSocketSharp.Server.WebSocketServer _server;

        public WebSocketServer(string location)
        {
            _location = new Uri(location);
        }

        // config is called once for every connection a client opens, before its events fire.
        public void Start(Action<IWebSocketConnection> config)
        {
            _server = new WebSocketSharp.Server.WebSocketServer(IPAddress.Parse(_location.Host), _location.Port, false);
            _server.AddWebSocketService(_location.AbsolutePath, () => new Connection(config));
            _server.Start();
        }

        private class Connection : WebSocketBehavior, IWebSocketConnection
        {
            public Connection(Action<IWebSocketConnection> config) { config(this); }
            Action IWebSocketConnection.OnOpen { get; set; }
            Action IWebSocketConnection.OnClose { get; set; }
            Action<string> IWebSocketConnection.OnMessage { get; set; }
            void IWebSocketConnection.Send(string message) { Send(message); }
            protected override void OnOpen() { ((IWebSocketConnection)this).OnOpen?.Invoke(); }
            protected override void OnClose(CloseEventArgs e) { ((IWebSocketConnection)this).OnClose?.Invoke(); }
            protected override void OnMessage(MessageEventArgs e) { ((IWebSocketConnection)this).OnMessage?.Invoke(e.Data); }
        }
    }
}
