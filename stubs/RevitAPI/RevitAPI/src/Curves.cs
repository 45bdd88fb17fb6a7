// Stand-in for Autodesk Revit API (RevitAPI): lines and arcs with evaluation, projection and intersection maths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A bound or unbound curve; parameters are raw (feet along a line, radians on an arc).</summary>
    public abstract class Curve : GeometryObject
    {
        internal const double Tolerance = 1e-6;

        protected double p0, p1;

        public bool IsBound { get; protected set; }

        /// <summary>Point at a raw parameter.</summary>
        internal abstract XYZ At(double rawParameter);

        public double GetEndParameter(int index) { CheckBound(); return index == 0 ? p0 : p1; }

        public XYZ GetEndPoint(int index) { CheckBound(); return At(index == 0 ? p0 : p1); }

        public abstract double Length { get; }
        public double ApproximateLength { get { return Length; } }

        public XYZ Evaluate(double parameter, bool normalized)
        {
            return At(normalized ? p0 + parameter * (p1 - p0) : parameter);
        }

        /// <summary>Points along the curve, end points included.</summary>
        public virtual IList<XYZ> Tessellate() { return new List<XYZ> { GetEndPoint(0), GetEndPoint(1) }; }

        /// <summary>Closest point on the curve (within its bounds) to the given point.</summary>
        public abstract IntersectionResult Project(XYZ point);

        public double Distance(XYZ point) { return Project(point).Distance; }

        public abstract Curve CreateTransformed(Transform transform);

        public Curve Clone() { return CreateTransformed(Transform.Identity); }

        internal override GeometryObject TransformedBy(Transform t) { return CreateTransformed(t); }

        public SetComparisonResult Intersect(Curve curve)
        {
            IntersectionResultArray unused;
            return Intersect(curve, out unused);
        }

        /// <summary>Intersects two lines or arcs. Crossing or touching curves give Overlap with the points found;
        /// collinear/co-circular curves give Equal, Subset, Superset or Overlap without points; else Disjoint.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = new IntersectionResultArray();
            var pts = new List<XYZ>();
            SetComparisonResult shared;
            if (this is Line && curve is Line) shared = CurveMath.LineLine((Line)this, (Line)curve, pts);
            else if (this is Line && curve is Arc) shared = CurveMath.LineArc((Line)this, (Arc)curve, pts);
            else if (this is Arc && curve is Line) shared = CurveMath.LineArc((Line)curve, (Arc)this, pts);
            else shared = CurveMath.ArcArc((Arc)this, (Arc)curve, pts);
            if (shared != SetComparisonResult.Disjoint) return shared;
            foreach (XYZ p in pts)
            {
                if (resultArray.Cast<IntersectionResult>().Any(r => r.XYZPoint.DistanceTo(p) < Tolerance)) continue;
                var r0 = Project(p);
                resultArray.Append(new IntersectionResult(p, r0.Parameter, 0));
            }
            return resultArray.IsEmpty ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }

        internal abstract bool ContainsParameter(double raw);

        protected void CheckBound()
        {
            if (!IsBound) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The curve is unbound.");
        }
    }

    public class Line : Curve
    {
        private XYZ origin, direction;

        public XYZ Origin { get { return origin; } }
        /// <summary>Unit direction.</summary>
        public XYZ Direction { get { return direction; } }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double len = endpoint1.DistanceTo(endpoint2);
            if (len < Tolerance) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("Curve length is too small.");
            return new Line { origin = endpoint1, direction = (endpoint2 - endpoint1) / len, p0 = 0, p1 = len, IsBound = true };
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction)
        {
            return new Line { origin = origin, direction = direction.Normalize(), IsBound = false };
        }

        internal override XYZ At(double t) { return origin + direction * t; }

        public override double Length { get { return IsBound ? p1 - p0 : double.PositiveInfinity; } }

        internal override bool ContainsParameter(double t) { return !IsBound || (t >= p0 - Tolerance && t <= p1 + Tolerance); }

        public override IntersectionResult Project(XYZ point)
        {
            double t = (point - origin).DotProduct(direction);
            if (IsBound) t = Math.Max(p0, Math.Min(p1, t));
            XYZ q = At(t);
            return new IntersectionResult(q, t, q.DistanceTo(point));
        }

        public override Curve CreateTransformed(Transform transform)
        {
            return IsBound ? (Curve)CreateBound(transform.OfPoint(GetEndPoint(0)), transform.OfPoint(GetEndPoint(1)))
                           : CreateUnbound(transform.OfPoint(origin), transform.OfVector(direction));
        }
    }

    public class Arc : Curve
    {
        private XYZ center, xDir, yDir;
        private double radius;

        public XYZ Center { get { return center; } }
        public double Radius { get { return radius; } }
        public XYZ XDirection { get { return xDir; } }
        public XYZ YDirection { get { return yDir; } }
        public XYZ Normal { get { return xDir.CrossProduct(yDir); } }

        /// <summary>Arc from end0 to end1 passing through pointOnArc.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0 - end1, b = pointOnArc - end1, axb = a.CrossProduct(b);
            double d = axb.DotProduct(axb);
            if (d < 1e-18) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("The points are collinear.");
            XYZ c = end1 + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / (2 * d);
            XYZ n = (pointOnArc - end0).CrossProduct(end1 - end0).Normalize();
            XYZ x = (end0 - c).Normalize();
            var arc = new Arc { center = c, radius = c.DistanceTo(end0), xDir = x, yDir = n.CrossProduct(x), p0 = 0, IsBound = true };
            arc.p1 = arc.AngleOf(end1);
            if (arc.p1 < Tolerance) arc.p1 = 2 * Math.PI;
            return arc;
        }

        /// <summary>Arc on the circle (center, radius) in the plane of xAxis/yAxis, angles in radians.</summary>
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            if (radius <= 0 || endAngle <= startAngle) throw new Autodesk.Revit.Exceptions.ArgumentsInconsistentException("Invalid arc.");
            XYZ x = xAxis.Normalize();
            XYZ y = (yAxis - x * yAxis.DotProduct(x)).Normalize();
            return new Arc { center = center, radius = radius, xDir = x, yDir = y, p0 = startAngle, p1 = endAngle, IsBound = true };
        }

        internal override XYZ At(double angle)
        {
            return center + xDir * (radius * Math.Cos(angle)) + yDir * (radius * Math.Sin(angle));
        }

        /// <summary>Angle of a point about the centre, in [p0, p0 + 2pi).</summary>
        internal double AngleOf(XYZ p)
        {
            XYZ v = p - center;
            double a = Math.Atan2(v.DotProduct(yDir), v.DotProduct(xDir));
            while (a < p0 - 1e-12) a += 2 * Math.PI;
            while (a >= p0 + 2 * Math.PI) a -= 2 * Math.PI;
            return a;
        }

        internal override bool ContainsParameter(double a) { return a <= p1 + Tolerance / radius || a >= p0 + 2 * Math.PI - Tolerance / radius; }

        public override double Length { get { return radius * (p1 - p0); } }

        public override IList<XYZ> Tessellate()
        {
            int n = Math.Max(2, (int)Math.Ceiling((p1 - p0) / (Math.PI / 24)));
            return Enumerable.Range(0, n + 1).Select(i => At(p0 + (p1 - p0) * i / n)).ToList();
        }

        public override IntersectionResult Project(XYZ point)
        {
            XYZ v = point - center;
            XYZ inPlane = v - Normal * v.DotProduct(Normal);
            double a = inPlane.IsZeroLength() ? p0 : AngleOf(center + inPlane);
            if (a > p1)
            {
                // Outside the sweep: take the nearer end.
                a = At(p0).DistanceTo(point) <= At(p1).DistanceTo(point) ? p0 : p1;
            }
            XYZ q = At(a);
            return new IntersectionResult(q, a, q.DistanceTo(point));
        }

        public override Curve CreateTransformed(Transform transform)
        {
            XYZ x = transform.OfVector(xDir);
            double scale = x.GetLength();
            return Create(transform.OfPoint(center), radius * scale, p0, p1, x, transform.OfVector(yDir));
        }
    }

    internal static class CurveMath
    {
        const double Tol = Curve.Tolerance;

        public static SetComparisonResult LineLine(Line l1, Line l2, List<XYZ> pts)
        {
            XYZ d1 = l1.Direction, d2 = l2.Direction, w = l1.Origin - l2.Origin;
            double b = d1.DotProduct(d2), d = d1.DotProduct(w), e = d2.DotProduct(w), denom = 1 - b * b;
            if (Math.Abs(denom) < 1e-12)
            {
                if (l2.Project(l1.Origin).Distance > Tol && l1.Project(l2.Origin).Distance > Tol) return SetComparisonResult.Disjoint;
                if (!l1.IsBound || !l2.IsBound) return l1.IsBound == l2.IsBound ? SetComparisonResult.Equal : (l1.IsBound ? SetComparisonResult.Subset : SetComparisonResult.Superset);
                // Collinear bound lines: compare their extents along l1.
                double a0 = 0, a1 = l1.Length;
                double s0 = (l2.GetEndPoint(0) - l1.Origin).DotProduct(d1), s1 = (l2.GetEndPoint(1) - l1.Origin).DotProduct(d1);
                double lo = Math.Min(s0, s1), hi = Math.Max(s0, s1);
                double oLo = Math.Max(a0, lo), oHi = Math.Min(a1, hi);
                if (oHi < oLo - Tol) return SetComparisonResult.Disjoint;
                if (oHi - oLo <= Tol) { pts.Add(l1.Evaluate(oLo, false)); return SetComparisonResult.Disjoint; }
                bool sameLo = Math.Abs(lo - a0) <= Tol, sameHi = Math.Abs(hi - a1) <= Tol;
                if (sameLo && sameHi) return SetComparisonResult.Equal;
                if (lo <= a0 + Tol && hi >= a1 - Tol) return SetComparisonResult.Subset;
                if (lo >= a0 - Tol && hi <= a1 + Tol) return SetComparisonResult.Superset;
                return SetComparisonResult.Overlap;
            }
            double s = (b * e - d) / denom, t = (e - b * d) / denom;
            XYZ p1 = l1.Evaluate(s, false), p2 = l2.Evaluate(t, false);
            if (p1.DistanceTo(p2) <= Tol && l1.ContainsParameter(s) && l2.ContainsParameter(t)) pts.Add(p1);
            return SetComparisonResult.Disjoint;
        }

        public static SetComparisonResult LineArc(Line l, Arc arc, List<XYZ> pts)
        {
            XYZ n = arc.Normal, d = l.Direction, o = l.Origin, c = arc.Center;
            double dn = d.DotProduct(n);
            var candidates = new List<double>();
            if (Math.Abs(dn) > 1e-9)
            {
                candidates.Add((c - o).DotProduct(n) / dn);
            }
            else
            {
                if (Math.Abs((o - c).DotProduct(n)) > Tol) return SetComparisonResult.Disjoint;
                XYZ oc = o - c;
                double bb = d.DotProduct(oc), cc = oc.DotProduct(oc) - arc.Radius * arc.Radius, disc = bb * bb - cc;
                if (disc < -Tol) return SetComparisonResult.Disjoint;
                double sq = Math.Sqrt(Math.Max(0, disc));
                candidates.Add(-bb - sq);
                if (sq > 1e-12) candidates.Add(-bb + sq);
            }
            foreach (double s in candidates)
            {
                XYZ p = l.Evaluate(s, false);
                if (Math.Abs(p.DistanceTo(c) - arc.Radius) <= Tol && l.ContainsParameter(s) && arc.ContainsParameter(arc.AngleOf(p))) pts.Add(p);
            }
            return SetComparisonResult.Disjoint;
        }

        public static SetComparisonResult ArcArc(Arc a1, Arc a2, List<XYZ> pts)
        {
            XYZ n = a1.Normal;
            if (n.CrossProduct(a2.Normal).GetLength() > 1e-9 || Math.Abs((a2.Center - a1.Center).DotProduct(n)) > Tol)
            {
                // Arcs in different planes: only the points where each meets the other's plane can be shared.
                foreach (double a in new[] { a1.GetEndParameter(0), a1.GetEndParameter(1) })
                {
                    XYZ p = a1.Evaluate(a, false);
                    if (a2.Project(p).Distance <= Tol) pts.Add(p);
                }
                return SetComparisonResult.Disjoint;
            }
            XYZ cc = a2.Center - a1.Center;
            double dist = cc.GetLength(), r1 = a1.Radius, r2 = a2.Radius;
            if (dist < Tol && Math.Abs(r1 - r2) < Tol) return SetComparisonResult.Overlap;
            if (dist > r1 + r2 + Tol || dist < Math.Abs(r1 - r2) - Tol || dist < Tol) return SetComparisonResult.Disjoint;
            XYZ u = cc / dist, perp = n.CrossProduct(u);
            double along = (r1 * r1 - r2 * r2 + dist * dist) / (2 * dist), h = Math.Sqrt(Math.Max(0, r1 * r1 - along * along));
            XYZ mid = a1.Center + u * along;
            foreach (XYZ p in h < Tol ? new[] { mid } : new[] { mid + perp * h, mid - perp * h })
            {
                if (a1.ContainsParameter(a1.AngleOf(p)) && a2.ContainsParameter(a2.AngleOf(p))) pts.Add(p);
            }
            return SetComparisonResult.Disjoint;
        }
    }

    public class IntersectionResult
    {
        public IntersectionResult() { }
        internal IntersectionResult(XYZ point, double parameter, double distance)
        {
            XYZPoint = point; Parameter = parameter; Distance = distance; UVPoint = new UV(parameter, 0);
        }
        public XYZ XYZPoint { get; private set; }
        public double Parameter { get; private set; }
        public double Distance { get; private set; }
        public UV UVPoint { get; private set; }
    }

    public class IntersectionResultArray : IEnumerable
    {
        private readonly List<IntersectionResult> items = new List<IntersectionResult>();
        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public IntersectionResult get_Item(int index) { return items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public IntersectionResult this[int index] { get { return items[index]; } }
        public void Append(IntersectionResult item) { items.Add(item); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A chain of curves (a profile for extrusions).</summary>
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (Curve c in curves) loop.Append(c);
            return loop;
        }

        public void Append(Curve curve) { curves.Add(curve); }
        public int NumberOfCurves() { return curves.Count; }
        public bool IsOpen()
        {
            return curves.Count == 0 || !curves[curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(curves[0].GetEndPoint(0), Curve.Tolerance);
        }
        public IEnumerator<Curve> GetEnumerator() { return curves.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return curves.GetEnumerator(); }
    }
}
