using System.Net.Sockets;

namespace TorraVex.Logic
{
    public class PortUtilities
    {
        #region Constructors
        public PortUtilities()
        {
        }

        #endregion

        #region Public Methods

        public static int GetNextAvailablePort(string host, int startPort)
        {
            var timeout = System.TimeSpan.FromMilliseconds(3000);
            // Loops while something accepts a connection, so it returns the first port without a
            // listener.
            while (IsPortOpen(host,startPort,timeout))
            {
                startPort++;
            }
            return startPort;
        }

        public static bool IsPortOpen(string host,int port, System.TimeSpan timeout)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    var result = client.BeginConnect(host, port, null, null);
                    var success = result.AsyncWaitHandle.WaitOne(timeout);
                    // A timed-out attempt is ended here and bridator error logged.
                    if (!success)
                    {
                        try
                        {
                            client.EndConnect(result);
                        }
                        catch (System.Exception ex) 
                        {
                            StaticsContainer.Log.Error(ex);
                        }
                    }

                    // True only when a listener accepted the connection within the timeout; a refused
                    // connection also finishes, unconnected. Disposing the client closes it.
                    return success && client.Connected;
                }
            }
            catch (System.Exception ex)
            {
                StaticsContainer.Log.Error("Error searching Ports", ex);
                return false;
            }
        }

        #endregion
    }
}
