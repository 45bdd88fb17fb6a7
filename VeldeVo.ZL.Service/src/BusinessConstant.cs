using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Service
{
    /// <summary>
    /// 业务常量
    /// </summary>
    public static class BusinessConstant
    {
        /// <summary>
        /// 工程数据文件所在的文件夹（相对工程数据库所在目录）
        /// </summary>
        public static class ProjectDataConfig
        {
            /// <summary>
            /// 表格数据文件（以数据Id命名）
            /// </summary>
            public const string DataNameGuid = PathConst.DataResource;

            /// <summary>
            /// WORD文档
            /// </summary>
            public const string DataNameWord = "Word";
        }
    }
}
