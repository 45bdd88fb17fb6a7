using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VeldeVo.CloudCommon
{
    /// <summary>
    /// INI配置文件读写（托管实现）：[节]下的 键=值，节名与键名不区分大小写
    /// </summary>
    public class IniFileHelp
    {
        private readonly string _fileName;
        private static readonly object LockObj = new object();

        public IniFileHelp(string fileName)
        {
            _fileName = fileName;
        }

        private List<string> ReadLines()
        {
            return File.Exists(_fileName) ? new List<string>(File.ReadAllLines(_fileName, Encoding.UTF8)) : new List<string>();
        }

        /// <summary>
        /// 找到键所在行，没有时返回-1；sectionEnd返回该节最后一行之后的位置（无此节时为-1）
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) { sectionEnd = i + 1; }
                    continue;
                }
                if (!inSection) { continue; }
                if (line.Length > 0) { sectionEnd = i + 1; }
                int pos = line.IndexOf('=');
                if (pos > 0 && string.Equals(line.Substring(0, pos).Trim(), key, StringComparison.OrdinalIgnoreCase)) { return i; }
            }
            return -1;
        }

        public string GetString(string section, string key, string defaultValue)
        {
            lock (LockObj)
            {
                List<string> lines = ReadLines();
                int sectionEnd;
                int row = FindKey(lines, section, key, out sectionEnd);
                if (row < 0) { return defaultValue; }
                string line = lines[row];
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        public int GetInt32(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(section, key, null), out value) ? value : defaultValue;
        }

        public void WriteValue(string section, string key, object value)
        {
            lock (LockObj)
            {
                List<string> lines = ReadLines();
                int sectionEnd;
                int row = FindKey(lines, section, key, out sectionEnd);
                string text = key + "=" + Convert.ToString(value);
                if (row >= 0) { lines[row] = text; }
                else if (sectionEnd >= 0) { lines.Insert(sectionEnd, text); }
                else { lines.Add("[" + section + "]"); lines.Add(text); }
                File.WriteAllLines(_fileName, lines.ToArray(), new UTF8Encoding(false));
            }
        }
    }
}
