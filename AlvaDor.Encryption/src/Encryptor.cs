using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlvaDor.Encryption
{
    /// <summary>
    /// Encrypts the database passwords that the configuration and the core database keep: AES-256 with the program's key and
    /// a new IV for each value, written as Base64 of the IV followed by the cipher text.
    /// </summary>
    public static class Encryptor
    {
        private static readonly byte[] Key = Convert.FromBase64String("yInCuSnohPxllSCfOPqTlNHtoGYhWZ9cBwyZWb2yfI0=");

        public static string EncryptKey(string value)
        {
            using (var aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                aes.Key = Key;
                aes.GenerateIV();
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var plain = Encoding.UTF8.GetBytes(value);
                    crypto.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string DecryptKey(string value)
        {
            var data = Convert.FromBase64String(value);
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
