using System.Reflection;

namespace VeldeVo.Common.Ext
{
    public static class ExtObject
    {
        /// <summary>
        /// 按名称读取对象的公共属性值；对象为空或没有该属性时返回null
        /// </summary>
        public static object GetPropertyValue(this object obj, string propertyName)
        {
            if (obj == null || string.IsNullOrEmpty(propertyName)) { return null; }
            PropertyInfo p = obj.GetType().GetProperty(propertyName);
            return p == null ? null : p.GetValue(obj, null);
        }
    }
}
