using System;
using Autodesk.Revit.DB;

namespace VeldeVo.ImportExport.Data.Geo
{
    /// <summary>
    /// 带凸度的边：凸度为 tan(圆心角/4)，正值为逆时针圆弧，0 为直线
    /// </summary>
    public class CBimBorder
    {
        public XYZ PtBegin { get; private set; }
        public XYZ PtEnd { get; private set; }
        public double Bulge { get; private set; }

        public CBimBorder(XYZ ptBegin, XYZ ptEnd, double bulge)
        {
            PtBegin = ptBegin;
            PtEnd = ptEnd;
            Bulge = bulge;
        }

        /// <summary>
        /// 边的曲线：圆弧（凸度为 0 时为直线），在起终点所在的水平面内
        /// </summary>
        public Curve GetArc()
        {
            if (Math.Abs(Bulge) < 1e-9)
            {
                return Line.CreateBound(PtBegin, PtEnd);
            }
            XYZ chord = PtEnd - PtBegin;
            XYZ mid = (PtBegin + PtEnd) / 2;
            // 拱高 = 凸度 × 半弦长，逆时针的弧在前进方向的右侧
            XYZ side = chord.CrossProduct(XYZ.BasisZ).Normalize();
            XYZ pointOnArc = mid + side * (Bulge * chord.GetLength() / 2);
            return Arc.Create(PtBegin, PtEnd, pointOnArc);
        }
    }
}
