/*
 * Builds a map from each MEP system's name to the material of that system's type, then looks up
 * materials by system name. Systems whose type or material cannot be found are left out of the
 * map.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace PmOutPutEnt3d
{
	public class SystemColor
	{
		private Dictionary<string, Autodesk.Revit.DB.Material> colordirectory = new Dictionary<string, Autodesk.Revit.DB.Material>();
        private Document m_doc;
		public SystemColor(Document doc)
		{
            m_doc = doc;
            ElementClassFilter eleFilter = new ElementClassFilter(typeof(MEPSystem));
            FilteredElementCollector collector = new FilteredElementCollector(m_doc);
            ICollection<ElementId> returnIds = collector.WherePasses(eleFilter).ToElementIds();

            foreach (ElementId eId in returnIds)
            {
                MEPSystem mepsystem = m_doc.GetElement(eId) as MEPSystem;

                // Every collected element passes the MEPSystem class filter, so the cast is
                // expected to succeed.
                ElementId typeId = mepsystem.GetTypeId();

                MEPSystemType typ = m_doc.GetElement(typeId) as MEPSystemType;

                if (typ != null)
                {
                    Element material_elemennt = m_doc.GetElement(typ.MaterialId);
                    if (material_elemennt != null && material_elemennt is Material)
                    {
                        Material material = material_elemennt as Material;

                        // When two systems share a name, the one enumerated last overwrites the
                        // earlier one.
                        colordirectory[mepsystem.Name] = material;
                    }
                }
            }
		}
		public Autodesk.Revit.DB.Material GetColorBySystemName(string temstr) 
		{
			// Unknown names return null; a null name makes ContainsKey throw
			// ArgumentNullException.
			if (colordirectory.ContainsKey(temstr))
			{
				return this.colordirectory[temstr];
			}
			return null;
		}
	}
}
