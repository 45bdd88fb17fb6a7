// Stand-in for Autodesk Revit API (RevitAPIUI): the current selection; picks are answered from it since no user is there to click.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement, Subelement }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private readonly Document document;
        private List<ElementId> ids = new List<ElementId>();
        internal Selection(Document document) { this.document = document; }

        public ICollection<ElementId> GetElementIds() { return ids.Where(i => document.GetElement(i) != null).ToList(); }
        public void SetElementIds(ICollection<ElementId> elementIds) { ids = elementIds.ToList(); }

        public Reference PickObject(ObjectType objectType) { return PickObject(objectType, null, null); }
        public Reference PickObject(ObjectType objectType, string statusPrompt) { return PickObject(objectType, null, statusPrompt); }
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) { return PickObject(objectType, selectionFilter, null); }

        /// <summary>The first selected element the filter allows; none gives OperationCanceledException (as Esc would).</summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            Reference r = PickObjects(objectType, selectionFilter, statusPrompt).FirstOrDefault();
            if (r == null) throw new Autodesk.Revit.Exceptions.OperationCanceledException("Nothing was picked.");
            return r;
        }

        public IList<Reference> PickObjects(ObjectType objectType) { return PickObjects(objectType, null, null); }
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) { return PickObjects(objectType, selectionFilter, null); }

        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            return GetElementIds().Select(document.GetElement)
                .Where(e => selectionFilter == null || selectionFilter.AllowElement(e))
                .Select(e => new Reference(e))
                .Where(r => selectionFilter == null || selectionFilter.AllowReference(r, null)).ToList();
        }
    }
}
