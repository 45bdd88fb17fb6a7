/*
 * Exposes one lazily created ProjectService shared through Instance. It carries a ProjectOperation
 * that callers assign and read through ProjectOpetation.
 */
using VeldeVo.ZL.Library;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 项目任务服务类
    /// </summary>
    public class ProjectService
    {
        private static ProjectService _instance;
        /// <summary>
        /// 项目任务服务类单例
        /// </summary>
        public static ProjectService Instance
        {
            get
            {
                // The first read creates the instance; later reads return that same object.
                if (_instance == null)
                {
                    _instance = new ProjectService();
                }
                return _instance;
            }
        }

        private ProjectOperation _projectOperation;
        /// <summary>
        /// 项目任务操作类
        /// </summary>
        public ProjectOperation ProjectOpetation
        {
            get { return _projectOperation; }
            // No ProjectOperation is created here, so the property stays null until some caller
            // sets it.
            set { _projectOperation = value; }
        }


    }
}
