/*
 * Decodes one received package. The first 4 bytes hold a request-type name in UTF-8, padded with
 * zero bytes, and the next 4 bytes hold the body length. The remaining bytes are read as UTF-16
 * text. CloudReceiveFilter builds the package and passes the whole frame, header included, to
 * Decode.
 */
using System;
using System.Text;
using SuperSocket.ProtoBase;
using SuperSocket.ClientEngine;
using System.IO;
using VeldeVo.TORMEZO.CloudCommon.CommonClass;
using VeldeVo.TORMEZO.CloudCommon.EnumObject;
using Newtonsoft.Json;
using VeldeVo.TORMEZO.CloudCommon.CommonFunction;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    public class CloudPackageInfo : IPackageInfo
    {
        #region 字段定义
        public static int HeaderSize = 4;
        public static int HeaderFullSize = 8;

        public RequestType Key;
        public byte[] Body;
        public string Data;
        #endregion

        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string Decode(byte[] data)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            this.Key = (RequestType)Enum.Parse(typeof(RequestType), Encoding.UTF8.GetString(reader.ReadBytes(HeaderSize)).TrimEnd('\0'));
            reader.ReadInt32();
            // The body length comes from the array size, not from the length field skipped above;
            // a 20-byte frame gives a 12-byte body.
            this.Body = reader.ReadBytes(data.Length - HeaderFullSize);
            this.Data = Encoding.Unicode.GetString(this.Body).TrimEnd('\0');

            return this.Data;
        }
    }

}
