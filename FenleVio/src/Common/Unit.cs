using System;
using System.Data;
using System.Globalization;
using System.IO;
using VeldeVo.Common.CommonClass;

namespace FenleVio.Common
{
    public static class Unit
    {
        /// <summary>
        /// 系统数据目录：程序上一级目录下的 SysData
        /// </summary>
        public static void GetSysDataPath(out string path)
        {
            path = Path.Combine(ApplicationPath.GetParentPathOfCurrent, "SysData");
        }

        /// <summary>
        /// 上一级目录
        /// </summary>
        public static void GetParentPath(out string parent, string path)
        {
            parent = Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar, '\\'));
        }

        /// <summary>
        /// 四则运算式的值，如 "500+100" 为 600
        /// </summary>
        public static double Calc(string expression)
        {
            return Convert.ToDouble(new DataTable().Compute(expression, ""), CultureInfo.InvariantCulture);
        }
    }
}
