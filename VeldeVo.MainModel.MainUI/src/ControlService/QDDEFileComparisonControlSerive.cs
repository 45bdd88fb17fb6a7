using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.Service;

namespace VeldeVo.CivilProject.ControlService.ControlService
{
    /// <summary>
    /// 定额对比：工程库中清单定额结果按编码汇总的工程量
    /// </summary>
    public class QDDEFileComparisonControlSerive
    {
        private readonly UIApplication uiApp;

        public QDDEFileComparisonControlSerive(UIApplication uiApp)
        {
            this.uiApp = uiApp;
        }

        public List<PmComparisonQDDEData> GetComparisonQDDEDataS()
        {
            return MainModelServerFactory.GetProjectDB(uiApp.ActiveUIDocument.Document).GetPmExportQDDEData()
                .GroupBy(q => q.QDDECode)
                .Select(g => new PmComparisonQDDEData { QDDECode = g.Key, QDDEName = g.First().QDDEName, Unit = g.First().Unit, Quantity = g.Sum(q => q.Quantity) })
                .ToList();
        }
    }
}
