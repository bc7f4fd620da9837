using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Obvorix.Driver.Common
{
    /// <summary>
    /// The cipher of the driver's protected files (exam content, saved exam state, key scripts):
    /// AES-256 in CBC mode with PKCS7 padding, carried as base64 text. The key is the driver's
    /// own; the IV comes with each exam's start data, and a null IV means sixteen zero bytes.
    /// Set ClearText and read EncryptedText to encrypt, or the other way round to decrypt.
    /// </summary>
    public class Encryption
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(typeof(Encryption).FullName));

        private readonly Encoding _encoding;
        private readonly byte[] _iv;

        public Encryption(Encoding encoding, byte[] iv)
        {
            _encoding = encoding;
            _iv = iv ?? new byte[16];
        }

        public string ClearText { get; set; }

        public string EncryptedText
        {
            get { return Convert.ToBase64String(Transform(true, _encoding.GetBytes(ClearText))); }
            set { ClearText = _encoding.GetString(Transform(false, Convert.FromBase64String(value))); }
        }

        private byte[] Transform(bool encrypt, byte[] input)
        {
            using (var aes = Aes.Create())
            using (var transform = encrypt ? aes.CreateEncryptor(Key, _iv) : aes.CreateDecryptor(Key, _iv))
            using (var output = new MemoryStream())
            {
                using (var stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    stream.Write(input, 0, input.Length);
                }
                return output.ToArray();
            }
        }
    }
}
