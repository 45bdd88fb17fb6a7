/*
 * Thin static wrappers over log4net that get a logger named after the given type on each call, and
 * write either errors with an exception or debug text.
 */
using System;
using log4net;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// Log记录类
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="t"></param>
        /// <param name="ex"></param>
        public static void Error(System.Type t, Exception ex)
        {
            var log4 = LogManager.GetLogger(t);
            // Every entry from this overload carries the fixed message Error, so the exception is
            // its only detail.
            log4.Error("Error", ex);

        }
        public static void Error(System.Type t,string msg, Exception ex)
        {
            var log4 = LogManager.GetLogger(t);
            log4.Error(msg, ex);

        }

        /// <summary>
        /// 记录调试日志
        /// </summary>
        /// <param name="t"></param>
        /// <param name="msg"></param>
        public static void Debug(System.Type t,string msg)
        {
            var log4 = LogManager.GetLogger(t);
            // Written only when the logger's level enables debug output.
            log4.Debug(msg);
        }
    }
}
