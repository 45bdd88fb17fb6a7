using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.CivilProject.Calc.Common.CivilData;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.RevitClass.CommonRevitClass;
using VeldeVo.Common.RevitClass.Utils;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.RevitControlService.CommonClass;

namespace CyreFen.MepExportControl
{
    /// <summary>
    /// 线构件（管道、风管、桥架）的导出：按类型、楼层与构件类型（管线所属系统）归并成 LineFamilys，
    /// 导出时每组登记一个构件，每根管线作为其实体，带起终点、宽高（毫米）与系统名称
    /// </summary>
    public class MepExportEntity : Interface.MepExport
    {
        public List<FamilyData> LineFamilys = new List<FamilyData>();
        private readonly List<KeyValuePair<MEPCurve, FamilyData>> lines = new List<KeyValuePair<MEPCurve, FamilyData>>();
        private readonly Document doc;
        private RevitLevel revitLevel;

        public MepExportEntity(UIApplication uiApp)
        {
            doc = uiApp.ActiveUIDocument.Document;
        }

        public override bool DataIni(RevitLevel revitL)
        {
            revitLevel = revitL;
            LineFamilys.Clear();
            lines.Clear();
            foreach (MEPCurve mep in new FilteredElementCollector(doc).OfClass(typeof(MEPCurve)).Cast<MEPCurve>())
            {
                Line line = RevitCommon.GetLine(mep);
                if (line == null)
                {
                    continue;
                }
                // 楼层：管线的参照标高在所选楼层中时用它，否则按起点高度找
                LevelData level = revitL.levelDataArr.FirstOrDefault(l => l.Id == mep.LevelId)
                    ?? revitL.GetLevelByGjGd(UnitTransUtils.FeetToMM(line.GetEndPoint(0).Z));
                if (level == null)
                {
                    continue;
                }
                int comType = (int)RevitElementCommon.GetParmType(mep);
                FamilyData data = LineFamilys.FirstOrDefault(f => f.Id == mep.GetTypeId() && f.LevelId == level.Id && f.ComType == comType);
                if (data == null)
                {
                    Element type = doc.GetElement(mep.GetTypeId());
                    data = new FamilyData
                    {
                        Id = mep.GetTypeId(), LevelId = level.Id, FloorId = level.FloorId, ComType = comType, IsExport = true,
                        CaragoryName = mep.Category == null ? "" : mep.Category.Name,
                        Name = mep.MEPSystem == null ? (mep.Category == null ? "" : mep.Category.Name) : mep.MEPSystem.Name,
                        FamilyTypeName = type == null ? mep.Name : type.Name
                    };
                    LineFamilys.Add(data);
                }
                lines.Add(new KeyValuePair<MEPCurve, FamilyData>(mep, data));
            }
            return lines.Count > 0;
        }

        public override bool DoMepExport()
        {
            try
            {
                FenleVio.DLLImportInterface.CSDataSetExportInterface.CreateConnectTransaction();
                foreach (FamilyData data in LineFamilys.Where(f => f.IsExport && f.ComId == 0))
                {
                    int comId = PmOutPutEnt3d.Common.RevitComIdManger.Instance.GetComId(data.LevelId.IntegerValue.ToString(), data.Id.ToString() + "|" + data.ComType);
                    if (FenleVio.DLLImportInterface.CSDataSetExportInterface.RegGjAz(data.FamilyTypeName, data.ComType, data.FloorId, "m",
                        new List<FenleVio.DLLImportInterface.ParmInfo>(), ref comId) == 0)
                    {
                        data.ComId = comId;
                    }
                }
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectTransaction();
                FenleVio.DLLImportInterface.CSDataSetExportInterface.CreateConnectBIMTransaction();
                FenleVio.EorrShowFrm.TotalCount += lines.Count;
                foreach (var item in lines)
                {
                    MEPCurve mep = item.Key;
                    FamilyData data = item.Value;
                    if (!data.IsExport || data.ComId == 0)
                    {
                        TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", mep.Id, mep.Name, data.FamilyTypeName + ":没有选择对应类型"));
                        continue;
                    }
                    Line line = RevitCommon.GetLine(mep);
                    var parmMap = new FenleVio.Data.CBim_DetailParmMap();
                    parmMap.AddIntValue(3U, data.ComId);
                    parmMap.AddIntValue(4U, data.ComType);
                    parmMap.AddXYZValue(20004U, UnitTransUtils.PointFeetToMM(line.GetEndPoint(0)));
                    parmMap.AddXYZValue(20005U, UnitTransUtils.PointFeetToMM(line.GetEndPoint(1)));
                    parmMap.AddDoubleValue(40043U, UnitTransUtils.FeetToMM(RevitCommon.GetWidth(mep)));
                    parmMap.AddDoubleValue(40045U, UnitTransUtils.FeetToMM(RevitCommon.GetHeight(mep)));
                    parmMap.AddStringValue(50027U, mep.MEPSystem == null ? "" : mep.MEPSystem.Name);
                    int err = 0;
                    if (FenleVio.DLLImportInterface.CSDataSetExportInterface.AddSimEntInfo(data.FloorId, data.ComType, data.ComId, mep.Id.IntegerValue.ToString(), ref parmMap, ref err, false) != -1)
                    {
                        FenleVio.EorrShowFrm.ExportCount++;
                    }
                    else
                    {
                        TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", mep.Id, mep.Name, "导出失败"));
                    }
                }
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectBIMTransaction();
                return true;
            }
            catch (Exception)
            {
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectTransaction();
                return false;
            }
        }

        public override void Dispose()
        {
            LineFamilys = null;
            lines.Clear();
        }
    }
}
