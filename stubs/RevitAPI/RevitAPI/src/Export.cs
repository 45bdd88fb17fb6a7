// Stand-in for Autodesk Revit API (RevitAPI): CustomExporter walks a 3D view's elements and their geometry and calls the IExportContext as a host does.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.DB
{
    public enum RenderNodeAction { Proceed, Skip }

    public interface IExportContext
    {
        bool Start();
        void Finish();
        bool IsCanceled();
        RenderNodeAction OnViewBegin(ViewNode node);
        void OnViewEnd(ElementId elementId);
        RenderNodeAction OnElementBegin(ElementId elementId);
        void OnElementEnd(ElementId elementId);
        RenderNodeAction OnInstanceBegin(InstanceNode node);
        void OnInstanceEnd(InstanceNode node);
        RenderNodeAction OnLinkBegin(LinkNode node);
        void OnLinkEnd(LinkNode node);
        RenderNodeAction OnFaceBegin(FaceNode node);
        void OnFaceEnd(FaceNode node);
        void OnRPC(RPCNode node);
        void OnLight(LightNode node);
        void OnDaylightPortal(DaylightPortalNode node);
        void OnMaterial(MaterialNode node);
        void OnPolymesh(PolymeshTopology node);
    }

    public abstract class RenderNode
    {
        public string NodeName { get; internal set; }
    }

    public class ViewNode : RenderNode
    {
        internal ViewNode(View view) { ViewId = view.Id; NodeName = view.Name; LevelOfDetail = 8; }
        public ElementId ViewId { get; private set; }
        /// <summary>Tessellation detail 0..15 the context asks for.</summary>
        public int LevelOfDetail { get; set; }
    }

    /// <summary>Entry into a placed symbol; geometry inside comes in the symbol's coordinates, GetTransform maps it to the parent's.</summary>
    public class InstanceNode : RenderNode
    {
        private readonly Transform transform; private readonly ElementId symbolId;
        internal InstanceNode(Element symbol, Transform transform)
        {
            this.transform = transform; symbolId = symbol == null ? ElementId.InvalidElementId : symbol.Id; NodeName = symbol == null ? "" : symbol.Name;
        }
        public Transform GetTransform() { return new Transform(transform); }
        public ElementId GetSymbolId() { return symbolId; }
    }

    public class LightNode : InstanceNode { internal LightNode() : base(null, Transform.Identity) { } }
    public class RPCNode : InstanceNode { internal RPCNode() : base(null, Transform.Identity) { } }
    public class DaylightPortalNode : InstanceNode { internal DaylightPortalNode() : base(null, Transform.Identity) { } }

    public class LinkNode : RenderNode
    {
        private readonly RevitLinkInstance link;
        internal LinkNode(RevitLinkInstance link) { this.link = link; NodeName = link.Name; }
        public Transform GetTransform() { return link.GetTransform(); }
        public Document GetDocument() { return link.GetLinkDocument(); }
        public ElementId GetSymbolId() { return link.GetTypeId(); }
    }

    public class FaceNode : RenderNode
    {
        private readonly Face face;
        internal FaceNode(Face face) { this.face = face; }
        public Face GetFace() { return face; }
    }

    /// <summary>The material of the polymeshes that follow.</summary>
    public class MaterialNode : RenderNode
    {
        private readonly Asset appearance;
        internal MaterialNode(Document doc, ElementId materialId)
        {
            var m = doc.GetElement(materialId) as Material;
            MaterialId = m == null ? ElementId.InvalidElementId : m.Id;
            NodeName = m == null ? "" : m.Name;
            Color = m == null ? new Color(127, 127, 127) : m.Color;
            Transparency = m == null ? 0 : m.Transparency / 100.0;
            Smoothness = m == null ? 50 : m.Smoothness;
            Glossiness = m == null ? 50 : m.Shininess;
            var assetElement = m == null ? null : doc.GetElement(m.AppearanceAssetId) as AppearanceAssetElement;
            appearance = assetElement == null ? new Asset("") : assetElement.GetRenderingAsset();
        }

        public ElementId MaterialId { get; private set; }
        public Color Color { get; private set; }
        /// <summary>0 (opaque) to 1.</summary>
        public double Transparency { get; private set; }
        public int Smoothness { get; private set; }
        public int Glossiness { get; private set; }
        public bool HasOverriddenAppearance { get { return false; } }
        public Asset GetAppearance() { return appearance; }
        public Asset GetAppearanceOverride() { return null; }
    }

    public class PolymeshFacet
    {
        internal PolymeshFacet(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }
        public int V1 { get; private set; }
        public int V2 { get; private set; }
        public int V3 { get; private set; }
        public IList<int> GetVertices() { return new List<int> { V1, V2, V3 }; }
    }

    /// <summary>A triangulated piece of a face, in the current instance's coordinates; unusable after Dispose.</summary>
    public class PolymeshTopology : IDisposable
    {
        private readonly List<XYZ> points; private readonly List<PolymeshFacet> facets;
        private readonly List<XYZ> normals; private readonly List<UV> uvs;
        private bool disposed;

        internal PolymeshTopology(Mesh mesh, PlanarFace face)
        {
            points = mesh.Vertices.ToList();
            facets = Enumerable.Range(0, mesh.NumTriangles).Select(i => { var t = mesh.get_Triangle(i); return new PolymeshFacet(t.get_Index(0), t.get_Index(1), t.get_Index(2)); }).ToList();
            if (face != null)
            {
                DistributionOfNormals = DistributionOfNormals.OnePerFace;
                normals = new List<XYZ> { face.FaceNormal };
                uvs = points.Select(face.ToUV).ToList();
            }
            else
            {
                DistributionOfNormals = DistributionOfNormals.OnEachFacet;
                normals = Enumerable.Range(0, mesh.NumTriangles).Select(mesh.GetNormal).ToList();
                uvs = points.Select(p => UV.Zero).ToList();
            }
        }

        private T Check<T>(T value)
        {
            if (disposed) throw new Autodesk.Revit.Exceptions.InvalidObjectException("The polymesh node has been disposed.");
            return value;
        }

        public bool IsValidObject { get { return !disposed; } }
        public DistributionOfNormals DistributionOfNormals { get; private set; }
        public int NumberOfPoints { get { return Check(points.Count); } }
        public int NumberOfFacets { get { return Check(facets.Count); } }
        public int NumberOfNormals { get { return Check(normals.Count); } }
        public int NumberOfUVs { get { return Check(uvs.Count); } }
        public IList<XYZ> GetPoints() { return Check(points.ToList()); }
        public IList<PolymeshFacet> GetFacets() { return Check(facets.ToList()); }
        public IList<XYZ> GetNormals() { return Check(normals.ToList()); }
        public IList<UV> GetUVs() { return Check(uvs.ToList()); }
        public XYZ GetPoint(int index) { return Check(points[index]); }
        public PolymeshFacet GetFacet(int index) { return Check(facets[index]); }
        public XYZ GetNormal(int index) { return Check(normals[index]); }
        public UV GetUV(int index) { return Check(uvs[index]); }
        public void Dispose() { disposed = true; }
    }

    /// <summary>
    /// Walks a 3D view: Start, OnViewBegin, then for each shown element (id order) OnElementBegin,
    /// its geometry (OnInstanceBegin/End around placed symbols, OnLinkBegin/End around links,
    /// OnFaceBegin/End when IncludeGeometricObjects, OnMaterial when the material changes, OnPolymesh
    /// per face or mesh), OnElementEnd (also after a Skip); then OnViewEnd and Finish.
    /// </summary>
    public class CustomExporter : IDisposable
    {
        private readonly Document document; private readonly IExportContext context;
        private ElementId currentMaterial;

        public CustomExporter(Document document, IExportContext context)
        {
            this.document = document; this.context = context; ShouldStopOnError = true;
        }

        public bool IncludeGeometricObjects { get; set; }
        public bool ShouldStopOnError { get; set; }

        public void Export(View view)
        {
            if (!(view is View3D)) throw new Autodesk.Revit.Exceptions.ArgumentException("Only 3D views can be exported.");
            if (context.Start())
            {
                try
                {
                    var node = new ViewNode(view);
                    if (context.OnViewBegin(node) == RenderNodeAction.Proceed) WalkElements(document.Elements, view);
                    context.OnViewEnd(view.Id);
                }
                finally
                {
                    context.Finish();
                }
            }
            else context.Finish();
        }

        private void WalkElements(IEnumerable<Element> elements, View view)
        {
            var options = new Options { DetailLevel = view.DetailLevel, View = view };
            foreach (Element e in elements)
            {
                if (context.IsCanceled()) return;
                if (!view.Shows(e) || (!(e is RevitLinkInstance) && e.get_Geometry(options) == null)) continue;
                try
                {
                    WalkElement(e, options);
                }
                catch (Exception)
                {
                    if (ShouldStopOnError) throw;
                }
            }
        }

        private void WalkElement(Element e, Options options)
        {
            currentMaterial = null;
            if (context.OnElementBegin(e.Id) == RenderNodeAction.Proceed)
            {
                var link = e as RevitLinkInstance;
                if (link != null && link.GetLinkDocument() != null)
                {
                    var node = new LinkNode(link);
                    if (context.OnLinkBegin(node) == RenderNodeAction.Proceed)
                    {
                        Document linked = link.GetLinkDocument();
                        View3D linkView = linked.Elements.OfType<View3D>().FirstOrDefault(v => !v.IsTemplate) ?? new View3D();
                        WalkElements(linked.Elements.Where(le => !(le is RevitLinkInstance)), linkView);
                    }
                    context.OnLinkEnd(node);
                }
                else WalkGeometry(e, e.get_Geometry(options));
            }
            context.OnElementEnd(e.Id);
        }

        private void WalkGeometry(Element owner, IEnumerable<GeometryObject> geometry)
        {
            if (geometry == null) return;
            foreach (GeometryObject g in geometry)
            {
                if (g is GeometryInstance)
                {
                    var gi = (GeometryInstance)g;
                    var node = new InstanceNode(gi.Symbol, gi.Transform);
                    if (context.OnInstanceBegin(node) == RenderNodeAction.Proceed) WalkGeometry(owner, gi.GetSymbolGeometry());
                    context.OnInstanceEnd(node);
                }
                else if (g is Solid)
                {
                    foreach (Face f in ((Solid)g).Faces)
                    {
                        FaceNode node = IncludeGeometricObjects ? new FaceNode(f) : null;
                        if (node != null && context.OnFaceBegin(node) == RenderNodeAction.Skip) { context.OnFaceEnd(node); continue; }
                        SendMaterial(owner, f.MaterialElementId);
                        context.OnPolymesh(new PolymeshTopology(f.Triangulate(), f as PlanarFace));
                        if (node != null) context.OnFaceEnd(node);
                    }
                }
                else if (g is Mesh)
                {
                    SendMaterial(owner, ((Mesh)g).MaterialElementId);
                    context.OnPolymesh(new PolymeshTopology((Mesh)g, null));
                }
            }
        }

        /// <summary>Faces without a material show their element's category material.</summary>
        private void SendMaterial(Element owner, ElementId materialId)
        {
            if (materialId == ElementId.InvalidElementId && owner.Category != null && owner.Category.Material != null) materialId = owner.Category.Material.Id;
            if (currentMaterial != null && currentMaterial == materialId) return;
            currentMaterial = materialId;
            context.OnMaterial(new MaterialNode(owner.Document, materialId));
        }

        public void Dispose() { }
    }
}
