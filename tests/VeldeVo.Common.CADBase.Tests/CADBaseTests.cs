using System;
using VeldeVo.Common.CADBase;
using Xunit;

namespace VeldeVo.Common.CADBase.Tests
{
    public class GeometryTests
    {
        private static CPolyline Poly(params double[] xyb)
        {
            var pl = new CPolyline { IsClosed = true };
            for (int i = 0; i < xyb.Length; i += 3) pl.AddVertex(new CPoint3d(xyb[i], xyb[i + 1], 0), xyb[i + 2]);
            return pl;
        }

        [Fact]
        public void PointsVectorsAndMatrices()
        {
            var p = new CPoint3d(1, 0, 0);
            p.rotateBy(Math.PI / 2, CVector3d.kZAxis, CPoint3d.kOrigin);
            Assert.Equal(0, p.x, 9);
            Assert.Equal(1, p.y, 9);

            var m = new CMatrix3d();
            m.setToRotation(0.7, new CVector3d(1, 2, 3), new CPoint3d(1, 1, 1));
            var t = new CMatrix3d();
            t.setToTranslation(new CVector3d(5, -2, 4));
            m.preMultBy(t);
            var inv = new CMatrix3d(m);
            inv.invert();
            var o = new CPoint3d(); var x = new CVector3d(); var y = new CVector3d(); var z = new CVector3d();
            (m * inv).getCoordSystem(o, x, y, z);
            Assert.Equal(0, o.distanceTo(CPoint3d.kOrigin), 9);
            Assert.Equal(1, x.x, 9); Assert.Equal(1, y.y, 9); Assert.Equal(1, z.z, 9);
            Assert.Equal(0, x.y, 9); Assert.Equal(0, y.z, 9); Assert.Equal(0, z.x, 9);

            Assert.Equal(Math.PI / 4, new CVector3d(1, 0, 0).angleTo(new CVector3d(1, 1, 0)), 9);
            Assert.Equal(1.5 * Math.PI, new CVector3d(1, 0, 0).angleTo(new CVector3d(0, -1, 0), CVector3d.kZAxis), 9);

            // a line's length between parameters and the plane's signed distance
            var line = new CLine3d(new CPoint3d(0, 0, 0), new CVector3d(3, 4, 0));
            Assert.Equal(10, line.length(0, 2, 1e-9), 9);
            Assert.Equal(3, new CPlane(0, 0, 1, -5).signedDistanceTo(new CPoint3d(0, 0, 8)), 9);
        }

        [Fact]
        public void DisposingTwiceFreesTheNativeBlockOnce()
        {
            IDisposable[] items = { new CMatrix3d(), new CPoint3d(1, 2, 3), new CVector3d(1, 0, 0) };
            foreach (IDisposable item in items)
            {
                item.Dispose();
                item.Dispose();
            }
        }

        [Fact]
        public void RangeAndRoundingHelpers()
        {
            Assert.Equal(2.35, ComnFun.GetNear(2.346, 2), 9);
            Assert.Equal(-2, ComnFun.GetNear(-1.5));
            Assert.Equal(1000, ComnFun.PowTen(3));
            Assert.Equal(0, ComnFun.CompareDbl(1.0, 1.0005, 0.001));
            Assert.Equal(-1, ComnFun.CompareDbl(1.0, 2.0));
            Assert.Equal(270, ComnFun.GetRationalAngle(-90), 9);
            Assert.True(ComnFun.IsPerpendicular(new CVector3d(1, 0, 0), new CVector3d(0, 2, 0), 1e-6));
            Assert.True(ComnFun.IsRangeInsect(0, 10, 15, 5, true, 1e-6));
            Assert.True(ComnFun.IsRangeInsect(0, 10, 2, 8, true, 1e-6));
            Assert.False(ComnFun.IsRangeInsect(0, 10, 2, 8, false, 1e-6));
            Assert.False(ComnFun.IsRangeInsect(0, 10, 10, 20, true, 1e-6));
        }

        [Fact]
        public void BorderWithBulgeIsAnArc()
        {
            Assert.Equal(Math.PI, new CBorder(new CPoint3d(0, 0, 0), new CPoint3d(2, 0, 0), 1.0).Length(), 9);
            Assert.Equal(Math.PI / 2, new CBorder(new CPoint3d(1, 0, 0), new CPoint3d(0, 1, 0), Math.Tan(Math.PI / 8)).Length(), 9);
            Assert.Equal(5, new CBorder(new CPoint3d(0, 0, 0), new CPoint3d(3, 4, 0), 0).Length(), 9);
        }

        [Fact]
        public void ShapesAreClassifiedAndMatched()
        {
            // clockwise rectangle 4 x 2
            var rect = Poly(0, 0, 0, 0, 2, 0, 4, 2, 0, 4, 0, 0);
            double[] parm;
            CMatrix3d mat;
            Assert.Equal(CShapeMatcher.SHAPETYPE.GT_RECTANGLE, CShapeMatcher.GetShapeLx(rect));
            Assert.Equal(CShapeMatcher.SHAPETYPE.GT_MC_RECT, CShapeMatcher.GetShapeLx_Dwh(rect));
            CShapeMatcher.GetGeoParam(rect, out parm, out mat);
            Assert.Equal(new[] { 4.0, 2.0 }, parm);
            Assert.Equal(CShapeMatcher.SHAPETYPE.GT_L, CShapeMatcher.GetShapeLx(Poly(0, 0, 0, 3, 0, 0, 3, 1, 0, 1, 1, 0, 1, 3, 0, 0, 3, 0)));
            Assert.Equal(CShapeMatcher.SHAPETYPE.GT_CIRCLE, CShapeMatcher.GetShapeLx(Poly(1, 0, 1, -1, 0, 1)));

            // the same rectangle turned a quarter and moved is matched onto
            var moved = Poly(10, 10, 0, 10, 14, 0, 8, 14, 0, 8, 10, 0);
            var match = new CMatrix3d();
            Assert.True(CShapeMatcher.MatchArea(moved, rect, ref match));
            var p = new CPoint3d(4, 2, 0);
            p.transformBy(match);
            Assert.Equal(8, p.x, 9);
            Assert.Equal(14, p.y, 9);
            Assert.False(CShapeMatcher.MatchArea(Poly(0, 0, 0, 3, 0, 0, 3, 3, 0, 0, 3, 0), rect, ref match));
        }

        [Fact]
        public void AreaRelations()
        {
            var outer = Poly(0, 0, 0, 10, 0, 0, 10, 10, 0, 0, 10, 0);
            var analyser = new CAreaAnalyser();
            Assert.Equal(1, analyser.GetAreaRelation(Poly(2, 2, 0, 4, 2, 0, 4, 4, 0, 2, 4, 0), outer));
            Assert.Equal(2, analyser.GetAreaRelation(outer, Poly(2, 2, 0, 4, 2, 0, 4, 4, 0, 2, 4, 0)));
            Assert.Equal(3, analyser.GetAreaRelation(Poly(8, 8, 0, 12, 8, 0, 12, 12, 0, 8, 12, 0), outer));
            Assert.Equal(0, analyser.GetAreaRelation(Poly(10, 0, 0, 12, 0, 0, 12, 5, 0, 10, 5, 0), outer));
        }
    }
}
