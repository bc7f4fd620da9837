using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Obvorix.Data
{
    /// <summary>
    /// Converts plain strings to and from <see cref="SecureString"/>. A null value stays null both ways,
    /// since unset credentials are read while JSON is written.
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
    }
}
