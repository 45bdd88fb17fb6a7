using System;
using System.Diagnostics;
using VeldeVo.Log;

namespace VeldeVo.Common.LogHelper
{
    /// <summary>
    /// Writes exceptions to the program log.
    /// </summary>
    internal static class ExceptionLogExtensions
    {
        /// <summary>
        /// Logs the exception as an error of the type whose method calls this.
        /// </summary>
        public static void AddCurrentLogInfo(this Exception ex)
        {
            var caller = new StackFrame(1).GetMethod()?.DeclaringType ?? typeof(ExceptionLogExtensions);
            PmLog.Instance.Error(caller, ex);
        }
    }
}
