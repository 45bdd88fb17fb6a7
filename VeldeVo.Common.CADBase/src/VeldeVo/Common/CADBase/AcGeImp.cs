using System;
using System.Runtime.InteropServices;

// The native half of this module (the AcGe-style maths the wrappers call through Module1) is gone;
// these are its managed bodies, on the same memory layout the wrappers read (x at offset 0, ...).

[StructLayout(LayoutKind.Sequential)]
internal struct AcGePoint3d { public double x, y, z; }

[StructLayout(LayoutKind.Sequential)]
internal struct AcGeVector3d { public double x, y, z; }

/// <summary>
/// 4x4 matrix, row by row (128 bytes); points are column vectors, so the translation is column 3.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct AcGeMatrix3d { public fixed double entry[16]; }

/// <summary>
/// Data of a plane or line: a point and two axes (a line uses u as its direction).
/// </summary>
internal struct GeEntData { public AcGePoint3d pnt; public AcGeVector3d u, v; public int reversed; }

/// <summary>
/// Every entity is the 16-byte block its wrapper allocates: a pointer to its data.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe struct AcGeEntity3d { public GeEntData* data; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AcGeCurve3d { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AcGeLinearEnt3d { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AcGeLine3d { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AcGeSurface { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AcGePlanarEnt { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AcGePlane { }

internal unsafe partial class Module1
{
    internal const double kTol = 1.0e-10;

