/*
 * Builds encrypted authorization payloads for the server. Each AuthorizeCommon overload fills an
 * mAuthModel with the user name, software id, a random number and the current timestamp. Depending
 * on the overload, it also adds a password hash, an auth type, or a module and area. The private
 * overload then serializes the model to JSON and RSA-encrypts it with the public key given at
 * construction. ClientAuthorizeCommon reads the static AuthSession fields instead, which must be
 * filled first, and returns a Base64 header that holds the session token and the encrypted
 * payload.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Common.Helper;

namespace VeldeVo.CloudClient.Model
{
    public class UnauthorizedEventArgs : EventArgs
    {
        public string Msg { get; set; }

        public eResultCode Code { get; set; }
    }

    public class AuthorizeCommon
    {
        /// <summary>
        /// Server public key used by the instance overloads; the static header method uses
        /// AuthSession.PublicKey instead.
        /// </summary>
        readonly string _publickKey;
        readonly int _softId;

        /// <summary>
        /// 两验签时间相差不能超过2880分钟
        /// </summary>
        public const double DifferMinutes = 2880;

        public const string SignatureSecret = "YOUR_SIGNATURE_SECRET";


        public AuthorizeCommon(string publicKey, int softId)
        {
            _publickKey = publicKey;
            _softId = softId;
        }

        /// <summary>
        /// Returns a decimal string from 0 to 999999 with no leading zeros. Four random bytes are
        /// read as a UInt32, and modulo 1000000 keeps the last six digits: e.g. 1234567890 gives
        /// "567890".
        /// </summary>
        static string NewRandNum()
        {
            byte[] bytes = new byte[4];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return (BitConverter.ToUInt32(bytes, 0) % 1000000).ToString();
        }

        /// <summary>
        /// Shared last step of the public overloads: the whole mAuthModel is serialized to JSON and
        /// RSA-encrypted with _publickKey, and only that ciphertext is returned, in
        /// EncryptAuthInfo.
        /// </summary>
        mAuthModelEncrypt MakeEncryptAuthModel(mAuthModel auth)
        {
            //排序
            string[] md5Order = new string[3];
            md5Order[0] = SignatureSecret;
            md5Order[1] = auth.Timestamp.ToString();
            md5Order[2] = auth.RandNum;

            Array.Sort(md5Order);

            string jsonAuth = JsonConvert.SerializeObject(auth);

            //用服务器的公钥加密
            string encryptString = RSAHelper.EncryptString(jsonAuth, _publickKey);

            mAuthModelEncrypt encryptAuth = new mAuthModelEncrypt
            {
                EncryptAuthInfo = encryptString
            };

            return encryptAuth;
        }



        public mAuthModelEncrypt MakeEncryptAuthModel(string userName, string userPass)
        {
            mAuthModel auth = new mAuthModel
            {
                UserName = userName,
                SoftId = _softId,
                RandNum = NewRandNum(),
                Timestamp = BaseLib.DateTimeToInt(DateTime.Now),
                HashPass = BaseLib.HashCode(userPass)
            };

            return MakeEncryptAuthModel(auth);
        }

        public mAuthModelEncrypt MakeEncryptAuthModel(string userName, string userPass, int authType)
        {
            mAuthModel auth = new mAuthModel
            {
                UserName = userName,
                SoftId = _softId,
                RandNum = NewRandNum(),
                Timestamp = BaseLib.DateTimeToInt(DateTime.Now),
                HashPass = BaseLib.HashCode(userPass),
                AuthType = authType
            };

            return MakeEncryptAuthModel(auth);
        }


        /// <summary>
        /// Module and area login: no password is taken, so HashPass is the hash of an empty string,
        /// and ApiVersion is fixed at 2.
        /// </summary>
        public mAuthModelEncrypt MakeEncryptAuthModel(string userName, int moduleId, int areaId)
        {
            mAuthModel auth = new mAuthModel
            {
                UserName = userName,
                SoftId = _softId,
                RandNum = NewRandNum(),
                Timestamp = BaseLib.DateTimeToInt(DateTime.Now),
                ModuleId = moduleId,
                AreaId = areaId,
                ApiVersion = 2,
                HashPass = BaseLib.HashCode("")
            };

            return MakeEncryptAuthModel(auth);
        }

    }

    public class ClientAuthorizeCommon : AuthorizeCommon
    {
        public ClientAuthorizeCommon(string publicKey, int softId)
            : base(publicKey, softId)
        {
        }
        /// <summary>
        /// Returns an empty string when AuthSession.UserName is blank. Otherwise it returns the
        /// UTF-8 text of Token, a bar and the ciphertext, encoded as Base64.
        /// </summary>
        public static string GetAuthHeaderBySession()
        {
            if (string.IsNullOrWhiteSpace(AuthSession.UserName))
            {
                return string.Empty;
            }



            // RandNum here is the current tick count, not the six-digit NewRandNum value, and no
            // HashPass is set.
            mAuthModel auth = new mAuthModel
            {
                UserName = AuthSession.UserName,
                SoftId = AuthSession.SoftId,
                ModuleId = AuthSession.ModuleId,
                AreaId = AuthSession.AreaId,
                ApiVersion = 2,
                RandNum = DateTime.Now.Ticks.ToString(),
                Timestamp = BaseLib.DateTimeToInt(DateTime.Now)
            };

            // A zero module or area id counts as unset and is sent as null instead of 0.
            if (AuthSession.ModuleId == 0)
            {
                auth.ModuleId = null;
            }

            if (AuthSession.AreaId == 0)
            {
                auth.AreaId = null;
            }

            string jsonAuth = JsonConvert.SerializeObject(auth);

            //用服务器的公钥加密
            string encryptString = RSAHelper.EncryptString(jsonAuth, AuthSession.PublicKey);

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(AuthSession.Token + "|" + encryptString));
        }
    }

    /// <summary>
    /// Process-wide login state read by GetAuthHeaderBySession; every field is static and shared.
    /// </summary>
    public class AuthSession
    {
        public static string UserName;
        public static int SoftId;
        public static int ModuleId;
        public static int AreaId;
        public static string Token;
        public static string PublicKey;

        /// <summary>
        /// Constructing any instance resets all the shared static fields to empty or zero, which
        /// clears the session for the whole process.
        /// </summary>
        public AuthSession()
        {
            UserName = String.Empty;
            SoftId = 0;
            ModuleId = 0;
            AreaId = 0;
            Token = String.Empty;
            PublicKey = String.Empty;
        }
    }
}
