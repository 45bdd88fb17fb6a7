using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace VeldeVo.Common
{
    public static class BaseLib
    {
        /// <summary>
        /// 集合转DataTable：每个公共属性一列（列名同属性名），每项一行，空值写DBNull
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> list)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties();
            foreach (PropertyInfo p in props)
            {
                System.Type colType = System.Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                dt.Columns.Add(p.Name, colType);
            }
            foreach (T item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyInfo p in props)
                {
                    dr[p.Name] = p.GetValue(item, null) ?? System.DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 时间转时间戳（秒，1970-01-01 UTC起）
        /// </summary>
        public static long DateTimeToInt(System.DateTime time)
        {
            return (long)(time.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// 时间戳（秒）转本地时间
        /// </summary>
        public static System.DateTime IntToDateTime(long timestamp)
        {
            return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
        }

        /// <summary>
        /// 字符串哈希（MD5、SHA1、SHA256），小写十六进制；空串按""计算
        /// </summary>
        public static string HashCode(string str, string hashType = "MD5")
        {
            using (HashAlgorithm algorithm = HashAlgorithm.Create(hashType))
            {
                byte[] hash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty));
                return System.BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// 同名公共属性赋值：source的可读属性写入target的同名可写属性；类型不同时按Guid/枚举/可转换类型转换，转换不了的跳过
        /// </summary>
        public static void ToObject(object source, object target)
        {
            if (source == null || target == null) { return; }
            foreach (PropertyInfo sp in source.GetType().GetProperties())
            {
                PropertyInfo tp = target.GetType().GetProperty(sp.Name);
                if (tp == null || !tp.CanWrite || !sp.CanRead || sp.GetIndexParameters().Length > 0 || tp.GetSetMethod() == null) { continue; }
                object value = sp.GetValue(source, null);
                System.Type type = System.Nullable.GetUnderlyingType(tp.PropertyType) ?? tp.PropertyType;
                try
                {
                    if (value == null)
                    {
                        if (!tp.PropertyType.IsValueType || type != tp.PropertyType) { tp.SetValue(target, null, null); }
                        continue;
                    }
                    if (!type.IsInstanceOfType(value))
                    {
                        if (type == typeof(System.Guid)) { value = new System.Guid(value.ToString()); }
                        else if (type.IsEnum) { value = System.Enum.ToObject(type, System.Convert.ToInt32(value)); }
                        else if (type == typeof(string)) { value = value.ToString(); }
                        else if (value is System.IConvertible) { value = System.Convert.ChangeType(value is System.Enum ? (object)System.Convert.ToInt32(value) : value, type); }
                        else { continue; }
                    }
                    tp.SetValue(target, value, null);
                }
                catch (System.Exception)
                {
                    // 类型转换不了的属性保持默认值
                }
            }
        }
    }
}
