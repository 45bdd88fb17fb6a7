using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// 导出的辅助：楼层、轴网、链接模型、剖面框与特殊构件颜色
    /// </summary>
    public class ExplorHelp
    {
        /// <summary>
        /// 链接模型：每个链接“名称:原点X,Y,Z”（毫米），以 ';' 分隔；没有链接时为空串
        /// </summary>
        public string GetLinkInfo(Document doc)
        {
            var links = new List<string>();
            foreach (RevitLinkInstance link in new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)))
            {
                PmRevitLinkInfo info = new PmRevitLinkInfo { m_strLinkName = link.Name, m_transFrom = link.GetTransform() };
                XYZ o = Util.Pt_FeetTomm(info.m_transFrom.Origin);
                links.Add(string.Format(CultureInfo.InvariantCulture, "{0}:{1},{2},{3}", info.m_strLinkName, o.X, o.Y, o.Z));
            }
            return string.Join(";", links);
        }

        /// <summary>
        /// 视图开着剖面框时，把剖面框的最小、最大点（毫米）记入工程信息 SectionBox
        /// </summary>
        public void ExplortSectionBox(View3D view3d)
        {
            if (view3d == null || !view3d.IsSectionBoxActive || view3d.GetSectionBox() == null)
            {
                return;
            }
            BoundingBoxXYZ box = view3d.GetSectionBox();
            XYZ min = Util.Pt_FeetTomm(box.Transform.OfPoint(box.Min)), max = Util.Pt_FeetTomm(box.Transform.OfPoint(box.Max));
            PMOutPutInterface.AddProjectInfo("SectionBox", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5}", min.X, min.Y, min.Z, max.X, max.Y, max.Z));
        }

        /// <summary>
        /// 楼层：标高按高度排序后依次为 1、2、3… 层，层高为到上一标高的距离（顶层为 0），记入输出；
        /// levelMap 给出标高编号到楼层号，-1000（没有标高的构件）对应最低层。轴网数据（pAxisData）一并记入输出
        /// </summary>
        public static void BuildFloorInfoHelp(Document doc, byte[] pAxisData, int iAxisDataLength, Dictionary<int, int> levelMap)
        {
            List<PmLevelInfo> levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
                .Select(l => new PmLevelInfo { m_ElementId = l.Id.IntegerValue, m_strFloorNamme = l.Name, m_dHeight = l.Elevation }).ToList();
            levels.Sort(new PmLevelInfoCompare());
            for (int i = 0; i < levels.Count; i++)
            {
                int floorId = i + 1;
                double height = i + 1 < levels.Count ? levels[i + 1].m_dHeight - levels[i].m_dHeight : 0;
                levelMap[levels[i].m_ElementId] = floorId;
                PMOutPutInterface.InsertFloor(floorId, levels[i].m_strFloorNamme, Util.FeetTomm(levels[i].m_dHeight), Util.FeetTomm(height));
            }
            if (levels.Count > 0)
            {
                levelMap[-1000] = 1;
            }
            if (pAxisData != null && iAxisDataLength > 0)
            {
                PMOutPutInterface.SetAxisInfo(Encoding.UTF8.GetString(pAxisData, 0, iAxisDataLength));
            }
        }

        /// <summary>
        /// 特殊构件颜色：视图过滤器给的颜色优先，其次是机电构件所在系统的材质颜色
        /// </summary>
        public static bool GetSpecGJColor(SystemColor systemColor, RevitMapFilterOp mapFilter, string sCategoryName, ElementId elementId,
            Document doc, ref Color color, ref double transparency)
        {
            Element element = doc.GetElement(elementId);
            if (element == null)
            {
                return false;
            }
            if (mapFilter.GetElementFilterColor(element, ref color, ref transparency))
            {
                return true;
            }
            MEPCurve mep = element as MEPCurve;
            if (mep != null && mep.MEPSystem != null && systemColor != null)
            {
                Material material = systemColor.GetColorBySystemName(mep.MEPSystem.Name);
                if (material != null)
                {
                    color = material.Color;
                    transparency = material.Transparency;
                    return true;
                }
            }
            return false;
        }
    }
}
