using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;
using SHAPETYPE = VeldeVo.Common.CADBase.CShapeMatcher.SHAPETYPE;

/// <summary>
/// State of an area analyser (16 bytes): the self-suit switch and its tolerance.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct CAreaAnalyseOpr { public int selfSuit; public double suitTol; }

// Plane shape geometry behind CShapeMatcher and CAreaAnalyser: polylines in the XY plane.
internal unsafe partial class Module1
{
    internal const double kLenTol = 1.0e-6;

    internal static double BorderLength(AcGePoint3d a, AcGePoint3d b, double bulge)
    {
        double c = Len(Sub(b, a));
        if (Math.Abs(bulge) <= kTol) return c;
        double th = 4 * Math.Atan(Math.Abs(bulge));
        return c / (2 * Math.Sin(th / 2)) * th;
    }

    /// <summary>
    /// Centre of the arc from a to b (left of ab for a positive, counter-clockwise bulge).
    /// </summary>
    private static AcGePoint3d ArcCenter(AcGePoint3d a, AcGePoint3d b, double bulge, out double r)
    {
        var ab = Sub(b, a);
        double c = Len(ab);
        r = c / (2 * Math.Sin(2 * Math.Atan(Math.Abs(bulge))));
        var n = Vec(-ab.y / c, ab.x / c, 0);
        return Add(Add(a, Mul(ab, 0.5)), Mul(n, c / 2 * (1 - bulge * bulge) / (2 * bulge)));
    }

    private static double SignedArea(List<AcGePoint3d> p, List<double> b)
    {
        int n = p.Count;
        double s = 0;
        for (int i = 0; i < n; i++)
        {
            AcGePoint3d a = p[i], c = p[(i + 1) % n];
            s += (a.x * c.y - c.x * a.y) / 2;
            if (Math.Abs(b[i]) > kTol)
            {
                double th = 4 * Math.Atan(Math.Abs(b[i])), r;
                ArcCenter(a, c, b[i], out r);
                s += Math.Sign(b[i]) * r * r / 2 * (th - Math.Sin(th));
            }
        }
        return s;
    }

    internal static double SignedArea(PolylineImp pl) => SignedArea(pl.pts, pl.bulges);

    private static AcGeVector3d Edge(List<AcGePoint3d> p, int i) => Sub(p[(i + 1) % p.Count], p[i]);

    /// <summary>
    /// Copy of the outline without repeated vertices or straight in-line vertices, turned
    /// counter-clockwise; cw tells whether it had to be turned.
    /// </summary>
    private static void Normalize(List<AcGePoint3d> src, List<double> srcBulges, out List<AcGePoint3d> p, out List<double> b, out bool cw)
    {
        p = new List<AcGePoint3d>(src);
        b = new List<double>(srcBulges);
        for (int i = 0; i < p.Count && p.Count > 1;)
        {
            if (Len(Edge(p, i)) < kLenTol) { p.RemoveAt(i); b.RemoveAt(i); }
            else i++;
        }
        for (int i = 0; i < p.Count && p.Count > 2;)
        {
            int prev = (i - 1 + p.Count) % p.Count;
            AcGeVector3d e0 = Unit(Edge(p, prev)), e1 = Unit(Edge(p, i));
            if (Math.Abs(b[prev]) <= kTol && Math.Abs(b[i]) <= kTol && Len(Cross(e0, e1)) < kLenTol && Dot(e0, e1) > 0)
            { p.RemoveAt(i); b.RemoveAt(i); i = 0; }
            else i++;
        }
        cw = SignedArea(p, b) < 0;
        if (cw)
        {
            int n = p.Count;
            var rb = new List<double>();
            for (int j = 0; j < n; j++) rb.Add(-b[((n - 2 - j) % n + n) % n]);
            p.Reverse();
            b = rb;
        }
    }

    private static void Normalize(PolylineImp pl, out List<AcGePoint3d> p, out List<double> b, out bool cw) => Normalize(pl.pts, pl.bulges, out p, out b, out cw);

    private static int ArcCount(List<double> b)
    {
        int k = 0;
        foreach (var x in b) if (Math.Abs(x) > kTol) k++;
        return k;
    }

