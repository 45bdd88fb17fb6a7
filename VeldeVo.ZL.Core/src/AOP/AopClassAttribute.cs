using System;
using Autofac.Extras.DynamicProxy;

namespace VeldeVo.ZL.Core.AOP
{
    /// <summary>
    /// Marks a class whose proxies, built by AopClassBuilder, run the Interceptor and so the
    /// aspects on its methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class AopClassAttribute : InterceptAttribute
    {
        public AopClassAttribute() : base(typeof(Interceptor))
        {
        }
    }
}
