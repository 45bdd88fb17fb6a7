/*
 * Holds one process-wide Autofac builder and the container built from it, both created lazily on
 * first read. All registrations must be made on Builder before Container is first read, because
 * the container is built only once and later registrations do not reach it. Setting both back to
 * null starts a fresh cycle.
 */
using Autofac;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
   internal class AutofacHelper
    {
        /// <summary>
        /// 进行动态注入的时候，进行Builder属性的赋值
        /// </summary>
        private static ContainerBuilder _builder;

        /// <summary>
        /// 进行动态获取实体
        /// </summary>
        private static IContainer _container;

        /// <summary>
        /// 动态注入；每次同步结束之后，Builder属性值将被设置为null;因为有同步多个项目的可能性
        /// </summary>
        public static ContainerBuilder Builder
        {
            get { if(_builder==null)
                {
                    _builder = new ContainerBuilder();
                }
                return _builder; }
            set { _builder = value; }
        }
        /// <summary>
        /// 动态获取实体属性
        /// </summary>
        public static IContainer Container
        {
            get { if(_container==null)
                {
                    _container = Builder.Build();
                }
                return _container; }
            set { _container = value; }
        }


        /// <summary>
        /// 泛型从获取实体
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T GetFromFac<T>()
        {

            // Throws if T has no registration in the container.
            return Container.Resolve<T>();

        }
    }
}
