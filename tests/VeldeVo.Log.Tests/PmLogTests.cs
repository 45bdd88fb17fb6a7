using System;
using System.IO;
using System.Threading;
using VeldeVo.Log;
using Xunit;

namespace VeldeVo.Log.Tests
{
    public class PmLogTests
    {
        [Fact]
        public void WritesAtTheAskedLevelAndSkipsLowerLevels()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string logFile = Path.Combine(dir, "pmlog-test.txt");
            File.Delete(logFile);
            // The helper reads log4net.config beside its assembly: a file appender at INFO.
            File.WriteAllText(Path.Combine(dir, "log4net.config"),
                "<log4net><appender name=\"f\" type=\"log4net.Appender.FileAppender\"><file value=\"" + logFile + "\" />" +
                "<lockingModel type=\"log4net.Appender.FileAppender+MinimalLock\" />" +
                "<layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"%level %message%newline\" /></layout></appender>" +
                "<root><level value=\"INFO\" /><appender-ref ref=\"f\" /></root></log4net>");

            string heard = null;
            PmLog.Instance.LogEvent = (t, level, msg) => heard = level + ":" + msg;
            PmLog.Instance.Log(typeof(PmLogTests), ELogLevel.Warn, "disk {0} is full", "C");
            PmLog.Instance.Log(typeof(PmLogTests), ELogLevel.Debug, "hidden detail");

            string text = File.ReadAllText(logFile);
            Assert.Contains("WARN disk C is full", text);
            Assert.DoesNotContain("hidden detail", text);
            Assert.Equal("Debug:hidden detail", heard);
        }
    }
}
