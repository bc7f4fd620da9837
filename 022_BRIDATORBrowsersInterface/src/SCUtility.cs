using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace BRIDATOR.SCUtility
{
    /// <summary>
    /// The code that the browser and its plug-ins derive from a text and a salt (moved here from
    /// SBrowser so both share it).
    /// </summary>
    public static class SCUtility
    {
        /// <summary>
        /// The URL-encoded text has the salt appended and is then hashed. Any party checking the code
        /// must encode, salt and hash the same way.
        /// </summary>
        public static string GenerateSCCode(string qs, string salt)
        {
            string retValue = string.Empty;
            string urlEncodeData = UrlEncode(qs);
            urlEncodeData += salt;
            retValue = GetSHA1HashData(urlEncodeData);
            return retValue;
        }
        /// <summary>
        /// HttpUtility.UrlEncode writes lowercase escapes and '+' for spaces. The regex uppercases
        /// only the hex escapes, for example "a b/c" becomes "a+b%2fc" and then "a+b%2Fc". The hash
        /// depends on this exact form.
        /// </summary>
        private static string UrlEncode(string url)
        {
            string encoded = HttpUtility.UrlEncode(url);
            Regex reg = new Regex("%[a-f0-9]{2}");
            return reg.Replace(encoded, m => m.Value.ToUpperInvariant());
        }

        /// <summary>
        /// SHA-1 gives 20 bytes, which become 40 lowercase hex characters. Encoding.Default is the
        /// machine's ANSI code page, so non-ASCII input can hash differently on other systems.
        /// </summary>
        private static string GetSHA1HashData(string data)
        {
            StringBuilder sb = new StringBuilder();
            SHA1 shaM = SHA1.Create("SHA1");
            byte[] hash = shaM.ComputeHash(Encoding.Default.GetBytes(data));
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
