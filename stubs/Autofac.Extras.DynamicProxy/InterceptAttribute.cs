// Stand-in for Autofac.Extras.DynamicProxy: marks a class or interface with the interceptor type its proxies run.
using System;

namespace Autofac.Extras.DynamicProxy
{
    /// <summary>
    /// Names an interceptor (resolved from the container) that proxies of the marked type run.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = true)]
    public class InterceptAttribute : Attribute
    {
        public InterceptAttribute(Type interceptorType)
        {
            InterceptorType = interceptorType;
        }

        public Type InterceptorType { get; }
    }
}
