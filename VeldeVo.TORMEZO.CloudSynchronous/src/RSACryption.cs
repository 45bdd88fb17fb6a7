/*
 * Encrypts and decrypts strings with RSA from BouncyCastle. Keys are passed as Base64 of DER
 * encodings: a SubjectPublicKeyInfo for the public key and a PKCS#8 PrivateKeyInfo for the private
 * key, the form GeneralPublicKey produces. Encryption splits the UTF-8 bytes into 117-byte pieces,
 * runs each through the plain RsaEngine and joins the results into one Base64 string. Decryption
 * cuts the decoded bytes into 128-byte blocks, decrypts each and decodes the joined bytes as
 * UTF-8. The two sides therefore fit only a key whose encrypted blocks are 128 bytes, that is, a
 * 1024-bit modulus.
 */
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    public static partial class RSACryption
    {
        public static void GeneralPublicKey()
        {
            // The generator parameters are, in order, the public exponent, a random source, the
            // key size in bits and the prime certainty.
            var exponet = BigInteger.ValueOf(3);

            var encryptMax = 1024;//加密最大数

            RsaKeyPairGenerator g = new RsaKeyPairGenerator();
            RsaKeyGenerationParameters p = new RsaKeyGenerationParameters(exponet, new SecureRandom(), encryptMax, 25);//参数范围：1024~2014 间隔128            
            g.Init(p);
            AsymmetricCipherKeyPair kp = g.GenerateKeyPair();//生成密钥  
            {
                //获得公钥：
                RsaKeyParameters @public = (RsaKeyParameters)kp.Public;
                //获得私钥：                
                RsaKeyParameters @private = (RsaKeyParameters)kp.Private;
                SubjectPublicKeyInfo publicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(@public);
                PrivateKeyInfo privateKeyInfo = PrivateKeyInfoFactory.CreatePrivateKeyInfo(@private);

                // GetEncoded gives the DER bytes that ReadPublicKey and ReadPrivateKey accept
                // after Base64 decoding.
                var keybufpub = publicKeyInfo.ToAsn1Object().GetEncoded();
                var keybufpri = privateKeyInfo.ToAsn1Object().GetEncoded();

                string pubBase64 = Convert.ToBase64String(keybufpub);
                string priBase64 = Convert.ToBase64String(keybufpri);
            }
        }


        /// <summary>
        /// 获取私钥
        /// </summary>
        /// <param name="privateKey"></param>
        /// <returns></returns>
        private static AsymmetricKeyParameter ReadPrivateKey(string privateKey)
        {
            // Line breaks and spaces are removed first, so Base64 wrapped over several lines still
            // decodes.
            privateKey = privateKey.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            return PrivateKeyFactory.CreateKey(Convert.FromBase64String(privateKey));
        }

        /// <summary>
        /// 获取公钥
        /// </summary>
        /// <param name="publicKey"></param>
        /// <returns></returns>
        private static AsymmetricKeyParameter ReadPublicKey(string publicKey)
        {
            publicKey = publicKey.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            return PublicKeyFactory.CreateKey(Convert.FromBase64String(publicKey));
        }

        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="publicKey"></param>
        /// <param name="encryptString"></param>
        /// <returns></returns>
        public static string RSAEncrypt(string publicKey, string encryptString)
        {
            try
            {
                var data = System.Text.Encoding.UTF8.GetBytes(encryptString);
                // The string is encoded as UTF-8 bytes and encrypted by the byte overload.
                return RSAEncrypt(publicKey, data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="publicKey"></param>
        /// <param name="EncryptString"></param>
        /// <returns></returns>
        public static string RSAEncrypt(string publicKey, byte[] EncryptString)
        {
            try
            {
                //非对称加密算法，加密用  
                IAsymmetricBlockCipher engine = new RsaEngine();

                // Passing true selects encryption with the public key.
                engine.Init(true, ReadPublicKey(publicKey));

                //加密  
                int base64BlockSize = 117;//RSA加密的长度上限（返回值）  
                byte[] cache;
                byte[] bytes = new byte[base64BlockSize];
                using (MemoryStream msInput = new MemoryStream(EncryptString))
                {
                    using (MemoryStream msOutput = new MemoryStream())
                    {
                        // For example, 300 input bytes are read as 117, 117 and 66. Each piece is
                        // encrypted on its own, and a 1024-bit key pads each result to 128 bytes,
                        // giving 384 bytes before Base64.
                        int readLen = 0; while ((readLen = msInput.Read(bytes, 0, base64BlockSize)) > 0)
                        {
                            //截取真实的长度（因为可能小于117）  
                            cache = new byte[readLen];
                            // Only the bytes actually read are passed on, because the last read
                            // may fill the shared buffer only partly and leave stale bytes from
                            // the previous piece.
                            Array.Copy(bytes, cache, readLen);
                            // The plain engine applies no padding scheme, so the other side must
                            // also use a plain RSA engine to recover each piece.
                            byte[] encodedBytes = engine.ProcessBlock(cache, 0, cache.Length);
                            msOutput.Write(encodedBytes, 0, encodedBytes.Length);
                        }
                        return Convert.ToBase64String(msOutput.ToArray());
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="privateKey"></param>
        /// <param name="decryptString"></param>
        /// <returns></returns>
        public static string RSADecrypt(string privateKey, string decryptString)
        {

            try
            {
                // The string must be the Base64 text that RSAEncrypt returns.
                byte[] bytes = Convert.FromBase64String(decryptString);
                return RSADecrypt(privateKey, bytes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="privateKey"></param>
        /// <param name="DecryptString"></param>
        /// <returns></returns>
        public static string RSADecrypt(string privateKey, byte[] DecryptString)
        {
            try
            {
                //非对称加密算法，解密用  
                IAsymmetricBlockCipher engine = new RsaEngine();

                engine.Init(false, ReadPrivateKey(privateKey));

                //解密   
                int base64BlockSize = 128;//RSA解密的长度上限（加密的内容，最后返回的是加密base64转换之后的字符串）  
                byte[] cache;
                byte[] bytes = new byte[base64BlockSize];
                using (MemoryStream msInput = new MemoryStream(DecryptString))
                {
                    using (MemoryStream msOutput = new MemoryStream())
                    {
                        // Each 128-byte read is one block produced by RSAEncrypt with a 1024-bit
                        // key, so 384 bytes decrypt as three blocks.
                        int readLen = 0; while ((readLen = msInput.Read(bytes, 0, base64BlockSize)) > 0)
                        {
                            //截取真实的长度（解密后的长度可能小于128）  
                            cache = new byte[readLen];
                            Array.Copy(bytes, cache, readLen);
                            //解密  
                            byte[] encodedBytes = engine.ProcessBlock(cache, 0, cache.Length);
                            //写入数据块  
                            msOutput.Write(encodedBytes, 0, encodedBytes.Length);
                        }
                        // Decoding happens once, after all blocks are joined, so a multi-byte
                        // UTF-8 character cut at a 117-byte boundary during encryption is whole
                        // again.
                        return Encoding.UTF8.GetString(msOutput.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
