using VeldeVo.CloudClient.Model;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// Lazily created shared instances. The ?? assignment has no lock, so two threads that arrive
    /// at once may each build their own instance.
    /// </summary>
    public static class GlobalApiAgency
    {

        #region 服务类不能重复实例化

        /// <summary>
        /// 文件管理 model
        /// </summary>
        private static ProjectFilesModel _mFileModel = null;

        /// <summary>
        /// 文件修改 model
        /// </summary>
        private static FilePropertyChangeModel _mFilePropertyChangeModel = null;

        /// <summary>
        /// 新版项目文件API
        /// </summary>
        private static FileApiAgency _mFileApi = null;

        /// <summary>
        /// 新版项目文件API
        /// </summary>
        private static ProjectFileApiAgency _projectFileApi = null;

        /// <summary>
        /// 文件管理 model
        /// </summary>
        /// <returns></returns>
        public static ProjectFilesModel mFileModel => GetFileModel();

        /// <summary>
        /// 文件管理 model
        /// </summary>
        /// <returns></returns>
        private static ProjectFilesModel GetFileModel()
        {
            return _mFileModel ?? (_mFileModel =
                       new ProjectFilesModel());
        }

        /// <summary>
        /// 文件修改 model
        /// </summary>
        public static FilePropertyChangeModel mFilePropertyChangeModel { get { return GetFilePropertyChangeModel(); } }

        /// <summary>
        /// 文件修改 model
        /// </summary>
        /// <returns></returns>
        private static FilePropertyChangeModel GetFilePropertyChangeModel()
        {
            return _mFilePropertyChangeModel ?? (_mFilePropertyChangeModel = new FilePropertyChangeModel());

        }

        /// <summary>
        /// 新版项目文件API
        /// </summary>
        public static FileApiAgency mFileApi { get { return GetFileApi(); } }

        /// <summary>
        /// 新版项目文件API
        /// </summary>
        /// <returns></returns>
        private static FileApiAgency GetFileApi()
        {
            return _mFileApi ?? (_mFileApi = new FileApiAgency());

        }

        /// <summary>
        /// 新版项目文件API
        /// </summary>
        public static ProjectFileApiAgency projectFileApi { get { return GetProjectFileApi(); } }

        /// <summary>
        /// 新版项目文件API
        /// </summary>
        /// <returns></returns>
        private static ProjectFileApiAgency GetProjectFileApi()
        {
            return _projectFileApi ?? (_projectFileApi = new ProjectFileApiAgency());

        }



        #endregion
    }
}
