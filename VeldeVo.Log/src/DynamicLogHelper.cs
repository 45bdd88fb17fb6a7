/*
 * Wraps log4net so that callers log through one object, passing the Type that names the logger on
 * each call. A constructor loads the XML configuration, either from a given path or from
 * log4net.config found next to the assembly or in the working directory. Each level method gets
 * the logger for that type and writes the message or exception, then hands a text copy to the
 * optional LogEvent delegate through InnerLogHandle. The Log overloads pick the level method from
 * an ELogLevel, and the format overloads run string.Format before taking the plain-message path.
 * LoadFileAppender is a separate call that adds a UTF-8 file appender.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace VeldeVo.Log
{
    /// <summary>
    /// 动态日志类
    /// </summary>
    public class DynamicLogHelper
    {
        /// <summary>
        /// 自定义记录日志事件
        /// </summary>
        public  LogEventHandle LogEvent;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="configName"></param>
        public DynamicLogHelper(string configName)
        {
            //根据日志文件创建日志记录器
            XmlConfigurator.ConfigureAndWatch(new FileInfo(configName));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DynamicLogHelper()
        {
            //获取应用程序目录
            string currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // If the assembly location has no directory, logPath stays empty, fails the
            // File.Exists check below and falls back to the bare name.
            string logPath = string.Empty;
            if (currentDir != null)
            {
                logPath = Path.Combine(currentDir, "log4net.config");
            }
            //如果路径不存在则使用默认：log4net.config
            if (!File.Exists(logPath))
            {
                // A bare file name resolves against the process's current working directory, which
                // can differ from the assembly directory checked above.
                logPath = "log4net.config";
            }
            //根据路径创建日志记录器
            XmlConfigurator.ConfigureAndWatch(new FileInfo(logPath));
        }

        /// <summary>
        /// Every level method calls this after the log4net write, so subscribers see each entry in
        /// the same order it was logged.
        /// </summary>
        private void InnerLogHandle(Type t,ELogLevel level, string content)
        {
            // With no subscribers attached, the method returns without doing anything else.
            if (LogEvent == null)
            {
                return;
            }
            // Any exception a handler throws is swallowed here, so a failing subscriber never
            // breaks the caller's logging call. With several handlers attached, a throw stops the
            // handlers after it.
            try
            {
                LogEvent(t,level, content);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// 根据日志等级来记录日志
        /// </summary>
        /// <param name="t"></param>
        /// <param name="level"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void Log(Type t,ELogLevel level, string format, params object[] args)
        {
            // A value outside the five defined levels falls to default, so nothing is logged and
            // no event is raised.
            switch (level)
            {
                case ELogLevel.Debug:
                    Debug(t,format, args);
                    break;
                case ELogLevel.Info:
                    Info(t, format, args);
                    break;
                case ELogLevel.Warn:
                    Warn(t, format, args);
                    break;
                case ELogLevel.Error:
                    Error(t, format, args);
                    break;
                case ELogLevel.Fatal:
                    Fatal(t,format, args);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 根据日志等级来记录日志
        /// </summary>
        /// <param name="t"></param>
        /// <param name="level"></param>
        /// <param name="msg"></param>
        public void Log(Type t,ELogLevel level, string msg)
        {
            // The dispatch matches the format overload, but the message is used as given, so
            // braces in it are never parsed.
            switch (level)
            {
                case ELogLevel.Debug:
                    Debug(t,msg);
                    break;
                case ELogLevel.Info:
                    Info(t,msg);
                    break;
                case ELogLevel.Warn:
                    Warn(t,msg);
                    break;
                case ELogLevel.Error:
                    Error(t,msg);
                    break;
                case ELogLevel.Fatal:
                    Fatal(t,msg);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据日志等级来记录日志
        /// </summary>
        /// <param name="t"></param>
        /// <param name="level"></param>
        /// <param name="ex"></param>
        public void Log(Type t,ELogLevel level, Exception ex)
        {
            // The exception overloads each pass a fixed word as the log4net message and the
            // exception as its exception argument.
            switch (level)
            {
                case ELogLevel.Debug:
                    Debug(t,ex);
                    break;
                case ELogLevel.Info:
                    Info(t,ex);
                    break;
                case ELogLevel.Warn:
                    Warn(t,ex);
                    break;
                case ELogLevel.Error:
                    Error(t,ex);
                    break;
                case ELogLevel.Fatal:
                    Fatal(t,ex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="ex"></param>
        public void Error(Type t , Exception ex)
        {
            // log4net returns the logger named after the type's full name. That name is printed by
            // %logger and decides which configured logger rules filter the entry.
            ILog log = LogManager.GetLogger(t);
            // Subscribers get only ex.Message, while the log4net output also carries the
            // exception's type and stack trace. A null ex throws at ex.Message, after log4net has
            // been called.
            log.Error("Error",ex);
            InnerLogHandle(t,ELogLevel.Error, ex.Message);
        }

        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public void Error(Type t, string format, params object[] args)
        {
            // string.Format throws FormatException when a placeholder has no matching argument.
            // For example, "{1}" with one argument fails, so nothing is logged and no event is
            // raised.
            Error(t, string.Format(format, args));
        }

        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="msg"></param>
        public void Error(Type t, string msg)
        {
            ILog log = LogManager.GetLogger(t);
            log.Error(msg);
            // The event is raised even when log4net's level threshold drops the entry, so
            // subscribers also see messages that the configured appenders filter out.
            InnerLogHandle(t, ELogLevel.Error, msg);
        }

        /// <summary>
        /// 致命
        /// </summary>
        /// <param name="msg"></param>
        public void Fatal(Type t, string msg)
        {
            ILog log = LogManager.GetLogger(t);
            log.Fatal(msg);
            InnerLogHandle(t, ELogLevel.Fatal, msg);
        }
        /// <summary>
        /// 致命
        /// </summary>
        /// <param name="t"></param>
        /// <param name="ex"></param>
        public void Fatal(Type t, Exception ex)
        {
            ILog log = LogManager.GetLogger(t);
            // The word "Fatal" is the message text, and the exception travels as the exception
            // argument.
            log.Fatal("Fatal", ex);
            InnerLogHandle(t, ELogLevel.Fatal, ex.Message);
        }
        /// <summary>
        /// 致命
        /// </summary>
        /// <param name="msg"></param>
        public void Fatal(Type t, string format, params object[] args)
        {
            // This goes through Fatal(Type, string), so the formatted text is logged and then sent
            // to subscribers.
            Fatal(t, string.Format(format, args));
        }

        /// <summary>
        /// 消息
        /// </summary>
        /// <param name="msg"></param>
        public void Info(Type t, string msg)
        {
            ILog log = LogManager.GetLogger(t);
            log.Info(msg);
            InnerLogHandle(t, ELogLevel.Info, msg);
        }
        /// <summary>
        /// 消息
        /// </summary>
        /// <param name="t"></param>
        /// <param name="ex"></param>
        public void Info(Type t, Exception ex)
        {
            ILog log = LogManager.GetLogger(t);
            log.Info("Info", ex);
            InnerLogHandle(t, ELogLevel.Info, ex.Message);
        }
        /// <summary>
        /// 消息
        /// </summary>
        /// <param name="msg"></param>
        public void Info(Type t, string format, params object[] args)
        {
            // This is the same format-then-delegate path as Error, so a FormatException here also
            // prevents both the write and the event.
            Info(t, string.Format(format, args));
        }

        /// <summary>
        /// 调试
        /// </summary>
        /// <param name="msg"></param>
        public void Debug(Type t, string msg)
        {
            ILog log = LogManager.GetLogger(t);
            log.Debug(msg);
            // A Debug entry still reaches subscribers when the Debug level is disabled in the
            // configuration.
            InnerLogHandle(t, ELogLevel.Debug, msg);
        }
        /// <summary>
        /// 调试
        /// </summary>
        /// <param name="msg"></param>
        public void Debug(Type t, Exception ex)
        {
            ILog log = LogManager.GetLogger(t);
            log.Debug("Debug", ex);
            InnerLogHandle(t, ELogLevel.Debug, ex.Message);
        }
        /// <summary>
        /// 调试
        /// </summary>
        /// <param name="msg"></param>
        public void Debug(Type t, string format, params object[] args)
        {
            Debug(t, string.Format(format, args));
        }

        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="msg"></param>
        public void Warn(Type t, string msg)
        {
            ILog log = LogManager.GetLogger(t);
            log.Warn(msg);
            InnerLogHandle(t, ELogLevel.Warn, msg);
        }
        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="t"></param>
        /// <param name="ex"></param>
        public void Warn(Type t, Exception ex)
        {
            ILog log = LogManager.GetLogger(t);
            log.Warn("Warn", ex);
            InnerLogHandle(t, ELogLevel.Warn, ex.Message);
        }
        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="msg"></param>
        public void Warn(Type t, string format, params object[] args)
        {
            Warn(t, string.Format(format, args));
        }

        /// <summary>
        /// 使用FileAppender方式记录日志
        /// </summary>
        public void LoadFileAppender()
        {
            //获取当前应用程序启动位置
            var currentApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
            // The file goes into RelativeSearchPath when that is set, and otherwise into the
            // application's base directory, always under the name Log.txt.
            string logFilePath = string.Empty;
            //如果Bin目录是通过配置目录设置的话
            var relatedDir = AppDomain.CurrentDomain.RelativeSearchPath;
            if (!string.IsNullOrEmpty(relatedDir))
            {
                logFilePath = Path.Combine(relatedDir, "Log.txt");
            }
            else
            {
                //否则指向当前应用程序路径
                logFilePath = Path.Combine(currentApplicationPath, "Log.txt");
            }
            //日志记录器
            var logRepository = LogManager.GetRepository();
            // With this pattern each line holds the date, the logger name, the NDC property and
            // the message, for example "2xxx-.. MyApp.Worker property:[(null)] - ：started".
            var layout = new PatternLayout { ConversionPattern = "%date %logger property:[%property{NDC}] - ：%message%newline" };
            // log4net layouts and appenders read their settings in ActivateOptions, so it must run
            // after all properties are set and before use.
            layout.ActivateOptions();
            //文件Appender
            var fa = new FileAppender
            {
                Name="LogFileAppender",
                File = logFilePath,
                AppendToFile = true,
                Layout = layout,
                Encoding = Encoding.UTF8
            };
            // The appender opens the file here, appending to it because AppendToFile is true, so
            // it must be activated before it is attached.
            fa.ActivateOptions();
            // BasicConfigurator adds this appender to the root logger's repository, next to
            // whatever appenders the constructor's XML configuration defined.
            BasicConfigurator.Configure(fa);
        }
    }

    /// <summary>
    /// 日志等级
    /// </summary>
    public enum ELogLevel
    {
        /// <summary>
        /// 调试
        /// </summary>
        Debug,
        /// <summary>
        /// 信息
        /// </summary>
        Info,
        /// <summary>
        /// 警告
        /// </summary>
        Warn,
        /// <summary>
        /// 错误
        /// </summary>
        Error,
        /// <summary>
        /// 致命
        /// </summary>
        Fatal
    }

    /// <summary>
    /// 日志记录委托
    /// </summary>
    /// <param name="level"></param>
    /// <param name="msg"></param>
    public delegate void LogEventHandle(Type t,ELogLevel level, string msg);
}
