using System.Reflection;
using Autodesk.Revit.DB;

namespace VeldeVo.Common.RevitClass.Utils
{
    /// <summary>
    /// 版本差异：不同版本的宿主接口中同一设置的名称不同
    /// </summary>
    public static class RevitVerUtil
    {
        /// <summary>
        /// 宿主版本年号（如 "2018"）：接口程序集主版本号 18 即 2018
        /// </summary>
        public static string RevitVersion()
        {
            int major = typeof(Document).Assembly.GetName().Version.Major;
            return (2000 + major).ToString();
        }

        /// <summary>
        /// 投影填充颜色：2019 起叫表面前景填充图案颜色
        /// </summary>
        public static Color OGSGetProjectionFillColor(OverrideGraphicSettings ogs)
        {
            string name = int.Parse(RevitVersion()) >= 2019 ? "SurfaceForegroundPatternColor" : "ProjectionFillColor";
            PropertyInfo pi = typeof(OverrideGraphicSettings).GetProperty(name);
            return (Color)pi.GetValue(ogs, null);
        }
    }
}
