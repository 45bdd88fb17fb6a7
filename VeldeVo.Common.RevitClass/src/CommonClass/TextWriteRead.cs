using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Autodesk.Revit.DB;

namespace VeldeVo.Common.CommonClass
{
    /// <summary>
    /// 文本日志：一行一条（导出时的"编号|名称|原因"）。最后建立的一个为 instance，导出各处往里写
    /// </summary>
    public class TextWriteRead
    {
        public static TextWriteRead instance;
        private readonly string path;

        public TextWriteRead(string sPath)
        {
            path = sPath;
            instance = this;
        }

        public string FilePath { get { return path; } }

        /// <summary>
        /// 文件不存在时建立（含目录）
        /// </summary>
        public void CreateText()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (!File.Exists(path))
            {
                File.WriteAllText(path, "", Encoding.UTF8);
            }
        }

        public void Clear()
        {
            File.WriteAllText(path, "", Encoding.UTF8);
        }

        public void AddLine(string sLine)
        {
            File.AppendAllText(path, sLine + Environment.NewLine, Encoding.UTF8);
        }

        public List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
        }
    }

    /// <summary>
    /// 计时：各段代码的用时
    /// </summary>
    public class CodeWatch
    {
        private readonly Stopwatch watch = Stopwatch.StartNew();
        public long ElapsedMilliseconds { get { return watch.ElapsedMilliseconds; } }
    }

    /// <summary>
    /// 按名称计时：Start 与 End 成对，End 时把用时写入日志
    /// </summary>
    public class TimeLog
    {
        private static readonly TimeLog timeLog = new TimeLog();
        private readonly Dictionary<string, Stopwatch> watches = new Dictionary<string, Stopwatch>();

        public static TimeLog Instance()
        {
            return timeLog;
        }

        public void Start(string sName)
        {
            lock (watches)
            {
                watches[sName] = Stopwatch.StartNew();
            }
        }

        /// <summary>
        /// 没有对应的 Start 时什么也不做
        /// </summary>
        public void End(string sName)
        {
            Stopwatch sw;
            lock (watches)
            {
                if (!watches.TryGetValue(sName, out sw))
                {
                    return;
                }
                watches.Remove(sName);
            }
            LogClass.GetInstance("").AddLog(string.Format("{0}: {1} ms", sName, sw.ElapsedMilliseconds));
        }
    }

    /// <summary>
    /// 数据库位置：工程库 project.pmdb 在模型所在目录；系统库在程序上一级目录的 SysData 下
    /// </summary>
    public static class ConfigPathManager
    {
        public static string SysdataDBBase = Path.Combine(ApplicationPath.GetParentPathOfCurrent, "SysData", "sysdata.pmdb");

        public static string GetCurProjectDB(Document doc)
        {
            return Path.Combine(Path.GetDirectoryName(doc.PathName), "project.pmdb");
        }
    }
}
