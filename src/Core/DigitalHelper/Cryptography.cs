/*
 * Encrypts a text under a key by deriving a 256-bit AES key with PBKDF2 from the UTF-8 key and a
 * fresh random 16-byte salt, then generating a new IV. The salt, IV and ciphertext are joined and
 * returned as one Base64 string.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 加密帮助类
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// 以密钥加随机盐派生的AES密钥与随机IV加密文本,返回盐、IV与密文相连的Base64字符串
        /// </summary>
        /// <param name="key">密钥</param>
        /// <param name="text">明文</param>
        /// <returns>Base64密文</returns>
        public static string Encrypt(string key, string text)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            using (Aes aes = Aes.Create())
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(keyBytes, salt, 10000))
            {
                // The 10000 iterations and the SHA1 default of this constructor must be matched
                // when decrypting, as the test does.
                aes.Key = pbkdf2.GetBytes(32);
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    // The layout is salt in bytes 0–15, IV in 16–31 and ciphertext from 32 on;
                    // with the default padding a 7-byte text gives 16+16+16=48 bytes, or 64 Base64
                    // characters.
                    return Convert.ToBase64String(salt.Concat(aes.IV).Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
                }
            }
        }
    }
}
