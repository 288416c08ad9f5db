// Part of the runtime library stand-in (BaseClasses.Utils): the URL-parameter encryption behind
// BasePage.Encrypt/Decrypt — AES with a random IV, written as URL-safe Base64. The key is the appSettings
// UrlEncryptionKey, else one generated for the running application (links then last as long as it runs).
using System;
using System.Security.Cryptography;
using System.Text;
using BaseClasses.Configuration;

namespace BaseClasses.Utils
{
    internal static class UrlCrypto
    {
        private static byte[] _generatedKey;

        public static string Encrypt(string value)
        {
            if (value == null)
            {
                return null;
            }
            using (SymmetricAlgorithm aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(value);
                byte[] cipher;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                }
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(all).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public static string Decrypt(string value)
        {
            if (value == null)
            {
                return null;
            }
            string base64 = value.Replace('-', '+').Replace('_', '/');
            base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
            byte[] all = Convert.FromBase64String(base64);
            using (SymmetricAlgorithm aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
                }
            }
        }

        // The decrypted value, or the value itself when it is not one of ours.
        public static string DecryptIfEncrypted(string value)
        {
            try
            {
                return Decrypt(value);
            }
            catch (FormatException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (CryptographicException)
            {
            }
            return value;
        }

        private static byte[] Key
        {
            get
            {
                string key = ApplicationSettings.Current.UrlEncryptionKey;
                if (!string.IsNullOrEmpty(key))
                {
                    using (SHA256 sha = SHA256.Create())
                    {
                        return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                    }
                }
                if (_generatedKey == null)
                {
                    byte[] generated = new byte[32];
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(generated);
                    }
                    _generatedKey = generated;
                }
                return _generatedKey;
            }
        }
    }
}
