/*
 * Sends signed, encrypted POST requests to the cloud API and decrypts the replies. Post serializes
 * the object to JSON and URL-escapes it. It then takes an MD5 signature over userId, data, the
 * optional clGid and the interface type joined with the client key. Next it rebuilds the parameter
 * string with the signature appended, AES-encrypts it with the caller's key and the configured IV,
 * gzip-compresses and escapes it, and posts it with userId and cltKey in plain form. Login calls
 * (isLogin) leave out userId and AppKey throughout. HTTP failures are turned into a SyncException
 * with code 1011.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.Library.Http;
using System.Net.Http;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.CloudService.Services.WebReq;

namespace VeldeVo.ZL.CloudService.Services.WebReq
{
    /// <summary>
    /// Web请求行为类
    /// </summary>
    public class WebReqBehavior
    {
        /// <summary>
        /// IV偏移向量字符串
        /// </summary>
        private string IV_STRING;
        /// <summary>
        /// Web助手
        /// </summary>
        private HttpsClientHelper _webHelper;

        /// <summary>
        /// 构造函数
        /// </summary>
        public WebReqBehavior()
        {
            // The IV is read from configuration once per instance. Its UTF-8 bytes must be exactly
            // 16 long to match the 128-bit block size, because the IV setter rejects any other
            // length.
            IV_STRING = ConfigurationManager.SoftInfomation.CloudAesIv;
            _webHelper = new HttpsClientHelper(ConfigurationManager.SoftInfomation.SecretUrl);
        }

        /// <summary>
        /// 一定要这么分开，保证每个字符串占空间，免得编译时合在一块了。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="iType"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Post<T>(string iType, T obj)
        {
            // Uses the current LoginStatus Key and EncryptKey, so this overload needs a completed
            // login.
            return Post(iType, obj, LoginStatus.Instance.Key, LoginStatus.Instance.EncryptKey);
        }

        /// <summary>
        /// 一定要这么分开，保证每个字符串占空间，免得编译时合在一块了。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="iType"></param>
        /// <param name="obj"></param>
        /// <param name="key"></param>
        /// <param name="encryptKey"></param>
        /// <returns></returns>
        public string Post<T>(string iType, T obj, string key, string encryptKey, bool isLogin = false)
        {
            PmLogFactory.Instance.Debug($"本次请求类型：{iType} ");
            // valueSign is reused three times: for the signing string, for the full request string
            // and for the outer form body.
            List<string> valueSign = new List<string>();
            string text = JsonHelper.JsonSerializer<T>(obj);//序列化对象 
            // The escaping is done before signing, so the signature covers the text in the same
            // escaped form that is sent inside the encrypted string.
            text = MyEscapeDataString(text);

            if (isLogin == false)
            {
                valueSign.Add($"userId={LoginStatus.Instance.UserId}");
            }
            valueSign.Add($"data={text}");
            if (string.IsNullOrEmpty(ConfigurationManager.SoftInfomation.CloudApiGroup) == false)
            {
                valueSign.Add($"clGid={ConfigurationManager.SoftInfomation.CloudApiGroup}");
            }
            if (isLogin == false)
            {
                // For example, iType "pj.tb.list", AppKey "A" and key "K" give the item
                // "pj.tb.list.cltKey=A.K".
                valueSign.Add($"{iType}.cltKey={LoginStatus.Instance.AppKey}.{key}");
            }
            else
            {
                valueSign.Add($"{iType}.cltKey={key}");
            }
            string signMD5 = FileHelper.StrToMD5(string.Join("&", valueSign));//添加签名

            // The second list differs from the signed one: iType becomes a bare item, cltKey
            // carries only AppKey, key is never sent, and the signature comes last.
            valueSign.Clear();
            if (isLogin == false)
            {
                valueSign.Add($"userId={LoginStatus.Instance.UserId}");
            }
            valueSign.Add($"data={text}");
            if (string.IsNullOrEmpty(ConfigurationManager.SoftInfomation.CloudApiGroup) == false)
            {
                valueSign.Add($"clGid={ConfigurationManager.SoftInfomation.CloudApiGroup}");
            }
            valueSign.Add($"{iType}");
            if (isLogin == false)
            {
                valueSign.Add($"cltKey={LoginStatus.Instance.AppKey}");
            }
            valueSign.Add($"sign={signMD5}");

            string signStr = string.Join("&", valueSign);//构建完整请求字符串
            // The steps run in this order: AES encrypt (Base64 output), then gzip, then escape.
            // The receiving side has to undo them in reverse order.
            string sendText = MyEscapeDataString(FileHelper.GZipCompressString(AESEncrypt(signStr, encryptKey)));//加密
            valueSign.Clear();
            // Only the encrypted payload is hidden; userId and cltKey stay readable in the outer
            // body.
            valueSign.Add($"data={sendText}");
            if (isLogin == false)
            {
                valueSign.Add($"userId={LoginStatus.Instance.UserId}");
                valueSign.Add($"cltKey={LoginStatus.Instance.AppKey}");
            }
            string content = string.Join("&", valueSign);
            try
            {
                string res = _webHelper.PostAsync(ConfigurationManager.SoftInfomation.CloudUrl, content);//发送请求
                WebReqResp resp = JsonConvert.DeserializeObject<WebReqResp>(res);
                // A reply with a non-empty R field is decrypted with the same key, and any other
                // reply is returned unchanged. A reply that is not valid JSON makes
                // DeserializeObject throw, and only HttpRequestException is turned into a
                // SyncException here.
                if (resp != null && string.IsNullOrEmpty(resp.R) == false)
                {
                    return AESDecrypt(resp.R, encryptKey);
                }
                return res;
            }
            catch (HttpRequestException httpEx)
            {
                PmLogFactory.Instance.Error($"网络访问失败!", httpEx);
                throw new SyncException("网络访问失败[code: 1011]");
            }
        }

        /// <summary>
        /// 与Web服务器通讯时，防止编码
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string MyEscapeDataString(string value)
        {
            // Escapes the text in 4000-character slices and joins the results. For example, a
            // length of 9000 runs i = 0, 1, 2 and takes 4000, 4000 and 1000 characters. A length
            // of 8000 ends with an empty slice, and an empty string is a single empty slice.
            int stepSize = 4000;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= (value.Length / stepSize); i++)
            {
                if (i < (value.Length / stepSize))
                {
                    sb.Append(Uri.EscapeDataString(value.Substring(stepSize * i, stepSize)));
                }
                else
                {
                    sb.Append(Uri.EscapeDataString(value.Substring(stepSize * i)));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Get方式访问Url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string Get(string url)
        {
            // The URL is passed straight through, with no signing or encryption.
            return _webHelper.GetAsync(url);
        }

        /* 
         *  C#对应Java的解决方式
            1、iv的问题 
                AESIV在Java中(PKCS5Padding模式IV为固定值0)，但是C#并未规定IV的值，而且在初始化的过程中，C#的AES加密中IV的默认值并不是0，需要显示的指定IV为0字节的值。 

            2、key的问题 
           （1）.NET中AES128位分组长度，密钥的长度，可以为16位、24位、32位。若是Java使用128位的分组长度，支持16位密钥。 
            如果Java中的密钥的长度大于16位，那么C#的AES密钥长度需要到下一个为度，24或者32都是可以的。 
           （2）.NET中AES192位已经不支持。若是Java使用192位的加密，那么需要集成 

             bouncycastle 包，在.NET中使用其他的加密类或者加密算法，如Rijndael. 
        */
        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="text"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private string AESEncrypt(string text, string password)
        {
            // The key is the UTF-8 bytes of password, cut or zero-padded to 16 bytes. A 10-byte
            // password is followed by six zero bytes, and a 20-byte one keeps only its first 16.
            // The result is the ciphertext as Base64.
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;
            byte[] pwdBytes = Encoding.UTF8.GetBytes(password);

            byte[] keyBytes = new byte[16];
            int len = pwdBytes.Length;
            if (len > keyBytes.Length)
            {
                len = keyBytes.Length;
            }

            Array.Copy(pwdBytes, keyBytes, len);
            rijndaelCipher.Key = keyBytes;

            byte[] ivBytes = Encoding.UTF8.GetBytes(IV_STRING);
            rijndaelCipher.IV = ivBytes;
            ICryptoTransform transform = rijndaelCipher.CreateEncryptor();
            byte[] plainText = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(transform.TransformFinalBlock(plainText, 0, plainText.Length));
        }

        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="text"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private string AESDecrypt(string text, string password)
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;

            // The input must be Base64 made by AESEncrypt with the same password and IV, because
            // the key is derived the same way. A different key usually fails the PKCS7 padding
            // check with a CryptographicException.
            byte[] encryptedData = Convert.FromBase64String(text);
            byte[] pwdBytes = Encoding.UTF8.GetBytes(password);

            byte[] keyBytes = new byte[16];
            int len = pwdBytes.Length;
            if (len > keyBytes.Length)
            {
                len = keyBytes.Length;
            }

            Array.Copy(pwdBytes, keyBytes, len);
            rijndaelCipher.Key = keyBytes;

            byte[] ivBytes = Encoding.UTF8.GetBytes(IV_STRING);
            rijndaelCipher.IV = ivBytes;
            ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
            byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
            return Encoding.UTF8.GetString(plainText);
        }


    }
}
