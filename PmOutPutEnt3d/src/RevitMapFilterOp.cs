/*
 * Records the filters of a 3D view that override projection fill colour, and reports which of them
 * an element satisfies. InitData must run first. It stores the document and the view, then for
 * each filter with a valid projection fill colour it records the filter element, the colour, the
 * transparency and the filter's category ids. GetElementFilterColor goes through these records in
 * the view's filter order. It returns the colour and transparency of the first filter whose
 * categories include the element's category and whose rules all pass. Exceptions are swallowed: a
 * filter that fails during recording is skipped, and a failure during lookup makes it return
 * false.
 */
using Autodesk.Revit.DB;
using VeldeVo.Common.RevitClass;
using VeldeVo.Common.RevitClass.Utils;
using System;
using System.Collections.Generic;

using VeldeVo.MainModel.RevitControlService;

namespace PmOutPutEnt3d
{
    public class RevitMapFilterOp
    {
        protected Document m_doc;
        protected View3D m_view3d;
        protected class CSimFilterInfo
        {
            public ParameterFilterElement m_Element;
            /// <summary>
            /// Used as a set of category integer ids; the stored value is always 1.
            /// </summary>
            public Dictionary<int, int> CategoriesiD = new Dictionary<int, int>();
            public Color m_Color;
            public double Transparency;
        }
        protected List<CSimFilterInfo> filterInfoArr = new List<CSimFilterInfo>();
        public void InitData(Document doc, View3D view3d)
        {
            m_doc = doc;
            m_view3d = view3d;
            try
            {
                ICollection<ElementId> filters = m_view3d.GetFilters();
                foreach (ElementId eId in filters)
                {
                    // Gives null for filters that are not ParameterFilterElement. Such a filter is
                    // still recorded when it has a fill colour, but the lookup ignores it.
                    ParameterFilterElement pEle = m_doc.GetElement(eId) as ParameterFilterElement;
                    try
                    {
                        OverrideGraphicSettings gs = m_view3d.GetFilterOverrides(eId);
                        // Filters without a valid projection fill colour are not recorded at all.
                        if (RevitVerUtil.OGSGetProjectionFillColor(gs).IsValid)
                        {
                            CSimFilterInfo info = new CSimFilterInfo();
                            info.m_Element = pEle;
                            info.m_Color = RevitVerUtil.OGSGetProjectionFillColor(gs);
                            info.Transparency = gs.Transparency;
                            filterInfoArr.Add(info);

                            if (pEle != null)
                            {
                                ICollection<ElementId> cates = pEle.GetCategories();
                                foreach (ElementId categoryId in cates)
                                {
                                    info.CategoriesiD[categoryId.IntegerValue] = 1;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public bool GetElementFilterColor(Element ele, ref Color filterColor,ref double Transparency)
        {
            try
            {
                bool keybool = false;
                foreach (CSimFilterInfo info in filterInfoArr)
                {
                    keybool = false;
                    if (info.m_Element != null)
                    {
                        // An element with a null Category throws here; the outer catch turns this
                        // into a false result.
                        if (info.CategoriesiD.ContainsKey(ele.Category.Id.IntegerValue))
                            keybool = true;

                        if (keybool)
                        {
                            // A filter with no rules matches every element in its categories,
                            // because the flag stays true.
                            IList<FilterRule> rules = info.m_Element.GetRules();
                            if (rules.Count > 0)
                                keybool = true;
                            foreach (FilterRule rule in rules)
                            {
                                // Rules are combined with AND. The first failing rule rejects this
                                // filter, and the search moves on to the next record.
                                if (!rule.ElementPasses(ele))
                                {
                                    keybool = false;
                                    break;
                                }
                            }
                            // The first match wins, so the view's filter order decides which
                            // colour an element gets.
                            if (keybool)
                            {
                                filterColor = info.m_Color;
                                Transparency = info.Transparency;
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
