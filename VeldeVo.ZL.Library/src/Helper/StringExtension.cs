using System;
using System.Web.Script.Serialization;

namespace VeldeVo.ZL.Library.Helper
{
    /// <summary>
    /// 字符串扩展方法
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// 是否为JSON对象或数组文本
        /// </summary>
        public static bool IsJson(this string str)
        {
            string text = str?.Trim() ?? string.Empty;
            if (!(text.StartsWith("{") && text.EndsWith("}")) && !(text.StartsWith("[") && text.EndsWith("]")))
            {
                return false;
            }
            try
            {
                new JavaScriptSerializer().DeserializeObject(text);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
