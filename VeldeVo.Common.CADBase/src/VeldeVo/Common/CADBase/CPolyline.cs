using System;
using System.Collections.Generic;

/// <summary>
/// Vertices and bulges of a polyline (the bulge at vertex i belongs to the edge from i to i + 1).
/// </summary>
internal class PolylineImp
{
    public List<AcGePoint3d> pts = new List<AcGePoint3d>();
    public List<double> bulges = new List<double>();
    public bool closed;
}

namespace VeldeVo.Common.CADBase
{
    /// <summary>
    /// 边：起点到终点，凸度为0时是直线，否则是圆弧（凸度 = tan(圆心角/4)，正值为逆时针）
    /// </summary>
    public class CBorder : IDisposable
    {
        public CBorder() : this(new CPoint3d(), new CPoint3d(), 0.0) { }

        /// <summary>
        /// The border keeps the two points it is given and disposes them with itself.
        /// </summary>
        public CBorder(CPoint3d ptBegin, CPoint3d ptEnd, double bulge)
        {
            PtBegin = ptBegin;
            PtEnd = ptEnd;
            Bulge = bulge;
        }

        public CPoint3d PtBegin { get; set; }
        public CPoint3d PtEnd { get; set; }
        public double Bulge { get; set; }

        public bool IsArc()
        {
            return Math.Abs(Bulge) > Module1.kTol;
        }

        /// <summary>
        /// 长度：直线为弦长，圆弧为弧长
        /// </summary>
        public unsafe double Length()
        {
            return Module1.BorderLength(*PtBegin.m_pImp, *PtEnd.m_pImp, Bulge);
        }

        public void Dispose()
        {
            PtBegin?.Dispose();
            PtEnd?.Dispose();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// 多段线：顶点与凸度
    /// </summary>
    public class CPolyline : IDisposable
    {
        internal PolylineImp m_pImp = new PolylineImp();

        public CPolyline() { }

        public int NumVerts => m_pImp.pts.Count;

        public bool IsClosed
        {
            get { return m_pImp.closed; }
            set { m_pImp.closed = value; }
        }

        public unsafe void AddVertex(CPoint3d pt, double bulge)
        {
            m_pImp.pts.Add(*pt.m_pImp);
            m_pImp.bulges.Add(bulge);
        }

        public CPoint3d GetPointAt(int index)
        {
            var p = m_pImp.pts[index];
            return new CPoint3d(p.x, p.y, p.z);
        }

        public double GetBulgeAt(int index)
        {
            return m_pImp.bulges[index];
        }

        /// <summary>
        /// Edge from vertex index to the next one (the last edge of a closed polyline ends at vertex 0).
        /// </summary>
        public CBorder GetBorderAt(int index)
        {
            return new CBorder(GetPointAt(index), GetPointAt((index + 1) % NumVerts), GetBulgeAt(index));
        }

        public int NumBorders => NumVerts < 2 ? 0 : (IsClosed ? NumVerts : NumVerts - 1);

        public double Length()
        {
            double len = 0;
            for (int i = 0; i < NumBorders; i++)
                len += Module1.BorderLength(m_pImp.pts[i], m_pImp.pts[(i + 1) % NumVerts], m_pImp.bulges[i]);
            return len;
        }

        /// <summary>
        /// 面积（闭合多段线，含圆弧弓形部分）
        /// </summary>
        public double Area()
        {
            return Math.Abs(Module1.SignedArea(m_pImp));
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// 区域：由闭合外边界围成
    /// </summary>
    public class CArea : IDisposable
    {
        private CPolyline m_poly;

        public CArea() : this(new CPolyline { IsClosed = true }) { }

        public CArea(CPolyline poly)
        {
            m_poly = poly;
        }

        public CPolyline GetPoly()
        {
            return m_poly;
        }

        public double Area()
        {
            return m_poly.Area();
        }

        public void Dispose()
        {
            m_poly?.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
