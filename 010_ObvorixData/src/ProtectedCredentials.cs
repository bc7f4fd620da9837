/*
 * Holds a username, password and domain as SecureString fields while exposing each one as a plain
 * string for JSON. Each string setter passes its value through Secure() into the backing field,
 * and each getter calls UnSecure() on that field again at every read. Serialization writes only
 * the three string properties, under the JSON names set on them. The SecureString accessors hand
 * out the stored instances directly.
 */
using Newtonsoft.Json;
using System.Security;
using System.Security.Cryptography;

namespace Obvorix.Data
{
    public class ProtectedCredentials
    {
        private SecureString _username;
        private SecureString _password;
        private SecureString _domain;

        /// <summary>
        /// The JSON names differ from the property names: Domain is written as ServiceParameters,
        /// Username as ServiceAddress and Password as ServiceType, so any reader of this JSON must
        /// use those keys.
        /// </summary>
        [JsonProperty(PropertyName = "ServiceParameters")]
        public string Domain
        {
            get
            {
                return _domain.UnSecure();
            }
            set
            {
                _domain = value.Secure();
            }
        }

        [JsonProperty(PropertyName = "ServiceAddress")]
        public string Username
        {
            get
            {
                return _username.UnSecure();
            }
            set
            {
                _username = value.Secure();
            }
        }

        [JsonProperty(PropertyName = "ServiceType")]
        public string Password
        {
            get
            {
                return _password.UnSecure();
            }
            set
            {
                _password = value.Secure();
            }
        }
        /// <summary>
        /// The SecureString views are kept out of JSON so each value is written only once, under
        /// bridator string property.
        /// </summary>
        [JsonIgnore]
        public SecureString SecureDomain
        {
            get
            {
                return _domain;
            }
        }

        [JsonIgnore]
        public SecureString SecureUsername
        {
            get
            {
                return _username;
            }
        }

        [JsonIgnore]
        public SecureString SecurePassword
        {
            get
            {
                return _password;
            }
        }

        /// <summary>
        /// Leaves all three backing fields null until a setter or the deserializer assigns them.
        /// </summary>
        public ProtectedCredentials()
        {
        }

        public ProtectedCredentials(string username, string password)
        {
            this.Username = username;
            this.Password = password;
        }

        public ProtectedCredentials(string username, string password, string domain)
        {
            this.Username = username;
            this.Password = password;
            this.Domain = domain;
        }
    }
}
