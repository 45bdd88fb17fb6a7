/*
 * Keeps one process-wide Autofac builder and container for table behaviors keyed by alias. Types
 * are registered by name first, Build then compiles the builder into the container, and only after
 * that can ResolveNamed find them.
 */
using Autofac;
using VeldeVo.ZL.CloudService.Intf;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    /// <summary>
    ///  可用于解析并实现TableDal各种操作的类
    /// </summary>
    public class TableDalServiceManager
    {
        private static TableDalServiceManager _instance;

        /// <summary>
        ///  容器
        /// </summary>
        private IContainer _container;

        /// <summary>
        ///  标识拦截器是否初始化
        /// </summary>
        private bool _InterceptorBuilded;

        /// <summary>
        ///  生成器
        /// </summary>
        private ContainerBuilder _builder;

        private TableDalServiceManager()
        {
            this._builder =new ContainerBuilder();
            this._container = null;
        }

        /// <summary>
        /// Creates the instance lazily on the first call, so every caller shares one builder and
        /// one container.
        /// </summary>
        public static TableDalServiceManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new TableDalServiceManager();
            }

            return _instance;
        }
        /// <summary>
        ///  编译容器
        /// </summary>
        public void Build()
        {
            this._container = _builder?.Build();
        }

        /// <summary>
        /// 获取指定ID的T
        /// </summary>
        public T ResolveNamed<T>(string alias)
        {
            
            // _container stays null until Build has run, so Build must be called before any
            // lookup.
            return this._container.ResolveNamed<T>(alias);
        }

        /// <summary>
        ///  不使用拦截器注册响应类型
        /// </summary>
        /// <param name="alias">要注册的键值</param>
        public void RegisterTypeAsImplementWithoutInterceptors<T, I>(string alias)
        {
            _builder.RegisterType<T>().Named<I>(alias);
        }
    }
}