    private static SHAPETYPE Classify(List<AcGePoint3d> p, List<double> b)
    {
        int n = p.Count, arcs = ArcCount(b);
        if (n < 2) return SHAPETYPE.GT_UNKNOW;
        if (arcs == n)
        {
            double r0, sum = 0;
            var c0 = ArcCenter(p[0], p[1 % n], b[0], out r0);
            for (int i = 0; i < n; i++)
            {
                double r;
                var c = ArcCenter(p[i], p[(i + 1) % n], b[i], out r);
                if (Len(Sub(c, c0)) > kLenTol || Math.Abs(r - r0) > kLenTol) return SHAPETYPE.GT_UNKNOW;
                sum += 4 * Math.Atan(b[i]);
            }
            return Math.Abs(sum - 2 * Math.PI) < kLenTol ? SHAPETYPE.GT_CIRCLE : SHAPETYPE.GT_UNKNOW;
        }
        if (n == 2 && arcs == 1)
            return Math.Abs(Math.Abs(b[0] + b[1]) - 1) < kLenTol ? SHAPETYPE.GT_SEMICIRCLE : SHAPETYPE.GT_UNKNOW;
        if (arcs > 0) return SHAPETYPE.GT_UNKNOW;

        var reflex = new List<int>();
        bool allRight = true;
        for (int i = 0; i < n; i++)
        {
            AcGeVector3d e0 = Unit(Edge(p, (i - 1 + n) % n)), e1 = Unit(Edge(p, i));
            if (Math.Abs(Dot(e0, e1)) > kLenTol) allRight = false;
            if (e0.x * e1.y - e0.y * e1.x < 0) reflex.Add(i);
        }
        if (reflex.Count == 0)
        {
            if (n == 4) return allRight ? SHAPETYPE.GT_RECTANGLE : Trapezoid(p);
            if (n == 5) return SHAPETYPE.GT_PENTAGON;
            if (n == 6) return SHAPETYPE.GT_HEXAGON;
            if (n == 8) return SHAPETYPE.GT_OCTAGON;
        }
        else if (allRight)
        {
            if (n == 6 && reflex.Count == 1) return SHAPETYPE.GT_L;
            if (n == 8 && reflex.Count == 2)
            {
                int d = reflex[1] - reflex[0], sep = Math.Min(d, n - d);
                if (sep == 3) return SHAPETYPE.GT_T;
                if (sep == 4) return SHAPETYPE.GT_Z;
            }
            if (n == 12 && reflex.Count == 4 && reflex[1] - reflex[0] == 3 && reflex[2] - reflex[1] == 3 && reflex[3] - reflex[2] == 3)
                return SHAPETYPE.GT_CROSS;
        }
        if (n == 5) return SHAPETYPE.GT_FIVELINE;
        if (n == 6) return SHAPETYPE.GT_SIXLINE;
        return SHAPETYPE.GT_UNKNOW;
    }

    /// <summary>
    /// Four sides, exactly one pair parallel: right-angled or isosceles trapezoid.
    /// </summary>
    private static SHAPETYPE Trapezoid(List<AcGePoint3d> p)
    {
        var e = new AcGeVector3d[4];
        for (int i = 0; i < 4; i++) e[i] = Unit(Edge(p, i));
        bool par02 = Len(Cross(e[0], e[2])) < kLenTol, par13 = Len(Cross(e[1], e[3])) < kLenTol;
        if (par02 == par13) return SHAPETYPE.GT_UNKNOW;
        int k = par02 ? 0 : 1;
        if (Math.Abs(Dot(e[k], e[k + 1])) < kLenTol || Math.Abs(Dot(e[k], e[(k + 3) % 4])) < kLenTol)
            return SHAPETYPE.GT_ORTHOGONALTRAPEZOID;
        if (Math.Abs(Len(Edge(p, k + 1)) - Len(Edge(p, (k + 3) % 4))) < kLenTol)
            return SHAPETYPE.GT_ISOSCELESTRAPEZOID;
        return SHAPETYPE.GT_UNKNOW;
    }

