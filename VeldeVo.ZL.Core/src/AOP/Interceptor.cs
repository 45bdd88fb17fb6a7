using Castle.DynamicProxy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VeldeVo.ZL.Core.AOP
{
    /// <summary>
    /// Runs attribute aspects around a proxied call: entry, validation, call, exception, exit.
    /// </summary>
    public class Interceptor : IInterceptor
    {
        /// <summary>
        /// 当进入操作时调用
        /// </summary>
        /// <param name="attrlist">相关切面属性列表</param>
        /// <param name="invocation">切面方法的调用,<see cref="IInvocation"/></param>
        private void ProceedEntry(List<AopMethodAttribute> attrlist, IInvocation invocation)
        {
            foreach (AopMethodAttribute attr in attrlist)
            {
                    if (attr.Aspect != null)
                    {
                        attr.Aspect.OnEntry(invocation);
                    }
                }

        }

        /// <summary>
        /// 当方法执行前进行检验
        /// </summary>
        /// <param name="attrlist">相关切面属性列表</param>
        /// <param name="invocation">切面方法的调用,<see cref="IInvocation"/></param>
        /// <returns>当所有切面都验证通过时才返回 true, 只要有一个切面验证失败就返回 false</returns>
        private bool ProceedValidation(List<AopMethodAttribute> attrlist, IInvocation invocation)
        {
            foreach (AopMethodAttribute attr in attrlist)
            {
                if (attr.Aspect != null && !attr.Aspect.OnValidation(invocation))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 方法执行时发生异常
        /// </summary>
        /// <param name="attrlist">相关切面属性列表</param>
        /// <param name="invocation">切面方法的调用,<see cref="IInvocation"/></param>
        /// <param name="e">异常信息</param>
        private void ProceedException(List<AopMethodAttribute> attrlist, IInvocation invocation, Exception e)
        {
            // Any aspect reporting handled suppresses the exception; returnValue comes from
            // the last aspect that handled it.
            bool bHandled = false;
            bool bOneHandled = false;
            object returnValue= null;
            foreach (AopMethodAttribute attr in attrlist)
            {
                bOneHandled = false;
                object oneReturnValue = null;
                attr.Aspect?.OnException(invocation, e, out bOneHandled, out oneReturnValue);
                bHandled |= bOneHandled;
                if (bOneHandled)
                    returnValue = oneReturnValue;
            }

            // Rethrowing with "throw e" resets the stack trace to this point.
            if (!bHandled)
                throw e;

            invocation.ReturnValue = returnValue;
            
        }


        /// <summary>
        /// 当方法退出时调用
        /// </summary>
        /// <param name="attrlist">相关切面属性列表</param>
        /// <param name="invocation">切面方法的调用,<see cref="IInvocation"/></param>
        private void ProceedExit(List<AopMethodAttribute> attrlist, IInvocation invocation)
        {
            foreach (AopMethodAttribute attr in attrlist)
            {
                attr.Aspect?.OnExit(invocation);
            }
        }

        /// <summary>
        /// AOP主要逻辑
        /// </summary>
        /// <param name="invocation">切面方法的调用</param>
        public void Intercept(IInvocation invocation)
        {

            // Attributes are read from the implementation method, falling back to the interface
            // method when no target exists.
            var methodInfo = invocation.MethodInvocationTarget;

            if (methodInfo == null)
            {
                methodInfo = invocation.Method;
            }

            //获取方法上的自定义属性,确保该属性是继承自AopMethodAttribute类
            var attrlist = methodInfo.GetCustomAttributes<AopMethodAttribute>().ToList();
            //If the method has the property, the AOP framework will be proceed, otherwise the method will intercept without AOP
            if (attrlist.Count > 0)
            {
                //此属性在此操作的方法前触发
                ProceedEntry(attrlist, invocation);

                //如果验证不通过将无法执行此方法
                try
                {
                    // A failed validation skips the call silently, leaving ReturnValue at its
                    // default; for value-type returns the proxy may throw.
                    if (ProceedValidation(attrlist, invocation))
                        invocation.Proceed();
                }
                catch (Exception e)
                {
                    // Entry runs outside the try, so exceptions from OnEntry reach the caller
                    // without exception aspects.
                    ProceedException(attrlist, invocation, e);
                }


                //此属性在此操作的方法后触发
                ProceedExit(attrlist, invocation);
            }
            else
            {
                // Methods without aspects are passed straight through.
                invocation.Proceed();
            }
            
        }

    }
}
