using System.IO;

namespace VeldeVo.MainModel.MainUI
{
    public static class GlobleVariable
    {
        /// <summary>
        /// 插件目录的上一级目录：图片（Image）、配置（config）等放在这里
        /// </summary>
        public static string BaseParentPath
        {
            get { return Path.GetDirectoryName(Path.GetDirectoryName(typeof(GlobleVariable).Assembly.Location)); }
        }
    }
}

namespace VeldeVo.MainModel.MainUI.CommonMethod
{
    /// <summary>
    /// 插件用到的位置
    /// </summary>
    public static class IniAddressInfo
    {
        /// <summary>
        /// 按钮命令所在程序集的目录（插件目录）
        /// </summary>
        public static string ButtonAssemblyPath
        {
            get { return Path.GetDirectoryName(typeof(IniAddressInfo).Assembly.Location); }
        }

        /// <summary>
        /// 当前用户的宿主插件清单（.addin）目录，按宿主版本分开
        /// </summary>
        public static string GetRevitAddminPath
        {
            get
            {
                string version = (2000 + typeof(Autodesk.Revit.DB.Document).Assembly.GetName().Version.Major).ToString();
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Autodesk", "Revit", "Addins", version);
            }
        }
    }
}
