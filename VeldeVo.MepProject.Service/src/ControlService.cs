using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.CivilProject.Calc.Common.CivilData;
using VeldeVo.Common.CommonClass;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.RevitControlService.CommonClass;
using VeldeVo.MainModel.Service;
using VeldeVo.MepProject.ControlService.IControlService;
using VeldeVo.MepProject.EntData;

namespace VeldeVo.MepProject.EntData
{
    /// <summary>
    /// 清单定额规则（工程库 pmaz_qdderule）：一种构件类型的一个计算项目套用的清单定额与单位
    /// </summary>
    public class PmQDDERule
    {
        public int ComType { get; set; }
        public string Calitemid { get; set; }
        public string CalitemName { get; set; }
        public string QDDECode { get; set; }
        public string QDDEName { get; set; }
        public string Unit { get; set; }
    }
}

namespace VeldeVo.MepProject.ControlService.IControlService
{
    public interface ILevelControlService
    {
        List<LevelData> GetFloorInfoes(bool bAll);
    }

    public interface IReportCalculationControlService
    {
        List<PmExportQDDEData> GetExportQDDEData(List<ElementId> levelIds, List<int> comTypes);
    }
}

namespace VeldeVo.MepProject.ControlService
{
    public class LevelControlService : ILevelControlService
    {
        private readonly UIApplication uiApp;
        public LevelControlService(UIApplication uiApp) { this.uiApp = uiApp; }

        /// <summary>
        /// 模型的各楼层（按高度）
        /// </summary>
        public List<LevelData> GetFloorInfoes(bool bAll)
        {
            return new RevitLevel(uiApp.ActiveUIDocument.Document).levelDataArr;
        }
    }

    /// <summary>
    /// 安装工程量：按工程库的清单定额规则，计算所选楼层上所选类型的构件各计算项目的量
    /// </summary>
    public class ReportCalculationControlService : IReportCalculationControlService
    {
        private readonly UIApplication uiApp;
        public ReportCalculationControlService(UIApplication uiApp) { this.uiApp = uiApp; }

        /// <summary>
        /// 构件的类型：管线按 GetParmType，其余按构件或其类型上记录的类型
        /// </summary>
        public static int GetComType(Document doc, Element e)
        {
            if (e is MEPCurve)
            {
                return (int)RevitElementCommon.GetParmType(e as MEPCurve);
            }
            int value = RevitElementCommon.ReadRarm(e);
            return value != 0 ? value : RevitElementCommon.ReadRarm(doc.GetElement(e.GetTypeId()));
        }

        /// <summary>
        /// 每个构件的每条规则一行：单位 m 为长度（米），m2 为外表面积（平方米），其余按个数 1；句柄为构件编号（十进制）
        /// </summary>
        public List<PmExportQDDEData> GetExportQDDEData(List<ElementId> levelIds, List<int> comTypes)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            List<PmQDDERule> rules = PmSQLiteTable.Read<PmQDDERule>(ConfigPathManager.GetCurProjectDB(doc), "pmaz_qdderule");
            var result = new List<PmExportQDDEData>();
            foreach (Element e in new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements())
            {
                if (!levelIds.Contains(e.LevelId))
                {
                    continue;
                }
                int comType = GetComType(doc, e);
                if (!comTypes.Contains(comType))
                {
                    continue;
                }
                Level level = doc.GetElement(e.LevelId) as Level;
                Element type = doc.GetElement(e.GetTypeId());
                foreach (PmQDDERule rule in rules.Where(r => r.ComType == comType))
                {
                    result.Add(new PmExportQDDEData
                    {
                        Handle = e.Id.IntegerValue.ToString(),
                        Calitemid = rule.Calitemid,
                        CalitemName = rule.CalitemName,
                        FamilyName = type == null ? e.Name : type.Name,
                        MainMode = e.Category == null ? "" : e.Category.Name,
                        Positions = level == null ? "" : level.Name,
                        QDDECode = rule.QDDECode,
                        QDDEName = rule.QDDEName,
                        ComType = comType,
                        Quantity = Quantity(e as MEPCurve, rule.Unit),
                        Unit = rule.Unit
                    });
                }
            }
            return result;
        }

        private static double Quantity(MEPCurve mep, string unit)
        {
            LocationCurve lc = mep == null ? null : mep.Location as LocationCurve;
            if (lc == null || (unit != "m" && unit != "m2"))
            {
                return 1;
            }
            double length = lc.Curve.Length * 0.3048;
            if (unit == "m")
            {
                return length;
            }
            double perimeter = mep.Width > 0 ? 2 * (mep.Width + mep.Height) : Math.PI * mep.Diameter;
            return perimeter * 0.3048 * length;
        }
    }

    /// <summary>
    /// 安装的控制服务
    /// </summary>
    public class MepControlServiceFactory
    {
        public MepControlServiceFactory(UIApplication uiApp)
        {
            ILevelCS = new LevelControlService(uiApp);
            IReportCalculationCS = new ReportCalculationControlService(uiApp);
        }

        public static MepControlServiceFactory GetInstance(UIApplication uiApp)
        {
            return new MepControlServiceFactory(uiApp);
        }

        public ILevelControlService ILevelCS { get; private set; }
        public IReportCalculationControlService IReportCalculationCS { get; private set; }
    }
}