    internal static int GetShapeLxImp(PolylineImp area)
    {
        List<AcGePoint3d> p; List<double> b; bool cw;
        Normalize(area, out p, out b, out cw);
        return (int)Classify(p, b);
    }

    /// <summary>
    /// The same outline read as one of the machine border shapes (GT_MC_*).
    /// </summary>
    internal static int GetShapeLxDwhImp(PolylineImp area)
    {
        List<AcGePoint3d> p; List<double> b; bool cw;
        Normalize(area, out p, out b, out cw);
        switch (Classify(p, b))
        {
            case SHAPETYPE.GT_RECTANGLE: return (int)SHAPETYPE.GT_MC_RECT;
            case SHAPETYPE.GT_CIRCLE: return (int)SHAPETYPE.GT_MC_CIRCLE;
            case SHAPETYPE.GT_SEMICIRCLE: return (int)SHAPETYPE.GT_MC_FAN;
            case SHAPETYPE.GT_L: return (int)SHAPETYPE.GT_MC_L;
            case SHAPETYPE.GT_T: return (int)SHAPETYPE.GT_MC_T;
        }
        if (p.Count == 4 && ArcCount(b) == 0)
        {
            double l0 = Len(Edge(p, 0));
            bool rhombus = true;
            for (int i = 1; i < 4; i++) if (Math.Abs(Len(Edge(p, i)) - l0) > kLenTol) rhombus = false;
            if (rhombus) return (int)SHAPETYPE.GT_MC_LENXING;
        }
        return (int)SHAPETYPE.GT_UNKNOW;
    }

    /// <summary>
    /// Shape type, its placement (shape axes to world) and sizes: [radius] for a circle or half
    /// circle (x along the diameter), else [width, height] along the longest side.
    /// </summary>
    internal static int GetGeoParamImp(PolylineImp area, bool dwh, AcGeMatrix3d* mat, out double[] arrParm)
    {
        List<AcGePoint3d> p; List<double> b; bool cw;
        Normalize(area, out p, out b, out cw);
        int type = dwh ? GetShapeLxDwhImp(area) : GetShapeLxImp(area);
        SetIdentity(mat);
        arrParm = new double[0];
        if (p.Count < 2) return type;
        if (ArcCount(b) > 0)
        {
            int i = Math.Abs(b[0]) > kTol ? 0 : 1;
            double r;
            var c = ArcCenter(p[i], p[(i + 1) % p.Count], b[i], out r);
            var x = ArcCount(b) == p.Count ? Vec(1, 0, 0) : Unit(Edge(p, 1 - i));
            SetColumns(mat, x, Vec(-x.y, x.x, 0), Vec(0, 0, 1), c);
            arrParm = new[] { r };
            return type;
        }
        int longest = 0;
        for (int i = 1; i < p.Count; i++) if (Len(Edge(p, i)) > Len(Edge(p, longest)) + kLenTol) longest = i;
        var u = Unit(Edge(p, longest));
        var v = Vec(-u.y, u.x, 0);
        double u0 = double.MaxValue, u1 = double.MinValue, v0 = double.MaxValue, v1 = double.MinValue;
        foreach (var q in p)
        {
            var d = Sub(q, p[0]);
            u0 = Math.Min(u0, Dot(d, u)); u1 = Math.Max(u1, Dot(d, u));
            v0 = Math.Min(v0, Dot(d, v)); v1 = Math.Max(v1, Dot(d, v));
        }
        SetColumns(mat, u, v, Vec(0, 0, 1), Add(Add(p[0], Mul(u, (u0 + u1) / 2)), Mul(v, (v0 + v1) / 2)));
        arrParm = new[] { u1 - u0, v1 - v0 };
        return type;
    }

    internal static bool IsClockwise(PolylineImp area) => SignedArea(area) < 0;

