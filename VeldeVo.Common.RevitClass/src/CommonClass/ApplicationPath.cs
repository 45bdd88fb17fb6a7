using System.IO;

namespace VeldeVo.Common.CommonClass
{
    /// <summary>
    /// 程序所在目录：插件程序集所在的目录及其上一级目录
    /// </summary>
    public static class ApplicationPath
    {
        /// <summary>
        /// 插件目录，以目录分隔符结尾
        /// </summary>
        public static string CurrentPath
        {
            get { return Path.GetDirectoryName(typeof(ApplicationPath).Assembly.Location) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 插件目录的上一级目录（不以分隔符结尾）
        /// </summary>
        public static string GetParentPathOfCurrent
        {
            get { return Path.GetDirectoryName(Path.GetDirectoryName(typeof(ApplicationPath).Assembly.Location)); }
        }
    }
}
