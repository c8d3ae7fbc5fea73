/*
 * Encrypts and decrypts short texts with one shared Rijndael object whose key and IV are derived
 * once, when the class loads. Encrypt goes from UTF-8 bytes through Transform to Base64, and
 * Decrypt reverses those steps through the same Transform.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Encrypts the door passwords that the Dals store (AccDoorDal): Rijndael (AES-256, CBC) with the
    /// program's fixed key, the text as UTF-8, the result as Base64. Null or empty text passes as is.
    /// </summary>
    public class Rijndael
    {
        private static readonly Rijndael instance = new Rijndael();

        private readonly byte[] key;
        private readonly byte[] iv;

        /// <summary>
        /// The key is the 32-byte SHA-256 hash of a fixed string, so it is the same on every run;
        /// the 16-byte IV is bytes 8 to 23 of that key.
        /// </summary>
        private Rijndael()
        {
            using (SHA256 sha = SHA256.Create())
            {
                key = sha.ComputeHash(Encoding.UTF8.GetBytes("OBMEVAN.Data.AccDoor"));
            }
            iv = new byte[16];
            Array.Copy(key, 8, iv, 0, 16);
        }

        public static Rijndael Instatnce
        {
            get { return instance; }
        }

        public string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return plainText;
            byte[] data = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(Transform(data, true));
        }

        public string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;
            // Text that is not valid Base64 throws FormatException here.
            byte[] data = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(Transform(data, false));
        }

        private byte[] Transform(byte[] data, bool encrypt)
        {
            using (System.Security.Cryptography.Rijndael algorithm = System.Security.Cryptography.Rijndael.Create())
            using (ICryptoTransform transform = encrypt ? algorithm.CreateEncryptor(key, iv) : algorithm.CreateDecryptor(key, iv))
            using (MemoryStream output = new MemoryStream())
            {
                // The CryptoStream must be disposed before ToArray, because disposing it writes
                // the final padded block.
                using (CryptoStream stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    stream.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }
    }
}
