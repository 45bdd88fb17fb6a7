/*
 * Aspect that logs through PmLog when a method is entered, when it exits and, at Fatal level, when
 * it throws. It never marks an exception as handled.
 */
using Castle.DynamicProxy;
using VeldeVo.ZL.Core.Log;
using System;
using System.Linq;

namespace VeldeVo.ZL.Core.AOP
{
    public class LogAspect : IAspect
    {
        private readonly PmLog _logger;

        public LogAspect()
        {
            // The logger is named after the declaring type of this constructor, which is LogAspect
            // itself, not the intercepted class.
            _logger = new PmLog(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.ToString());
        }

        public void OnEntry(IInvocation invocation)
        {
            //方法开始前,输出相关信息 输出日志格式：Before class:{0} method:{1}
            _logger.InfoFormat("Before class:{0} method:{1}", invocation.TargetType, invocation.Method.Name);
        }

        public bool OnValidation(IInvocation invocation)
        {
            return true;
        }

        /// <summary>
        /// The exception object is passed ahead of the format arguments: target type, method name,
        /// message, and the call's arguments joined by commas with null shown as empty. For
        /// example, arguments (5, null, "x") give "5,,x". Because bHandled is reported false, other
        /// aspects on the method decide whether the exception is rethrown.
        /// </summary>
        public void OnException(IInvocation invocation, Exception e,out bool bHandled,out object returnValue)
        {
            //方法异常,输出相关异常信息
            //输出日志格式：After class:{0} method:{1} exception:{2}  para:{3}
            _logger.FatalFormat(
                "After class:{0} method:{1} exception:{2}  para:{3}",
                e,
                invocation.TargetType,
                invocation.Method.Name,
                e.Message, string.Join(",", invocation.Arguments.Select(a => (a ?? "").ToString()).ToArray())
            );
            bHandled = false;
            returnValue = null;
        }

        public void OnExit(IInvocation invocation)
        {
            //方法执行完毕,输出相关返回结果信息，输出日志格式：exit class:{0} method:{1}
            _logger.InfoFormat("exit class:{0} method:{1}", invocation.TargetType, invocation.Method.Name);
        }
    }
}
