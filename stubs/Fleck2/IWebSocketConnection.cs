// Stand-in for Fleck2's connection interface (Fleck2 is served by no registry): the members 023 uses.
using System;

namespace Fleck2.Interfaces
{
    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }
        Action OnClose { get; set; }
        Action<string> OnMessage { get; set; }
        void Send(string message);
    }
}
