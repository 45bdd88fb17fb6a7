// Stand-in for Autodesk Revit API (RevitAPI): the document that holds the elements a host puts in, with its creation, delete, save and image export.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private static int untitled;
        private readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        private readonly string guidBase;
        private int nextId = 100001;
        private bool closed;
        internal Transaction OpenTransaction;
        internal readonly Stack<TransactionGroup> Groups = new Stack<TransactionGroup>();

        internal Document(Application application, bool isFamilyDocument)
        {
            Application = application;
            IsFamilyDocument = isFamilyDocument;
            Title = (isFamilyDocument ? "族" : "项目") + (++untitled);
            PathName = "";
            using (var md5 = MD5.Create())
                guidBase = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Title + "|" + application.VersionNumber))).ToString();
            Settings = new Settings(this);
            Create = new Autodesk.Revit.Creation.Document(this);
            ProjectInformation = AddElement(new ProjectInfo());
            ProjectInformation.SetName("项目信息").SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation));
            var viewType = new ViewFamilyType { ViewFamily = ViewFamily.ThreeDimensional };
            AddElement(viewType).SetName("三维视图");
            if (isFamilyDocument)
            {
                OwnerFamily = AddElement(new Family());
                OwnerFamily.SetName(Title).SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_GenericModel));
            }
            IsModified = false;
        }

        public Application Application { get; private set; }
        public string PathName { get; private set; }
        public string Title { get; private set; }
        public bool IsFamilyDocument { get; private set; }
        public Family OwnerFamily { get; private set; }
        public bool IsModifiable { get { return OpenTransaction != null; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsModified { get; private set; }
        public bool IsValidObject { get { return !closed; } }
        public View ActiveView { get; internal set; }
        public ProjectInfo ProjectInformation { get; private set; }
        public Settings Settings { get; private set; }
        public Autodesk.Revit.Creation.Document Create { get; private set; }

        internal IEnumerable<Element> Elements { get { return elements.Values.ToList(); } }
        internal TransactionGroup OpenGroup { get { return Groups.Count == 0 ? null : Groups.Peek(); } }

        internal void CheckModifiable()
        {
            if (OpenTransaction == null) throw new Autodesk.Revit.Exceptions.ModificationOutsideTransactionException();
        }

        internal void RecordUndo(Action undo)
        {
            IsModified = true;
            if (OpenTransaction != null) OpenTransaction.Undo.Add(undo);
        }

        public Element GetElement(ElementId id)
        {
            Element e;
            return id != null && elements.TryGetValue(id.IntegerValue, out e) ? e : null;
        }

        public Element GetElement(string uniqueId) { return elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId); }

        /// <summary>Deletes the element and what depends on it (a family's types, a type's instances); returns all deleted ids.</summary>
        public ICollection<ElementId> Delete(ElementId elementId) { return Delete(new List<ElementId> { elementId }); }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            CheckModifiable();
            var doomed = new List<Element>();
            var queue = new Queue<Element>(elementIds.Select(GetElement).Where(e => e != null));
            while (queue.Count > 0)
            {
                Element e = queue.Dequeue();
                if (doomed.Contains(e)) continue;
                doomed.Add(e);
                foreach (Element d in elements.Values.Where(x => x.GetTypeId() == e.Id || (x is FamilySymbol && ((FamilySymbol)x).FamilyId == e.Id))) queue.Enqueue(d);
            }
            foreach (Element e in doomed)
            {
                elements.Remove(e.Id.IntegerValue);
                e.MarkDeleted(true);
            }
            RecordUndo(() => { foreach (Element e in doomed) { elements[e.Id.IntegerValue] = e; e.MarkDeleted(false); } });
            return doomed.Select(e => e.Id).ToList();
        }

        public void Regenerate() { CheckModifiable(); }

        /// <summary>Writes the document to PathName as a plain text listing of its elements and parameters.</summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(PathName)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document has never been saved.");
            if (OpenTransaction != null || Groups.Count > 0) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document cannot be saved while a transaction is open.");
            var lines = new List<string> { "# Revit stand-in document " + Title };
            foreach (Element e in elements.Values)
            {
                lines.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", e.Id, e.GetType().Name, e.Category == null ? "" : e.Category.Name, e.Name, e.UniqueId));
                foreach (Parameter p in e.ParameterList) lines.Add("\t" + p.Definition.Name + "=" + p.AsValueString());
            }
            File.WriteAllLines(PathName, lines, Encoding.UTF8);
            IsModified = false;
        }

        public void SaveAs(string filepath)
        {
            PathName = Path.GetFullPath(filepath);
            Title = Path.GetFileNameWithoutExtension(filepath);
            Save();
        }

        public bool Close() { return Close(true); }

        public bool Close(bool saveModified)
        {
            if (OpenTransaction != null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document cannot be closed while a transaction is open.");
            if (saveModified && IsModified && !string.IsNullOrEmpty(PathName)) Save();
            closed = true;
            Application.Documents.Remove(this);
            return true;
        }

        /// <summary>Loads this family document into a project as a family with one type holding the family's geometry.</summary>
        public Family LoadFamily(Document targetDocument)
        {
            if (!IsFamilyDocument) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not a family document.");
            Family family = targetDocument.Elements.OfType<Family>().FirstOrDefault(f => f.Name == Title);
            if (family != null) return family;
            Category ownCategory = OwnerFamily.FamilyCategory;
            Category category = ownCategory == null ? null : targetDocument.Settings.Categories.Items.FirstOrDefault(c => c.Id == ownCategory.Id)
                ?? targetDocument.Settings.Categories.Add(ownCategory.Id.IntegerValue, ownCategory.Name, ownCategory.CategoryType, null);
            family = targetDocument.AddElement(new Family());
            family.SetName(Title).SetCategory(category);
            var symbol = new FamilySymbol { FamilyId = family.Id };
            symbol.SetName(Title);
            foreach (Element e in elements.Values.Where(x => !(x is ElementType)))
                foreach (GeometryObject g in e.GeometryObjects()) symbol.AddGeometry(g);
            targetDocument.AddElement(symbol);
            return family;
        }

        /// <summary>Writes an image file for the active view (this host renders nothing: a blank white image of PixelSize).</summary>
        public void ExportImage(ImageExportOptions options)
        {
            string path = options.FilePath;
            if (string.IsNullOrEmpty(Path.GetExtension(path))) path += ".png";
            int size = Math.Max(1, options.PixelSize);
            using (var bmp = new System.Drawing.Bitmap(size, size))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp)) g.Clear(System.Drawing.Color.White);
                using (var file = File.Create(path)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        /// <summary>Adds a warning or error to the open transaction; it is handled when the transaction commits.</summary>
        public void PostFailure(string description, FailureSeverity severity, bool hasResolutions = false, params ElementId[] failingElementIds)
        {
            CheckModifiable();
            OpenTransaction.Failures.Add(new FailureMessageAccessor(description, severity, hasResolutions, failingElementIds));
        }

        // ---- Host-side filling (not part of the add-in API): no transaction needed ----

        /// <summary>Puts an element into the document, giving it an id; returns the element.</summary>
        public T AddElement<T>(T element) where T : Element
        {
            if (element.Document != null) throw new Autodesk.Revit.Exceptions.ArgumentException("The element already belongs to a document.");
            element.Document = this;
            element.Id = new ElementId(nextId++);
            element.UniqueId = guidBase + "-" + element.Id.IntegerValue.ToString("x8");
            elements[element.Id.IntegerValue] = element;
            RecordUndo(() => { elements.Remove(element.Id.IntegerValue); element.MarkDeleted(true); });
            return element;
        }

        /// <summary>A category (or, with a parent, a subcategory) with its own name.</summary>
        public Category AddCategory(string name, CategoryType type = CategoryType.Model, Category parent = null, Material material = null)
        {
            int id = Settings.Categories.Items.Select(c => c.Id.IntegerValue).Where(i => i < -3000000).DefaultIfEmpty(-3000000).Min() - 1;
            Category c0 = Settings.Categories.Add(id, name, type, parent);
            c0.Material = material;
            return c0;
        }

        public Level AddLevel(string name, double elevation)
        {
            var level = new Level { Elevation = elevation };
            level.SetName(name).SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_Levels));
            return AddElement(level);
        }

        public Material AddMaterial(string name, Color color, int transparency = 0)
        {
            var m = new Material { Color = color, Transparency = transparency };
            m.SetName(name).SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_Materials));
            return AddElement(m);
        }

        public WallType AddWallType(string name, double width, WallKind kind = WallKind.Basic)
        {
            var t = new WallType { Width = width, Kind = kind };
            t.SetName(name).SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_Walls));
            return AddElement(t);
        }

        public FloorType AddFloorType(string name)
        {
            var t = new FloorType();
            t.SetName(name).SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_Floors));
            return AddElement(t);
        }

        /// <summary>A straight wall on the level from start to end (XY), type width, given height; its solid gets the material.</summary>
        public Wall AddWall(WallType type, Level level, XYZ start, XYZ end, double height, Material material = null)
        {
            double z = level == null ? 0 : level.Elevation;
            XYZ a = new XYZ(start.X, start.Y, z), b = new XYZ(end.X, end.Y, z);
            XYZ side = new XYZ(-(b - a).Normalize().Y, (b - a).Normalize().X, 0) * (type.Width / 2);
            var loop = Loop(new[] { a - side, b - side, b + side, a + side });
            var wall = new Wall();
            wall.SetType(type).SetLevel(level).SetCategory(type.Category).SetLocation(new LocationCurve(Line.CreateBound(a, b)));
            wall.AddGeometry(GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, height,
                new SolidOptions(material == null ? ElementId.InvalidElementId : material.Id, ElementId.InvalidElementId)));
            return AddElement(wall);
        }

        /// <summary>A floor whose top lies on the level, over the outline (XY), thickness downwards.</summary>
        public Floor AddFloor(FloorType type, Level level, IList<XYZ> outline, double thickness, Material material = null)
        {
            double z = level == null ? 0 : level.Elevation;
            var floor = new Floor();
            floor.SetType(type).SetLevel(level).SetCategory(type.Category);
            floor.AddGeometry(GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { Loop(outline.Select(p => new XYZ(p.X, p.Y, z - thickness)).ToList()) },
                XYZ.BasisZ, thickness, new SolidOptions(material == null ? ElementId.InvalidElementId : material.Id, ElementId.InvalidElementId)));
            return AddElement(floor);
        }

        public Family AddFamily(string name, Category category)
        {
            var f = new Family();
            f.SetName(name).SetCategory(category);
            return AddElement(f);
        }

        /// <summary>A family type whose geometry (family coordinates) its instances place.</summary>
        public FamilySymbol AddFamilySymbol(Family family, string name, params GeometryObject[] geometry)
        {
            var s = new FamilySymbol { FamilyId = family.Id };
            s.SetName(name);
            foreach (GeometryObject g in geometry) s.AddGeometry(g);
            return AddElement(s);
        }

        /// <summary>An instance placed at the point on the level, turned by rotation (radians about Z).</summary>
        public FamilyInstance AddFamilyInstance(FamilySymbol symbol, XYZ point, Level level, double rotation = 0, Element host = null)
        {
            symbol.IsActive = true;
            var fi = new FamilyInstance { Host = host };
            fi.SetType(symbol).SetLevel(level).SetLocation(new LocationPoint(point, rotation));
            return AddElement(fi);
        }

        /// <summary>An axis along the curve (a line or an arc).</summary>
        public Grid AddGrid(string name, Curve curve)
        {
            var g = new Grid();
            g.SetName(name).SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_Grids)).SetLocation(new LocationCurve(curve));
            return AddElement(g);
        }

        public View3D AddView3D(string name, bool isTemplate = false)
        {
            var v = new View3D { IsTemplate = isTemplate };
            v.SetName(name).SetType(Elements.OfType<ViewFamilyType>().First(t => t.ViewFamily == ViewFamily.ThreeDimensional))
             .SetCategory(Settings.Categories.get_Item(BuiltInCategory.OST_Views));
            return AddElement(v);
        }

        private static CurveLoop Loop(IList<XYZ> pts)
        {
            var loop = new CurveLoop();
            for (int i = 0; i < pts.Count; i++) loop.Append(Line.CreateBound(pts[i], pts[(i + 1) % pts.Count]));
            return loop;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Application
    {
        internal Application() { }
        public Options NewGeometryOptions() { return new Options(); }
    }

    /// <summary>Element creation through the API (needs an open transaction).</summary>
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document document;
        internal Document(Autodesk.Revit.DB.Document document) { this.document = document; }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return Place(symbol, level, structuralType, new LocationPoint(location));
        }

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return Place(symbol, level, structuralType, new LocationCurve(curve));
        }

        private FamilyInstance Place(FamilySymbol symbol, Level level, StructuralType structuralType, Location location)
        {
            document.CheckModifiable();
            if (symbol.Document != document) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not in this document.");
            if (!symbol.IsActive) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not active.");
            var fi = new FamilyInstance { StructuralType = structuralType };
            fi.SetType(symbol).SetLevel(level).SetLocation(location);
            return document.AddElement(fi);
        }
    }
}
