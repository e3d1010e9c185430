using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace measure
{
    /// <summary>
    /// The program's own encryption of its assay and analyte files.
    /// </summary>
    public static class encryption
    {
        /// <summary>
        /// Key of the assay and analyte files; also given as the database password.
        /// </summary>
        public static readonly string strKey = "measure-assay-files";

        private static readonly byte[] salt = Encoding.ASCII.GetBytes("measure.encryption");

        /// <summary>
        /// AES-256 in CBC mode with a key derived from the given key; the random IV is written
        /// before the cipher text, and the whole is returned as Base64.
        /// </summary>
        public static string Encrypt(string text, string key)
        {
            using (Aes aes = Create(key))
            {
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        cs.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Reverses Encrypt; a wrong key or a damaged text throws CryptographicException.
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text.Trim());
            using (Aes aes = Create(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(data, iv.Length, data.Length - iv.Length);
                    }
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, salt, 1000))
                aes.Key = derive.GetBytes(32);
            return aes;
        }
    }
}
