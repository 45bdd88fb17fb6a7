/*
 * Base for aspects that decide, before the call, whether the intercepted method may run.
 * Subclasses supply the rule, the failure message and the way that message is shown.
 */
using Castle.DynamicProxy;
using System;

namespace VeldeVo.ZL.Core.AOP
{
    public abstract class ValidationAspect : IAspect
    {

        /// <summary>
        /// 每一个验证切面需要实现的验证规则
        /// </summary>
        /// <param name="className">被调用方法所在的类名</param>
        /// <param name="methodName">被调用的方法名</param>
        /// <param name="args">方法调用的参数</param>
        /// <returns>验证是否通过</returns>
        protected abstract bool Validate(string className,string methodName,object[] args);

        protected abstract void MessageBox(string message);

        protected abstract string GetMessage();

        public void OnEntry(IInvocation invocation)
        {

        }

        /// <summary>
        /// Passes the target type's full name, the method name and the arguments to Validate. On
        /// failure it shows GetMessage through MessageBox and returns false, and the interceptor
        /// then skips the call.
        /// </summary>
        public bool OnValidation(IInvocation invocation)
        {
            bool bResult = Validate(
                invocation.TargetType.ToString(),
                invocation.Method.Name,
                invocation.Arguments);
            if(!bResult)
            {
                MessageBox(GetMessage());
            }
            return bResult;
        }

        /// <summary>
        /// Never handles an exception, leaving that decision to other aspects on the same method.
        /// </summary>
        public void OnException(IInvocation invocation, Exception e, out bool bHandled, out object returnValue)
        {
            bHandled = false;
            returnValue = null;
        }

        public void OnExit(IInvocation invocation)
        {

        }
    }
}