    /// <summary>
    /// Matrix that lays src onto des (turned and moved, mirrored if need be); false when the two
    /// outlines differ.
    /// </summary>
    internal static bool MatchAreaImp(PolylineImp src, PolylineImp des, AcGeMatrix3d* mat)
    {
        List<AcGePoint3d> dp, sp; List<double> db, sb; bool cw;
        Normalize(des, out dp, out db, out cw);
        for (int mirror = 0; mirror < 2; mirror++)
        {
            var pts = new List<AcGePoint3d>(src.pts);
            var bul = new List<double>(src.bulges);
            if (mirror == 1)
                for (int i = 0; i < pts.Count; i++) { var q = pts[i]; q.y = -q.y; pts[i] = q; bul[i] = -bul[i]; }
            Normalize(pts, bul, out sp, out sb, out cw);
            int n = sp.Count;
            if (n != dp.Count || n < 2) return false;
            for (int k = 0; k < n; k++)
            {
                bool same = true;
                for (int i = 0; i < n && same; i++)
                {
                    int j = (i + k) % n;
                    same = Math.Abs(Len(Edge(sp, i)) - Len(Edge(dp, j))) < kLenTol && Math.Abs(sb[i] - db[j]) < kLenTol
                        && Math.Abs(Turn(sp, i) - Turn(dp, j)) < kLenTol;
                }
                if (!same) continue;
                AcGeVector3d es = Edge(sp, 0), ed = Edge(dp, k);
                SetRotation(mat, Math.Atan2(ed.y, ed.x) - Math.Atan2(es.y, es.x), Vec(0, 0, 1), sp[0]);
                mat->entry[3] += dp[k].x - sp[0].x; mat->entry[7] += dp[k].y - sp[0].y; mat->entry[11] += dp[k].z - sp[0].z;
                if (mirror == 1) for (int r = 0; r < 4; r++) mat->entry[r * 4 + 1] = -mat->entry[r * 4 + 1];
                return true;
            }
        }
        return false;
    }

    private static double Turn(List<AcGePoint3d> p, int i)
    {
        AcGeVector3d e0 = Edge(p, (i - 1 + p.Count) % p.Count), e1 = Edge(p, i);
        return Math.Atan2(e0.x * e1.y - e0.y * e1.x, Dot(e0, e1));
    }

    internal static CAreaAnalyseOpr* InitAreaAnalyseOpr(CAreaAnalyseOpr* p)
    {
        p->selfSuit = 0;
        p->suitTol = kLenTol;
        return p;
    }

    internal static void SetSelfSuitOfSplitImp(CAreaAnalyseOpr* p, byte selfSuit, double suitTol)
    {
        p->selfSuit = selfSuit;
        p->suitTol = suitTol;
    }

    /// <summary>
    /// Relation of des to src: 0 apart (touching counts as apart), 1 des inside src, 2 des holds
    /// src, 3 the two overlap. With self-suit on, suitTol is the distance that counts as touching.
    /// </summary>
    internal static int GetAreaRelationImp(CAreaAnalyseOpr* p, PolylineImp des, PolylineImp src)
    {
        double tol = p->selfSuit != 0 ? Math.Max(p->suitTol, kLenTol) : kLenTol;
        var d = Flatten(des);
        var s = Flatten(src);
        for (int i = 0; i < d.Count; i++)
            for (int j = 0; j < s.Count; j++)
                if (Crosses(d[i], d[(i + 1) % d.Count], s[j], s[(j + 1) % s.Count], tol)) return 3;
        bool dIn = true, sIn = true, dInner = false, sInner = false;
        foreach (var q in d) { int k = PointIn(q, s, tol); if (k < 0) dIn = false; if (k > 0) dInner = true; }
        foreach (var q in s) { int k = PointIn(q, d, tol); if (k < 0) sIn = false; if (k > 0) sInner = true; }
        if (dIn) return 1;
        if (sIn) return 2;
        return dInner || sInner ? 3 : 0;
    }

