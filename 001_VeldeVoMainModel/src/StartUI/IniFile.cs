using System;
using System.Collections;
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
        /// <summary>
        /// Each instance is bound to one path. Constructing one creates an empty file when none
        /// exists, even for read-only use.
        /// </summary>
        private string _FileName;

        // 采用线程锁的方式
        private static object _lock = new object();
        private static IniFile instance = null;
        /// <summary>
        /// Returns the first instance ever created, and later calls ignore fileName. The double
        /// check under the lock keeps it to one instance.
        /// </summary>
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
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileStringA(string segName, string keyName, string sDefault, StringBuilder buffer, int nSize, string fileName);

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
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSectionA(string segName, StringBuilder buffer, int nSize, string fileName);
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
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileSectionA(string segName, string sValue, string fileName);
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
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileStringA(string segName, string keyName, string sValue, string fileName);

        /// <summary>
        /// 读INI文件，返回NAme中所有节点名称
        /// </summary>
        /// <param name="lpszReturnBuffer">存放节点名称的内存地址，节点之间用\0分割 </param>
        /// <param name="nSize">内存大小（characters）</param>
        /// <param name="lpFileName">Initialization (.ini) file名称</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSectionNamesA(Byte[] buffer, int iLen, string fileName);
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
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool WritePrivateProfileSection(string lpAppName, string lpString, string lpFileName);
        /// <summary>
        /// items holds '\0'-separated "key=value" pairs and replaces the section's existing keys.
        /// Empty arguments throw before the call.
        /// </summary>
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
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
        ///PrivateProfileHelper.INIWriteValue("config_section_name", "keyname", "value")
        public bool INIWriteValue(string section, string key, string value)
        {
            // An empty section or key, or a null value, throws. An empty string value is written
            // as given.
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
            // Values longer than 65534 characters are cut off. A missing key reads as "" because
            // of the empty default.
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
                // Missing, empty or non-numeric values give -1, so a stored -1 cannot be told
                // apart from a missing key.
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
                // Follows the same rule as ReadInt, but in 64 bits.
                return Int64.Parse(ReadString(Section, Key));
            }
            catch
            {
                return Int64.Parse("-1");
            }
        }

        public virtual byte ReadByte(string Section, string Key)
        {
            try
            {
                // Missing or out-of-range values, e.g. "300", give 0.
                return byte.Parse(ReadString(Section, Key));
            }
            catch
            {
                return byte.Parse("0");
            }
        }

        public virtual float ReadFloat(string Section, string Key)
        {
            try
            {
                // Parsed with the current culture. Failures give -1.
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
                // Parsed with the current culture. Failures give -1.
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
                return DateTime.Parse("0-0-0");
            }
        }

        public virtual bool ReadBool(string Section, string Key)
        {
            try
            {
                // Only "true" or "false" in any case parses. Anything else, including "1", gives
                // false.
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
            if (Value != null)
            {
                WritePrivateProfileStringA(Section, Key, Value.ToString(), _FileName);
            }
            else
            {
                // Passing null to the API deletes the key.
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
            // A null string deletes the whole section.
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
            // A section that exists but has no keys counts as absent.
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
            // A key with an empty or blank value counts as missing.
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
            // On an existing section, this replaces its keys with none.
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
                    // Each '\0' ends one name, and iflag marks where the next one starts. Blank
                    // names are dropped.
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
            // File.Create empties an existing file, so calling this on an existing INI clears it.
            // Close releases the handle at once so the profile API can open the file.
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
