// Stand-in for Autodesk Revit API (RevitAPI): element geometry (solids of planar faces, meshes, instances) with real areas, volumes and triangulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
        /// <summary>Copy of this object moved by the transform.</summary>
        internal abstract GeometryObject TransformedBy(Transform t);
    }

    public class Options
    {
        public Options() { DetailLevel = ViewDetailLevel.Medium; }
        public ViewDetailLevel DetailLevel { get; set; }
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public View View { get; set; }
    }

    /// <summary>The geometry of an element: solids, meshes, curves and instances of symbol geometry.</summary>
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> objects;
        internal GeometryElement(IEnumerable<GeometryObject> objects) { this.objects = objects.ToList(); }

        public GeometryElement GetTransformed(Transform transform)
        {
            return new GeometryElement(objects.Select(o => o.TransformedBy(transform)));
        }

        internal override GeometryObject TransformedBy(Transform t) { return GetTransformed(t); }
        public IEnumerator<GeometryObject> GetEnumerator() { return objects.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return objects.GetEnumerator(); }
    }

    /// <summary>A placed copy of a symbol's geometry.</summary>
    public class GeometryInstance : GeometryObject
    {
        internal GeometryInstance(Element symbol, Transform transform) { Symbol = symbol; Transform = transform; }

        public Element Symbol { get; private set; }
        public Transform Transform { get; private set; }

        /// <summary>The symbol's geometry in the symbol's own coordinates.</summary>
        public GeometryElement GetSymbolGeometry() { return new GeometryElement(Symbol.OwnGeometry); }

        /// <summary>The symbol's geometry placed in model coordinates.</summary>
        public GeometryElement GetInstanceGeometry() { return GetSymbolGeometry().GetTransformed(Transform); }

        public GeometryElement GetInstanceGeometry(Transform coordinateTransform) { return GetSymbolGeometry().GetTransformed(coordinateTransform * Transform); }

        internal override GeometryObject TransformedBy(Transform t) { return new GeometryInstance(Symbol, t * Transform); }
    }

    public class Edge : GeometryObject
    {
        private readonly Curve curve;
        internal Edge(Curve curve) { this.curve = curve; }
        public Curve AsCurve() { return curve; }
        public IList<XYZ> Tessellate() { return curve.Tessellate(); }
        public double ApproximateLength { get { return curve.Length; } }
        internal override GeometryObject TransformedBy(Transform t) { return new Edge(curve.CreateTransformed(t)); }
    }

    public class EdgeArray : IEnumerable
    {
        internal readonly List<Edge> Items = new List<Edge>();
        public int Size { get { return Items.Count; } }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public Edge get_Item(int index) { return Items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public Edge this[int index] { get { return Items[index]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class EdgeArrayArray : IEnumerable
    {
        internal readonly List<EdgeArray> Items = new List<EdgeArray>();
        public int Size { get { return Items.Count; } }
        public EdgeArray get_Item(int index) { return Items[index]; }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public abstract class Face : GeometryObject
    {
        public ElementId MaterialElementId { get; internal set; }
        public abstract double Area { get; }
        public abstract EdgeArrayArray EdgeLoops { get; }
        public abstract Mesh Triangulate();
        public Mesh Triangulate(double levelOfDetail) { return Triangulate(); }
        public abstract XYZ Evaluate(UV params1);
        public abstract XYZ ComputeNormal(UV point);
    }

    /// <summary>A planar polygon face; its loop runs counter-clockwise about FaceNormal.</summary>
    public class PlanarFace : Face
    {
        private readonly List<XYZ> loop;

        internal PlanarFace(IList<XYZ> loop, ElementId material)
        {
            this.loop = loop.ToList();
            MaterialElementId = material ?? ElementId.InvalidElementId;
            XYZ n = XYZ.Zero;
            for (int i = 0; i < loop.Count; i++)
            {
                XYZ a = loop[i], b = loop[(i + 1) % loop.Count];
                n = n + new XYZ((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
            }
            area = n.GetLength() / 2;
            FaceNormal = n.Normalize();
            Origin = loop[0];
            XVector = (loop[1] - loop[0]).Normalize();
            YVector = FaceNormal.CrossProduct(XVector);
        }

        private readonly double area;
        public XYZ FaceNormal { get; private set; }
        public XYZ Origin { get; private set; }
        public XYZ XVector { get; private set; }
        public XYZ YVector { get; private set; }
        public override double Area { get { return area; } }

        internal IList<XYZ> Loop { get { return loop; } }

        public override EdgeArrayArray EdgeLoops
        {
            get
            {
                var edges = new EdgeArray();
                for (int i = 0; i < loop.Count; i++) edges.Items.Add(new Edge(Line.CreateBound(loop[i], loop[(i + 1) % loop.Count])));
                var result = new EdgeArrayArray();
                result.Items.Add(edges);
                return result;
            }
        }

        public override XYZ Evaluate(UV p) { return Origin + XVector * p.U + YVector * p.V; }
        public override XYZ ComputeNormal(UV point) { return FaceNormal; }

        internal UV ToUV(XYZ p) { XYZ v = p - Origin; return new UV(v.DotProduct(XVector), v.DotProduct(YVector)); }

        /// <summary>Ear-clipping triangulation of the polygon (works for non-convex outlines).</summary>
        public override Mesh Triangulate()
        {
            var uv = loop.Select(ToUV).ToList();
            var idx = Enumerable.Range(0, loop.Count).ToList();
            var tris = new List<int>();
            Func<UV, UV, UV, double> cross = (a, b, c) => (b.U - a.U) * (c.V - a.V) - (b.V - a.V) * (c.U - a.U);
            int guard = 0;
            while (idx.Count > 3 && guard++ < 10000)
            {
                bool clipped = false;
                for (int i = 0; i < idx.Count; i++)
                {
                    int ia = idx[(i + idx.Count - 1) % idx.Count], ib = idx[i], ic = idx[(i + 1) % idx.Count];
                    if (cross(uv[ia], uv[ib], uv[ic]) <= 1e-12) continue;
                    bool inside = idx.Any(j => j != ia && j != ib && j != ic
                        && cross(uv[ia], uv[ib], uv[j]) >= 0 && cross(uv[ib], uv[ic], uv[j]) >= 0 && cross(uv[ic], uv[ia], uv[j]) >= 0);
                    if (inside) continue;
                    tris.AddRange(new[] { ia, ib, ic });
                    idx.RemoveAt(i);
                    clipped = true;
                    break;
                }
                if (!clipped) break;
            }
            if (idx.Count == 3) tris.AddRange(idx);
            return new Mesh(loop, tris, MaterialElementId);
        }

        internal override GeometryObject TransformedBy(Transform t)
        {
            var pts = loop.Select(t.OfPoint).ToList();
            if (t.Determinant < 0) pts.Reverse();
            return new PlanarFace(pts, MaterialElementId);
        }
    }

    public class FaceArray : IEnumerable
    {
        internal readonly List<Face> Items = new List<Face>();
        public int Size { get { return Items.Count; } }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public Face get_Item(int index) { return Items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public Face this[int index] { get { return Items[index]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public enum DistributionOfNormals { AtEachPoint, OnePerFace, OnEachFacet }

    public class MeshTriangle
    {
        private readonly Mesh mesh; private readonly int first;
        internal MeshTriangle(Mesh mesh, int first) { this.mesh = mesh; this.first = first; }
        public XYZ get_Vertex(int i) { return mesh.Vertices[get_Index(i)]; }
        public int get_Index(int i) { return mesh.Indices[first + i]; }
    }

    /// <summary>A triangle mesh (from Face.Triangulate, or made by a host for imported geometry).</summary>
    public class Mesh : GeometryObject
    {
        /// <summary>Host-side: a mesh from vertices and a flat list of triangle vertex indices.</summary>
        public Mesh(IList<XYZ> vertices, IList<int> triangleIndices, ElementId materialId = null)
        {
            Vertices = vertices.ToList();
            Indices = triangleIndices.ToList();
            MaterialElementId = materialId ?? ElementId.InvalidElementId;
        }

        internal readonly List<int> Indices;
        public IList<XYZ> Vertices { get; private set; }
        public ElementId MaterialElementId { get; private set; }
        public int NumTriangles { get { return Indices.Count / 3; } }
        public MeshTriangle get_Triangle(int index) { return new MeshTriangle(this, index * 3); }

        public DistributionOfNormals DistributionOfNormals { get { return DistributionOfNormals.OnEachFacet; } }
        public int NumberOfNormals { get { return NumTriangles; } }
        public XYZ GetNormal(int index)
        {
            var t = get_Triangle(index);
            return (t.get_Vertex(1) - t.get_Vertex(0)).CrossProduct(t.get_Vertex(2) - t.get_Vertex(0)).Normalize();
        }

        public Mesh get_Transformed(Transform transform) { return (Mesh)TransformedBy(transform); }

        internal override GeometryObject TransformedBy(Transform t)
        {
            var idx = Indices.ToList();
            if (t.Determinant < 0) for (int i = 0; i + 2 < idx.Count; i += 3) { int k = idx[i + 1]; idx[i + 1] = idx[i + 2]; idx[i + 2] = k; }
            return new Mesh(Vertices.Select(t.OfPoint).ToList(), idx, MaterialElementId);
        }
    }

    /// <summary>A closed solid bounded by planar faces.</summary>
    public class Solid : GeometryObject
    {
        private readonly FaceArray faces = new FaceArray();
        internal Solid(IEnumerable<Face> faces) { this.faces.Items.AddRange(faces); }

        public FaceArray Faces { get { return faces; } }

        public EdgeArray Edges
        {
            get
            {
                var result = new EdgeArray();
                var seen = new HashSet<string>();
                foreach (PlanarFace f in faces.Items.OfType<PlanarFace>())
                    for (int i = 0; i < f.Loop.Count; i++)
                    {
                        XYZ a = f.Loop[i], b = f.Loop[(i + 1) % f.Loop.Count];
                        string k1 = a + "|" + b, k2 = b + "|" + a;
                        if (seen.Add(k1) && seen.Add(k2)) result.Items.Add(new Edge(Line.CreateBound(a, b)));
                    }
                return result;
            }
        }

        public double SurfaceArea { get { return faces.Items.Sum(f => f.Area); } }

        /// <summary>Volume by the divergence theorem over the outward triangles.</summary>
        public double Volume
        {
            get
            {
                double v = 0;
                foreach (Face f in faces.Items)
                {
                    Mesh m = f.Triangulate();
                    for (int i = 0; i < m.NumTriangles; i++)
                    {
                        var t = m.get_Triangle(i);
                        v += t.get_Vertex(0).DotProduct(t.get_Vertex(1).CrossProduct(t.get_Vertex(2))) / 6;
                    }
                }
                return v;
            }
        }

        public XYZ ComputeCentroid()
        {
            double v = 0; XYZ c = XYZ.Zero;
            foreach (Face f in faces.Items)
            {
                Mesh m = f.Triangulate();
                for (int i = 0; i < m.NumTriangles; i++)
                {
                    var t = m.get_Triangle(i);
                    double tv = t.get_Vertex(0).DotProduct(t.get_Vertex(1).CrossProduct(t.get_Vertex(2))) / 6;
                    v += tv;
                    c = c + (t.get_Vertex(0) + t.get_Vertex(1) + t.get_Vertex(2)) * (tv / 4);
                }
            }
            return Math.Abs(v) < 1e-15 ? c : c / v;
        }

        public BoundingBoxXYZ GetBoundingBox()
        {
            var pts = faces.Items.OfType<PlanarFace>().SelectMany(f => f.Loop).ToList();
            return GeometryBounds.Of(pts);
        }

        internal override GeometryObject TransformedBy(Transform t)
        {
            return new Solid(faces.Items.Select(f => (Face)f.TransformedBy(t)));
        }
    }

    internal static class GeometryBounds
    {
        public static BoundingBoxXYZ Of(IList<XYZ> pts)
        {
            if (pts.Count == 0) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(pts.Min(p => p.X), pts.Min(p => p.Y), pts.Min(p => p.Z)),
                Max = new XYZ(pts.Max(p => p.X), pts.Max(p => p.Y), pts.Max(p => p.Z)),
            };
        }

        /// <summary>All points of a geometry tree, in model coordinates.</summary>
        public static IEnumerable<XYZ> Points(IEnumerable<GeometryObject> objects)
        {
            foreach (GeometryObject o in objects)
            {
                if (o is Solid) foreach (PlanarFace f in ((Solid)o).Faces.Items.OfType<PlanarFace>()) foreach (XYZ p in f.Loop) yield return p;
                if (o is Mesh) foreach (XYZ p in ((Mesh)o).Vertices) yield return p;
                if (o is Curve && ((Curve)o).IsBound) foreach (XYZ p in ((Curve)o).Tessellate()) yield return p;
                if (o is GeometryInstance) foreach (XYZ p in Points(((GeometryInstance)o).GetInstanceGeometry())) yield return p;
            }
        }
    }

    public class SolidOptions
    {
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId) { MaterialId = materialId; GraphicsStyleId = graphicsStyleId; }
        public ElementId MaterialId { get; set; }
        public ElementId GraphicsStyleId { get; set; }
    }

    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            return CreateExtrusionGeometry(profileLoops, extrusionDir, extrusionDist, new SolidOptions(ElementId.InvalidElementId, ElementId.InvalidElementId));
        }

        /// <summary>Prism swept from a closed planar profile (this stand-in takes one loop, no holes; arcs are tessellated).</summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions options)
        {
            if (profileLoops.Count != 1) throw new Autodesk.Revit.Exceptions.ArgumentException("This host extrudes a single profile loop.");
            if (profileLoops[0].IsOpen()) throw new Autodesk.Revit.Exceptions.ArgumentException("The profile loop is open.");
            if (extrusionDist <= 0) throw new Autodesk.Revit.Exceptions.ArgumentException("The extrusion distance must be positive.");
            var pts = new List<XYZ>();
            foreach (Curve c in profileLoops[0])
                foreach (XYZ p in c.Tessellate())
                    if (pts.Count == 0 || !pts[pts.Count - 1].IsAlmostEqualTo(p, Curve.Tolerance)) pts.Add(p);
            if (pts.Count > 1 && pts[0].IsAlmostEqualTo(pts[pts.Count - 1], Curve.Tolerance)) pts.RemoveAt(pts.Count - 1);
            XYZ d = extrusionDir.Normalize() * extrusionDist;
            if (new PlanarFace(pts, null).FaceNormal.DotProduct(d) < 0) pts.Reverse();
            ElementId mat = options.MaterialId ?? ElementId.InvalidElementId;
            var faces = new List<Face>();
            var bottom = pts.ToList(); bottom.Reverse();
            faces.Add(new PlanarFace(bottom, mat));
            faces.Add(new PlanarFace(pts.Select(p => p + d).ToList(), mat));
            for (int i = 0; i < pts.Count; i++)
            {
                XYZ a = pts[i], b = pts[(i + 1) % pts.Count];
                faces.Add(new PlanarFace(new List<XYZ> { a, b, b + d, a + d }, mat));
            }
            return new Solid(faces);
        }
    }

    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) { return (Solid)solid.TransformedBy(transform); }
    }
}
