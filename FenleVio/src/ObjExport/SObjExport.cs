using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PmOutPutEnt3d.ObjExport;
using VeldeVo.CivilProject.Calc.Common.CivilData;

namespace FenleVio.ObjExport
{
    /// <summary>
    /// 三维信息：所选楼层上构件的几何写成 OBJ，放在模型文件旁（同名 .obj）
    /// </summary>
    public static class SObjExport
    {
        public static void RevitObjExport(string sPbimPath, RevitLevel revitLevel, UIApplication uiApp)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            var levelIds = revitLevel.levelDataArr.Select(l => l.Id).ToList();
            using (ObjExporter emitter = new ObjExporter())
            using (ElementObjControl control = new ElementObjControl(doc))
            {
                int count = 0;
                foreach (Element e in new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements().Where(e => levelIds.Contains(e.LevelId)))
                {
                    control.ExportElementId(emitter, e.Id, new Options(), ref count);
                }
                File.WriteAllText(Path.ChangeExtension(sPbimPath, ".obj"), emitter.GetOBJStringFormat());
            }
        }
    }
}
