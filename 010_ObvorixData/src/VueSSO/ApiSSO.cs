/*
 * Flat holder for SSO exchange values, all stored as strings: client and access codes,
 * registration id, page timestamp, hash and action, timeout, test-taker URL, locale and session.
 */
using Newtonsoft.Json;

namespace Obvorix.Data.VueSSO
{
    public class APISSO
    {
        public string ClientCode { get; set; }
        public string AccessCode { get; set; }
        public string RegistrationID { get; set; }
        public string PageTimeStamp { get; set; }
        public string SessionTimeout { get; set; }
        public string PageHashValue { get; set; }
        public string PageAction { get; set; }
        public string TestTakerUrl { get; set; }
        public string Locale { get; set; }
        public string Session { get; set; }
    }
}
