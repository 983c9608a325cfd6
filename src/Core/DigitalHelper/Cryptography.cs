using System;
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
        /// 以密钥对文本做AES加密,返回Base64字符串
        /// </summary>
        /// <param name="key">密钥</param>
        /// <param name="text">明文</param>
        /// <returns>Base64密文</returns>
        public static string Encrypt1(string key, string text)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using (Aes aes = Aes.Create())
            using (SHA256 sha256 = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            {
                aes.Key = sha256.ComputeHash(keyBytes);
                aes.IV = md5.ComputeHash(keyBytes);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }
    }
}
