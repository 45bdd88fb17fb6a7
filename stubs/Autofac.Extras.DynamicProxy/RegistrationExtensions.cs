// Stand-in for Autofac.Extras.DynamicProxy: wraps resolved components in Castle proxies that run the interceptors named by [Intercept].
using System;
using System.Linq;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Features.Scanning;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy
{
    public static class RegistrationExtensions
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Each instance is handed out behind a proxy of the interfaces it is registered as, when its
        /// class or those interfaces carry [Intercept]; otherwise it is handed out as it is.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> EnableInterfaceInterceptors<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration)
        {
            registration.RegistrationData.ActivatingHandlers.Add((sender, e) =>
            {
                var interfaces = e.Component.Services.OfType<IServiceWithType>().Select(s => s.ServiceType)
                    .Where(t => t.IsInterface).Distinct().ToArray();
                var interceptorTypes = InterceptorTypes(new[] { e.Instance.GetType() }.Concat(interfaces).ToArray());
                if (interfaces.Length == 0 || interceptorTypes.Length == 0)
                    return;
                var interceptors = interceptorTypes.Select(t => (IInterceptor)e.Context.Resolve(t)).ToArray();
                e.ReplaceInstance(Generator.CreateInterfaceProxyWithTarget(interfaces[0], interfaces.Skip(1).ToArray(), e.Instance, interceptors));
            });
            return registration;
        }

        /// <summary>
        /// Each scanned class carrying [Intercept] is built as a subclass proxy; only its virtual
        /// members run the interceptors.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, TStyle> EnableClassInterceptors<TLimit, TStyle>(
            this IRegistrationBuilder<TLimit, ScanningActivatorData, TStyle> registration)
        {
            registration.ActivatorData.ConfigurationActions.Add((type, rb) =>
            {
                var interceptorTypes = InterceptorTypes(type);
                if (interceptorTypes.Length == 0)
                    return;
                rb.ActivatorData.ImplementationType = Generator.ProxyBuilder.CreateClassProxyType(type, Type.EmptyTypes, ProxyGenerationOptions.Default);
                rb.WithParameter(
                    (p, c) => p.ParameterType == typeof(IInterceptor[]),
                    (p, c) => interceptorTypes.Select(t => (IInterceptor)c.Resolve(t)).ToArray());
            });
            return registration;
        }

        private static Type[] InterceptorTypes(params Type[] types)
        {
            return types.SelectMany(t => t.GetCustomAttributes(typeof(InterceptAttribute), true).Cast<InterceptAttribute>())
                .Select(a => a.InterceptorType).Distinct().ToArray();
        }
    }
}
