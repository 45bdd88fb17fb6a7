// Stand-in for Autodesk Revit API (RevitAPI): views with their display settings, filters, overrides, hidden categories/elements and section box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class OverrideGraphicSettings
    {
        public OverrideGraphicSettings()
        {
            ProjectionFillColor = Color.InvalidColorValue;
            ProjectionFillPatternId = ElementId.InvalidElementId;
        }

        public OverrideGraphicSettings(OverrideGraphicSettings other)
        {
            ProjectionFillColor = other.ProjectionFillColor;
            ProjectionFillPatternId = other.ProjectionFillPatternId;
            Transparency = other.Transparency;
        }

        public Color ProjectionFillColor { get; private set; }
        public ElementId ProjectionFillPatternId { get; private set; }
        public int Transparency { get; private set; }
        // Later hosts name the same settings "surface foreground pattern".
        public Color SurfaceForegroundPatternColor { get { return ProjectionFillColor; } }
        public ElementId SurfaceForegroundPatternId { get { return ProjectionFillPatternId; } }

        public OverrideGraphicSettings SetProjectionFillColor(Color color) { ProjectionFillColor = color; return this; }
        public OverrideGraphicSettings SetProjectionFillPatternId(ElementId id) { ProjectionFillPatternId = id; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color color) { return SetProjectionFillColor(color); }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId id) { return SetProjectionFillPatternId(id); }
        public OverrideGraphicSettings SetSurfaceTransparency(int transparency) { Transparency = transparency; return this; }
    }

    public class View : Element
    {
        internal readonly HashSet<int> HiddenCategories = new HashSet<int>();
        internal readonly HashSet<int> HiddenElements = new HashSet<int>();
        private readonly List<ElementId> filters = new List<ElementId>();
        private readonly Dictionary<int, OverrideGraphicSettings> filterOverrides = new Dictionary<int, OverrideGraphicSettings>();
        private readonly Dictionary<int, OverrideGraphicSettings> categoryOverrides = new Dictionary<int, OverrideGraphicSettings>();

        public View() { DetailLevel = ViewDetailLevel.Coarse; DisplayStyle = DisplayStyle.HLR; Discipline = ViewDiscipline.Architectural; Scale = 100; }

        public virtual ViewType ViewType { get { return ViewType.Undefined; } }
        public bool IsTemplate { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
        public DisplayStyle DisplayStyle { get; set; }
        public ViewDiscipline Discipline { get; set; }
        public int Scale { get; set; }
        public bool CanModifyDetailLevel() { return !IsTemplate; }
        public bool CanModifyDisplayStyle() { return !IsTemplate; }
        public bool CanModifyViewDiscipline() { return !IsTemplate; }

        public ICollection<ElementId> GetFilters() { return filters.ToList(); }
        public void AddFilter(ElementId filterElementId) { if (!filters.Contains(filterElementId)) filters.Add(filterElementId); }
        public void RemoveFilter(ElementId filterElementId) { filters.Remove(filterElementId); filterOverrides.Remove(filterElementId.IntegerValue); }

        public OverrideGraphicSettings GetFilterOverrides(ElementId filterElementId)
        {
            if (!filters.Contains(filterElementId)) throw new Autodesk.Revit.Exceptions.ArgumentException("The filter is not applied to this view.");
            OverrideGraphicSettings s;
            return filterOverrides.TryGetValue(filterElementId.IntegerValue, out s) ? new OverrideGraphicSettings(s) : new OverrideGraphicSettings();
        }

        public void SetFilterOverrides(ElementId filterElementId, OverrideGraphicSettings settings)
        {
            AddFilter(filterElementId);
            filterOverrides[filterElementId.IntegerValue] = new OverrideGraphicSettings(settings);
        }

        public OverrideGraphicSettings GetCategoryOverrides(ElementId categoryId)
        {
            OverrideGraphicSettings s;
            return categoryOverrides.TryGetValue(categoryId.IntegerValue, out s) ? new OverrideGraphicSettings(s) : new OverrideGraphicSettings();
        }

        public void SetCategoryOverrides(ElementId categoryId, OverrideGraphicSettings settings)
        {
            categoryOverrides[categoryId.IntegerValue] = new OverrideGraphicSettings(settings);
        }

        public bool GetCategoryHidden(ElementId categoryId) { return HiddenCategories.Contains(categoryId.IntegerValue); }
        public void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            if (hide) HiddenCategories.Add(categoryId.IntegerValue); else HiddenCategories.Remove(categoryId.IntegerValue);
        }

        public void HideElements(ICollection<ElementId> elementIds) { foreach (ElementId id in elementIds) HiddenElements.Add(id.IntegerValue); }
        public void UnhideElements(ICollection<ElementId> elementIds) { foreach (ElementId id in elementIds) HiddenElements.Remove(id.IntegerValue); }

        /// <summary>Whether the element shows in this view: not hidden itself, nor its category, nor (for 3D) cut away by the section box.</summary>
        internal virtual bool Shows(Element e)
        {
            if (e is ElementType || e is View || HiddenElements.Contains(e.Id.IntegerValue)) return false;
            for (Category c = e.Category; c != null; c = c.Parent)
                if (HiddenCategories.Contains(c.Id.IntegerValue)) return false;
            return true;
        }
    }

    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; set; }
    }

    public class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection)
        {
            EyePosition = eyePosition; UpDirection = upDirection; ForwardDirection = forwardDirection;
        }
        public XYZ EyePosition { get; private set; }
        public XYZ UpDirection { get; private set; }
        public XYZ ForwardDirection { get; private set; }
    }

    public class View3D : View
    {
        private BoundingBoxXYZ sectionBox;
        private ViewOrientation3D orientation = new ViewOrientation3D(new XYZ(-1, -1, 1),
            new XYZ(0.40824829, 0.40824829, 0.81649658), new XYZ(0.57735027, 0.57735027, -0.57735027));

        public override ViewType ViewType { get { return ViewType.ThreeD; } }
        public bool IsPerspective { get { return false; } }
        public bool AreModelCategoriesHidden { get; set; }
        public bool IsSectionBoxActive { get; set; }

        public BoundingBoxXYZ GetSectionBox() { return sectionBox; }
        public void SetSectionBox(BoundingBoxXYZ box) { sectionBox = box; IsSectionBoxActive = box != null; }

        public ViewOrientation3D GetOrientation() { return orientation; }
        public void SetOrientation(ViewOrientation3D newViewOrientation3D)
        {
            if (Math.Abs(newViewOrientation3D.UpDirection.DotProduct(newViewOrientation3D.ForwardDirection)) > 1e-6)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The up direction is not perpendicular to the forward direction.");
            orientation = newViewOrientation3D;
        }

        /// <summary>Creates an isometric 3D view of the given 3D view family type.</summary>
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            document.CheckModifiable();
            var type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            if (type == null || type.ViewFamily != ViewFamily.ThreeDimensional)
                throw new Autodesk.Revit.Exceptions.ArgumentException("viewFamilyTypeId is not a 3D view family type.");
            int n = document.Elements.OfType<View3D>().Count() + 1;
            var v = new View3D();
            v.SetName("三维视图 " + n).SetType(type);
            return document.AddElement(v);
        }

        internal override bool Shows(Element e)
        {
            if (!base.Shows(e)) return false;
            if (AreModelCategoriesHidden && e.Category != null && e.Category.CategoryType == CategoryType.Model) return false;
            if (IsSectionBoxActive && sectionBox != null)
            {
                BoundingBoxXYZ b = e.get_BoundingBox(this);
                if (b != null)
                {
                    // Compare in the box's own coordinates: the element's box corners must reach into the box.
                    XYZ lo = sectionBox.Transform.Inverse.OfPoint(b.Min), hi = sectionBox.Transform.Inverse.OfPoint(b.Max);
                    if (Math.Max(lo.X, hi.X) < sectionBox.Min.X || Math.Min(lo.X, hi.X) > sectionBox.Max.X
                        || Math.Max(lo.Y, hi.Y) < sectionBox.Min.Y || Math.Min(lo.Y, hi.Y) > sectionBox.Max.Y
                        || Math.Max(lo.Z, hi.Z) < sectionBox.Min.Z || Math.Min(lo.Z, hi.Z) > sectionBox.Max.Z) return false;
                }
            }
            return true;
        }
    }

    public class ViewSheet : View
    {
        public override ViewType ViewType { get { return ViewType.DrawingSheet; } }
    }

    public class TableSectionData
    {
        private readonly List<List<string>> rows = new List<List<string>>();
        public int NumberOfRows { get { return rows.Count; } }
        public int NumberOfColumns { get { return rows.Count == 0 ? 0 : rows.Max(r => r.Count); } }

        public string GetCellText(int row, int column)
        {
            return row < rows.Count && column < rows[row].Count ? rows[row][column] ?? "" : "";
        }

        /// <summary>Sets a cell, growing the table as needed.</summary>
        public void SetCellText(int row, int column, string text)
        {
            while (rows.Count <= row) rows.Add(new List<string>());
            while (rows[row].Count <= column) rows[row].Add("");
            rows[row][column] = text;
        }
    }

    public class TableData
    {
        private readonly Dictionary<SectionType, TableSectionData> sections = new Dictionary<SectionType, TableSectionData>();
        public TableSectionData GetSectionData(SectionType sectionType)
        {
            TableSectionData s;
            if (!sections.TryGetValue(sectionType, out s)) sections[sectionType] = s = new TableSectionData();
            return s;
        }
    }

    /// <summary>A schedule; the host fills its cells through GetTableData().GetSectionData(...).SetCellText.</summary>
    public class ViewSchedule : View
    {
        private readonly TableData table = new TableData();
        public override ViewType ViewType { get { return ViewType.Schedule; } }
        public TableData GetTableData() { return table; }
    }

    public class ImageExportOptions
    {
        public ImageExportOptions()
        {
            ExportRange = ExportRange.CurrentView; ImageResolution = ImageResolution.DPI_72; PixelSize = 512;
            ShadowViewsFileType = ImageFileType.PNG; HLRandWFViewsFileType = ImageFileType.PNG; FilePath = "";
        }
        public ExportRange ExportRange { get; set; }
        public ImageResolution ImageResolution { get; set; }
        public int PixelSize { get; set; }
        public string FilePath { get; set; }
        public ImageFileType ShadowViewsFileType { get; set; }
        public ImageFileType HLRandWFViewsFileType { get; set; }
    }
}
