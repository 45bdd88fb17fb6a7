/*
 * Two aspects that act only when the intercepted method throws; their entry, validation and exit
 * steps do nothing. The first always reports the exception as handled and makes ReturnValue the
 * method's result. The second does the same for every exception except UnauthorizedException,
 * which it leaves unhandled.
 */
using Castle.DynamicProxy;
using System;

namespace VeldeVo.ZL.Core.AOP
{
    public class ExceptionAspect : IAspect
    {
        /// <summary>
        /// Value returned as the method's result when an exception is swallowed; it stays null
        /// unless set.
        /// </summary>
        private object _returnValue;



        public object ReturnValue
        {
            get
            {
                return _returnValue;
            }

            set
            {
                _returnValue = value;
            }
        }

        public void OnEntry(IInvocation invocation)
        {

        }

        public bool OnValidation(IInvocation invocation)
        {
            return true;
        }

        public void OnException(IInvocation invocation, Exception e, out bool bHandled, out object returnValue)
        {
            bHandled = true;
            returnValue = ReturnValue;
        }

        public void OnExit(IInvocation invocation)
        {

        }
    }

    public class ExceptionRaiseUnauthorizedAspect : IAspect
    {
        private object _returnValue;
        


        public object ReturnValue
        {
            get
            {
                return _returnValue;
            }

            set
            {
                _returnValue = value;
            }
        }

        public void OnEntry(IInvocation invocation)
        {

        }

        public bool OnValidation(IInvocation invocation)
        {
            return true;
        }

        public void OnException(IInvocation invocation, Exception e,out bool bHandled,out object returnValue)
        {
            // For UnauthorizedException, bHandled is false, so this aspect by itself does not stop
            // the exception from being rethrown. Any other exception is reported as handled, with
            // ReturnValue as the result.
            bHandled = !(e is UnauthorizedException);
            returnValue = ReturnValue;
        }

        public void OnExit(IInvocation invocation)
        {
            
        }
    }
}
