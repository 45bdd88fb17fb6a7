/*
 * Exception type that ExceptionRaiseUnauthorizedAspect singles out and leaves unhandled. Each
 * constructor forwards its arguments to Exception.
 */
using System;

namespace VeldeVo.ZL.Core.AOP
{
   public class UnauthorizedException : Exception
    {
        public UnauthorizedException() : base()
        {

        }

        public UnauthorizedException(string message) : base(message)
        {

        }

        public UnauthorizedException(string message, Exception innerException) : base(message,innerException)
        {

        }
    }
}
