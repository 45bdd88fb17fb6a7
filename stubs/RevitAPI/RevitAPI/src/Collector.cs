// Stand-in for Autodesk Revit API (RevitAPI): FilteredElementCollector and the element filters, evaluated over the document's elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        protected ElementFilter(bool inverted) { Inverted = inverted; }
        public bool Inverted { get; private set; }
        protected abstract bool Test(Element element);
        public bool PassesFilter(Element element) { return Test(element) != Inverted; }
        public bool PassesFilter(Document document, ElementId id)
        {
            Element e = document.GetElement(id);
            return e != null && PassesFilter(e);
        }
    }

    public abstract class ElementQuickFilter : ElementFilter { protected ElementQuickFilter(bool inverted) : base(inverted) { } }
    public abstract class ElementLogicalFilter : ElementFilter { protected ElementLogicalFilter() : base(false) { } }

    /// <summary>Passes elements of the class or a class derived from it.</summary>
    public class ElementClassFilter : ElementQuickFilter
    {
        private readonly Type type;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) : base(inverted) { this.type = type; }
        protected override bool Test(Element element) { return type.IsInstanceOfType(element); }
    }

    public class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly int categoryId;
        public ElementCategoryFilter(BuiltInCategory category) : this(category, false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : base(inverted) { categoryId = (int)category; }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { this.categoryId = categoryId.IntegerValue; }
        protected override bool Test(Element element) { return element.Category != null && element.Category.Id.IntegerValue == categoryId; }
    }

    /// <summary>Passes element types (or, inverted, everything that is not a type).</summary>
    public class ElementIsElementTypeFilter : ElementQuickFilter
    {
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) : base(inverted) { }
        protected override bool Test(Element element) { return element is ElementType; }
    }

    public class LogicalOrFilter : ElementLogicalFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) { filters = new List<ElementFilter> { filter1, filter2 }; }
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        protected override bool Test(Element element) { return filters.Any(f => f.PassesFilter(element)); }
    }

    public class LogicalAndFilter : ElementLogicalFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) { filters = new List<ElementFilter> { filter1, filter2 }; }
        public LogicalAndFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        protected override bool Test(Element element) { return filters.All(f => f.PassesFilter(element)); }
    }

    /// <summary>Elements of a document (or of one view, or of given ids) narrowed by filters, in id order.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Func<IEnumerable<Element>> source;
        private readonly List<Func<Element, bool>> tests = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document) { source = () => document.Elements; }

        public FilteredElementCollector(Document document, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            if (view == null) throw new Autodesk.Revit.Exceptions.ArgumentException("viewId is not a view.");
            source = () => document.Elements.Where(view.Shows);
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            var ids = new HashSet<int>(elementIds.Select(i => i.IntegerValue));
            source = () => document.Elements.Where(e => ids.Contains(e.Id.IntegerValue));
        }

        public FilteredElementCollector OfClass(Type type) { return WherePasses(new ElementClassFilter(type)); }
        public FilteredElementCollector OfCategory(BuiltInCategory category) { return WherePasses(new ElementCategoryFilter(category)); }
        public FilteredElementCollector OfCategoryId(ElementId categoryId) { return WherePasses(new ElementCategoryFilter(categoryId)); }
        public FilteredElementCollector WhereElementIsElementType() { return WherePasses(new ElementIsElementTypeFilter(false)); }
        public FilteredElementCollector WhereElementIsNotElementType() { return WherePasses(new ElementIsElementTypeFilter(true)); }
        public FilteredElementCollector WherePasses(ElementFilter filter) { tests.Add(filter.PassesFilter); return this; }

        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            var ids = new HashSet<int>(idsToExclude.Select(i => i.IntegerValue));
            tests.Add(e => !ids.Contains(e.Id.IntegerValue));
            return this;
        }

        private IEnumerable<Element> Items() { return source().Where(e => tests.All(t => t(e))); }

        public IList<Element> ToElements() { return Items().ToList(); }
        public ICollection<ElementId> ToElementIds() { return Items().Select(e => e.Id).ToList(); }
        public Element FirstElement() { return Items().FirstOrDefault(); }
        public ElementId FirstElementId() { Element e = FirstElement(); return e == null ? ElementId.InvalidElementId : e.Id; }
        public int GetElementCount() { return Items().Count(); }

        public IEnumerator<Element> GetEnumerator() { return Items().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
