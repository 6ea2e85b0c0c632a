/*
 * Encrypts and decrypts text with Rijndael in CBC mode with PKCS7 padding (the defaults),
 * authenticated by an HMAC-SHA256 tag, and computes MD5 hashes of text. Both directions fetch the
 * key strings from CryptoProviderBuilder.Current on every call, so Encrypt and Decrypt must see
 * the same provider. The output of Encrypt is the IV, the cipher text and a 32-byte tag, in that
 * order, and Decrypt checks the tag before it decrypts anything.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Shinkansen.Configuration;

namespace Shinkansen.Support
{
    /// <summary>
    /// Performs cryptography functions like encryption, decryption and hash generation.
    /// </summary>
    public class Cryptography
    {
        #region Public Methods

        /// <summary>
        /// Encrypts the specified plain text.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns>A cryptotext based on plain text.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="plainText"/> is a <c>null</c>.</exception>
        public byte[] Encrypt(string plainText)
        {
            if (plainText == null)
                throw new ArgumentNullException("plainText");

            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                ICryptoKeyProvider cryptoKeyProvider = CryptoProviderBuilder.Current.GetCryptoProvider();
                Encoding encoding = Encoding.UTF8;

                // Only the first KeySize/8 characters of Key are encoded, 32 with the default
                // 256-bit key size; a shorter Key makes GetBytes throw. The IV string serves as
                // the HMAC key, not as the cipher IV.
                byte[] key = encoding.GetBytes(cryptoKeyProvider.Key.ToCharArray(), 0, rijAlg.KeySize / 8);
                byte[] macKey = encoding.GetBytes(cryptoKeyProvider.IV);
                byte[] input = encoding.GetBytes(plainText);
                byte[] iv = new byte[rijAlg.BlockSize / 8];
                byte[] result;

                using (var hmac = new HMACSHA256(macKey))
                {
                    // The cipher IV is the first 16 bytes of the HMAC of the plaintext, so the
                    // same text under the same keys always encrypts to the same bytes; cache
                    // lookups keyed by the re-encrypted token depend on this.
                    Buffer.BlockCopy(hmac.ComputeHash(input), 0, iv, 0, iv.Length);
                }
           
                using (var ms = new MemoryStream())
                {
                    ms.Write(iv, 0, iv.Length);

                    using (var cs = new CryptoStream(ms, rijAlg.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        cs.Write(input, 0, input.Length);
                        cs.FlushFinalBlock();

                        // After FlushFinalBlock the stream holds the IV and the full padded cipher
                        // text, and the tag covers both. A 10-byte text pads to 16 bytes, giving
                        // 16 + 16 + 32 = 64 bytes in all.
                        byte[] body = ms.ToArray();
                        byte[] tag;
                        using (var hmac = new HMACSHA256(macKey))
                        {
                            tag = hmac.ComputeHash(body);
                        }

                        result = new byte[body.Length + tag.Length];
                        Buffer.BlockCopy(body, 0, result, 0, body.Length);
                        Buffer.BlockCopy(tag, 0, result, body.Length, tag.Length);

                        cs.Close();
                    }
                    ms.Close();
                }

                return result;
            }
        }

        /// <summary>
        /// Decrypts the specified cryptotext.
        /// </summary>
        /// <param name="cryptoText">The cryptotext.</param>
        /// <returns>A decrypted cryptotext (plain-text).</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="cryptoText"/> is <c>null</c>.</exception>
        public string Decrypt(byte[] cryptoText)
        {
            if (cryptoText == null)
                throw new ArgumentNullException("cryptoText");

            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                ICryptoKeyProvider cryptoKeyProvider = CryptoProviderBuilder.Current.GetCryptoProvider();
                Encoding encoding = Encoding.UTF8;

                byte[] key = encoding.GetBytes(cryptoKeyProvider.Key.ToCharArray(), 0, rijAlg.KeySize / 8);
                byte[] macKey = encoding.GetBytes(cryptoKeyProvider.IV);
                int ivLength = rijAlg.BlockSize / 8;
                int bodyLength;
                string result;

                using (var hmac = new HMACSHA256(macKey))
                {
                    int tagLength = hmac.HashSize / 8;
                    // Anything shorter than a 16-byte IV plus a 32-byte tag cannot be valid, and a
                    // tag mismatch is rejected before any decryption.
                    if (cryptoText.Length < ivLength + tagLength)
                        throw new CryptographicException("The cryptotext is not valid.");

                    bodyLength = cryptoText.Length - tagLength;
                    byte[] expectedTag = hmac.ComputeHash(cryptoText, 0, bodyLength);
                    if (!TagMatches(expectedTag, cryptoText, bodyLength))
                        throw new CryptographicException("The cryptotext is not valid.");
                }

                byte[] iv = new byte[ivLength];
                Buffer.BlockCopy(cryptoText, 0, iv, 0, ivLength);

                // Only the bytes between the IV and the tag are decrypted; StreamReader reads them
                // as UTF-8, matching the encoding Encrypt used.
                using (var ms = new MemoryStream(cryptoText, ivLength, bodyLength - ivLength))
                using (var cs = new CryptoStream(ms, rijAlg.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    result = new StreamReader(cs).ReadToEnd();

                    cs.Close();
                    ms.Close();
                }

                return result;
            }
        }

        /// <summary>
        /// Generates a MD5 hash based on the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The MD5 hash.</returns>
        public string GenerateMD5Hash(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            using (var algo = new MD5CryptoServiceProvider())
            {
                // ASCII suits the digit strings passed in by the query string builders.
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                byte[] hash = algo.ComputeHash(bytes);
                // The 16 hash bytes are returned read as UTF-8 text, not as hex digits.
                return Encoding.UTF8.GetString(hash);
            }
        }

        /// <summary>
        /// Generates a MD5 hash based on the specified number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The MD5 hash.</returns>
        public string GenerateMD5Hash(long number)
        {
            // The number is hashed through its decimal text, for example 42 as "42".
            return GenerateMD5Hash(number.ToString());
        }

        private static bool TagMatches(byte[] expected, byte[] data, int offset)
        {
            if (data.Length - offset != expected.Length)
                return false;

            // Every byte is compared and the differences are ORed together, so the loop runs the
            // full length whatever the position of the first mismatch.
            int diff = 0;
            for (int i = 0; i < expected.Length; i++)
                diff |= expected[i] ^ data[offset + i];

            return diff == 0;
        }
        #endregion
    }
}
