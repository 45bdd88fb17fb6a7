/*
 * Serializes objects to JSON with Newtonsoft.Json, writing dates as yyyy-MM-dd HH:mm:ss, and to
 * and from protobuf bytes with protobuf-net.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    public class JsonHelper
    {

        /// <summary>
        /// Shared by both JSON serializers, so they write dates in the same form.
        /// </summary>
        private static readonly IsoDateTimeConverter TimeFormat = new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" };

        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string JsonSerializer<T>(T obj)
        {
            #region 小驼峰序列化方案
            Formatting formatting = Formatting.None;
            JsonSerializerSettings jsetting = new JsonSerializerSettings();
            //key小写
            jsetting.ContractResolver = new CamelCasePropertyNamesContractResolver();
            //时间字段格式化
            jsetting.Converters = new[] { TimeFormat };
            // The output is unindented and property names become camelCase, so a property
            // OrderNumber is written as orderNumber.
            return JsonConvert.SerializeObject(obj, formatting, jsetting);
            #endregion
        }

        /// <summary>
        /// Json序列化旧方式
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string JsonSerializerDefault<T>(T obj)
        {
            // Keeps property names as declared; only the date format differs from the Newtonsoft
            // defaults.
            return JsonConvert.SerializeObject(obj, JsonHelper.TimeFormat);
        }

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string str)
        {
            // Null or empty input yields default(T), which is null for reference types and the
            // zero value for value types.
            if (string.IsNullOrEmpty(str)) return default(T);
            return JsonConvert.DeserializeObject<T>(str);
        }

        /// <summary>
        /// Protobuf序列化对象
        /// </summary>
        public static byte[] ProtoSerialize<T>(T obj)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, obj);
                // ToArray copies only the bytes written, not the stream's spare capacity.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Protobuf反序列化对象
        /// </summary>
        public static T ProtoDeserializeData<T>(byte[] data)
        {
            using (var ms = new System.IO.MemoryStream(data))
            {
                // The bytes must hold a message written for type T, as ProtoSerialize produces.
                return ProtoBuf.Serializer.Deserialize<T>(ms);
            }
        }
    }
}
