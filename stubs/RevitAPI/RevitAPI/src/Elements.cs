// Stand-in for Autodesk Revit API (RevitAPI): the element kinds the add-ins test for (walls, floors, levels, materials, families, MEP, links...).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Utility;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public virtual string FamilyName { get { return GetType().Name; } }
    }

    public class HostObjAttributes : ElementType { }

    public class HostObject : Element { }

    public class WallType : HostObjAttributes
    {
        public WallKind Kind { get; set; }
        public double Width { get; set; }
    }

    public class Wall : HostObject
    {
        public WallType WallType { get { return Document.GetElement(GetTypeId()) as WallType; } }
        public double Width { get { return WallType == null ? 0 : WallType.Width; } }
        public override string Name { get { return WallType != null ? WallType.Name : base.Name; } }
        public XYZ Orientation
        {
            get
            {
                var lc = Location as LocationCurve;
                XYZ d = lc == null ? XYZ.BasisX : (lc.Curve.GetEndPoint(1) - lc.Curve.GetEndPoint(0)).Normalize();
                return new XYZ(d.Y, -d.X, 0);
            }
        }
    }

    public class FloorType : HostObjAttributes { }

    public class Floor : HostObject
    {
        public FloorType FloorType { get { return Document.GetElement(GetTypeId()) as FloorType; } }
        public override string Name { get { return FloorType != null ? FloorType.Name : base.Name; } }
    }

    public class Level : Element
    {
        /// <summary>A new level at the elevation (feet), named after the highest existing "标高 n".</summary>
        public static Level Create(Document document, double elevation)
        {
            document.CheckModifiable();
            var level = new Level { Elevation = elevation };
            level.SetName("标高 " + (document.Elements.OfType<Level>().Count() + 1)).SetCategory(document.Settings.Categories.get_Item(BuiltInCategory.OST_Levels));
            return document.AddElement(level);
        }

        public double Elevation { get; set; }
        public double ProjectElevation { get { return Elevation; } }
    }

    public class Material : Element
    {
        public Material() { Color = new Color(127, 127, 127); AppearanceAssetId = ElementId.InvalidElementId; }
        public Color Color { get; set; }
        /// <summary>0 (opaque) to 100.</summary>
        public int Transparency { get; set; }
        public int Shininess { get; set; }
        public int Smoothness { get; set; }
        public string MaterialClass { get; set; }
        public string MaterialCategory { get; set; }
        public ElementId AppearanceAssetId { get; set; }
    }

    public class AppearanceAssetElement : Element
    {
        private readonly Asset asset;
        public AppearanceAssetElement(Asset renderingAsset) { asset = renderingAsset; }
        public Asset GetRenderingAsset() { return asset; }
    }

    public class Family : Element
    {
        /// <summary>The category set with SetCategory; the family element itself has none (only its types and instances do).</summary>
        public Category FamilyCategory { get { return base.Category; } }
        public override Category Category { get { return null; } }
        public bool IsInPlace { get { return false; } }
        public ISet<ElementId> GetFamilySymbolIds()
        {
            return new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.FamilyId == Id).Select(s => s.Id));
        }
    }

    /// <summary>A family type; its geometry (in its own coordinates) is what its instances place.</summary>
    public class FamilySymbol : ElementType
    {
        internal ElementId FamilyId = ElementId.InvalidElementId;
        public Family Family { get { return Document.GetElement(FamilyId) as Family; } }
        public override string FamilyName { get { return Family == null ? "" : Family.Name; } }
        public override Category Category { get { return Family != null ? Family.FamilyCategory : base.Category; } }
        public bool IsActive { get; internal set; }
        public void Activate()
        {
            if (IsActive) return;
            Document.CheckModifiable();
            IsActive = true;
        }
    }

    public class Instance : Element
    {
        public virtual Transform GetTransform() { return Transform.Identity; }
        public Transform GetTotalTransform() { return GetTransform(); }
    }

    public class FamilyInstance : Instance
    {
        public FamilySymbol Symbol { get { return Document.GetElement(GetTypeId()) as FamilySymbol; } }
        public Element Host { get; internal set; }
        public Autodesk.Revit.DB.Structure.StructuralType StructuralType { get; internal set; }
        public override string Name { get { return Symbol != null ? Symbol.Name : base.Name; } }
        public override Category Category { get { return base.Category ?? (Symbol == null ? null : Symbol.Category); } }
        public FamilyInstance SuperComponent { get { return null; } }

        /// <summary>Placement: origin at the location, X along the rotation (or the location line).</summary>
        public override Transform GetTransform()
        {
            Transform t = Transform.Identity;
            if (Location is LocationPoint)
            {
                var lp = (LocationPoint)Location;
                t = Transform.CreateRotation(XYZ.BasisZ, lp.Rotation);
                t.Origin = lp.Point;
            }
            else if (Location is LocationCurve)
            {
                Curve c = ((LocationCurve)Location).Curve;
                XYZ x = (c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize();
                XYZ z = Math.Abs(x.Z) > 0.999 ? XYZ.BasisY : XYZ.BasisZ;
                XYZ y = z.CrossProduct(x).Normalize();
                t.BasisX = x; t.BasisY = y; t.BasisZ = x.CrossProduct(y); t.Origin = c.GetEndPoint(0);
            }
            return t;
        }

        public XYZ HandOrientation { get { return GetTransform().BasisX; } }
        public XYZ FacingOrientation { get { return GetTransform().BasisY; } }

        internal override IEnumerable<GeometryObject> GeometryObjects()
        {
            var list = new List<GeometryObject>();
            if (Symbol != null && Symbol.OwnGeometry.Count > 0) list.Add(new GeometryInstance(Symbol, GetTransform()));
            list.AddRange(OwnGeometry);
            return list;
        }
    }

    /// <summary>An imported CAD file; its geometry is what the host put in.</summary>
    public class ImportInstance : Instance { }

    public class RevitLinkInstance : Instance
    {
        private Document linked;
        private Transform transform = Transform.Identity;
        public Document GetLinkDocument() { return linked; }
        public override Transform GetTransform() { return transform; }
        /// <summary>Host-side: the linked model and its placement.</summary>
        public RevitLinkInstance SetLink(Document linkedDocument, Transform placement)
        {
            linked = linkedDocument; transform = placement ?? Transform.Identity; return this;
        }
    }

    /// <summary>An axis line.</summary>
    public class Grid : Element
    {
        public Curve Curve { get { var lc = Location as LocationCurve; return lc == null ? null : lc.Curve; } }
        public bool IsCurved { get { return Curve is Arc; } }
    }

    public class ProjectInfo : Element { }
    public class Dimension : Element { }
    public class SpatialElement : Element { }
    public class TextNoteType : ElementType { }

    public class MEPSystemType : ElementType
    {
        public MEPSystemType() { MaterialId = ElementId.InvalidElementId; }
        public ElementId MaterialId { get; set; }
    }

    public class MEPSystem : Element { }

    public class MEPCurve : HostObject
    {
        public double Diameter { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public MEPSystem MEPSystem { get; set; }
        public Level ReferenceLevel { get { return Document.GetElement(LevelId) as Level; } }
    }

    public class FilterElement : Element { }

    public abstract class FilterRule
    {
        public abstract bool ElementPasses(Element element);
    }

    public static class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId parameter, string value, bool caseSensitive)
        {
            return new ParameterRule(parameter, p => string.Equals(p.StorageType == StorageType.String ? p.AsString() : p.AsValueString(), value,
                caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase));
        }
        public static FilterRule CreateEqualsRule(ElementId parameter, int value) { return new ParameterRule(parameter, p => p.AsInteger() == value); }
        public static FilterRule CreateEqualsRule(ElementId parameter, double value, double epsilon) { return new ParameterRule(parameter, p => Math.Abs(p.AsDouble() - value) <= epsilon); }
        public static FilterRule CreateEqualsRule(ElementId parameter, ElementId value) { return new ParameterRule(parameter, p => p.AsElementId() == value); }

        private class ParameterRule : FilterRule
        {
            private readonly ElementId parameter; private readonly Func<Parameter, bool> test;
            public ParameterRule(ElementId parameter, Func<Parameter, bool> test) { this.parameter = parameter; this.test = test; }
            public override bool ElementPasses(Element element)
            {
                Parameter p = element.ParameterList.FirstOrDefault(x => x.Id == parameter) ?? element.get_Parameter((BuiltInParameter)parameter.IntegerValue);
                return p != null && test(p);
            }
        }
    }

    /// <summary>A view filter: the categories it applies to and the rules an element must pass.</summary>
    public class ParameterFilterElement : FilterElement
    {
        private List<ElementId> categories = new List<ElementId>();
        private List<FilterRule> rules = new List<FilterRule>();

        public static ParameterFilterElement Create(Document document, string name, ICollection<ElementId> categories, IList<FilterRule> rules)
        {
            document.CheckModifiable();
            var f = new ParameterFilterElement { categories = categories.ToList(), rules = rules.ToList() };
            f.SetName(name);
            return document.AddElement(f);
        }

        public ICollection<ElementId> GetCategories() { return categories.ToList(); }
        public IList<FilterRule> GetRules() { return rules.ToList(); }
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        public ElementId ElementId { get; private set; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Duct : MEPCurve { }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class Pipe : MEPCurve { }
}

namespace Autodesk.Revit.DB.Electrical
{
    public class CableTray : MEPCurve { }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Stairs : Element { }
    public class StairsRun : Element { }
}
