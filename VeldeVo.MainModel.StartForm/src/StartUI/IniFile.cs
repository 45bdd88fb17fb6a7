/*
 * Managed replacement for the Windows private-profile ini functions: each read loads the file as a
 * list of lines, and each write loads, edits and rewrites the whole file through ChangeLines. The
 * private methods keep the native names and buffer conventions (sizes that count a terminator,
 * '\0'-separated lists), while the public methods wrap them with typed parsing and fallback
 * values. All file access goes through one static lock shared by every instance, and section and
 * key names are matched case-insensitively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace VeldeVo.MainModel.StartUI
{
    //
    // ini配置文件相关操作
    //
    public class IniFile
    {
        private string _FileName;

        // 采用线程锁的方式
        private static object _lock = new object();
        /// <summary>
        /// Only the file name of the first GetInstance call is used; later calls return that same
        /// instance whatever name they pass.
        /// </summary>
        private static IniFile instance = null;
        public static IniFile GetInstance(string fileName)
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new IniFile(fileName);
                    }
                }
            }
            return instance;
        }
        /// <summary>
        /// 类的构造函数，传递INI文件的路径和文件名
        /// </summary>
        /// <param name="FileName">INI文件路径和文件名</param>
        public IniFile(string FileName)
        {
            _FileName = FileName;
            // Constructing an IniFile for a missing path creates an empty file there.
            if (!FileExists())
            {
                CreateFile();
            }
        }

        #region INI文件读取操作有关的声明
        /// <summary>
        /// 读INI文件指定
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="def">值</param>
        /// <param name="retVal">stringbulider对象</param>
        /// <param name="size">字节大小</param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        private static int GetPrivateProfileStringA(string segName, string keyName, string sDefault, StringBuilder buffer, int nSize, string fileName)
        {
            // The default is returned when the section or the key is missing; the file is parsed
            // afresh on every call.
            string value = sDefault;
            List<string> lines = ReadLines(fileName, out _);
            int start = FindSection(lines, segName);
            int row = start < 0 ? -1 : FindKey(lines, start, keyName);
            if (row >= 0)
            {
                // The value is everything after the first '=', trimmed; one pair of surrounding
                // double quotes is removed, e.g. name = "a b" yields a b.
                value = lines[row].Substring(lines[row].IndexOf('=') + 1).Trim();
                if (value.Length > 1 && value[0] == '"' && value[value.Length - 1] == '"') { value = value.Substring(1, value.Length - 2); }
            }
            // Mirrors a native buffer of nSize characters including the terminator: at most nSize
            // - 1 characters are kept, so ReadString's 65535 allows 65534.
            value = value.Length < nSize ? value : value.Substring(0, nSize - 1);
            buffer.Clear().Append(value);
            return value.Length;
        }

        /// <summary>
        /// 读INI文件指定
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="def">值</param>
        /// <param name="retVal">stringbulider对象</param>
        /// <param name="size">字节长度</param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        private static int GetPrivateProfileSectionA(string segName, StringBuilder buffer, int nSize, string fileName)
        {
            List<string> lines = ReadLines(fileName, out _);
            int start = FindSection(lines, segName);
            // Collects every non-blank line between the header and the next '[' line, joined with
            // '\0'; a missing section gives an empty string.
            string items = start < 0 ? "" : string.Join("\0", lines.GetRange(start + 1, SectionEnd(lines, start) - start - 1).Where(x => x.Trim() != ""));
            buffer.Clear().Append(items.Length < nSize ? items : items.Substring(0, nSize - 1));
            return buffer.Length;
        }
        #endregion

        #region INI文件写入操作有关的声明
        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="lpApplicationName">.INI文件中的一个段落名</param>
        /// <param name="lpKeyName">lpApplicationName 中的关键词</param>
        /// <param name="lpString">关键词的值</param>
        /// <param name="lpFileName">.INI文件名</param>
        /// <returns></returns>
        private static int WritePrivateProfileSectionA(string segName, string sValue, string fileName)
        {
            return ChangeLines(fileName, lines =>
            {
                int start = FindSection(lines, segName);
                // The old section, header included, is removed first, so a null sValue deletes it
                // and any other value replaces all its entries.
                if (start >= 0) { lines.RemoveRange(start, SectionEnd(lines, start) - start); }
                if (sValue != null)
                {
                    // The header goes back at the section's old position, or at the end when it
                    // did not exist, and the entries follow right after it; "a=1\0b=2" becomes the
                    // lines a=1 and b=2, and empty pieces are dropped.
                    lines.Insert(start < 0 ? lines.Count : start, "[" + segName + "]");
                    lines.InsertRange((start < 0 ? lines.Count - 1 : start) + 1, sValue.Split('\0').Where(x => x != ""));
                }
            });
        }
        #endregion

        #region ini安据类型读取定义的方法
        /// <summary>
        /// 写INI文件。
        /// </summary>
        /// <param name="lpApplicationName">.INI文件中的一个段落名。</param>
        /// <param name="lpKeyName">lpApplicationName 中的关键词。</param>
        /// <param name="lpString">关键词的值。</param>
        /// <param name="lpFileName">.INI文件名。</param>
        /// <returns></returns>
        private static int WritePrivateProfileStringA(string segName, string keyName, string sValue, string fileName)
        {
            return ChangeLines(fileName, lines =>
            {
                int start = FindSection(lines, segName);
                // Deleting a key from a missing section changes nothing, yet ChangeLines still
                // rewrites the file.
                if (start < 0 && sValue == null) { return; }
                if (start < 0)
                {
                    // A missing section is appended at the end of the file before the key is
                    // looked up.
                    lines.Add("[" + segName + "]");
                    start = lines.Count - 1;
                }
                int row = FindKey(lines, start, keyName);
                // A null value removes the key line; an existing key is rewritten as key=value,
                // losing any original spacing or quotes.
                if (sValue == null) { if (row >= 0) { lines.RemoveAt(row); } }
                else if (row >= 0) { lines[row] = keyName + "=" + sValue; }
                else
                {
                    int end = SectionEnd(lines, start);
                    // New keys go before the section's trailing blank lines, e.g.
                    // ["[A]","x=1","","[B]"] plus y=2 becomes ["[A]","x=1","y=2","","[B]"],
                    // keeping the blank separator.
                    while (end > start + 1 && lines[end - 1].Trim() == "") { end--; }
                    lines.Insert(end, keyName + "=" + sValue);
                }
            });
        }

        /// <summary>
        /// 读INI文件，返回NAme中所有节点名称
        /// </summary>
        /// <param name="lpszReturnBuffer">存放节点名称的内存地址，节点之间用\0分割 </param>
        /// <param name="nSize">内存大小（characters）</param>
        /// <param name="lpFileName">Initialization (.ini) file名称</param>
        /// <returns></returns>
        private static int GetPrivateProfileSectionNamesA(Byte[] buffer, int iLen, string fileName)
        {
            // Every trimmed line of the form [name] contributes name followed by '\0', encoded
            // with Encoding.Default; the copy is cut at iLen bytes.
            byte[] names = Encoding.Default.GetBytes(string.Concat(ReadLines(fileName, out _).Select(x => x.Trim())
                .Where(x => x.StartsWith("[") && x.EndsWith("]")).Select(x => x.Substring(1, x.Length - 2) + "\0")));
            int nLen = Math.Min(names.Length, iLen);
            Array.Copy(names, buffer, nLen);
            return nLen;
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// 写内容到指定部分
        /// PrivateProfileHelper.INIWriteItems("config_section_name", "keyname=something")dll方法， 
        ///  https://msdn.microsoft.com/en-us/library/windows/desktop/ms688066(v=vs.85).aspx 
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="items">节点键值对</param>
        /// <returns></returns>
        private static bool WritePrivateProfileSection(string lpAppName, string lpString, string lpFileName)
        {
            // ChangeLines always returns 1, so this wrapper and WritePrivateProfileString return
            // true unless an exception is thrown.
            return WritePrivateProfileSectionA(lpAppName, lpString, lpFileName) != 0;
        }
        public bool INIWriteItems(string section, string items)
        {
            if (string.IsNullOrEmpty(section))
            {
                throw new ArgumentException("必须指定节点名称", "section");
            }

            if (string.IsNullOrEmpty(items))
            {
                throw new ArgumentException("必须指定键值对", "items");
            }

            // items uses the '\0'-separated form, e.g. "k1=v1\0k2=v2", and replaces all existing
            // entries of the section.
            return WritePrivateProfileSection(section, items, _FileName);
        }

        /// <summary>
        /// 写内容到指定部分
        /// PrivateProfileHelper.INIWriteValue("config_section_name", "keyname", "value")
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        private static bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName)
        {
            return WritePrivateProfileStringA(lpAppName, lpKeyName, lpString, lpFileName) != 0;
        }
        ///PrivateProfileHelper.INIWriteValue("config_section_name", "keyname", "value")
        public bool INIWriteValue(string section, string key, string value)
        {
            if (string.IsNullOrEmpty(section))
            {
                throw new ArgumentException("必须指定节点名称", "section");
            }

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("必须指定键名称", "key");
            }

            if (value == null)
            {
                throw new ArgumentException("值不能为null", "value");
            }

            return WritePrivateProfileString(section, key, value, _FileName);
        }

        /// <summary>
        /// 读指定Section的name节点
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">节点key</param>
        /// <returns></returns>
        public string ReadString(string Section, string Key)
        {
            // A missing key reads as an empty string because the default passed is "".
            StringBuilder temp = new StringBuilder(65535);
            GetPrivateProfileStringA(Section, Key, "", temp, temp.Capacity, _FileName);
            return temp.ToString();
        }
        /// <summary>
        /// 读指定Section的name节点，整形数返回一个整数。如果没有指定的字符串INI文件中，删除空字符串返回默认值
        /// </summary>
        /// <param name="Section">区域名称.</param>
        /// <param name="Key">关键词</param>
        /// <returns>指定名称的整数</returns>
        public virtual int ReadInt(string Section, string Key)
        {
            try
            {
                // Any parse failure, including the empty string of a missing key, returns -1,
                // which cannot be told apart from a stored -1.
                return int.Parse(ReadString(Section, Key));
            }
            catch
            {
                return -1;
            }
        }

        //
        // 从Ini文件中 按照指定的Section 和 键 返回字符串
        // 整形数返回一个整数。如果没有指定的字符串INI文件中，删除空字符串返回默认值
        //
        public virtual Int64 ReadLong(string Section, string Key)
        {
            try
            {
                return Int64.Parse(ReadString(Section, Key));
            }
            catch
            {
                return Int64.Parse("-1");
            }
        }

        /// <summary>
        /// Non-numeric values and values outside 0 to 255 return 0.
        /// </summary>
        public virtual byte ReadByte(string Section, string Key)
        {
            try
            {
                return byte.Parse(ReadString(Section, Key));
            }
            catch
            {
                return byte.Parse("0");
            }
        }

        /// <summary>
        /// float, double and DateTime parsing uses the current culture, so a decimal separator that
        /// culture does not expect makes the read fall back.
        /// </summary>
        public virtual float ReadFloat(string Section, string Key)
        {
            try
            {
                return float.Parse(ReadString(Section, Key));
            }
            catch
            {
                return float.Parse("-1");
            }
        }

        public virtual double ReadDouble(string Section, string Key)
        {
            try
            {
                return double.Parse(ReadString(Section, Key));
            }
            catch
            {
                return double.Parse("-1");
            }
        }

        public virtual DateTime ReadDateTime(string Section, string Key)
        {
            try
            {
                return DateTime.Parse(ReadString(Section, Key));
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        public virtual bool ReadBool(string Section, string Key)
        {
            try
            {
                return bool.Parse(ReadString(Section, Key));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="Section">节点名称</param>
        /// <param name="Key">节点键</param>
        /// <param name="Value">节点值</param>
        public void Write(string Section, string Key, object Value)
        {
            // A null Value removes the key instead of writing an empty value; other values are
            // stored via ToString.
            if (Value != null)
            {
                WritePrivateProfileStringA(Section, Key, Value.ToString(), _FileName);
            }
            else
            {
                WritePrivateProfileStringA(Section, Key, null, _FileName);
            }
        }

        /// <summary>
        /// 删除某个节点值
        /// </summary>
        /// <param name="Section">节点名称</param>
        public void DeleteKey(string Section, string Key)
        {
            Write(Section, Key, null);
        }

        /// <summary>
        /// 删除一个节点（Section）
        /// </summary>  
        /// <param name="Section">要删除的节点名称</param>
        public void DeleteSection(string Section)
        {
            WritePrivateProfileSectionA(Section, null, _FileName);
        }


        /// <summary>
        /// 判断某ini文件是否有指定Section
        /// </summary>
        /// <param name="Section">节点</param>
        /// <returns></returns>
        public bool SectionExists(string Section)
        {
            StringBuilder temp = new StringBuilder(65535);
            GetPrivateProfileSectionA(Section, temp, temp.Capacity, _FileName);
            // A section that exists but holds only blank lines reports false, the same as a
            // missing one.
            if (temp.ToString().Trim() == "")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断节点是否存键
        /// </summary>
        public bool ValueExits(string Section, string Key)
        {
            // A key whose value is blank is treated as absent.
            if (ReadString(Section, Key).Trim() == "")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 新增一个指定名称的节点
        /// </summary>
        /// <param name="Section">以ini文件方式读写 没有则新增</param>
        public void AddSection(string Section)
        {
            // Passing "" leaves only the header, so calling this on an existing section removes
            // its entries.
            WritePrivateProfileSectionA(Section, "", _FileName);
        }


        /// <summary>
        /// 从Ini文件中，返回所有的Section的集合
        /// </summary>
        /// <returns></returns>
        public ArrayList ReadSections()
        {
            int MAX_BUFFER = 65535;//定义足够大的内存
            byte[] buffer = new byte[MAX_BUFFER];
            //第返回内存大小
            int sectionLen = GetPrivateProfileSectionNamesA(buffer, buffer.GetUpperBound(0), _FileName);
            int icounter, iflag;
            ArrayList sectionList = new ArrayList();
            if (sectionLen > 0)
            {
                icounter = 0;
                iflag = 0;
                icounter = 0;
                //.把内存中锁有的字符串遍历出来放到集合
                for (int i = 0; i < sectionLen; i++)
                {
                    // Each '\0' ends one name; since every name is followed by '\0', the last one
                    // is also collected, and blank names are skipped.
                    if (buffer[i] == 0)
                    {
                        string temp = Encoding.Default.GetString(buffer, iflag, i - iflag).Trim();
                        iflag = i + 1;
                        if (temp != "")
                        {
                            sectionList.Add(temp);
                        }
                        continue;
                    }
                }
            }
            return sectionList;
        }


        #endregion


        #region 托管的INI读写（代替kernel32的PrivateProfile函数，Mono下也能运行）
        // 读出全部行；文件带BOM时记下其编码，写回时沿用
        private static List<string> ReadLines(string fileName, out Encoding encoding)
        {
            List<string> lines = new List<string>();
            encoding = Encoding.Default;
            lock (_lock)
            {
                // A missing file reads as no lines, with Encoding.Default kept for a later write.
                if (!File.Exists(fileName)) { return lines; }
                // The third argument turns on byte-order-mark detection; CurrentEncoding after
                // reading reports the detected encoding, which ChangeLines reuses when writing
                // back.
                using (StreamReader reader = new StreamReader(fileName, Encoding.Default, true))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) { lines.Add(line); }
                    encoding = reader.CurrentEncoding;
                }
            }
            return lines;
        }

        // 读、改、写在同一把锁内，多个线程同时写也不会丢值
        private static int ChangeLines(string fileName, Action<List<string>> change)
        {
            // C# lock is re-entrant on the same thread, so ReadLines taking _lock again inside
            // this block does not deadlock; holding it across read, change and write keeps
            // concurrent writers from overwriting each other's edits.
            lock (_lock)
            {
                Encoding encoding;
                List<string> lines = ReadLines(fileName, out encoding);
                change(lines);
                File.WriteAllLines(fileName, lines, encoding);
            }
            return 1;
        }

        // 节点名和键名不区分大小写
        private static int FindSection(List<string> lines, string segName)
        {
            // Returns the first header that matches after trimming; a later section with the same
            // name is never reached.
            return lines.FindIndex(x => string.Equals(x.Trim(), "[" + segName + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static int SectionEnd(List<string> lines, int start)
        {
            // A section ends at the next line starting with '[' after leading spaces, or at the
            // end of the file.
            int end = lines.FindIndex(start + 1, x => x.TrimStart().StartsWith("["));
            return end < 0 ? lines.Count : end;
        }

        private static int FindKey(List<string> lines, int start, string keyName)
        {
            int end = SectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                int nPos = lines[i].IndexOf('=');
                // Only lines with '=' after at least one character count, so a line starting with
                // '=' is never taken as a key; the first match wins.
                if (nPos > 0 && string.Equals(lines[i].Substring(0, nPos).Trim(), keyName, StringComparison.OrdinalIgnoreCase)) { return i; }
            }
            return -1;
        }
        #endregion


        #region 文件操作

        public void DeleteFile()
        {
            if (FileExists())
            {
                File.Delete(_FileName);
            }
        }

        ///创建指定INI文件
        public void CreateFile()
        {
            // File.Create truncates an existing file, so calling this on a file that already
            // exists empties it.
            File.Create(_FileName).Close();
        }



        /// <summary>
        /// 是否存在该INI文件
        /// </summary>
        /// <returns></returns>
        public bool FileExists()
        {
            return File.Exists(_FileName);
        }
        #endregion
    }
}
