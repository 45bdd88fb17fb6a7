/*
 * Creates RSA key pairs as .NET XML key strings and uses them to encrypt and decrypt UTF-8 text
 * with PKCS#1 v1.5 padding. Text longer than one RSA block is cut into chunks; each chunk is
 * encrypted separately, and the ciphertext blocks are joined and Base64-encoded. Decryption splits
 * the decoded bytes at the key's byte length and reverses this. Errors are caught: encryption then
 * returns an empty string, and decryption returns its input unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace VeldeVo.Common.Helper
{
    public static class RSAHelper
    {
        /// <summary>
        /// Key size in bits. With 1024 bits, each ciphertext block is 128 bytes.
        /// </summary>
        public const int DWKEYSIZE = 1024;

        public struct RSAKey
        {
            /// <summary>
            /// 公钥
            /// </summary>
            public string PublicKey { get; set; }
            /// <summary>
            /// 私钥
            /// </summary>
            public string PrivateKey { get; set; }
        }

        /// <summary>
        /// 获取密钥对
        /// </summary>
        /// <returns></returns>
        public static RSAKey GetRASKey()
        {
            // This is a static, process-wide flag, so it also affects every
            // RSACryptoServiceProvider created later by other code.
            RSACryptoServiceProvider.UseMachineKeyStore = true;
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(DWKEYSIZE);//密钥对的大小, 位数越大加密强度越高,加密时间也会越长.
            // Both strings come from the same generated provider. The public XML holds only the
            // modulus and exponent, while the private XML adds the private parameters.
            RSAKey key = new RSAKey()
            {
                //公钥,加密时使用
                PublicKey = rsa.ToXmlString(false),
                //私钥,如果解密也在本地执行,要妥善保管私钥
                PrivateKey = rsa.ToXmlString(true)
            };
            return key;
        }

        /// <summary>
        /// RSA加密
        /// </summary>
        /// <param name="source"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string EncryptString(string source, string key)
        {
            string encString = string.Empty;
            try
            {
                RSACryptoServiceProvider rsaServiceProvider = new RSACryptoServiceProvider();
                rsaServiceProvider.FromXmlString(key);//从"公钥"初始化加密类
                byte[] bData = UTF8Encoding.UTF8.GetBytes(source);
                // PKCS#1 v1.5 padding takes 11 bytes. A 1024-bit key therefore allows 128 - 11 =
                // 117 plaintext bytes per block.
                int MaxBlockSize = rsaServiceProvider.KeySize / 8 - 11;    //单块最大长度
                if (bData.Length <= MaxBlockSize)
                    encString = Convert.ToBase64String(rsaServiceProvider.Encrypt(UTF8Encoding.UTF8.GetBytes(source), false));
                else
                {
                    // Example: 300 UTF-8 bytes are read as chunks of 117, 117 and 66 bytes. Each
                    // becomes a 128-byte block, giving 384 bytes before Base64.
                    using (var m = new System.IO.MemoryStream(bData))
                    {
                        using (var outs = new System.IO.MemoryStream())
                        {
                            byte[] b = new byte[MaxBlockSize];
                            int currentSize = m.Read(b, 0, MaxBlockSize);
                            while (currentSize > 0)
                            {
                                // The chunk is copied because the final read can be shorter than
                                // the buffer. Encrypting the whole buffer would include leftover
                                // bytes from the previous chunk.
                                byte[] curcontent = new byte[currentSize];
                                Array.Copy(b, 0, curcontent, 0, currentSize);
                                byte[] encrpt = rsaServiceProvider.Encrypt(curcontent, false);
                                outs.Write(encrpt, 0, encrpt.Length);
                                currentSize = m.Read(b, 0, MaxBlockSize);
                            }
                            encString = Convert.ToBase64String(outs.ToArray(), Base64FormattingOptions.None);
                        }
                    }
                }
            }
            catch
            {
                // Any exception, such as a malformed key XML or a null source, yields an empty
                // string.
                encString = string.Empty;
            }
            return encString;
        }

        /// <summary>
        /// RSA解密
        /// </summary>
        /// <param name="encryptString"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string DecryptString(string encryptString, string key)
        {
            string source = string.Empty;
            try
            {
                RSACryptoServiceProvider rsaServiceProvider = new RSACryptoServiceProvider();
                rsaServiceProvider.FromXmlString(key);
                byte[] buffer = Convert.FromBase64String(encryptString);
                // Every ciphertext block is exactly KeySize/8 bytes. A 384-byte buffer from a
                // 1024-bit key therefore splits into three 128-byte blocks, matching how
                // EncryptString joined them.
                int MaxBlockSize = rsaServiceProvider.KeySize / 8;    //解密块最大长度限制
                if (buffer.Length <= MaxBlockSize)
                    return UTF8Encoding.UTF8.GetString(rsaServiceProvider.Decrypt(buffer, false));
                // 如果长度超过MaxBlockSize，需要拆分
                using (var m = new System.IO.MemoryStream(buffer))
                {
                    using (var outs = new System.IO.MemoryStream())
                    {
                        byte[] b = new byte[MaxBlockSize];
                        int currentSize = m.Read(b, 0, MaxBlockSize);
                        while (currentSize > 0)
                        {
                            byte[] curcontent = new byte[currentSize];
                            Array.Copy(b, 0, curcontent, 0, currentSize);
                            byte[] decrpt = rsaServiceProvider.Decrypt(curcontent, false);
                            outs.Write(decrpt, 0, decrpt.Length);
                            currentSize = m.Read(b, 0, MaxBlockSize);
                        }
                        return UTF8Encoding.UTF8.GetString(outs.ToArray());
                    }
                }
            }
            catch
            {
                // If decryption fails, for example because of bad Base64 or a key without private
                // parameters, the original input string is returned as-is.
                source = encryptString;
            }
            return source;
        }
    }
}
