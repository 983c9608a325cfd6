/*
 * Checks the cache-image reader against the shipped pcg.dll and a missing path. Also checks that
 * Encrypt's output can be reversed by splitting off the salt and IV and re-deriving the key the
 * same way.
 */
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Solredex.CC.Tests
{
    /// <summary>
    /// 登录所用的缓存图片与加密的测试
    /// </summary>
    public class LoginTests
    {
        /// <summary>
        /// 随程序发布的 pcg.dll 至少六行,第3至5行不为空
        /// </summary>
        [Fact]
        public void ShippedCacheHoldsDefaultImages()
        {
            // pcg.dll is read from the test output folder.
            List<ProjectCacheGif> list = new ProjectCacheGifDAL(AppContext.BaseDirectory + "pcg.dll").GetListArray(string.Empty);
            Assert.True(list.Count >= 6);
            // Skip(3).Take(3) covers list indexes 3, 4 and 5, and each must hold a non-empty
            // image.
            Assert.All(list.Skip(3).Take(3), m => Assert.NotEmpty(m.Binarys));
        }
        /// <summary>
        /// 缺失的 pcg.dll 给出空列表,登录据此提示丢失文件
        /// </summary>
        [Fact]
        public void MissingCacheFileGivesEmptyList()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dll");
            Assert.Empty(new ProjectCacheGifDAL(path).GetListArray(string.Empty));
            Assert.False(File.Exists(path));
        }
        /// <summary>
        /// 结果为ASCII,不为明文,同样输入两次加密结果不同,取出盐与IV后以该密钥可解回明文
        /// </summary>
        [Fact]
        public void EncryptIsSaltedAsciiAndDecryptsWithTheKey()
        {
            string result = Cryptography.Encrypt("10001", "secret1");
            Assert.True(result.All(c => c < 128));
            Assert.NotEqual("secret1", result);
            // Two calls with the same input differ because the salt and IV are random on each
            // call.
            Assert.NotEqual(result, Cryptography.Encrypt("10001", "secret1"));
            byte[] data = Convert.FromBase64String(result);
            using (Aes aes = Aes.Create())
            {
                // SHA1, 10000 iterations and 32 bytes match the key derivation in Encrypt, and the
                // first 16 bytes are its salt.
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes("10001"), data.Take(16).ToArray(), 10000, HashAlgorithmName.SHA1, 32);
                aes.IV = data.Skip(16).Take(16).ToArray();
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // The ciphertext starts at offset 32, after the salt and the IV.
                    Assert.Equal("secret1", Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 32, data.Length - 32)));
                }
            }
        }
    }
}
