using System;
using System.Security.Cryptography;
using System.Text;

namespace Obvorix.Lockdown.Common
{
    /// <summary>
    /// A text held in clear and AES-encrypted (Base64) form: setting either one sets the other.
    /// The key is the lockdown parts' own, so the service reads back what any of them wrote.
    /// </summary>
    public class Encryption : EncryptInt
    {
        private static readonly byte[] Key;
        private static readonly byte[] IV;

        private string m_ClearText = "";
        private string m_EncryptedText;

        static Encryption()
        {
            Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes("Obvorix.Lockdown", Encoding.UTF8.GetBytes("LockdownState"), 1000);
            Key = keyBytes.GetBytes(32);
            IV = keyBytes.GetBytes(16);
        }

        public Encryption()
        {
            ClearText = "";
        }

        public string ClearText
        {
            get { return m_ClearText; }
            set
            {
                m_ClearText = value ?? "";
                m_EncryptedText = Convert.ToBase64String(Transform(true, Encoding.UTF8.GetBytes(m_ClearText)));
            }
        }

        public string EncryptedText
        {
            get { return m_EncryptedText; }
            set
            {
                m_ClearText = Encoding.UTF8.GetString(Transform(false, Convert.FromBase64String(value)));
                m_EncryptedText = value;
            }
        }

        private static byte[] Transform(bool encrypt, byte[] data)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(Key, IV) : aes.CreateDecryptor(Key, IV))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
