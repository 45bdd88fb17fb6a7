using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace VeldeVo.ZL.CloudService.Common
{
    public class JsonHelper
    {
        /// <summary>
        /// Dates are written as "yyyy/MM/dd HH:mm:ss", so 2024-03-05 09:07:00 becomes "2024/03/05
        /// 09:07:00". Fractional seconds and time zones are dropped.
        /// </summary>
        private static readonly IsoDateTimeConverter TimeFormat = new IsoDateTimeConverter
        {
            DateTimeFormat = "yyyy/MM/dd HH:mm:ss"
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string JsonSerializer<T>(T obj)
        {
            // Property names are written in camel case. The non-generic overload keeps the
            // original names, so the two overloads give different JSON for the same object.
            string jsonString = JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Converters = new JsonConverter[] { TimeFormat }
            });
            return jsonString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserializeObject<T>(string str)
        {
            // A null or empty input yields default(T), which is null for reference types, instead
            // of a parse error.
            if (string.IsNullOrEmpty(str))
            {
                return default(T);
            }
            // Uses the default settings, so dates are read without the fixed format.
            return JsonConvert.DeserializeObject<T>(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string JsonSerializer(object obj)
        {
            return JsonConvert.SerializeObject(obj, TimeFormat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DeserializeObject(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                // An empty input yields a plain new object(), not null.
                return new object();
            }
            string json = str;
            JsonSerializerSettings JsonSetting = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Converters = new JsonConverter[] { TimeFormat }
            };
            // With no target type, the result is a JSON.NET token tree rather than a typed object.
            return JsonConvert.DeserializeObject(json, JsonSetting);
        }
    }
}
