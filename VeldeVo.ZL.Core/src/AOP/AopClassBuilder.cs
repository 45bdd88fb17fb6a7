/*
 * Wraps one process-wide Autofac ContainerBuilder in a singleton created on first use. Callers
 * register types through the Register methods, then call Build, and only after that can the
 * Resolve methods be used, since the container starts out null. Eight of the ten Register methods
 * turn on Castle interface or class interception. Build also registers the Interceptor type so
 * that the proxies can obtain it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Extras.DynamicProxy;

namespace VeldeVo.ZL.Core.AOP
{
    public class AopClassBuilder
    {
        /// <summary>
        /// Shared instance, created lazily by GetInstance under the lock below.
        /// </summary>
        private static AopClassBuilder _instance;
        private IContainer _container;
        /// <summary>
        /// Ensures Interceptor is added to the builder only once, even if Build runs more than
        /// once.
        /// </summary>
        private bool _InterceptorBuilded;
        private ContainerBuilder _builder;
        private static readonly object locker = new object();

        private AopClassBuilder()
        {
            _builder = new ContainerBuilder();
            _container = null;
        }

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from each creating an
        /// instance.
        /// </summary>
        public static AopClassBuilder GetInstance()
        {
            if (_instance == null)
            {
                lock (locker)
                {
                    if (_instance == null)
                    {
                        _instance = new AopClassBuilder();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// On the first call only, adds Interceptor, then builds the container from every
        /// registration made so far. Until this runs, _container is null and each Resolve method
        /// fails.
        /// </summary>
        public void Build()
        {
            if (!_InterceptorBuilded)
            {
                _builder.RegisterType<Interceptor>();
                _InterceptorBuilded = true;
            }
            _container = _builder?.Build();
        }

        /// <summary>
        /// Exposes T under every interface it implements through an interface proxy, so only calls
        /// made through those interfaces are intercepted.
        /// </summary>
        public void RegisterTypeAsImplementedInterfaces<T>()
        {
            _builder.RegisterType<T>()
            .AsImplementedInterfaces()
            .EnableInterfaceInterceptors();
        }

        public void RegisterTypeAsImplement<T, I>()
        {
            _builder.RegisterType<T>()
                .As<I>()
                .EnableInterfaceInterceptors();
        }

        public void RegisterTypeAsImplement<T, I>(string alias)
        {
            _builder.RegisterType<T>()
                .Named<I>(alias)
                .EnableInterfaceInterceptors();
        }

        /// <summary>
        /// Plain registration with no proxy, so aspect attributes on T's methods have no effect
        /// when T is resolved this way.
        /// </summary>
        public void RegisterTypeAsImplementWithoutInterceptors<T, I>()
        {
            _builder.RegisterType<T>()
                .As<I>();
        }

        public void RegisterTypeAsImplementWithoutInterceptors<T, I>(string alias)
        {
            _builder.RegisterType<T>()
                .Named<I>(alias);
        }

        public void RegisterTypeAsImplemenSingleMode<T, I>()
        {
            _builder.RegisterType<T>()
                .As<I>()
                .EnableInterfaceInterceptors()
                .SingleInstance();
        }

        public void RegisterTypeAsImplementSingleMode<T, I>(string alias)
        {
            _builder.RegisterType<T>()
                .Named<I>(alias)
                .EnableInterfaceInterceptors()
                .SingleInstance();
        }


        public void RegisterAssemblyTypesAsImplementedInterfaces(params Assembly[] assemblies)
        {
            if (_builder == null)
                return;
            foreach (var assembly in assemblies)
            {
                _builder.RegisterAssemblyTypes(assembly)
                .AsImplementedInterfaces()
                .EnableInterfaceInterceptors();
            }

        }

        /// <summary>
        /// Each type that passes predicate is registered once per interface it implements. Each
        /// registration covers all its interfaces and is also keyed by the type's simple name for
        /// that one interface. For example, a class Foo implementing IA and IB gets two
        /// registrations, and ResolveNamed&lt;IA&gt;("Foo") finds it.
        /// </summary>
        public void RegisterAssemblyTypesAsImplementedInterfaces(Func<Type,bool> predicate,params Assembly[] assemblies)
        {
            if (_builder == null)
                return;
               
            foreach (var assembly in assemblies)
            {
                foreach(var a in assembly.GetTypes().Where(predicate))
                {
                    if (a == null )
                        continue;
                    foreach(var i in a.GetInterfaces())
                    {
                        _builder.RegisterType(a)
                            .AsImplementedInterfaces()
                            .Named(a.Name, i)
                                .EnableInterfaceInterceptors();

                    }
                }
                    
            }

        }

        /// <summary>
        /// Class interception works through generated subclasses, so only the virtual methods of
        /// these types can be intercepted.
        /// </summary>
        public void RegisterAssemblyTypesAsClass(params Assembly[] assemblies)
        {
            if (_builder == null)
                return;
            foreach (var assembly in assemblies)
            {
                _builder.RegisterAssemblyTypes(assembly)
                    .EnableClassInterceptors();
            }

        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        /// <summary>
        /// Supplies one constructor argument, matched by parameter name, when the instance is
        /// created.
        /// </summary>
        public T Resolve<T>(string parameteeName, object parameter)
        {
            return _container.Resolve<T>(new NamedParameter(parameteeName, parameter));
        }

        public T ResolveNamed<T>(string alias)
        {
            return _container.ResolveNamed<T>(alias);
        }

        public T ResolveNamed<T>(string alias, string parameterName, object parameter)
        {
            return _container.ResolveNamed<T>(alias, new NamedParameter(parameterName, parameter));
        }

    }
}
