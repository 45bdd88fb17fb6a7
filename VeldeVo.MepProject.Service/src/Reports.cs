using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.Common.CommonClass;
using VeldeVo.MainModel.Service;
using VeldeVo.MepProject.ControlService;
using VeldeVo.MepProject.EntData;

namespace VeldeVo.MepProject.HeightAnalysis
{
    /// <summary>
    /// 净高分析：各楼层上管线底到楼地面的最小距离（毫米），写入模型目录的 HeightReport_hibim.ini
    /// </summary>
    public class OutReportMethod
    {
        /// <summary>
        /// levels 为 null 时分析全部楼层
        /// </summary>
        public void OutReport(UIDocument uidoc, List<Level> levels)
        {
            Document doc = uidoc.Document;
            levels = levels ?? new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
            List<MEPCurve> meps = new FilteredElementCollector(doc).OfClass(typeof(MEPCurve)).Cast<MEPCurve>().ToList();
            var ini = new StringBuilder();
            foreach (Level level in levels)
            {
                var bottoms = meps.Where(m => m.LevelId == level.Id && m.Location is LocationCurve).Select(m =>
                {
                    Curve c = ((LocationCurve)m.Location).Curve;
                    return System.Math.Min(c.GetEndPoint(0).Z, c.GetEndPoint(1).Z) - System.Math.Max(m.Height, m.Diameter) / 2 - level.Elevation;
                }).ToList();
                ini.AppendLine("[" + level.Name + "]");
                ini.AppendLine("Count=" + bottoms.Count);
                ini.AppendLine("MinHeight=" + (bottoms.Count == 0 ? "" : System.Math.Round(bottoms.Min() * 304.8).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(doc.PathName), "HeightReport_hibim.ini"), ini.ToString(), Encoding.UTF8);
        }
    }
}

namespace VeldeVo.MepProject.InterferenceCheck
{
    /// <summary>
    /// 碰撞检查：管线与其它模型构件外框相交的对，写入模型目录的 pzjc_result_hibim.xml
    /// </summary>
    public class InterferenceCheckInterface
    {
        public void GetProjectResult(ExternalCommandData commandData)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            var elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Where(e => e.Category != null && e.Category.CategoryType == CategoryType.Model).Select(e => new { e, box = e.get_BoundingBox(null) })
                .Where(x => x.box != null).ToList();
            var result = new XElement("Results");
            foreach (var a in elements.Where(x => x.e is MEPCurve))
            {
                foreach (var b in elements.Where(x => x.e.Id != a.e.Id && !(x.e is MEPCurve && x.e.Id.IntegerValue < a.e.Id.IntegerValue)))
                {
                    if (a.box.Min.X < b.box.Max.X && b.box.Min.X < a.box.Max.X && a.box.Min.Y < b.box.Max.Y && b.box.Min.Y < a.box.Max.Y
                        && a.box.Min.Z < b.box.Max.Z && b.box.Min.Z < a.box.Max.Z)
                    {
                        result.Add(new XElement("Clash", new XAttribute("A", a.e.Id.IntegerValue), new XAttribute("AName", a.e.Name),
                            new XAttribute("B", b.e.Id.IntegerValue), new XAttribute("BName", b.e.Name)));
                    }
                }
            }
            result.Save(Path.Combine(Path.GetDirectoryName(doc.PathName), "pzjc_result_hibim.xml"));
        }
    }
}

namespace VeldeVo.MepProject.MepWork
{
    /// <summary>
    /// 安装报表：全部楼层、全部有规则的构件类型的清单定额工程量，写入模型目录的 report_cloud.pmdb
    /// </summary>
    public static class ReportSet
    {
        public static void GenerateAllReport(UIApplication app)
        {
            Document doc = app.ActiveUIDocument.Document;
            List<int> comTypes = PmSQLiteTable.Read<PmQDDERule>(ConfigPathManager.GetCurProjectDB(doc), "pmaz_qdderule").Select(r => r.ComType).Distinct().ToList();
            List<ElementId> levelIds = new FilteredElementCollector(doc).OfClass(typeof(Level)).ToElementIds().ToList();
            var rows = MepControlServiceFactory.GetInstance(app).IReportCalculationCS.GetExportQDDEData(levelIds, comTypes);
            PmSQLiteTable.Write(Path.Combine(Path.GetDirectoryName(doc.PathName), "report_cloud.pmdb"), "pmaz_com_qdde", rows, true);
        }
    }
}
