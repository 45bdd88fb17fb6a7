/*
 * Wraps one CellReadClass object behind a lazily created, process-wide singleton and uses it to
 * query the attached encryption lock. The constructor registers the configured soft id, area id,
 * name and version with that object before any query can run. CheckSoft sends a fresh tick-based
 * challenge and decrypts the reply with RSA through DecryptString. That method rebuilds its key
 * from a DER-encoded RSA private key using CreateRsaProviderFromPrivateKey and GetIntegerSize. A
 * reply is accepted only if it echoes an MD5 of the request, and each failure along that path
 * yields false rather than an exception.
 */
using System;
using System.Dynamic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using CellReadCtrl;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;

namespace VeldeVo.ZL.Authority
{
    public class LockManager : IDisposable
    {
        private static LockManager _instance;
        private static readonly object Lock = new object();


        private CellReadClass _cellRead = null;
        private bool disposedValue = false;

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from each building a LockManager and
        /// registering soft info twice.
        /// </summary>
        public static LockManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LockManager();
                        }
                    }
                }
                return _instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialization()
        {

            string version = SoftService.GetSoftVersion();

            // Runs once per instance, from the constructor, so the lock object knows which
            // software and area later calls refer to; Convert.ToInt32 throws if a configured id
            // cannot be converted, and then the Instance getter throws too.
            this._cellRead.SetSoftInfo(Convert.ToInt32(ConfigurationManager.SoftInfomation.SoftId), Convert.ToInt32(ConfigurationManager.SoftInfomation.AreaId), ConfigurationManager.SoftInfomation.SoftName, version);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LockManager()
        {
            this.disposedValue = false;
            // _cellRead has to exist before Initialization runs, because Initialization calls into
            // it.
            this._cellRead = new CellReadClass();
            this.Initialization();
        }

        /// <summary>
        /// 检验加密锁是否存在
        /// </summary>
        /// <returns>是否存在</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LockExist()
        {
            return this._cellRead.LockExist();
        }

        /// <summary>
        /// 检测此软件的加密锁是否存在
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SoftLockExist()
        {
            return this._cellRead.SoftLockExist(Convert.ToInt32(ConfigurationManager.SoftInfomation.SoftId));
        }

        /// <summary>
        /// 检测加密锁是否有相关软件模块权限
        /// </summary>
        /// <param name="softId"></param>
        /// <param name="moduleId"></param>
        /// <param name="areaId"></param>
        /// <param name="loadRockeyName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasModulePrivilege(int softId, int moduleId, int areaId, bool loadRockeyName = false)
        {
            // Delegates to CheckSoft, so a true result needs the whole challenge and reply check
            // to pass.
            return CheckSoft(softId, moduleId, areaId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckSoft(int softId, int moduleId, int areaId)
        {
            // The current tick count, as a decimal string, serves as a per-call challenge: the
            // expected reply is derived from it, so a reply from an earlier call does not match a
            // call with different ticks.
            var ticks = DateTime.Now.Ticks.ToString();
            var str = _cellRead.CheckSoft(softId, moduleId, areaId, ticks);
            // A null or empty reply means the lock gave no answer, and decryption is skipped.
            if (string.IsNullOrEmpty(str)) return false;
            // DecryptString turns any decoding or RSA error into an empty string, which the next
            // check rejects.
            var decstr = DecryptString(str, "MIICXgIBAAKBgQC0fAcu4t5hQRzQKl6OIoI1WuYjn1uSdth/ig0aQl//vWBqwZlpPOA8J9yNukgwKGPw5dqPajS0YrQCJYNBoAFGf6EnfUX4WERpI7/Oqy7IOe/2amzqgDFDPAoseCPzv09SomF5h46r06fT2L++a8q6nV9d0mBnEn1bDCnOzTlkVD0oaiMLb68JcKf6pyho7CkbPf4KxZOWbp8H3t8HWt030uPUbXnVrGWbPso17RcyBZppkmqzNShgRB2d7SxTjGRYYIq6AiuHFCCQuPE+qMNC3vfyIXaNZ6qdTwS4KG9y15CmlV7e7moiODT9oUrsXC+Uo8vaNEIzNs91WcuMcW9zI2cWOXHst26/NgE/7Oss3yd2Utuldsbhsw0oN5J2N6LrABM/ojfQziRUgVxz8y0/9zyk0F6cgpY+anbK5afIb7Z+svDCQyJbMc89dv7YeoI1ou4nRcTI8U8ecYGBN01c7uICvYnoJstFHu1aue2sUai3cKIVbh3w1ZI3iQtOpr34/KGt/A3QQxDIfLPVd1dq94amIxOcQSLCym00UNzQo2BgiiVBYGHQhb22vmbdZlq/9C0C3jugnIyEkE6/FvTpqz0nh7JiTymcQwVNdKZ0f30NOPHNus11Jk+KeSAP94Q7wMJNwMVF6FUOKaToVESyqMampkcTk4KSKZl3ABq6RMwipeN7PufkMa21DI==");
            if (string.IsNullOrEmpty(decstr)) return false;
            // The plaintext must split into exactly two non-empty parts around underscores; a
            // reply with extra underscores fails here.
            var info = decstr.Split(new string[] {"_"}, StringSplitOptions.RemoveEmptyEntries);
            if (info.Length == 2)
            {
                // Example: softId 3, moduleId 7, areaId 1 and ticks 638000000000000000 hash the
                // text 3_7_1_638000000000000000; the reply passes only if its second part equals
                // that hash exactly (case-sensitive Equals) and its first part is pm.
                var code = FileHelper.StrToMD5($"{softId}_{moduleId}_{areaId}_{ticks}");
                return code.Equals(info[1]) && "pm".Equals(info[0]);
            }

            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptString(string encryptString, string key)
        {
            var str = string.Empty;
            try
            {
                var privateRsa = CreateRsaProviderFromPrivateKey(key);
                var rgb = Convert.FromBase64String(encryptString);
                // Largest block a single RSA decryption accepts, in bytes: a 1024-bit key gives
                // 128.
                var rsaLen = privateRsa.KeySize / 8;
                // Input that fits in one block is decrypted in a single call; false selects PKCS#1
                // v1.5 padding instead of OAEP.
                if (rgb.Length <= rsaLen)
                    str = Encoding.UTF8.GetString(privateRsa.Decrypt(rgb, false));
                else
                    using (var rsaBufferStream = new MemoryStream(rgb))
                    {
                        using (var deStream = new MemoryStream())
                        {
                            // Longer input is treated as consecutive rsaLen-byte ciphertext
                            // blocks, each decrypted on its own, with the plaintexts appended in
                            // order before one UTF-8 decode; a trailing partial block is copied to
                            // an exact-size array, and if it cannot be decrypted the exception
                            // lands in the catch below.
                            var buffer = new byte[rsaLen];
                            var readSize = rsaBufferStream.Read(buffer, 0, rsaLen);
                            while (readSize > 0)
                            {
                                var dataBuffer = new byte[readSize];
                                Array.Copy(buffer, 0, dataBuffer, 0, readSize);
                                var plainBytes = privateRsa.Decrypt(dataBuffer, false);
                                deStream.Write(plainBytes, 0, plainBytes.Length);
                                readSize = rsaBufferStream.Read(buffer, 0, rsaLen);
                            }

                            return Encoding.UTF8.GetString(deStream.ToArray());
                        }
                    }
            }
            catch
            {
                // Bad Base64, a malformed key or a failed decryption all end here, so callers see
                // an empty string instead of an exception.
                str = string.Empty;
            }

            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static RSACryptoServiceProvider CreateRsaProviderFromPrivateKey(string privateKey)
        {
            var privateKeyBits = Convert.FromBase64String(privateKey);
            var RSA = new RSACryptoServiceProvider();
            var RSAparams = new RSAParameters();
            using (var binr = new BinaryReader(new MemoryStream(privateKeyBits)))
            {
                byte bt = 0;
                ushort twobytes = 0;
                // The key is DER for a PKCS#1 RSAPrivateKey; ReadUInt16 is little-endian, so bytes
                // 30 81 read as 0x8130, a SEQUENCE with a one-byte length skipped by ReadByte,
                // while 30 82 has a two-byte length skipped by ReadInt16, and the length value
                // itself is not checked.
                twobytes = binr.ReadUInt16();
                if (twobytes == 0x8130)
                    binr.ReadByte();
                else if (twobytes == 0x8230)
                    binr.ReadInt16();
                else
                    throw new Exception("Unexpected value read binr.ReadUInt16()");

                // Bytes 02 01 00 are the version INTEGER, which must be zero.
                twobytes = binr.ReadUInt16();
                if (twobytes != 0x0102)
                    throw new Exception("Unexpected version");

                bt = binr.ReadByte();
                if (bt != 0x00)
                    throw new Exception("Unexpected value read binr.ReadByte()");

                // The eight INTEGERs follow in RSAPrivateKey order; each GetIntegerSize call
                // consumes one tag and length and leaves the reader on the content bytes that
                // ReadBytes then takes.
                RSAparams.Modulus = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.Exponent = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.D = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.P = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.Q = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.DP = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.DQ = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.InverseQ = binr.ReadBytes(GetIntegerSize(binr));
            }

            // ImportParameters throws on inconsistent values, and the exception propagates to the
            // catch in DecryptString.
            RSA.ImportParameters(RSAparams);
            return RSA;
        }


        /// <summary>
        /// Returns the content length of the next DER INTEGER with leading zero bytes removed,
        /// leaving the stream on its first non-zero byte; a tag other than 0x02 returns 0, so the
        /// caller reads an empty array. Example: 02 81 81 00 C3 gives length 0x81 = 129, the one
        /// leading 00 is skipped, and 128 is returned with the stream on C3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetIntegerSize(BinaryReader binr)
        {
            byte bt = 0;
            var count = 0;
            bt = binr.ReadByte();
            if (bt != 0x02)
                return 0;
            bt = binr.ReadByte();

            if (bt == 0x81)
                count = binr.ReadByte();
            else if (bt == 0x82)
            {
                var highbyte = binr.ReadByte();
                var lowbyte = binr.ReadByte();
                // The long-form length is big-endian on the wire; putting lowbyte first rebuilds
                // it for BitConverter on a little-endian machine, so 01 00 gives 256.
                byte[] modint = {lowbyte, highbyte, 0x00, 0x00};
                count = BitConverter.ToInt32(modint, 0);
            }
            else
            {
                count = bt;
            }

            // Strips sign-padding zeros, which RSAParameters does not expect; the loop also
            // consumes the first non-zero byte, so Seek(-1) steps back onto it.
            while (binr.ReadByte() == 0x00)
            {
                count -= 1;
            }

            binr.BaseStream.Seek(-1, SeekOrigin.Current);
            return count;
        }

        /// <summary>
        /// 获取当前连接的加密锁对应名称
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLockName()
        {
            var name = this._cellRead.GetRockeyName();
            return name;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag: _cellRead and the static instance stay in place, so Instance
            // keeps returning this same object after Dispose.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                }


                this.disposedValue = true;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
