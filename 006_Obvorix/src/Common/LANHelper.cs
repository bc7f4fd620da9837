using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using log4net;
using Common.Web.Services;

namespace Common
{
    public class LanHelper
    { 
         private static readonly ILog Log = LogManager.GetLogger(typeof(LanHelper));

        // Check if a given string is valid IP or no
        public static bool IsIPValid(string IP)
        {
            // Throws when IP is null; an empty string is rejected.
            if (IP.Length == 0)
                return false;

            IPAddress address;
            
            bool valid = IPAddress.TryParse(IP, out address);

            // Check if this is just valid hostname
            if (!valid)
            {
                // If this is a valid host entry then there is no point checking for valid IP, just return back.
                return IsHostEntryIsValid(IP);
            }
            
            if (valid)
            {
                valid = address.ToString().CompareTo(IP) == 0;
            }

            return valid;
        }

        /// <summary>
        /// This function tests whether a Host Entry exists for the host and whether that host entry has an IP that is valid
        /// If this host resolves to be a IP then again we check for IP validity
        /// </summary>
        /// <param name="host">Given host name for host entry</param>
        private static bool IsHostEntryIsValid(string host)
        {
            var formulatedValid = false;

            try
            {
                // This extra check in here just in case someone supplies host entry and bridator a IP
                var hostEntry = Dns.GetHostEntry(host);

                for (var i = 0; i < hostEntry.AddressList.Count() ; i++)
                {
                    // Each resolved address is a real IP, so this recursive call does not go back
                    // to DNS.
                    if (IsIPValid(hostEntry.AddressList[i].ToString()))
                    {
                        formulatedValid = true;
                        break;
                    }
                }
            }
            catch(Exception exc)
            {
                Log.Info("IsHostEntryIsValid Host = " + host + Environment.NewLine + " *****   Exception: " + exc.Message);
                return false;
            }

            return formulatedValid;
        }

        public static bool CanTalkToServer(string ipAddress, int port)
        {
            // Sets a shared static server address, so parallel checks against different servers
            // affect each other.
            LANAPI.LanServer = string.Format(@"http://{0}:{1}/api/v2/", ipAddress, port);

            LANAPI lan = new LANAPI();
            return lan.IsServerRunning();
        }

        public static string[] GetIPAdress(string computerNameOrIPAddress)
        {
            try
            {
           
                IPAddress parsedIP;
                if (IPAddress.TryParse(computerNameOrIPAddress, out parsedIP))
                    return new[] { computerNameOrIPAddress };

                // Only IPv4 addresses are returned; a host with only IPv6 addresses yields an
                // empty array.
                return
                    Dns.GetHostEntry(computerNameOrIPAddress).AddressList
                        .Where(ip => ip.AddressFamily == AddressFamily.InterNetwork)
                        .Select(ip => ip.ToString()).ToArray();
            }
            catch(Exception exc)
            {
                Log.Warn("Unable to connect to " + computerNameOrIPAddress + "." + Environment.NewLine + " *****   Exception: " + exc.Message);
                        
                // On a resolve failure the input itself is returned, so the caller still tries it
                // as is.
                return new[] {computerNameOrIPAddress};  
            }
        }

        public static string GetActiveServerIP(string computerNameOrIPAddress, int port)
        {
            // Probes the addresses in order and returns the first that answers, or null if none
            // answer.
            return GetIPAdress(computerNameOrIPAddress).FirstOrDefault(ipAddress => CanTalkToServer(ipAddress, port));
        }
    }
}