    /// <summary>
    /// Outline as points, arcs split into steps of at most pi/16.
    /// </summary>
    private static List<AcGePoint3d> Flatten(PolylineImp pl)
    {
        var res = new List<AcGePoint3d>();
        int n = pl.pts.Count;
        for (int i = 0; i < n; i++)
        {
            var a = pl.pts[i];
            res.Add(a);
            double bul = pl.bulges[i];
            if (Math.Abs(bul) <= kTol || n < 2) continue;
            double r, th = 4 * Math.Atan(bul);
            var c = ArcCenter(a, pl.pts[(i + 1) % n], bul, out r);
            double a0 = Math.Atan2(a.y - c.y, a.x - c.x);
            int steps = (int)Math.Ceiling(Math.Abs(th) / (Math.PI / 16));
            for (int k = 1; k < steps; k++)
            {
                AcGePoint3d q = c;
                q.x += r * Math.Cos(a0 + th * k / steps); q.y += r * Math.Sin(a0 + th * k / steps);
                res.Add(q);
            }
        }
        return res;
    }

    private static int Side(AcGePoint3d a, AcGePoint3d b, AcGePoint3d c, double tol)
    {
        var ab = Sub(b, a);
        double l = Len(ab);
        double cr = ab.x * (c.y - a.y) - ab.y * (c.x - a.x);
        return Math.Abs(cr) <= tol * Math.Max(l, 1.0) ? 0 : Math.Sign(cr);
    }

    private static bool Crosses(AcGePoint3d a, AcGePoint3d b, AcGePoint3d c, AcGePoint3d d, double tol)
    {
        return Side(a, b, c, tol) * Side(a, b, d, tol) < 0 && Side(c, d, a, tol) * Side(c, d, b, tol) < 0;
    }

    /// <summary>
    /// 1 inside, 0 on the outline (within tol), -1 outside.
    /// </summary>
    private static int PointIn(AcGePoint3d q, List<AcGePoint3d> poly, double tol)
    {
        bool inside = false;
        int n = poly.Count;
        for (int i = 0; i < n; i++)
        {
            AcGePoint3d a = poly[i], b = poly[(i + 1) % n];
            var ab = Sub(b, a);
            double l2 = Dot(ab, ab);
            double t = l2 > 0 ? Math.Max(0, Math.Min(1, Dot(Sub(q, a), ab) / l2)) : 0;
            var f = Add(a, Mul(ab, t));
            if (Math.Sqrt((f.x - q.x) * (f.x - q.x) + (f.y - q.y) * (f.y - q.y)) <= tol) return 0;
            if ((a.y > q.y) != (b.y > q.y) && q.x < a.x + (q.y - a.y) * (b.x - a.x) / (b.y - a.y)) inside = !inside;
        }
        return inside ? 1 : -1;
    }
}

namespace VeldeVo.Common.CADBase
{
    public partial class CShapeMatcher
    {
        public static unsafe SHAPETYPE GetGeoParam(CPolyline pline, out double[] arrParm, out CMatrix3d matTrans)
        {
            matTrans = new CMatrix3d();
            return (SHAPETYPE)Module1.GetGeoParamImp(pline.m_pImp, false, matTrans.m_pImp, out arrParm);
        }

        public static unsafe SHAPETYPE GetGeoParam_Dwh(CPolyline pline, out double[] arrParm, out CMatrix3d matTrans)
        {
            matTrans = new CMatrix3d();
            return (SHAPETYPE)Module1.GetGeoParamImp(pline.m_pImp, true, matTrans.m_pImp, out arrParm);
        }

        /// <summary>
        /// Placement as insert point, rotation (radians, of the shape's x axis) and mirror flag (the
        /// outline runs clockwise).
        /// </summary>
        public static unsafe SHAPETYPE GetGeoParam(CPolyline pline, ref bool isMirrorYAxis, ref double dRotate, out CPoint3d pos, out double[] arrParm)
        {
            CMatrix3d mat;
            var type = GetGeoParam(pline, out arrParm, out mat);
            pos = new CPoint3d();
            using (var x = new CVector3d())
            using (var y = new CVector3d())
            using (var z = new CVector3d())
            {
                mat.getCoordSystem(pos, x, y, z);
                dRotate = Math.Atan2(x.y, x.x);
            }
            if (dRotate < 0) dRotate += 2 * Math.PI;
            isMirrorYAxis = Module1.IsClockwise(pline.m_pImp);
            mat.Dispose();
            return type;
        }
    }
}
