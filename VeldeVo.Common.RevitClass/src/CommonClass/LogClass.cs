using System;
using System.IO;
using System.Text;

namespace VeldeVo.Common.CommonClass
{
    /// <summary>
    /// 日志：按天写入日志目录下的 yyyyMMdd.log
    /// </summary>
    public class LogClass
    {
        private static LogClass instance;
        private readonly string logDir;
        private readonly object sync = new object();

        public LogClass(string sLogDir)
        {
            logDir = string.IsNullOrEmpty(sLogDir) ? Path.Combine(Path.GetTempPath(), "PMLOG") : sLogDir;
        }

        /// <summary>
        /// 共用的日志；目录为空时用临时目录下的 PMLOG。目录只在第一次取时起作用
        /// </summary>
        public static LogClass GetInstance(string sLogDir)
        {
            if (instance == null)
            {
                instance = new LogClass(sLogDir);
            }
            return instance;
        }

        public string LogFile
        {
            get { return Path.Combine(logDir, DateTime.Now.ToString("yyyyMMdd") + ".log"); }
        }

        /// <summary>
        /// 写一行日志；bWithTime 为真时行首加时间。写不进去时不影响调用者
        /// </summary>
        public void AddLog(string sInfo, bool bWithTime = true)
        {
            try
            {
                lock (sync)
                {
                    Directory.CreateDirectory(logDir);
                    string line = bWithTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + sInfo : sInfo;
                    File.AppendAllText(LogFile, line + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
