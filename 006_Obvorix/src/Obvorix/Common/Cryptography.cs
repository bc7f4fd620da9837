/*
 * Encrypts an object graph into a file and loads it back, and separately encrypts and decrypts
 * strings under a pass phrase. For files, Encrypt binary-serializes the object and encrypts it
 * with a freshly generated Rijndael key and IV. SplitBytes turns the key and the IV into six XOR
 * shares each, and Save writes those shares and the ciphertext as one serialized SecureContainer.
 * Decrypt runs the same steps in reverse order: Load the container, rebuild the key and IV with
 * CombineBytes, decrypt, then deserialize. The string methods instead derive the key from the pass
 * phrase using fixed salt, hash, iteration and IV constants.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Obvorix.Data;

namespace Obvorix.Common
{
    public class Cryptography
    {
        #region Private Fields (2) 

        /// <summary>
        /// Chunk size for copying the input stream into the CryptoStream; it changes only how many
        /// Read calls are made, not the output.
        /// </summary>
        private const int BufferSize = 512;

        /// <summary>
        /// Number of random pads per key or IV; SplitBytes returns one more string than this, so
        /// each container holds six key shares and six IV shares.
        /// </summary>
        private const int SplitCount = 5;

        #endregion Private Fields 

        #region Private Methods (7) 

        /// <summary>
        /// Combines the bytes.
        /// </summary>
        /// <param name="splittee">The bytes to split.</param>
        /// <returns>System.Byte[].</returns>
        private static byte[] CombineBytes(string[] splittee)
        {
            // Starts from the first share and XORs in each later share in turn; all pads cancel
            // because the last share is the original XORed with every pad. Example with one byte
            // and two pads: shares 0x0F, 0xF0, 0xA5 give 0x0F^0xF0=0xFF, then 0xFF^0xA5=0x5A, the
            // original.
            var result = Convert.FromBase64String(splittee[0]);
            for (var i = 1; i < splittee.Length; i++)
            {
                result = ObfuscateBytes(result, Convert.FromBase64String(splittee[i]));
            }
            return result;
        }

        /// <summary>
        /// Deserialize the data into bridator original instance using a binary formatter.
        /// </summary>
        /// <param name="data">The data to deserialize.</param>
        /// <returns>The output of the deserialization operation.</returns>
        private static OperationResult DeserializeData(byte[] data)
        {
            var result = new OperationResult();
            try
            {
                var bf = new BinaryFormatter();
                object resultData = null;
                using (var stream = new MemoryStream(data))
                {
                    resultData = bf.Deserialize(stream);
                }
                result.SetSucceeded(resultData);
            }
            catch (Exception ex)
            {
                // Any exception, such as corrupt bytes or an unknown type, becomes a failed result
                // instead of propagating.
                result.SetFailed("Unable to deserialize the data", ex);
            }

            return result;
        }

        /// <summary>
        /// Serialize the data using serializer then return the stream.
        /// </summary>
        /// <param name="data">The data to return as a stream.</param>
        /// <returns>The stream as the result value</returns>
        private static OperationResult GetDataAsStream(object data)
        {
            var result = new OperationResult();
            try
            {
                var bf = new BinaryFormatter();
                // Serialize leaves this stream positioned at its end; Encrypt rewinds it before
                // reading.
                Stream stream = new MemoryStream();
                bf.Serialize(stream, data);
                result.SetSucceeded(stream);
            }
            catch (SerializationException exception)
            {
                // Catches go from specific to general, so the message names the kind of failure.
                result.SetFailed("An error occurred serializing the data.", exception);
            }
            catch (SecurityException exception)
            {
                result.SetFailed("The caller does not have the required permission to serialize the data.", exception);
            }
            catch (Exception exception)
            {
                result.SetFailed("A critical error occurred attempting to serialize the data.", exception);
            }
            return result;
        }

        /// <summary>
        /// Obfuscates the bytes.
        /// </summary>
        /// <param name="splitter">The Byte[] containing the splitter bytes</param>
        /// <param name="splittee">The Byte[] containing the bytes to split</param>
        /// <returns>Byte[].</returns>
        private static byte[] ObfuscateBytes(byte[] splitter, byte[] splittee)
        {
            // XORs position by position; the output length follows splittee while the loop length
            // follows splitter, so callers pass arrays of equal length.
            var result = new byte[splittee.Length];
            for (var i = 0; i < splitter.Length; i++)
            {
                result[i] = (byte) (splitter[i] ^ splittee[i]);
            }
            return result;
        }

        /// <summary>
        /// Perform encryption operation.
        /// </summary>
        /// <param name="stream">The input stream.</param>
        /// <param name="transform">The transformation to be performed.</param>
        /// <returns>The encrypted bytes as the result</returns>
        private static OperationResult PerformEncryptionOperation(Stream stream, ICryptoTransform transform)
        {
            var result = new OperationResult();
            try
            {
                byte[] encryptedData = null;
                using (var ms = new MemoryStream())
                {
                    // Reused read buffer; only the first bytesRead bytes of each fill are written,
                    // which handles a short final read.
                    var inputBytes = new byte[BufferSize];
                    // The transform decides whether this encrypts or decrypts, so Encrypt and
                    // Decrypt share this routine; plain or cipher bytes go in and the transformed
                    // bytes collect in ms.
                    using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    {
                        int bytesRead = -1;
                        while ((bytesRead = stream.Read(inputBytes, 0, inputBytes.Length)) > 0)
                        {
                            cs.Write(inputBytes, 0, bytesRead);
                        }
                    }
                    // Read only after the CryptoStream's using block ends, because disposing it
                    // flushes the final padded block; reading ms earlier would drop that block.
                    encryptedData = ms.ToArray();
                }
                result.SetSucceeded(encryptedData);
            }
            catch (Exception exception)
            {
                result.SetFailed("An error occurred encrypting the data.", exception);
            }
            return result;
        }

        /// <summary>
        /// Splits the bytes.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <param name="count">The count.</param>
        /// <returns>System.String[].</returns>
        private static string[] SplitBytes(byte[] bytes, int count)
        {
            // count random pads plus one final share; with count 5 that is six strings.
            var result = new string[count + 1];
            // Pads come from the cryptographic random generator, one fresh fill of the reused
            // buffer per pass; each fill is Base64-encoded before the next, so earlier shares keep
            // their values.
            var rnd = new RNGCryptoServiceProvider();
            var random = new byte[bytes.Length];
            var bytesToProcess = bytes;
            // Holds the running XOR of the input with every pad so far; with count 0 it stays
            // empty and the only share would not reproduce the input, so count must be at least 1.
            var xordbyte = new byte[] { };
            for (var i = 0; i < count; i++)
            {
                rnd.GetBytes(random);
                result[i] = Convert.ToBase64String(random);
                // After pass i this is bytes ^ pad0 ^ ... ^ pad i. Example for the byte 0x5A with
                // pads 0x0F then 0xF0: 0x55, then 0xA5, which becomes the last share.
                xordbyte = ObfuscateBytes(bytesToProcess, random);
                bytesToProcess = xordbyte.Clone() as byte[];
            }
            // The last share carries the input masked by every pad; CombineBytes XORs all shares
            // to recover it.
            result[count] = Convert.ToBase64String(xordbyte);
            return result;
        }


        #endregion Private Methods 

        #region Public Methods (4) 

        /// <summary>
        /// Deserialize the data into bridator original instance using a binary formatter.
        /// </summary>
        /// <param name="fileName">Name of the file containing the encrypted data to load.</param>
        /// <returns>The output of the deserialization operation.</returns>
        public static OperationResult Decrypt(string fileName)
        {
            var result = new OperationResult();
            // Checks run name, existence, load, container, decrypt, deserialize; each failure sets
            // a message on result and skips the later steps.
            if (!fileName.IsNullOrEmptyTrim())
            {
                if (File.Exists(fileName))
                {
                    // result is replaced by Load's result, so a failed load is returned unchanged.
                    result = SecureContainer.Load(fileName);
                    if (!result.IsNullOrFailed())
                    {
                        // Disposing the container clears its arrays once decryption and
                        // deserialization are done.
                        using (var container = result.ResultValue as SecureContainer)
                        {
                            if (container != null)
                            {

                                using (var stream = new MemoryStream(container.Data))
                                {
                                    try
                                    {
                                        using (var decryptor = new RijndaelManaged())
                                        {
                                            // Key and IV are rebuilt from the shares stored in the
                                            // file; a missing or altered share changes the rebuilt
                                            // value.
                                            decryptor.Key = CombineBytes(container.KeyParts);
                                            decryptor.IV = CombineBytes(container.IVParts);
                                            result = PerformEncryptionOperation(stream, decryptor.CreateDecryptor());
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result.SetFailed("A critical error occurred creating the decryptor", ex);
                                    }
                                }
                                // Only successfully decrypted bytes reach the BinaryFormatter; on
                                // success the final ResultValue is the deserialized object.
                                if (result.Succeeded)
                                {
                                    var decrypted = result.ResultValue as byte[];
                                    if (decrypted != null) result = DeserializeData(decrypted);
                                    else result.SetFailed("No decrypted data was returned");
                                }
                            }
                            else result.SetFailed("No secure container was returned from the load");
                        }
                    }
                }
                else result.SetFailed("No such file exists");
            }
            else result.SetFailed("The file name was null or empty");
            return result;
        }

        /// <summary>
        /// Encrypts the specified data and saves it to a file.
        /// </summary>
        /// <param name="data">The data to save.</param>
        /// <param name="fileName">Name of the file to save the encrypted data to.</param>
        /// <param name="overwrite">If true overwrites an existing file, otherwise creates a new one.</param>
        public static OperationResult Encrypt(object data, string fileName, bool overwrite)
        {
            var result = new OperationResult();
            if (data != null)
            {
                Stream stream = null;
                // The result's ResultValue is the MemoryStream holding the serialized bytes.
                result = GetDataAsStream(data);
                if (result.Succeeded)
                {
                    stream = result.ResultValue as Stream;
                    if (stream != null && stream.Length > 0)
                    {
                        // Rewinds the stream, whose position serialization left at the end;
                        // without this the first Read returns 0 and the ciphertext would hold only
                        // a padding block.
                        stream.Position = 0;
                        // The container is disposed after Save, which clears its arrays; the file
                        // already holds its serialized copy by then.
                        using (var container = new SecureContainer())
                        {
                            try
                            {
                                using (var encryptor = new RijndaelManaged())
                                {
                                    // A new RijndaelManaged starts with a randomly generated key
                                    // and IV, 256 and 128 bits by default, so each file gets its
                                    // own; both are split into shares here.
                                    container.KeyParts = SplitBytes(encryptor.Key, SplitCount);
                                    container.IVParts = SplitBytes(encryptor.IV, SplitCount);
                                    // The key and IV used here are exactly the ones just split,
                                    // which is what lets Decrypt rebuild them.
                                    result = PerformEncryptionOperation(stream, encryptor.CreateEncryptor());
                                }
                            }
                            catch (Exception ex)
                            {
                                result.SetFailed("A critical error occurred creating the encryptor", ex);
                            }
                            if (result.Succeeded)
                            {
                                var encrypted = result.ResultValue as byte[];
                                if (encrypted != null)
                                {
                                    // Only the ciphertext and the key and IV shares are stored;
                                    // Save writes all three as one BinaryFormatter graph.
                                    container.Data = encrypted;
                                    result = container.Save(fileName, overwrite);
                                }
                                else result.SetFailed("The encrypted container was not successfully returned");
                            }

                        }
                    }
                    else result.SetFailed("The data stream was null.");
                }
            }
            else result.SetFailed("Data cannot be null");
            return result;
        }

        #endregion Public Methods 

        #region SecureContainer Class

        /// <summary>
        /// Serializable because Save and Load write and read the whole object with BinaryFormatter;
        /// its type name is recorded in the file, so renaming or moving the class stops earlier
        /// files from loading.
        /// </summary>
        [Serializable]
        private class SecureContainer : IDisposable
        {
            #region Public Fields (3) 

            /// <summary>
            /// Ciphertext, then the Base64 shares of the IV and of the key; CombineBytes combines
            /// the shares in array order.
            /// </summary>
            public byte[] Data;
            public string[] IVParts;
            public string[] KeyParts;
            #endregion Public Fields 

            #region Public Methods (2) 

            /// <summary>
            /// Loads the secure container from the specified file.
            /// </summary>
            /// <param name="fileName">Name of the file containing the encrypted data to load.</param>
            /// <returns>The output of the deserialization operation.</returns>
            public static OperationResult Load(string fileName)
            {
                var result = new OperationResult();
                if (!fileName.IsNullOrEmptyTrim())
                {
                    if (File.Exists(fileName))
                    {
                        var bf = new BinaryFormatter();
                        try
                        {
                            using (var fileInputStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                            {
                                // The as cast yields null when the file holds some other
                                // serialized type, which is reported as a failure instead of an
                                // exception.
                                var sc = bf.Deserialize(fileInputStream) as SecureContainer;
                                if (sc != null) result.SetSucceeded(sc);
                                else result.SetFailed("No container was deserialized.");
                            }
                        }
                        catch (Exception ex)
                        {
                            result.SetFailed("An error occurred deserializing the container.", ex);
                        }
                    }
                    else result.SetFailed("File does not exist");
                }
                else result.SetFailed("No file was passed");
                return result;
            }

            /// <summary>
            /// Releases unmanaged and - optionally - managed resources.
            /// </summary>
            public void Dispose()
            {
                // Only drops the references; no unmanaged resource is held, so disposing just
                // makes the arrays collectable.
                Data = null;
                IVParts = null;
                KeyParts = null;
            }

            /// <summary>
            /// Saves the container to the specified filename location.
            /// </summary>
            /// <param name="fileName">Name of the file to save the encrypted data to.</param>
            /// <param name="overwrite">If true overwrites an existing file, otherwise creates a new one.</param>
            /// <returns>The output of the save operation.</returns>
            public OperationResult Save(string fileName, bool overwrite)
            {
                var result = new OperationResult();
                if (!fileName.IsNullOrEmptyTrim())
                {
                    var fileExists = File.Exists(fileName);
                    // An existing file without overwrite fails before any file is opened.
                    if (fileExists && !overwrite) result.SetFailed("The file already exists");
                    else
                    {
                        // CreateNew for a new file, Truncate for an existing one; if the file
                        // appears or vanishes between the Exists check and opening, FileStream
                        // throws and the catch reports it.
                        var fileMode = FileMode.CreateNew;
                        if (fileExists && overwrite) fileMode = FileMode.Truncate;
                        try
                        {
                            using (var outputFile = new FileStream(fileName, fileMode, FileAccess.ReadWrite))
                            {
                                var bf = new BinaryFormatter();
                                // Serializes this container itself, so the file holds Data,
                                // IVParts and KeyParts.
                                bf.Serialize(outputFile, this);
                            }
                            result.SetSucceeded();
                        }
                        catch (Exception ex)
                        {
                            result.SetFailed("Could not write encrypted file", ex);
                        }
                    }
                }
                else result.SetFailed("No file was passed");
                return result;
            }

            #endregion Public Methods 
        }

        #endregion
        /// <summary>
        /// Encrypts the data using cryptoGraphic methods.
        /// </summary>
        /// <param name="data">The data to encrypt.</param>
        /// <param name="passPhrase">The key to use for encryption.</param>
        /// <returns>The encrypted data as a base64 string</returns>
        public static object EncryptString(string data, string passPhrase)
        {
            byte[] encryptedData = null;
            using (var rijndaelCipher = new RijndaelManaged())
            {
                // The key is derived from the pass phrase by GetBytesKey, so the same pass phrase
                // always yields the same key.
                rijndaelCipher.Key = GetBytesKey(passPhrase);
                // The IV comes from the initVec constant and must encode to 16 ASCII bytes to
                // match the 128-bit block; being fixed, it makes equal texts under one pass phrase
                // encrypt to equal output.
                rijndaelCipher.IV = Encoding.ASCII.GetBytes(initVec);
                // Zero padding fills the last block with 0x00 bytes rather than a length marker,
                // which is why DecryptString strips NUL characters afterward.
                rijndaelCipher.Padding = PaddingMode.Zeros;
                var encryptor = rijndaelCipher.CreateEncryptor(rijndaelCipher.Key, rijndaelCipher.IV);
                using (var memoryStream = new MemoryStream())
                {
                    // Disposal runs innermost first: the StreamWriter flushes text into the
                    // CryptoStream, which then writes the final padded block before memoryStream
                    // is read.
                    using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    using (var sw = new StreamWriter(cryptoStream)) sw.Write(data);
                    encryptedData = memoryStream.ToArray();
                }
            }
            // Returned as Base64 text, while DecryptString takes raw bytes, so a caller must first
            // convert back with Convert.FromBase64String.
            return Convert.ToBase64String(encryptedData);
        }

        private static byte[] GetBytesKey(string passPhrase)
        {
            // Derives the key from the fixed salt, SHA1 and 2 iterations; changing any of these
            // constants changes every derived key.
            var password = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltValue), hashAlg, iter);
            return password.GetBytes(keySize / 8);
        }

        public static object DecryptString(byte[] data, string passPhrase)
        {
            // Zero-padded ciphertext is as long as the padded plaintext, so data.Length bytes has
            // room for the whole output.
            var decryptedBytes = new byte[data.Length];
            var decryptedCount = 0;
            using (var rijndaelCipher = new RijndaelManaged())
            {
                rijndaelCipher.Key = GetBytesKey(passPhrase);
                rijndaelCipher.IV = Encoding.ASCII.GetBytes(initVec);
                rijndaelCipher.Padding = PaddingMode.Zeros;
                var decryptor = rijndaelCipher.CreateDecryptor(rijndaelCipher.Key, rijndaelCipher.IV);
                using (var memoryStream = new MemoryStream(data))
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        decryptedCount = cryptoStream.Read(decryptedBytes, 0, decryptedBytes.Length);
                    }
                }
            }
            // Decodes as UTF-8, which matches the StreamWriter's default encoding, then removes
            // every NUL character; padding zeros go, and so would any NUL that was in the original
            // text.
            return Encoding.UTF8.GetString(decryptedBytes, 0, decryptedCount).Replace("\0", "");
        }

        /// <summary>
        /// Shared by EncryptString, DecryptString and GetBytesKey; text encrypted under one set of
        /// values decrypts only with the same set.
        /// </summary>
        const string saltValue = "SALT_PLACEHOLDER";
        const string hashAlg = "SHA1";
        const int iter = 2;
        const string initVec = "IV_PLACEHOLDER16";
        const int keySize = 256;
    }
}
