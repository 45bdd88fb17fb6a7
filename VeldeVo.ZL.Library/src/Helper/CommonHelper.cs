using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace VeldeVo.ZL.Library.Helper
{
    /// <summary>
    /// 通用帮助方法
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// 按分隔符拆分字符串，去掉空项；原串为空时返回空列表
        /// </summary>
        public static List<string> SplitString(string origStr, string separator)
        {
            if (string.IsNullOrEmpty(origStr))
            {
                return new List<string>();
            }
            return origStr.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// 是否为整数（可带负号）
        /// </summary>
        public static bool IsNumber(string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str.Trim(), @"^-?\d+$");
        }

        /// <summary>
        /// 是否能转换为小数
        /// </summary>
        public static bool IsStrDouble(string str)
        {
            return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// 搜索匹配：关键字按空格分成多个词，每个词都出现在文本中（不区分大小写）才算匹配；关键字为空时全部匹配
        /// </summary>
        public static bool IsContainKeyWord(string keyWord, string value)
        {
            if (string.IsNullOrWhiteSpace(keyWord))
            {
                return true;
            }
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            return keyWord.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .All(word => value.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// 模板包版本号：整数 主*10000+次*100+修订 转为 "主.次.修订"
        /// </summary>
        public static string ParsePackVersion(int version)
        {
            return string.Format("{0}.{1}.{2}", version / 10000, version / 100 % 100, version % 100);
        }

        /// <summary>
        /// 模板包版本号："主.次.修订" 转为整数；整数文本原样返回，无法识别时为0
        /// </summary>
        public static int ParsePackVersion(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return 0;
            }
            var parts = version.Trim().TrimStart('V', 'v').Split('.');
            if (parts.Length == 1)
            {
                return int.TryParse(parts[0], out int plain) ? plain : 0;
            }
            int result = 0;
            for (int i = 0; i < 3; i++)
            {
                int part = 0;
                if (i < parts.Length && !int.TryParse(parts[i], out part))
                {
                    return 0;
                }
                result = result * 100 + part;
            }
            return result;
        }

        /// <summary>
        /// 计算文本中由start/end括起的序列表达式（只处理最内层，不含嵌套括号的部分），
        /// 如 "A-{001+2}" 得 "A-003"：结果按第一个数字的位数补零。不能计算的部分保持原样。
        /// </summary>
        /// <param name="start">起始括号</param>
        /// <param name="startIndex">开始查找的位置</param>
        /// <param name="content">文本</param>
        /// <param name="end">结束括号</param>
        public static string AnalysisSequenceString(string start, int startIndex, string content, string end)
        {
            if (string.IsNullOrEmpty(content) || startIndex >= content.Length)
            {
                return content;
            }
            string head = content.Substring(0, startIndex);
            string pattern = Regex.Escape(start) + "([^" + Regex.Escape(start + end) + "]*)" + Regex.Escape(end);
            string body = Regex.Replace(content.Substring(startIndex), pattern, m =>
            {
                string expr = m.Groups[1].Value.Trim();
                try
                {
                    double value = Convert.ToDouble(new DataTable().Compute(expr, null), CultureInfo.InvariantCulture);
                    var first = Regex.Match(expr, @"^\d+");
                    string text = value.ToString(CultureInfo.InvariantCulture);
                    return first.Success && value >= 0 && value == System.Math.Floor(value) ? text.PadLeft(first.Value.Length, '0') : text;
                }
                catch (Exception)
                {
                    return m.Value;
                }
            });
            return head + body;
        }
    }
}
