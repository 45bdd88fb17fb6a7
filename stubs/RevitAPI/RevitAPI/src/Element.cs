// Stand-in for Autodesk Revit API (RevitAPI): elements, ids, parameters, categories and locations, filled by the host through the Set*/Add* methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId : IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory id) { IntegerValue = (int)id; }
        public ElementId(BuiltInParameter id) { IntegerValue = (int)id; }

        public int IntegerValue { get; private set; }
        public static ElementId InvalidElementId { get { return new ElementId(-1); } }

        public int CompareTo(ElementId other) { return IntegerValue.CompareTo(other.IntegerValue); }
        public override bool Equals(object obj) { var o = obj as ElementId; return o != null && o.IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
        public override string ToString() { return IntegerValue.ToString(CultureInfo.InvariantCulture); }

        public static bool operator ==(ElementId a, ElementId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
    }

    public class Definition
    {
        internal Definition(string name, BuiltInParameterGroup group) { Name = name; ParameterGroup = group; }
        public string Name { get; private set; }
        public BuiltInParameterGroup ParameterGroup { get; private set; }
    }

    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, BuiltInParameterGroup group, BuiltInParameter bip) : base(name, group) { BuiltInParameter = bip; }
        public BuiltInParameter BuiltInParameter { get; private set; }
    }

    /// <summary>A named value on an element; its storage type follows the value it was added with.</summary>
    public class Parameter
    {
        private object value;

        internal Parameter(Element element, string name, BuiltInParameter bip, BuiltInParameterGroup group, object value, DisplayUnitType unit, bool isReadOnly)
        {
            Element = element;
            Definition = new InternalDefinition(name, group, bip);
            // A built-in parameter's id is its enum value; any other is keyed by its name, so same-named parameters share an id.
            Id = new ElementId(bip == BuiltInParameter.INVALID ? NameId(name) : (int)bip);
            StorageType = value is double || value is float ? StorageType.Double : value is int || value is bool ? StorageType.Integer
                : value is ElementId ? StorageType.ElementId : StorageType.String;
            this.value = value is float ? (double)(float)value : value is bool ? ((bool)value ? 1 : 0) : value;
            DisplayUnitType = unit;
            IsReadOnly = isReadOnly;
        }

        private static int NameId(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)(h & 0x3fffffff) + 1;
        }

        public Element Element { get; private set; }
        public Definition Definition { get; private set; }
        public ElementId Id { get; private set; }
        public StorageType StorageType { get; private set; }
        public DisplayUnitType DisplayUnitType { get; private set; }
        public bool IsReadOnly { get; private set; }
        public bool HasValue { get { return value != null; } }
        public bool IsShared { get { return false; } }

        public double AsDouble() { return StorageType == StorageType.Double && value != null ? (double)value : 0; }
        public int AsInteger() { return StorageType == StorageType.Integer && value != null ? (int)value : 0; }
        public string AsString() { return StorageType == StorageType.String ? (string)value : null; }
        public ElementId AsElementId() { return StorageType == StorageType.ElementId && value != null ? (ElementId)value : ElementId.InvalidElementId; }

        /// <summary>The value as shown to a user: doubles in their display unit, ids as the element's name.</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    return (AsDouble() * UnitFactor(DisplayUnitType)).ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.Integer:
                    return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    Element e = Element.Document == null ? null : Element.Document.GetElement(AsElementId());
                    return e == null ? null : e.Name;
                default:
                    return AsString();
            }
        }

        internal static double UnitFactor(DisplayUnitType unit)
        {
            switch (unit)
            {
                case DisplayUnitType.DUT_METERS: return 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS: return 30.48;
                case DisplayUnitType.DUT_MILLIMETERS: return 304.8;
                case DisplayUnitType.DUT_DECIMAL_INCHES: return 12;
                default: return 1;
            }
        }

        public bool Set(double v) { return SetValue(StorageType.Double, v); }
        public bool Set(int v) { return SetValue(StorageType.Integer, v); }
        public bool Set(string v) { return SetValue(StorageType.String, v); }
        public bool Set(ElementId v) { return SetValue(StorageType.ElementId, v); }

        private bool SetValue(StorageType type, object v)
        {
            if (IsReadOnly) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The parameter is read-only.");
            if (type != StorageType) return false;
            Document doc = Element.Document;
            if (doc != null) doc.CheckModifiable();
            object old = value;
            value = v;
            if (doc != null) doc.RecordUndo(() => value = old);
            return true;
        }
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        internal readonly List<Parameter> Items = new List<Parameter>();
        public int Size { get { return Items.Count; } }
        public bool IsEmpty { get { return Items.Count == 0; } }
        public bool Contains(Parameter item) { return Items.Contains(item); }
        public bool Insert(Parameter item) { if (Items.Contains(item)) return false; Items.Add(item); return true; }
        public IEnumerator<Parameter> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class ElementSet : IEnumerable
    {
        private readonly List<Element> items = new List<Element>();
        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public bool Insert(Element e) { if (items.Contains(e)) return false; items.Add(e); return true; }
        public bool Contains(Element e) { return items.Contains(e); }
        public int Erase(Element e) { return items.Remove(e) ? 1 : 0; }
        public void Clear() { items.Clear(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public abstract class Location { }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point, double rotation = 0) { Point = point; Rotation = rotation; }
        public XYZ Point { get; private set; }
        /// <summary>Rotation about the Z axis, radians.</summary>
        public double Rotation { get; private set; }
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; private set; }
    }

    /// <summary>Any model item. A host builds one, fills it with the Set*/Add* methods and hands it to Document.AddElement.</summary>
    public partial class Element
    {
        internal readonly List<Parameter> ParameterList = new List<Parameter>();
        internal readonly List<GeometryObject> OwnGeometry = new List<GeometryObject>();
        private string name = "";
        private ElementId typeId = ElementId.InvalidElementId;
        private bool deleted;

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; }
        public string UniqueId { get; internal set; }
        public bool IsValidObject { get { return !deleted && (Document == null || Document.IsValidObject); } }
        internal void MarkDeleted(bool value) { deleted = value; }

        public virtual string Name
        {
            get { return name; }
            set
            {
                if (Document != null) Document.CheckModifiable();
                string old = name;
                name = value;
                if (Document != null) Document.RecordUndo(() => name = old);
            }
        }

        public virtual Category Category { get; private set; }
        public virtual ElementId LevelId { get; private set; } = ElementId.InvalidElementId;
        public virtual Location Location { get; private set; }

        public ElementId GetTypeId() { return typeId; }

        public ParameterSet Parameters
        {
            get { var s = new ParameterSet(); s.Items.AddRange(ParameterList); return s; }
        }

        /// <summary>The parameter added under this built-in id; ELEM_TYPE_PARAM/SYMBOL_ID_PARAM also give the type id.</summary>
        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter p = ParameterList.FirstOrDefault(x => ((InternalDefinition)x.Definition).BuiltInParameter == parameterId && parameterId != BuiltInParameter.INVALID);
            if (p == null && (parameterId == BuiltInParameter.ELEM_TYPE_PARAM || parameterId == BuiltInParameter.SYMBOL_ID_PARAM) && typeId != ElementId.InvalidElementId)
                p = new Parameter(this, "Type", parameterId, BuiltInParameterGroup.PG_IDENTITY_DATA, typeId, DisplayUnitType.DUT_UNDEFINED, true);
            return p;
        }

        public Parameter LookupParameter(string name) { return ParameterList.FirstOrDefault(p => p.Definition.Name == name); }
        public IList<Parameter> GetParameters(string name) { return ParameterList.Where(p => p.Definition.Name == name).ToList(); }

        public GeometryElement get_Geometry(Options options)
        {
            var objects = GeometryObjects().ToList();
            return objects.Count == 0 ? null : new GeometryElement(objects);
        }

        internal virtual IEnumerable<GeometryObject> GeometryObjects() { return OwnGeometry; }

        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            return GeometryBounds.Of(GeometryBounds.Points(GeometryObjects()).ToList());
        }

        public bool IsHidden(View view) { return view != null && view.HiddenElements.Contains(Id.IntegerValue); }

        // ---- Host-side filling (not part of the add-in API) ----

        public Element SetName(string value) { name = value; return this; }
        public Element SetCategory(Category category) { Category = category; return this; }
        public Element SetLevel(Level level) { LevelId = level == null ? ElementId.InvalidElementId : level.Id; return this; }
        public Element SetType(ElementType type) { typeId = type == null ? ElementId.InvalidElementId : type.Id; return this; }
        public Element SetLocation(Location location) { Location = location; return this; }
        public Element AddGeometry(GeometryObject geometry) { OwnGeometry.Add(geometry); return this; }

        /// <summary>Adds a parameter; value may be double (feet), int, bool, string or ElementId.</summary>
        public Parameter AddParameter(string name, object value, BuiltInParameter builtIn = BuiltInParameter.INVALID,
            BuiltInParameterGroup group = BuiltInParameterGroup.PG_DATA, DisplayUnitType unit = DisplayUnitType.DUT_UNDEFINED, bool isReadOnly = false)
        {
            var p = new Parameter(this, name, builtIn, group, value, unit, isReadOnly);
            ParameterList.Add(p);
            return p;
        }
    }

    public class Category
    {
        internal Category(Document document, int id, string name, CategoryType type, Category parent)
        {
            this.document = document; Id = new ElementId(id); Name = name; CategoryType = type; Parent = parent;
        }

        private readonly Document document;
        public ElementId Id { get; private set; }
        public string Name { get; private set; }
        public CategoryType CategoryType { get; private set; }
        public Category Parent { get; private set; }
        /// <summary>Default material of the category (host-settable).</summary>
        public Material Material { get; set; }

        public bool get_AllowsVisibilityControl(View view) { return CategoryType == CategoryType.Model || CategoryType == CategoryType.Annotation; }
        public bool get_Visible(View view) { return !view.HiddenCategories.Contains(Id.IntegerValue); }
        public void set_Visible(View view, bool visible) { view.SetCategoryHidden(Id, !visible); }

        public static Category GetCategory(Document document, BuiltInCategory categoryId) { return document.Settings.Categories.get_Item(categoryId); }
    }

    /// <summary>The document's categories; built-in ones come into being when first asked for.</summary>
    public class Categories : IEnumerable<Category>
    {
        private readonly Document document;
        internal readonly List<Category> Items = new List<Category>();
        internal Categories(Document document) { this.document = document; }

        public int Size { get { return Items.Count; } }

        public Category get_Item(string name) { return Items.FirstOrDefault(c => c.Name == name && c.Parent == null); }

        public Category get_Item(BuiltInCategory categoryId)
        {
            Category c = Items.FirstOrDefault(x => x.Id.IntegerValue == (int)categoryId);
            if (c == null && categoryId != BuiltInCategory.INVALID)
            {
                c = new Category(document, (int)categoryId, DefaultName(categoryId), CategoryTypeOf(categoryId), null);
                Items.Add(c);
            }
            return c;
        }

        internal Category Add(int id, string name, CategoryType type, Category parent)
        {
            var c = new Category(document, id, name, type, parent);
            Items.Add(c);
            return c;
        }

        private static CategoryType CategoryTypeOf(BuiltInCategory c)
        {
            switch (c)
            {
                case BuiltInCategory.OST_Levels: case BuiltInCategory.OST_Grids: case BuiltInCategory.OST_Dimensions: return CategoryType.Annotation;
                case BuiltInCategory.OST_Views: case BuiltInCategory.OST_Sheets: case BuiltInCategory.OST_Materials:
                case BuiltInCategory.OST_ProjectInformation: case BuiltInCategory.OST_PipingSystem: case BuiltInCategory.OST_DuctSystem:
                    return CategoryType.Internal;
                default: return CategoryType.Model;
            }
        }

        /// <summary>Names as the add-ins compare them (the host's Chinese UI names).</summary>
        private static string DefaultName(BuiltInCategory c)
        {
            switch (c)
            {
                case BuiltInCategory.OST_Walls: return "墙";
                case BuiltInCategory.OST_Floors: return "楼板";
                case BuiltInCategory.OST_StructuralColumns: return "结构柱";
                case BuiltInCategory.OST_StructuralFraming: return "结构框架";
                case BuiltInCategory.OST_Columns: return "柱";
                case BuiltInCategory.OST_Doors: return "门";
                case BuiltInCategory.OST_Windows: return "窗";
                case BuiltInCategory.OST_Roofs: return "屋顶";
                case BuiltInCategory.OST_Ceilings: return "天花板";
                case BuiltInCategory.OST_Stairs: return "楼梯";
                case BuiltInCategory.OST_StairsRuns: return "梯段";
                case BuiltInCategory.OST_GenericModel: return "常规模型";
                case BuiltInCategory.OST_Levels: return "标高";
                case BuiltInCategory.OST_Grids: return "轴网";
                case BuiltInCategory.OST_Rooms: return "房间";
                case BuiltInCategory.OST_Dimensions: return "尺寸标注";
                case BuiltInCategory.OST_Sheets: return "图纸";
                case BuiltInCategory.OST_Views: return "视图";
                case BuiltInCategory.OST_Materials: return "材质";
                case BuiltInCategory.OST_PipeCurves: return "管道";
                case BuiltInCategory.OST_DuctCurves: return "风管";
                case BuiltInCategory.OST_CableTray: return "电缆桥架";
                case BuiltInCategory.OST_MechanicalEquipment: return "机械设备";
                case BuiltInCategory.OST_PlumbingFixtures: return "卫浴装置";
                case BuiltInCategory.OST_ElectricalEquipment: return "电气设备";
                case BuiltInCategory.OST_PipingSystem: return "管道系统";
                case BuiltInCategory.OST_DuctSystem: return "风管系统";
                case BuiltInCategory.OST_ProjectInformation: return "项目信息";
                case BuiltInCategory.OST_RvtLinks: return "RVT 链接";
                case BuiltInCategory.OST_ImportObjectStyles: return "导入对象";
                default: return c.ToString();
            }
        }

        public IEnumerator<Category> GetEnumerator() { return Items.Where(c => c.Parent == null).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }
        public Categories Categories { get; private set; }
    }
}
