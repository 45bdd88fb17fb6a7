using System;
using Autodesk.Revit.DB;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.Geometry
{
    /// <summary>
    /// 宿主的点（英尺）与 CAD 点之间的转换
    /// </summary>
    public static class CADBaseUtils
    {
        /// <summary>
        /// bToMM 为真时换算成毫米，否则保持英尺
        /// </summary>
        public static CPoint3d CreatePoint3d(XYZ pt, bool bToMM)
        {
            double k = bToMM ? 304.8 : 1.0;
            return new CPoint3d(pt.X * k, pt.Y * k, pt.Z * k);
        }
    }
}

namespace VeldeVo.Common.Geometry.SimpleGeo
{
    public static class GeomUtils
    {
        /// <summary>
        /// 凸度：圆弧为 tan(圆心角/4)，顺时针（法向朝下）为负；直线为 0
        /// </summary>
        public static double GetBulge(Curve curve)
        {
            Arc arc = curve as Arc;
            if (arc == null)
            {
                return 0;
            }
            double sweep = arc.GetEndParameter(1) - arc.GetEndParameter(0);
            double bulge = Math.Tan(sweep / 4);
            return arc.Normal.Z < 0 ? -bulge : bulge;
        }
    }
}
