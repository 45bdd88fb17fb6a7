using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace VeldeVo.Common.RevitClass.CommonRevitClass
{
    public static partial class RevitCommon
    {
        private const double ConnectTolerance = 1.0 / 304.8;

        /// <summary>
        /// 与设备相连的管线：端点落在设备外框内（容差 1mm）的管道、风管、桥架
        /// </summary>
        public static IEnumerable<MEPCurve> GetConnectedMeps(FamilyInstance instance)
        {
            BoundingBoxXYZ box = instance.get_BoundingBox(null);
            LocationPoint lp = instance.Location as LocationPoint;
            foreach (MEPCurve mep in new FilteredElementCollector(instance.Document).OfClass(typeof(MEPCurve)).Cast<MEPCurve>())
            {
                Line line = GetLine(mep);
                if (line == null)
                {
                    continue;
                }
                if (new[] { line.GetEndPoint(0), line.GetEndPoint(1) }.Any(p => Inside(box, p) || (lp != null && lp.Point.DistanceTo(p) <= ConnectTolerance)))
                {
                    yield return mep;
                }
            }
        }

        private static bool Inside(BoundingBoxXYZ box, XYZ p)
        {
            return box != null && p.X >= box.Min.X - ConnectTolerance && p.Y >= box.Min.Y - ConnectTolerance && p.Z >= box.Min.Z - ConnectTolerance
                && p.X <= box.Max.X + ConnectTolerance && p.Y <= box.Max.Y + ConnectTolerance && p.Z <= box.Max.Z + ConnectTolerance;
        }

        /// <summary>
        /// 桥架是否为强电：所属系统或类型名称中有"强电"或"动力"
        /// </summary>
        public static bool IsStrongElectricity(CableTray cableTray)
        {
            Element type = cableTray.Document.GetElement(cableTray.GetTypeId());
            string name = (cableTray.MEPSystem == null ? "" : cableTray.MEPSystem.Name) + "|" + (type == null ? "" : type.Name) + "|" + cableTray.Name;
            return name.Contains("强电") || name.Contains("动力");
        }

        /// <summary>
        /// 管线的定位线；不是直线时为 null
        /// </summary>
        public static Line GetLine(MEPCurve mepCurve)
        {
            LocationCurve lc = mepCurve.Location as LocationCurve;
            return lc == null ? null : lc.Curve as Line;
        }

        /// <summary>
        /// 宽度（英尺）：圆管为直径
        /// </summary>
        public static double GetWidth(MEPCurve mepCurve)
        {
            return mepCurve.Width > 0 ? mepCurve.Width : mepCurve.Diameter;
        }

        /// <summary>
        /// 高度（英尺）：圆管为直径
        /// </summary>
        public static double GetHeight(MEPCurve mepCurve)
        {
            return mepCurve.Height > 0 ? mepCurve.Height : mepCurve.Diameter;
        }
    }
}
