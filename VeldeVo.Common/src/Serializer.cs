/*
 * Converts serializable objects to and from bytes with BinaryFormatter, and to and from Base64
 * text by wrapping the byte methods. SerializeObject pairs with DeserializeObject(string), and
 * SerializeObjectToByteArray pairs with DeserializeObject(byte[]). Every object in the graph must
 * be marked serializable.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VeldeVo.Common
{
    public static class Serializer
    {
        /// <summary>
        /// 将模型序列化字符串数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string SerializeObject<T>(T obj)
        {
            byte[] rawBuf = SerializeObjectToByteArray(obj);
            return Convert.ToBase64String(rawBuf);
        }

        /// <summary>
        /// 反序列化为模型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string str)
        {
            // Malformed Base64 throws FormatException before any deserialization starts.
            byte[] objBytes = Convert.FromBase64String(str);
            return DeserializeObject<T>(objBytes);
        }

        /// <summary>
        /// 序列化为字节数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] SerializeObjectToByteArray<T>(T obj)
        {
            IFormatter format = new BinaryFormatter();
            byte[] buffer = null;
            using (MemoryStream stream = new MemoryStream())
            {
                format.Serialize(stream, obj);
                buffer = stream.GetBuffer();
                stream.Close();
            }
            return buffer;
        }

        /// <summary>
        /// 反序列化成模型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(byte[] bytes)
        {
            T result = default(T);
            IFormatter format = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream(bytes, 0, bytes.Length))
            {
                // The cast throws InvalidCastException when the stored object is not a T.
                result = (T)format.Deserialize(stream);
            }
            return result;
        }
    }
}
