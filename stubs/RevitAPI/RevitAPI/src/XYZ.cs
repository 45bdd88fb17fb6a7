// Stand-in for Autodesk Revit API (RevitAPI): points, vectors, transforms, boxes and colours with real maths.
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>A 3D point or vector in feet.</summary>
    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public double this[int index]
        {
            get { return index == 0 ? X : index == 1 ? Y : index == 2 ? Z : throw new ArgumentOutOfRangeException("index"); }
        }

        public static XYZ Zero { get { return new XYZ(0, 0, 0); } }
        public static XYZ BasisX { get { return new XYZ(1, 0, 0); } }
        public static XYZ BasisY { get { return new XYZ(0, 1, 0); } }
        public static XYZ BasisZ { get { return new XYZ(0, 0, 1); } }

        public XYZ Add(XYZ o) { return new XYZ(X + o.X, Y + o.Y, Z + o.Z); }
        public XYZ Subtract(XYZ o) { return new XYZ(X - o.X, Y - o.Y, Z - o.Z); }
        public XYZ Multiply(double s) { return new XYZ(X * s, Y * s, Z * s); }
        public XYZ Divide(double s) { return new XYZ(X / s, Y / s, Z / s); }
        public XYZ Negate() { return new XYZ(-X, -Y, -Z); }
        public double DotProduct(XYZ o) { return X * o.X + Y * o.Y + Z * o.Z; }
        public XYZ CrossProduct(XYZ o) { return new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X); }
        public double TripleProduct(XYZ middle, XYZ right) { return DotProduct(middle.CrossProduct(right)); }
        public double GetLength() { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        public double DistanceTo(XYZ o) { return Subtract(o).GetLength(); }
        public bool IsZeroLength() { return GetLength() < 1e-9; }
        public bool IsUnitLength() { return Math.Abs(GetLength() - 1) < 1e-9; }

        /// <summary>Unit vector in this direction; a zero vector stays zero.</summary>
        public XYZ Normalize()
        {
            double len = GetLength();
            return len < 1e-12 ? new XYZ(0, 0, 0) : Divide(len);
        }

        /// <summary>Angle in radians (0..pi) between the two vectors.</summary>
        public double AngleTo(XYZ o)
        {
            double d = Normalize().DotProduct(o.Normalize());
            return Math.Acos(Math.Max(-1, Math.Min(1, d)));
        }

        public bool IsAlmostEqualTo(XYZ o) { return IsAlmostEqualTo(o, 1e-9); }
        public bool IsAlmostEqualTo(XYZ o, double tolerance)
        {
            return Math.Abs(X - o.X) <= tolerance && Math.Abs(Y - o.Y) <= tolerance && Math.Abs(Z - o.Z) <= tolerance;
        }

        public static XYZ operator +(XYZ a, XYZ b) { return a.Add(b); }
        public static XYZ operator -(XYZ a, XYZ b) { return a.Subtract(b); }
        public static XYZ operator -(XYZ a) { return a.Negate(); }
        public static XYZ operator *(XYZ a, double s) { return a.Multiply(s); }
        public static XYZ operator *(double s, XYZ a) { return a.Multiply(s); }
        public static XYZ operator /(XYZ a, double s) { return a.Divide(s); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", X, Y, Z);
        }
    }

    /// <summary>A 2D point (face parameters or texture coordinates).</summary>
    public class UV
    {
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; private set; }
        public double V { get; private set; }
        public static UV Zero { get { return new UV(0, 0); } }
    }

    /// <summary>Affine transform: p' = Origin + x*BasisX + y*BasisY + z*BasisZ.</summary>
    public class Transform
    {
        public Transform(Transform source)
        {
            Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }

        private Transform(XYZ origin, XYZ bx, XYZ by, XYZ bz) { Origin = origin; BasisX = bx; BasisY = by; BasisZ = bz; }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public static Transform Identity { get { return new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ); } }

        public static Transform CreateTranslation(XYZ vector)
        {
            return new Transform(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        }

        /// <summary>Rotation by angle (radians, right hand) about an axis through the origin.</summary>
        public static Transform CreateRotation(XYZ axis, double angle)
        {
            return CreateRotationAtPoint(axis, angle, XYZ.Zero);
        }

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ point)
        {
            XYZ k = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Func<XYZ, XYZ> rot = v => v * c + k.CrossProduct(v) * s + k * (k.DotProduct(v) * (1 - c));
            var t = new Transform(XYZ.Zero, rot(XYZ.BasisX), rot(XYZ.BasisY), rot(XYZ.BasisZ));
            t.Origin = point - t.OfVector(point);
            return t;
        }

        public bool IsIdentity
        {
            get
            {
                return Origin.IsAlmostEqualTo(XYZ.Zero) && BasisX.IsAlmostEqualTo(XYZ.BasisX)
                    && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
            }
        }

        public double Determinant { get { return BasisX.TripleProduct(BasisY, BasisZ); } }

        public XYZ OfPoint(XYZ p) { return Origin + OfVector(p); }
        public XYZ OfVector(XYZ v) { return BasisX * v.X + BasisY * v.Y + BasisZ * v.Z; }

        /// <summary>this * right: applies right first, then this.</summary>
        public Transform Multiply(Transform right)
        {
            return new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
        }

        public static Transform operator *(Transform left, Transform right) { return left.Multiply(right); }

        public Transform Inverse
        {
            get
            {
                double det = Determinant;
                if (Math.Abs(det) < 1e-15) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transform is not invertible.");
                // Rows of the inverse matrix are the cross products of the columns divided by det.
                XYZ r0 = BasisY.CrossProduct(BasisZ) / det, r1 = BasisZ.CrossProduct(BasisX) / det, r2 = BasisX.CrossProduct(BasisY) / det;
                var inv = new Transform(XYZ.Zero, new XYZ(r0.X, r1.X, r2.X), new XYZ(r0.Y, r1.Y, r2.Y), new XYZ(r0.Z, r1.Z, r2.Z));
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }

    /// <summary>An axis-aligned box (in its own Transform's coordinates).</summary>
    public class BoundingBoxXYZ
    {
        public BoundingBoxXYZ() { Min = XYZ.Zero; Max = XYZ.Zero; Transform = Transform.Identity; Enabled = true; }
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
        public Transform Transform { get; set; }
        public bool Enabled { get; set; }

        internal bool Contains(XYZ p)
        {
            XYZ q = Transform.Inverse.OfPoint(p);
            return q.X >= Min.X && q.Y >= Min.Y && q.Z >= Min.Z && q.X <= Max.X && q.Y <= Max.Y && q.Z <= Max.Z;
        }
    }

    /// <summary>An RGB colour; one made from InvalidColorValue is not valid.</summary>
    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; IsValid = true; }
        private Color() { }

        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public bool IsValid { get; private set; }

        public static Color InvalidColorValue { get { return new Color(); } }
    }
}
