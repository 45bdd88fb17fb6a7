using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// INI文件读写（托管实现，Mono下也能运行）。
    /// 节点名和键名不区分大小写；每次写入立即保存到文件。
    /// </summary>
    public class IniFile : IDisposable
    {
        private static readonly object Lock = new object();
        private readonly string _fileName;

        public IniFile(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// 读取键值，节点或键不存在时返回默认值
        /// </summary>
        public string ReadString(string section, string key, string defaultValue)
        {
            var lines = ReadLines();
            int row = FindKey(lines, FindSection(lines, section), key);
            return row < 0 ? defaultValue : lines[row].Substring(lines[row].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 读取节点下的全部键名（按文件中的顺序），节点不存在时为空列表
        /// </summary>
        public List<string> ReadSection(string section)
        {
            var lines = ReadLines();
            int start = FindSection(lines, section);
            var keys = new List<string>();
            if (start < 0)
            {
                return keys;
            }
            for (int i = start + 1; i < SectionEnd(lines, start); i++)
            {
                int pos = lines[i].IndexOf('=');
                if (pos > 0 && !lines[i].TrimStart().StartsWith(";"))
                {
                    keys.Add(lines[i].Substring(0, pos).Trim());
                }
            }
            return keys;
        }

        /// <summary>
        /// 写入键值，节点或键不存在时新增
        /// </summary>
        public void WriteString(string section, string key, string value)
        {
            lock (Lock)
            {
                var lines = ReadLines();
                int start = FindSection(lines, section);
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int row = FindKey(lines, start, key);
                if (row >= 0)
                {
                    lines[row] = key + "=" + value;
                }
                else
                {
                    int end = SectionEnd(lines, start);
                    while (end > start + 1 && lines[end - 1].Trim() == string.Empty)
                    {
                        end--;
                    }
                    lines.Insert(end, key + "=" + value);
                }
                string dir = Path.GetDirectoryName(Path.GetFullPath(_fileName));
                Directory.CreateDirectory(dir);
                File.WriteAllLines(_fileName, lines, Encoding.UTF8);
            }
        }

        public void Dispose()
        {
        }

        private List<string> ReadLines()
        {
            lock (Lock)
            {
                return File.Exists(_fileName) ? File.ReadAllLines(_fileName, Encoding.Default).ToList() : new List<string>();
            }
        }

        private static int FindSection(List<string> lines, string section)
        {
            return lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static int SectionEnd(List<string> lines, int start)
        {
            int end = lines.FindIndex(start + 1, l => l.TrimStart().StartsWith("["));
            return end < 0 ? lines.Count : end;
        }

        private static int FindKey(List<string> lines, int start, string key)
        {
            if (start < 0)
            {
                return -1;
            }
            for (int i = start + 1; i < SectionEnd(lines, start); i++)
            {
                int pos = lines[i].IndexOf('=');
                if (pos > 0 && string.Equals(lines[i].Substring(0, pos).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
