using System;

namespace Obvorix.Lockdown.Common.Model
{
    /// <summary>
    /// Authorization tokens for lockdown requests. A token holds the user name and password it was
    /// issued for, encrypted; the user name is also the response format code that the request asks for.
    /// </summary>
    public class Credentials
    {
        private static readonly string[] SEPARATOR = { ";;;" };

        public static string GetToken(string userName, string password)
        {
            return new Encryption { ClearText = userName + SEPARATOR[0] + password }.EncryptedText;
        }

        /// <summary>
        /// A token is valid when it decrypts to a user name and a password, neither empty.
        /// </summary>
        public static bool Validate(string token, out string formatCode)
        {
            formatCode = null;
            string[] fields;
            try
            {
                fields = new Encryption { EncryptedText = token }.ClearText.Split(SEPARATOR, StringSplitOptions.None);
            }
            catch (Exception)
            {
                return false;
            }
            if (fields.Length != 2 || fields[0] == "" || fields[1] == "")
            {
                return false;
            }
            formatCode = fields[0];
            return true;
        }
    }
}
