/*
 * Names protocol values of two library enum types as constants.
 */
namespace BRIDATOR.SecurityConfiguration
{
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Security.Authentication;
    using System.Runtime.Versioning;
    using System.IO.IsolatedStorage;
    using Microsoft.Win32;
    using System.Security.Cryptography.X509Certificates;

    internal class SecurityProtocolTypeExtensions
    {
        /// <summary>
        /// Casting an integer gives an enum constant even where the enum declares no such member.
        /// </summary>
        public const SecurityProtocolType Tls12 = (SecurityProtocolType)3072;
        public const SecurityProtocolType Tls11 = (SecurityProtocolType)768;
        /// <summary>
        /// Literal zero converts to any enum without a cast.
        /// </summary>
        public const SecurityProtocolType SystemDefault = 0;
    }

    public class SslProtocolsExtensions
    {
        /// <summary>
        /// 0xc00 is 3072, matching the Tls12 value above.
        /// </summary>
        public const SslProtocols Tls12 = (SslProtocols)0xc00;
        public const SslProtocols Tls11 = (SslProtocols)0x300;
    }
}
