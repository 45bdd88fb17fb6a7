using System;
using Castle.DynamicProxy;


namespace VeldeVo.ZL.Core.AOP
{
    /// <summary>
    /// Hooks around an intercepted call: entry, validation, exception and exit. On exception,
    /// setting bHandled lets returnValue stand in for the call's result.
    /// </summary>
    public interface IAspect
    {
        /// <summary>
        /// 方法执行前
        /// </summary>
        void OnEntry(IInvocation invocation);


        /// <summary>
        /// 检查是否
        /// </summary>
        bool OnValidation(IInvocation invocation);

        /// <summary>
        /// 方法发生异常时
        /// </summary>
        void OnException(IInvocation invocation, Exception e, out bool bHandled, out object returnValue);

        /// <summary>
        /// 方法调用结束后
        /// </summary>
        void OnExit(IInvocation invocation);
    }
}
