using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;

namespace VeldeVo.Common.Extension
{
    /// <summary>
    /// 可按同名属性转换为其他类型的对象
    /// </summary>
    public interface ICastable
    {
    }

    /// <summary>
    /// 可序列化为Url查询参数的对象
    /// </summary>
    public interface ISerizlizeUrl
    {
    }

    public static class Serizlize
    {
        /// <summary>
        /// 公共属性序列化为Url参数：Name=Value&amp;...，空值与集合/对象属性不输出，时间为yyyy-MM-dd HH:mm:ss，枚举为整数
        /// </summary>
        public static string SerToUrlParam(this object model)
        {
            if (model == null) { return string.Empty; }
            List<string> items = new List<string>();
            foreach (PropertyInfo p in model.GetType().GetProperties())
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0) { continue; }
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(decimal))) { continue; }
                object value = p.GetValue(model, null);
                if (value == null) { continue; }
                string text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss")
                    : value is Enum ? Convert.ToInt64(value).ToString()
                    : value is bool ? value.ToString().ToLower()
                    : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                items.Add(p.Name + "=" + HttpUtility.UrlEncode(text));
            }
            return string.Join("&", items);
        }

        /// <summary>
        /// 按同名属性转换为T的新对象
        /// </summary>
        public static T Cast<T>(this ICastable source) where T : new()
        {
            T target = new T();
            BaseLib.ToObject(source, target);
            return target;
        }

        /// <summary>
        /// 集合元素以separator连接；ignoreEmpty为true时跳过空元素
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> source, string separator, bool ignoreEmpty = false)
        {
            if (source == null) { return string.Empty; }
            IEnumerable<string> items = source.Select(x => x == null ? string.Empty : x.ToString());
            if (ignoreEmpty) { items = items.Where(x => !string.IsNullOrEmpty(x)); }
            return string.Join(separator, items);
        }
    }
}
