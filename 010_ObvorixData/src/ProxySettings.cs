/*
 * Proxy on/off switch, address and port, plus credentials serialized under the JSON key
 * ProxyServices.
 */
using Newtonsoft.Json;

namespace Obvorix.Data
{
    public class ProxySettings
    {
        public bool UseProxyServer { get; set; }
        public string ProxyServerAddress { get; set; }
        public int ProxyServerPort { get; set; }

        [JsonProperty("ProxyServices")]
        public ProtectedCredentials ProxyCredentials { get; set; }
    }
}
