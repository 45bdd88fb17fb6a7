using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace VeldeVo.Common.Helper
{
    /// <summary>
    /// Same block scheme as RSAHelper. Keys are Base64 binary instead of XML: the public key is the
    /// SubjectPublicKeyInfo layout, and the private key is read by CreateRsaProviderFromPrivateKey.
    /// </summary>
    public static class RSAHelperNew
    {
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
                // This returns null on an unexpected key layout. The NullReferenceException that
                // follows is caught below, so the result is an empty string.
                RSACryptoServiceProvider rsaServiceProvider = CreateRsaProviderFromPublicKey(key);
                byte[] bData = UTF8Encoding.UTF8.GetBytes(source);
                int MaxBlockSize = rsaServiceProvider.KeySize / 8 - 11;    //单块最大长度
                if (bData.Length <= MaxBlockSize)
                    encString = Convert.ToBase64String(rsaServiceProvider.Encrypt(UTF8Encoding.UTF8.GetBytes(source), false));
                else
                {
                    using (var m = new System.IO.MemoryStream(bData))
                    {
                        using (var outs = new System.IO.MemoryStream())
                        {
                            byte[] b = new byte[MaxBlockSize];
                            int currentSize = m.Read(b, 0, MaxBlockSize);
                            while (currentSize > 0)
                            {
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
                // A malformed private key throws here. It is caught below, and encryptString is
                // returned unchanged.
                RSACryptoServiceProvider rsaServiceProvider = CreateRsaProviderFromPrivateKey(key);
                byte[] buffer = Convert.FromBase64String(encryptString);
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
                source = encryptString;
            }
            return source;
        }

        /// <summary>
        /// 私钥
        /// </summary>
        /// <param name="privateKey"></param>
        /// <returns></returns>
        private static RSACryptoServiceProvider CreateRsaProviderFromPrivateKey(string privateKey)
        {
            // Only Base64 text is accepted, so PEM header and footer lines have to be removed
            // first.
            var privateKeyBits = System.Convert.FromBase64String(privateKey);

            var RSA = new RSACryptoServiceProvider();
            var RSAparams = new RSAParameters();

            using (BinaryReader binr = new BinaryReader(new MemoryStream(privateKeyBits)))
            {
                byte bt = 0;
                ushort twobytes = 0;
                // ReadUInt16 is little-endian, so 0x8130 is bytes 30 81, as in the public-key
                // reader. The outer length bytes are skipped, not used.
                twobytes = binr.ReadUInt16();
                if (twobytes == 0x8130)
                    binr.ReadByte();
                else if (twobytes == 0x8230)
                    binr.ReadInt16();
                else
                    throw new Exception("Unexpected value read binr.ReadUInt16()");

                // This is also read little-endian. Any other value stops parsing with an
                // exception.
                twobytes = binr.ReadUInt16();
                if (twobytes != 0x0102)
                    throw new Exception("Unexpected version");

                bt = binr.ReadByte();
                if (bt != 0x00)
                    throw new Exception("Unexpected value read binr.ReadByte()");

                // The eight integers are read in this fixed order; reordering these lines would
                // assign the wrong values to the parameters.
                RSAparams.Modulus = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.Exponent = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.D = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.P = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.Q = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.DP = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.DQ = binr.ReadBytes(GetIntegerSize(binr));
                RSAparams.InverseQ = binr.ReadBytes(GetIntegerSize(binr));
            }

            RSA.ImportParameters(RSAparams);
            return RSA;
        }

        /// <summary>
        /// This reads one integer's tag and length and leaves the stream at the first value byte,
        /// past any leading zeros. It returns 0 if the tag does not match, and that byte is then
        /// already consumed.
        /// </summary>
        private static int GetIntegerSize(BinaryReader binr)
        {
            byte bt = 0;
            byte lowbyte = 0x00;
            byte highbyte = 0x00;
            int count = 0;
            bt = binr.ReadByte();
            if (bt != 0x02) //expect integer
                return 0;
            bt = binr.ReadByte();

            if (bt == 0x81)
                count = binr.ReadByte();
            else
                    if (bt == 0x82)
            {
                highbyte = binr.ReadByte();
                lowbyte = binr.ReadByte();
                byte[] modint = { lowbyte, highbyte, 0x00, 0x00 };
                // The two length bytes are big-endian and are swapped for BitConverter. High 0x01
                // and low 0x01 give 257.
                count = BitConverter.ToInt32(modint, 0);
            }
            else
                count = bt;

            // Leading zero bytes are consumed and taken off count. The seek then steps back so the
            // first non-zero byte is read as part of the value; for example, length 129 with one
            // zero gives 128.
            while (binr.ReadByte() == 0x00)
            {
                count -= 1;
            }
            binr.BaseStream.Seek(-1, SeekOrigin.Current);
            return count;
        }

        /// <summary>
        /// 公钥
        /// </summary>
        /// <param name="publicKeyString"></param>
        /// <returns></returns>
        private static RSACryptoServiceProvider CreateRsaProviderFromPublicKey(string publicKeyString)
        {
            // encoded OID sequence for  PKCS #1 rsaEncryption szOID_RSA_RSA = "1.2.840.113549.1.1.1"
            byte[] seqOid = { 0x30, 0x0D, 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00 };
            // This placeholder is replaced by the ReadBytes result below.
            byte[] seq = new byte[15];

            var x509key = System.Convert.FromBase64String(publicKeyString);

            // --------- Set up stream to read the asn.1 encoded SubjectPublicKeyInfo blob ------
            using (MemoryStream mem = new MemoryStream(x509key))
            {
                using (BinaryReader binr = new BinaryReader(mem))  //wrap Memory Stream with BinaryReader for easy reading
                {
                    byte bt = 0;
                    ushort twobytes = 0;

                    twobytes = binr.ReadUInt16();
                    if (twobytes == 0x8130) //data read as little endian order (actual data order for Sequence is 30 81)
                        binr.ReadByte();    //advance 1 byte
                    else if (twobytes == 0x8230)
                        binr.ReadInt16();   //advance 2 bytes
                    else
                        return null;

                    // At the end of the stream this can return fewer than 15 bytes, which the
                    // length check in CompareBytearrays rejects.
                    seq = binr.ReadBytes(15);      //read the Sequence OID
                    if (!CompareBytearrays(seq, seqOid))   //make sure Sequence for OID is correct
                        return null;

                    twobytes = binr.ReadUInt16();
                    if (twobytes == 0x8103) //data read as little endian order (actual data order for Bit String is 03 81)
                        binr.ReadByte();    //advance 1 byte
                    else if (twobytes == 0x8203)
                        binr.ReadInt16();   //advance 2 bytes
                    else
                        return null;

                    bt = binr.ReadByte();
                    if (bt != 0x00)     //expect null byte next
                        return null;

                    twobytes = binr.ReadUInt16();
                    if (twobytes == 0x8130) //data read as little endian order (actual data order for Sequence is 30 81)
                        binr.ReadByte();    //advance 1 byte
                    else if (twobytes == 0x8230)
                        binr.ReadInt16();   //advance 2 bytes
                    else
                        return null;

                    twobytes = binr.ReadUInt16();
                    byte lowbyte = 0x00;
                    byte highbyte = 0x00;

                    // Only the one- and two-byte length forms are accepted here. A short-form
                    // length returns null.
                    if (twobytes == 0x8102) //data read as little endian order (actual data order for Integer is 02 81)
                        lowbyte = binr.ReadByte();  // read next bytes which is bytes in modulus
                    else if (twobytes == 0x8202)
                    {
                        highbyte = binr.ReadByte(); //advance 2 bytes
                        lowbyte = binr.ReadByte();
                    }
                    else
                        return null;
                    byte[] modint = { lowbyte, highbyte, 0x00, 0x00 };   //reverse byte order since asn.1 key uses big endian order
                    // For length bytes 01 01 this gives 257, a 256-byte modulus plus a leading
                    // zero.
                    int modsize = BitConverter.ToInt32(modint, 0);

                    // PeekChar goes through the reader's text decoding and is only compared with
                    // 0x00 here.
                    int firstbyte = binr.PeekChar();
                    if (firstbyte == 0x00)
                    {   //if first byte (highest order) of modulus is zero, don't include it
                        binr.ReadByte();    //skip this null byte
                        modsize -= 1;   //reduce modulus buffer size by 1
                    }

                    byte[] modulus = binr.ReadBytes(modsize);   //read the modulus bytes

                    if (binr.ReadByte() != 0x02)            //expect an Integer for the exponent data
                        return null;
                    // The length is taken from a single byte, so only short-form exponent lengths
                    // are read.
                    int expbytes = (int)binr.ReadByte();        // should only need one byte for actual exponent data (for all useful values)
                    byte[] exponent = binr.ReadBytes(expbytes);

                    // ------- create RSACryptoServiceProvider instance and initialize with public key -----
                    var rsa = new RSACryptoServiceProvider();
                    RSAParameters rsaKeyInfo = new RSAParameters();
                    rsaKeyInfo.Modulus = modulus;
                    rsaKeyInfo.Exponent = exponent;
                    rsa.ImportParameters(rsaKeyInfo);

                    // Every layout mismatch above returns null instead of throwing, so callers
                    // have to handle null.
                    return rsa;
                }

            }
        }

        /// <summary>
        /// 公钥对比
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static bool CompareBytearrays(byte[] a, byte[] b)
        {
            // Lengths are checked first, so b[i] stays in range in the loop.
            if (a.Length != b.Length)
                return false;
            int i = 0;
            foreach (byte c in a)
            {
                if (c != b[i])
                    return false;
                i++;
            }
            return true;
        }
    }
}
