/*
 * Thin wrapper over log4net: PmLogFactory lazily creates one shared PmLog on the logger named
 * "LoggerInInterceptor", and PmLog forwards each level to its ILog. The Fatal overloads that take
 * an exception also log every inner exception as its own entry.
 */
using System;
using log4net;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Core.Log
{
    public static class PmLogFactory
    {
        /// <summary>
        /// Created on first access to Instance and then reused for the life of the process.
        /// </summary>
        private static PmLog _instance;
        private static readonly object Lockobject = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static PmLog GetPmLog()
        {
            // The check is done twice, outside and inside the lock, so that only one instance is
            // created when threads race and later reads skip the lock.
            if (_instance == null)
            {
                lock (Lockobject)
                {
                    if (_instance == null)
                    {
                        _instance = new PmLog("LoggerInInterceptor");
                    }
                }
            }
            return _instance;
        }

        public static PmLog Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetPmLog();
            }

        } 
    }
    public class PmLog
    {
        private readonly ILog _logger;

        /// <summary>
        /// Uses the same logger name as the factory, so it writes to the same log4net logger as the
        /// shared instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PmLog()
        {
            _logger = LogManager.GetLogger("LoggerInInterceptor");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PmLog(string name)
        {
            _logger = LogManager.GetLogger(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Debug(string message)
        {
            _logger.Debug(message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugFormat(string format, params object[] args)
        {
            _logger.DebugFormat(format, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Info(string message)
        {
            _logger.Info(message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InfoFormat(string format, params object[] args)
        {
            _logger.InfoFormat(format, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Warn(string message)
        {
            _logger.Warn(message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WarnFormat(string format, params object[] args)
        {
            _logger.WarnFormat(format, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string message)
        {
            _logger.Error(message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorFormat(string format, params object[] args)
        {
            _logger.ErrorFormat(format, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string message, Exception e)
        {
            _logger.Error(message, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ErrorFormat(string format, Exception e, params object[] args)
        {
            // The message is built with string.Format before logging, because this ILog overload
            // takes a finished message plus the exception; a format string that does not match
            // args throws FormatException and nothing is logged.
            _logger.Error(string.Format(format, args), e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Fatal(string message)
        {
            _logger.Fatal(message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FatalFormat(string format, params object[] args)
        {
            _logger.FatalFormat(format, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Fatal(string message, Exception e)
        {
            _logger.Fatal(message, e);
            // e must not be null. The recursion walks the whole InnerException chain, so A
            // wrapping B wrapping C gives three Fatal entries, each with its own message.
            if (e.InnerException != null)
            {
                Fatal(e.InnerException.Message, e.InnerException);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FatalFormat(string format, Exception e, params object[] args)
        {
            _logger.Fatal(string.Format(format, args), e);
            if (e.InnerException != null)
            {
                // Only the first inner exception repeats the formatted message; deeper ones are
                // logged by Fatal with their own messages.
                Fatal(string.Format(format, args), e.InnerException);
            }
        }
    }
}
