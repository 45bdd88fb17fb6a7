/*
 * Turns objects of type T into bytes or JSON text and back, using protobuf-net for the binary
 * forms and Json.NET for the text forms. All methods are static and keep no state. The new()
 * constraint lets deserialization create T. The stream overloads first set the given stream's
 * position to 0, so they need a seekable stream and always work from its start.
 */
using ProtoBuf;
using System;
using System.IO;
using Newtonsoft.Json;

namespace VeldeVo.ZL.Objects.Convert
{
    /// <summary>
    /// 数据对象(Request、Response)与字节流相互转换类
    /// </summary>
    /// <typeparam name="T">对象类型</typeparam>
    public class Converter<T> where T : new()
    {
        /// <summary>
        /// 二进制文件流序列化
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>字节流</returns>
        public static byte[] ProtoSerialize(T obj)
        {
            using (var ms = new MemoryStream())
            {
                Serializer.Serialize(ms, obj);
                // The length is read after serializing. The stream is then rewound so that Read
                // copies from the first byte, and for a MemoryStream a single Read fills the whole
                // buffer.
                byte[] bytcs = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(bytcs, 0, bytcs.Length);
                return bytcs;
            }
        }

        /// <summary>
        /// 二进制文件流序列化
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>字节流</returns>
        public static void ProtoSerialize(T obj, ref Stream outputStream)
        {
            // After this call the stream is positioned after the written bytes. A caller reading
            // it back must rewind, as ProtDeserialize does.
            outputStream.Position = 0;
            Serializer.Serialize(outputStream, obj);
        }

        /// <summary>
        /// 二进制文件流反序列化
        /// </summary>
        /// <param name="contentBytes">字节流对象</param>
        /// <returns>实体对象</returns>
        public static T ProtoDeserialize(byte[] contentBytes)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(contentBytes, 0, contentBytes.Length);
                // Writing leaves the position at the end, so it is reset before deserializing from
                // the first byte.
                ms.Position = 0;
                return Serializer.Deserialize<T>(ms);
            }
        }

        /// <summary>
        /// 二进制文件流反序列化
        /// </summary>
        /// <param name="cotentStream">字节流对象</param>
        /// <returns>实体对象</returns>
        public static T ProtDeserialize(Stream cotentStream)
        {
            // Reads from the start of the stream no matter where the caller left the position.
            cotentStream.Position = 0;
            return Serializer.Deserialize<T>(cotentStream);
        }


        /// <summary>
        /// Json序列化字符串
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>json串</returns>
        public static string JsonSerialize(T obj)
        {
            // Uses Json.NET's default settings. A null obj gives the text "null".
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Json序列化对象
        /// </summary>
        /// <param name="contentStr">Json字符串</param>
        /// <returns>实体对象</returns>
        public static T JsonDeserialize(string contentStr)
        {
            // Members absent from the JSON keep the values that T's constructor gives them.
            return JsonConvert.DeserializeObject<T>(contentStr);
        }
    }
}
