using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Obvorix.Driver.Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// Decrypts text written by EncryptFile with the same IV. Text that is not in that format
        /// (plain JSON saved in QA mode, plain content files) is returned as it is.
        /// </summary>
        public static string DecryptFile(this string text, byte[] iv)
        {
            try
            {
                return new Encryption(Encoding.UTF8, iv) { EncryptedText = text.Trim() }.ClearText;
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                return text;
            }
        }

        public static string EncryptFile(this string text, byte[] iv)
        {
            return new Encryption(Encoding.UTF8, iv) { ClearText = text }.EncryptedText;
        }

        /// <summary>
        /// The folder the given number of levels above a path, e.g. ("C:\a\b\c", 2) gives "C:\a".
        /// </summary>
        public static string UpDirectory(this string path, int levels = 1)
        {
            for (var i = 0; i < levels; i++)
            {
                path = Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            }
            return path;
        }
    }
}
