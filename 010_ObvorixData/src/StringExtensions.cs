using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace Obvorix.Data
{
    /// <summary>
    /// Converts plain strings to and from <see cref="SecureString"/>. A null value stays null both ways,
    /// since unset credentials are read while JSON is written. Also holds the string helpers that
    /// both Obvorix.Data and Obvorix.Common callers use.
    /// </summary>
    public static class StringExtensions
    {
        public static SecureString ConvertToSecureString(this string value)
        {
            if (value == null)
            {
                return null;
            }

            var secure = new SecureString();
            foreach (char c in value)
            {
                secure.AppendChar(c);
            }

            secure.MakeReadOnly();
            return secure;
        }

        public static string ConvertToUnsecureString(this SecureString value)
        {
            if (value == null)
            {
                return null;
            }

            IntPtr pointer = IntPtr.Zero;
            try
            {
                pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        public static SecureString Secure(this string value) => value.ConvertToSecureString();

        public static string UnSecure(this SecureString value) => value.ConvertToUnsecureString();

        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrEmptyTrim(this string value) => value == null || value.Trim().Length == 0;

        public static bool EqualsIgnoreCase(this string value, string other) =>
            string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A null value contains nothing; a null part is contained in no value.
        /// </summary>
        public static bool ContainsIgnoreCase(this string value, string part) =>
            value != null && part != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// Joins first and values with the separator, leaving out the null or empty ones.
        /// For example ("", ",", "41", null, "42") gives "41,42".
        /// </summary>
        public static string JoinIgnoreNullOrEmpty(this string first, string separator, params string[] values) =>
            string.Join(separator, new[] { first }.Concat(values ?? new string[0]).Where(v => !string.IsNullOrEmpty(v)));

        public static int ToIntegerOrDefault(this object value, int defaultValue) =>
            int.TryParse(Convert.ToString(value)?.Trim(), out int result) ? result : defaultValue;

        public static long ToLongOrDefault(this object value, long defaultValue) =>
            long.TryParse(Convert.ToString(value)?.Trim(), out long result) ? result : defaultValue;
    }
}