    internal static void* @new(ulong size)
    {
        IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)size);
        byte* b = (byte*)p;
        for (ulong i = 0; i < size; i++) b[i] = 0;
        return (void*)p;
    }

    internal static void delete(void* p, ulong size)
    {
        if (p != null) Marshal.FreeHGlobal((IntPtr)p);
    }

    #region vector helpers
    internal static AcGeVector3d Vec(double x, double y, double z) { AcGeVector3d v; v.x = x; v.y = y; v.z = z; return v; }
    internal static AcGeVector3d Sub(AcGePoint3d a, AcGePoint3d b) => Vec(a.x - b.x, a.y - b.y, a.z - b.z);
    internal static AcGePoint3d Add(AcGePoint3d a, AcGeVector3d v) { a.x += v.x; a.y += v.y; a.z += v.z; return a; }
    internal static AcGeVector3d Mul(AcGeVector3d v, double s) => Vec(v.x * s, v.y * s, v.z * s);
    internal static double Dot(AcGeVector3d a, AcGeVector3d b) => a.x * b.x + a.y * b.y + a.z * b.z;
    internal static AcGeVector3d Cross(AcGeVector3d a, AcGeVector3d b) => Vec(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    internal static double Len(AcGeVector3d v) => Math.Sqrt(Dot(v, v));
    internal static AcGeVector3d Unit(AcGeVector3d v) { double l = Len(v); return l > kTol ? Mul(v, 1.0 / l) : v; }

    /// <summary>
    /// X axis of a plane with this normal (the arbitrary-axis rule of CAD drawings).
    /// </summary>
    internal static AcGeVector3d PerpAxis(AcGeVector3d n)
    {
        n = Unit(n);
        var w = (Math.Abs(n.x) < 1.0 / 64 && Math.Abs(n.y) < 1.0 / 64) ? Vec(0, 1, 0) : Vec(0, 0, 1);
        return Unit(Cross(w, n));
    }
    #endregion

    #region matrix helpers
    internal static void SetIdentity(AcGeMatrix3d* m)
    {
        for (int i = 0; i < 16; i++) m->entry[i] = (i % 5 == 0) ? 1.0 : 0.0;
    }

    internal static void SetProduct(AcGeMatrix3d* res, AcGeMatrix3d* a, AcGeMatrix3d* b)
    {
        double* r = stackalloc double[16];
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 4; j++)
            {
                double s = 0;
                for (int k = 0; k < 4; k++) s += a->entry[i * 4 + k] * b->entry[k * 4 + j];
                r[i * 4 + j] = s;
            }
        for (int i = 0; i < 16; i++) res->entry[i] = r[i];
    }

    /// <summary>
    /// Linear part from three columns, translation t.
    /// </summary>
    internal static void SetColumns(AcGeMatrix3d* m, AcGeVector3d c0, AcGeVector3d c1, AcGeVector3d c2, AcGePoint3d t)
    {
        SetIdentity(m);
        double* e = m->entry;
        e[0] = c0.x; e[4] = c0.y; e[8] = c0.z;
        e[1] = c1.x; e[5] = c1.y; e[9] = c1.z;
        e[2] = c2.x; e[6] = c2.y; e[10] = c2.z;
        e[3] = t.x; e[7] = t.y; e[11] = t.z;
    }

    internal static AcGePoint3d XformPoint(AcGeMatrix3d* m, AcGePoint3d p)
    {
        double* e = m->entry;
        double w = e[12] * p.x + e[13] * p.y + e[14] * p.z + e[15];
        if (Math.Abs(w) < kTol) w = 1.0;
        AcGePoint3d r;
        r.x = (e[0] * p.x + e[1] * p.y + e[2] * p.z + e[3]) / w;
        r.y = (e[4] * p.x + e[5] * p.y + e[6] * p.z + e[7]) / w;
        r.z = (e[8] * p.x + e[9] * p.y + e[10] * p.z + e[11]) / w;
        return r;
    }

    internal static AcGeVector3d XformVector(AcGeMatrix3d* m, AcGeVector3d v)
    {
        double* e = m->entry;
        return Vec(e[0] * v.x + e[1] * v.y + e[2] * v.z, e[4] * v.x + e[5] * v.y + e[6] * v.z, e[8] * v.x + e[9] * v.y + e[10] * v.z);
    }

    /// <summary>
    /// Linear part M and translation (I - M) * fixedPoint, so fixedPoint stays where it is.
    /// </summary>
    internal static void SetLinearAbout(AcGeMatrix3d* m, double* lin, AcGePoint3d fixedPoint)
    {
        SetIdentity(m);
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++) m->entry[i * 4 + j] = lin[i * 3 + j];
            double c = i == 0 ? fixedPoint.x : i == 1 ? fixedPoint.y : fixedPoint.z;
            m->entry[i * 4 + 3] = c - (lin[i * 3] * fixedPoint.x + lin[i * 3 + 1] * fixedPoint.y + lin[i * 3 + 2] * fixedPoint.z);
        }
    }

    internal static void SetRotation(AcGeMatrix3d* m, double angle, AcGeVector3d axis, AcGePoint3d center)
    {
        var a = Unit(axis);
        double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
        double* r = stackalloc double[9];
        r[0] = t * a.x * a.x + c; r[1] = t * a.x * a.y - s * a.z; r[2] = t * a.x * a.z + s * a.y;
        r[3] = t * a.x * a.y + s * a.z; r[4] = t * a.y * a.y + c; r[5] = t * a.y * a.z - s * a.x;
        r[6] = t * a.x * a.z - s * a.y; r[7] = t * a.y * a.z + s * a.x; r[8] = t * a.z * a.z + c;
        SetLinearAbout(m, r, center);
    }

    internal static void SetScaling(AcGeMatrix3d* m, double f, AcGePoint3d center)
    {
        double* r = stackalloc double[9];
        r[0] = f; r[4] = f; r[8] = f;
        SetLinearAbout(m, r, center);
    }

    /// <summary>
    /// I - 2 n n^T about a point of the plane (reflection in the plane).
    /// </summary>
    internal static void SetMirrorPlane(AcGeMatrix3d* m, AcGePoint3d org, AcGeVector3d normal)
    {
        var n = Unit(normal);
        double* r = stackalloc double[9];
        double* nn = stackalloc double[3];
        nn[0] = n.x; nn[1] = n.y; nn[2] = n.z;
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++) r[i * 3 + j] = (i == j ? 1.0 : 0.0) - 2 * nn[i] * nn[j];
        SetLinearAbout(m, r, org);
    }

    /// <summary>
    /// Gauss-Jordan inversion; a singular matrix is left as it is and false comes back.
    /// </summary>
    internal static bool Invert(AcGeMatrix3d* m)
    {
        double* a = stackalloc double[16];
        double* inv = stackalloc double[16];
        for (int i = 0; i < 16; i++) { a[i] = m->entry[i]; inv[i] = (i % 5 == 0) ? 1.0 : 0.0; }
        for (int c = 0; c < 4; c++)
        {
            int piv = c;
            for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r * 4 + c]) > Math.Abs(a[piv * 4 + c])) piv = r;
            if (Math.Abs(a[piv * 4 + c]) < kTol) return false;
            for (int k = 0; k < 4; k++)
            {
                double t = a[c * 4 + k]; a[c * 4 + k] = a[piv * 4 + k]; a[piv * 4 + k] = t;
                t = inv[c * 4 + k]; inv[c * 4 + k] = inv[piv * 4 + k]; inv[piv * 4 + k] = t;
            }
            double d = a[c * 4 + c];
            for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; inv[c * 4 + k] /= d; }
            for (int r = 0; r < 4; r++)
            {
                if (r == c) continue;
                double f = a[r * 4 + c];
                for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; inv[r * 4 + k] -= f * inv[c * 4 + k]; }
            }
        }
        for (int i = 0; i < 16; i++) m->entry[i] = inv[i];
        return true;
    }

    internal static void SetPlaneToWorld(AcGeMatrix3d* m, AcGePoint3d org, AcGeVector3d normal)
    {
        var n = Unit(normal);
        var x = PerpAxis(n);
        SetColumns(m, x, Cross(n, x), n, org);
    }
    #endregion

    #region AcGeMatrix3d
    internal static AcGeMatrix3d* matrix3dCTOR(AcGeMatrix3d* m) { SetIdentity(m); return m; }
    internal static void matrix3dSetToIdentity(AcGeMatrix3d* m) { if (m != null) SetIdentity(m); }
    internal static void matrix3dSetToProduct(AcGeMatrix3d* m, AcGeMatrix3d* a, AcGeMatrix3d* b) => SetProduct(m, a, b);
    internal static void matrix3dPreMultBy(AcGeMatrix3d* m, AcGeMatrix3d* left) => SetProduct(m, left, m);
    internal static void matrix3dPostMultBy(AcGeMatrix3d* m, AcGeMatrix3d* right) => SetProduct(m, m, right);
    internal static void matrix3dInvert(AcGeMatrix3d* m) => Invert(m);

    internal static void matrix3dTransposeIt(AcGeMatrix3d* m)
    {
        for (int i = 0; i < 4; i++)
            for (int j = i + 1; j < 4; j++)
            {
                double t = m->entry[i * 4 + j]; m->entry[i * 4 + j] = m->entry[j * 4 + i]; m->entry[j * 4 + i] = t;
            }
    }

    internal static void matrix3dSetCoordSystem(AcGeMatrix3d* m, AcGePoint3d* org, AcGeVector3d* x, AcGeVector3d* y, AcGeVector3d* z)
        => SetColumns(m, *x, *y, *z, *org);

    internal static void matrix3dGetCoordSystem(AcGeMatrix3d* m, AcGePoint3d* org, AcGeVector3d* x, AcGeVector3d* y, AcGeVector3d* z)
    {
        double* e = m->entry;
        org->x = e[3]; org->y = e[7]; org->z = e[11];
        *x = Vec(e[0], e[4], e[8]);
        *y = Vec(e[1], e[5], e[9]);
        *z = Vec(e[2], e[6], e[10]);
    }

    internal static void matrix3dSetToTranslation(AcGeMatrix3d* m, AcGeVector3d* v)
    {
        SetIdentity(m);
        m->entry[3] = v->x; m->entry[7] = v->y; m->entry[11] = v->z;
    }

    internal static void matrix3dSetToRotation(AcGeMatrix3d* m, double angle, AcGeVector3d* axis, AcGePoint3d* center) => SetRotation(m, angle, *axis, *center);
    internal static void matrix3dSetToScaling(AcGeMatrix3d* m, double f, AcGePoint3d* center) => SetScaling(m, f, *center);

    internal static void matrix3dSetToMirroring(AcGeMatrix3d* m, AcGePoint3d* pnt) => SetScaling(m, -1.0, *pnt);

    internal static void matrix3dSetToMirroring(AcGeMatrix3d* m, AcGePlane* pln)
    {
        GeEntData* d = ((AcGeEntity3d*)pln)->data;
        SetMirrorPlane(m, d->pnt, PlaneNormal(d));
    }

    /// <summary>
    /// Reflection in a line: a half turn about it.
    /// </summary>
    internal static void matrix3dSetToMirroring(AcGeMatrix3d* m, AcGeLine3d* line)
    {
        GeEntData* d = ((AcGeEntity3d*)line)->data;
        SetRotation(m, Math.PI, d->u, d->pnt);
    }

    /// <summary>
    /// Parallel projection onto the plane along dir: p - ((p - o).n / (dir.n)) dir.
    /// </summary>
    internal static void matrix3dSetToProjection(AcGeMatrix3d* m, AcGePlane* pln, AcGeVector3d* dir)
    {
        GeEntData* d = ((AcGeEntity3d*)pln)->data;
        var n = PlaneNormal(d);
        double dn = Dot(*dir, n);
        if (Math.Abs(dn) < kTol) { SetIdentity(m); return; }
        double* r = stackalloc double[9];
        double* dv = stackalloc double[3];
        double* nv = stackalloc double[3];
        dv[0] = dir->x; dv[1] = dir->y; dv[2] = dir->z;
        nv[0] = n.x; nv[1] = n.y; nv[2] = n.z;
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++) r[i * 3 + j] = (i == j ? 1.0 : 0.0) - dv[i] * nv[j] / dn;
        SetLinearAbout(m, r, d->pnt);
    }

    internal static void matrix3dSetToAlignCoordSys(AcGeMatrix3d* m, AcGePoint3d* fromO, AcGeVector3d* fromX, AcGeVector3d* fromY, AcGeVector3d* fromZ,
        AcGePoint3d* toO, AcGeVector3d* toX, AcGeVector3d* toY, AcGeVector3d* toZ)
    {
        AcGeMatrix3d from;
        SetColumns(&from, *fromX, *fromY, *fromZ, *fromO);
        Invert(&from);
        SetColumns(m, *toX, *toY, *toZ, *toO);
        SetProduct(m, m, &from);
    }

    internal static void matrix3dSetToPlaneToWorld(AcGeMatrix3d* m, AcGeVector3d* normal) => SetPlaneToWorld(m, default(AcGePoint3d), *normal);

    internal static void matrix3dSetToPlaneToWorld(AcGeMatrix3d* m, AcGePlane* pln)
    {
        GeEntData* d = ((AcGeEntity3d*)pln)->data;
        SetPlaneToWorld(m, d->pnt, PlaneNormal(d));
    }

    internal static void matrix3dSetToWorldToPlane(AcGeMatrix3d* m, AcGeVector3d* normal) { matrix3dSetToPlaneToWorld(m, normal); Invert(m); }
    internal static void matrix3dSetToWorldToPlane(AcGeMatrix3d* m, AcGePlane* pln) { matrix3dSetToPlaneToWorld(m, pln); Invert(m); }

    /// <summary>
    /// Largest length of the three axis columns.
    /// </summary>
    internal static double matrix3dScale(AcGeMatrix3d* m)
    {
        double s = 0;
        for (int j = 0; j < 3; j++)
            s = Math.Max(s, Len(Vec(m->entry[j], m->entry[4 + j], m->entry[8 + j])));
        return s;
    }

    /// <summary>
    /// Largest absolute entry.
    /// </summary>
    internal static double matrix3dNorm(AcGeMatrix3d* m)
    {
        double s = 0;
        for (int i = 0; i < 16; i++) s = Math.Max(s, Math.Abs(m->entry[i]));
        return s;
    }
    #endregion

    #region AcGePoint3d / AcGeVector3d
    internal static void pointSetToProduct(AcGePoint3d* p, AcGeMatrix3d* m, AcGePoint3d* pnt) => *p = XformPoint(m, *pnt);
    internal static void pointTransfomBy(AcGePoint3d* p, AcGeMatrix3d* m) => *p = XformPoint(m, *p);

    internal static void pointRotateBy(AcGePoint3d* p, double angle, AcGeVector3d* axis, AcGePoint3d* wrt)
    {
        AcGeMatrix3d m;
        SetRotation(&m, angle, *axis, *wrt);
        *p = XformPoint(&m, *p);
    }

    internal static void pointMirr(AcGePoint3d* p, AcGePlane* pln)
    {
        AcGeMatrix3d m;
        matrix3dSetToMirroring(&m, pln);
        *p = XformPoint(&m, *p);
    }

    internal static void pointScaleBy(AcGePoint3d* p, double f, AcGePoint3d* wrt)
    {
        AcGeMatrix3d m;
        SetScaling(&m, f, *wrt);
        *p = XformPoint(&m, *p);
    }

    internal static void pointSetToSum(AcGePoint3d* p, AcGePoint3d* pnt, AcGeVector3d* v) => *p = Add(*pnt, *v);
    internal static double pointDistanceTo(AcGePoint3d* p, AcGePoint3d* q) => Len(Sub(*p, *q));

    internal static void vectorTransfomby(AcGeVector3d* v, AcGeMatrix3d* m) => *v = XformVector(m, *v);

    internal static void vectorRotateby(AcGeVector3d* v, double angle, AcGeVector3d* axis)
    {
        AcGeMatrix3d m;
        SetRotation(&m, angle, *axis, default(AcGePoint3d));
        *v = XformVector(&m, *v);
    }

    internal static void vectorMirr(AcGeVector3d* v, AcGeVector3d* normal)
    {
        var n = Unit(*normal);
        double k = 2 * Dot(*v, n);
        *v = Vec(v->x - k * n.x, v->y - k * n.y, v->z - k * n.z);
    }

    internal static void vectorSetToProduct(AcGeVector3d* v, AcGeMatrix3d* m, AcGeVector3d* vec) => *v = XformVector(m, *vec);

    /// <summary>
    /// Angle in [0, pi].
    /// </summary>
    internal static double vectorAngleTo(AcGeVector3d* v, AcGeVector3d* vec)
    {
        double l = Len(*v) * Len(*vec);
        if (l < kTol) return 0.0;
        return Math.Acos(Math.Max(-1.0, Math.Min(1.0, Dot(*v, *vec) / l)));
    }

    /// <summary>
    /// Angle in [0, 2pi), counter-clockwise about refVec.
    /// </summary>
    internal static double vectorAngleTo(AcGeVector3d* v, AcGeVector3d* vec, AcGeVector3d* refVec)
    {
        double a = vectorAngleTo(v, vec);
        if (Dot(Cross(*v, *vec), *refVec) < 0) a = 2 * Math.PI - a;
        return a >= 2 * Math.PI ? 0.0 : a;
    }

    /// <summary>
    /// Angle of the vector's projection onto the plane, from the plane's u axis about its normal.
    /// </summary>
    internal static double vectorAngleOnPlane(AcGeVector3d* v, AcGePlanarEnt* pln)
    {
        GeEntData* d = ((AcGeEntity3d*)pln)->data;
        var n = PlaneNormal(d);
        var x = Unit(d->u);
        var y = Cross(n, x);
        double a = Math.Atan2(Dot(*v, y), Dot(*v, x));
        return a < 0 ? a + 2 * Math.PI : a;
    }

    internal static double vectorLength(AcGeVector3d* v) => Len(*v);
    #endregion

    #region entities (plane, line)
    internal static AcGeVector3d PlaneNormal(GeEntData* d)
    {
        var n = Unit(Cross(d->u, d->v));
        return d->reversed != 0 ? Mul(n, -1) : n;
    }

    private static GeEntData* NewData(void* ent)
    {
        var d = (GeEntData*)@new((ulong)sizeof(GeEntData));
        ((AcGeEntity3d*)ent)->data = d;
        return d;
    }

    private static void SetPlane(GeEntData* d, AcGePoint3d org, AcGeVector3d u, AcGeVector3d v)
    {
        d->pnt = org; d->u = u; d->v = v; d->reversed = 0;
    }

    private static void SetPlaneNormal(GeEntData* d, AcGePoint3d org, AcGeVector3d normal)
    {
        var n = Unit(normal);
        var x = PerpAxis(n);
        SetPlane(d, org, x, Cross(n, x));
    }

    /// <summary>
    /// Plane a*x + b*y + c*z + d = 0; its origin is the point nearest the world origin.
    /// </summary>
    private static void SetPlaneCoef(GeEntData* d, double a, double b, double c, double dd)
    {
        var n = Vec(a, b, c);
        double l2 = Dot(n, n);
        SetPlaneNormal(d, Add(default(AcGePoint3d), Mul(n, l2 > kTol ? -dd / l2 : 0.0)), n);
    }

    internal static AcGePlane* AcGePlaneConstruct(AcGePlane* p, double a, double b, double c, double d) { SetPlaneCoef(NewData(p), a, b, c, d); return p; }
    internal static AcGePlane* AcGePlaneConstruct(AcGePlane* p, AcGePoint3d* org, AcGeVector3d* u, AcGeVector3d* v) { SetPlane(NewData(p), *org, *u, *v); return p; }
    internal static AcGePlane* AcGePlaneConstruct(AcGePlane* p, AcGePoint3d* pntU, AcGePoint3d* org, AcGePoint3d* pntV) { SetPlane(NewData(p), *org, Sub(*pntU, *org), Sub(*pntV, *org)); return p; }
    internal static AcGePlane* AcGePlaneConstruct(AcGePlane* p, AcGePoint3d* org, AcGeVector3d* normal) { SetPlaneNormal(NewData(p), *org, *normal); return p; }
    internal static AcGePlane* AcGePlaneConstruct(AcGePlane* p, AcGePlane* src) { *NewData(p) = *((AcGeEntity3d*)src)->data; return p; }

    internal static void AcGePlaneSet(AcGePlane* p, double a, double b, double c, double d) => SetPlaneCoef(((AcGeEntity3d*)p)->data, a, b, c, d);
    internal static void AcGePlaneSet(AcGePlane* p, AcGePoint3d* org, AcGeVector3d* u, AcGeVector3d* v) => SetPlane(((AcGeEntity3d*)p)->data, *org, *u, *v);
    internal static void AcGePlaneSet(AcGePlane* p, AcGePoint3d* pntU, AcGePoint3d* org, AcGePoint3d* pntV) => SetPlane(((AcGeEntity3d*)p)->data, *org, Sub(*pntU, *org), Sub(*pntV, *org));
    internal static void AcGePlaneSet(AcGePlane* p, AcGePoint3d* org, AcGeVector3d* normal) => SetPlaneNormal(((AcGeEntity3d*)p)->data, *org, *normal);

    internal static double AcGePlaneSignedDistanceTo(AcGePlane* p, AcGePoint3d* pnt)
    {
        GeEntData* d = ((AcGeEntity3d*)p)->data;
        return Dot(Sub(*pnt, d->pnt), PlaneNormal(d));
    }

    internal static void AcGePlanarEntGetCoordSystem(AcGePlanarEnt* p, AcGePoint3d* org, AcGeVector3d* u, AcGeVector3d* v)
    {
        GeEntData* d = ((AcGeEntity3d*)p)->data;
        *org = d->pnt; *u = d->u; *v = d->v;
    }

    internal static void AcGePlanarEntGet(AcGePlanarEnt* p, AcGePoint3d* org, AcGeVector3d* u, AcGeVector3d* v) => AcGePlanarEntGetCoordSystem(p, org, u, v);

    internal static void AcGePlanarEntGet(AcGePlanarEnt* p, AcGePoint3d* pntU, AcGePoint3d* org, AcGePoint3d* pntV)
    {
        GeEntData* d = ((AcGeEntity3d*)p)->data;
        *org = d->pnt; *pntU = Add(d->pnt, d->u); *pntV = Add(d->pnt, d->v);
    }

    internal static bool AcGeSurfaceIsNormalReversed(AcGeSurface* s) => ((AcGeEntity3d*)s)->data->reversed != 0;
    internal static void AcGeSurfaceReverseNormal(AcGeSurface* s) { GeEntData* d = ((AcGeEntity3d*)s)->data; d->reversed = d->reversed != 0 ? 0 : 1; }

    /// <summary>
    /// Unbounded line through pnt along vec; parameter t gives pnt + t * vec.
    /// </summary>
    internal static AcGeLine3d* AcGeLine3dConstruct(AcGeLine3d* l, AcGePoint3d* pnt, AcGeVector3d* vec)
    {
        GeEntData* d = NewData(l);
        d->pnt = *pnt; d->u = *vec;
        return l;
    }

    internal static void AcGeLine3dSet(AcGeLine3d* l, AcGePoint3d* pnt, AcGeVector3d* vec) { GeEntData* d = ((AcGeEntity3d*)l)->data; d->pnt = *pnt; d->u = *vec; }
    internal static void AcGeLine3dSet(AcGeLine3d* l, AcGePoint3d* p1, AcGePoint3d* p2) { GeEntData* d = ((AcGeEntity3d*)l)->data; d->pnt = *p1; d->u = Sub(*p2, *p1); }

    internal static void AcGeLinearEnt3dGetPerpPlane(AcGeLinearEnt3d* l, AcGePoint3d* pnt, AcGePlane* pln)
        => SetPlaneNormal(((AcGeEntity3d*)pln)->data, *pnt, ((AcGeEntity3d*)l)->data->u);

    internal static void AcGeLinearEnt3dGetLine(AcGeLinearEnt3d* l, AcGeLine3d* line)
    {
        GeEntData* d = ((AcGeEntity3d*)line)->data;
        *d = *((AcGeEntity3d*)l)->data;
    }

    internal static double AcGeCurve3dLength(AcGeCurve3d* c, double fromParam, double toParam, double tol)
        => Math.Abs(toParam - fromParam) * Len(((AcGeEntity3d*)c)->data->u);

    internal static double AcGeCurve3dParamAtLength(AcGeCurve3d* c, double datumParam, double length, bool posParamDir, double tol)
    {
        double l = Len(((AcGeEntity3d*)c)->data->u);
        if (l < kTol) return datumParam;
        return posParamDir ? datumParam + length / l : datumParam - length / l;
    }

    /// <summary>
    /// An unbounded line has neither a start nor an end point.
    /// </summary>
    internal static bool AcGeCurve3dHasStartPoint(AcGeCurve3d* c, AcGePoint3d* pnt) => false;
    internal static bool AcGeCurve3dHasEndPoint(AcGeCurve3d* c, AcGePoint3d* pnt) => false;

    internal static void AcGeEntity3dDestruct(AcGeEntity3d* e)
    {
        delete(e->data, (ulong)sizeof(GeEntData));
        e->data = null;
    }

    internal static void AcGeEntity3dTransformBy(AcGeEntity3d* e, AcGeMatrix3d* m)
    {
        GeEntData* d = e->data;
        d->pnt = XformPoint(m, d->pnt);
        d->u = XformVector(m, d->u);
        d->v = XformVector(m, d->v);
    }

    internal static void AcGeEntity3dTranslateBy(AcGeEntity3d* e, AcGeVector3d* v) => e->data->pnt = Add(e->data->pnt, *v);

    internal static void AcGeEntity3dRotateBy(AcGeEntity3d* e, double angle, AcGeVector3d* axis, AcGePoint3d* wrt)
    {
        AcGeMatrix3d m;
        SetRotation(&m, angle, *axis, *wrt);
        AcGeEntity3dTransformBy(e, &m);
    }

    internal static void AcGeEntity3dMirror(AcGeEntity3d* e, AcGePlane* pln)
    {
        AcGeMatrix3d m;
        matrix3dSetToMirroring(&m, pln);
        AcGeEntity3dTransformBy(e, &m);
    }

    internal static void AcGeEntity3dScaleBy(AcGeEntity3d* e, double f, AcGePoint3d* wrt)
    {
        AcGeMatrix3d m;
        SetScaling(&m, f, *wrt);
        AcGeEntity3dTransformBy(e, &m);
    }
    #endregion

    #region ComnFun
    /// <summary>
    /// Rounds half away from zero to num decimals.
    /// </summary>
    internal static double RoundHalfAwayFromZero(double src, int num)
    {
        double p = Math.Pow(10.0, num);
        return Math.Sign(src) * Math.Floor(Math.Abs(src) * p + 0.5) / p;
    }

    internal static int RoundHalfAwayFromZero(double src) => (int)RoundHalfAwayFromZero(src, 0);

    internal static double AbsoluteValue(double src) => Math.Abs(src);

    internal static long PowerOfTen(int num)
    {
        long r = 1;
        for (int i = 0; i < num; i++) r *= 10;
        return r;
    }

    /// <summary>
    /// Tolerance of the comparison when the caller gives none.
    /// </summary>
    internal const double kCompareTol = 1.0e-6;

    internal static int CompareWithTolerance(double src1, double src2, double tol)
    {
        if (Math.Abs(src1 - src2) <= tol) return 0;
        return src1 > src2 ? 1 : -1;
    }

    internal static int CompareWithTolerance(double src1, double src2) => CompareWithTolerance(src1, src2, kCompareTol);

    /// <summary>
    /// Perpendicular when the cosine of the angle between the vectors is within tol of zero.
    /// </summary>
    internal static byte IsPerpendicularImp(AcGeVector3d* v1, AcGeVector3d* v2, double tol)
    {
        double l = Len(*v1) * Len(*v2);
        if (l < kTol) return 0;
        return (byte)(Math.Abs(Dot(*v1, *v2) / l) <= tol ? 1 : 0);
    }

    /// <summary>
    /// Degrees onto [0, 360).
    /// </summary>
    internal static double NormalizeDegrees(double angle)
    {
        double a = angle % 360.0;
        if (a < 0) a += 360.0;
        return a >= 360.0 ? 0.0 : a;
    }

    /// <summary>
    /// True when the two ranges overlap by more than kTol; when containment has priority
    /// (bInsectPriority 0), one range lying inside the other counts as containment, not as a cross.
    /// </summary>
    internal static byte IsRangeInsectImp(double xDes1, double xDes2, double xSrc1, double xSrc2, byte bInsectPriority, double kTol)
    {
        double d1 = Math.Min(xDes1, xDes2), d2 = Math.Max(xDes1, xDes2);
        double s1 = Math.Min(xSrc1, xSrc2), s2 = Math.Max(xSrc1, xSrc2);
        if (Math.Min(d2, s2) - Math.Max(d1, s1) <= kTol) return 0;
        if (bInsectPriority != 0) return 1;
        bool desInSrc = d1 >= s1 - kTol && d2 <= s2 + kTol;
        bool srcInDes = s1 >= d1 - kTol && s2 <= d2 + kTol;
        return (byte)(desInSrc || srcInDes ? 0 : 1);
    }
    #endregion
}
