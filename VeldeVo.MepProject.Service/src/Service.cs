using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using VeldeVo.Common.CommonClass;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.Service;
using VeldeVo.MepProject.EntData;

namespace VeldeVo.MepProject.Service
{
    /// <summary>
    /// 安装工程库（模型旁的 project.pmdb）
    /// </summary>
    public interface IProjectInfoService
    {
        List<PmComType> GetPmComType();
        int GetSgdresultCount();
    }

    /// <summary>
    /// 报表库：导出的模型（pbim）中的构件与清单定额结果
    /// </summary>
    public interface IReportInfoService
    {
        List<PmExportFloor> GetPmExportFloorData();
        List<PmExportComponent> GetExportComponentsFromPbim();
        List<PmExportGjindexinfo> GetExportGjindexinfoFromPbim();
        /// <summary> 清单定额结果写入 pmaz_com_qdde；没有计算项目名称的按名称表补上 </summary>
        void SaveQDDEResultDataForTrans(List<PmExportQDDEData> datas, DataTable calcItemNames);
        void SaveSWLResultDataForTrans(List<PmExportQDDEData> datas);
        void SaveQDDEComparisonDataForTrans(List<PmComparisonQDDEData> datas);
    }

    public class ProjectInfoService : IProjectInfoService
    {
        private readonly string path;
        public ProjectInfoService(string path) { this.path = path; }

        public List<PmComType> GetPmComType()
        {
            return PmSQLiteTable.Read<PmComType>(path, "pm_comtype");
        }

        public int GetSgdresultCount()
        {
            return PmSQLiteTable.Read<PmExportQDDEData>(path, "pm_sgdresult").Count;
        }
    }

    public class ReportInfoService : IReportInfoService
    {
        private readonly string path;
        public ReportInfoService(string path) { this.path = path; }

        public List<PmExportFloor> GetPmExportFloorData()
        {
            return PmSQLiteTable.Rows<PmExportFloor>(PmSQLiteTable.Select(path, "gjindexinfo",
                "select g.handle as Handle, g.comid as ComId, c.FloorID as FloorId from gjindexinfo g left join components c on c.ID = g.comid order by g.id"));
        }

        public List<PmExportComponent> GetExportComponentsFromPbim()
        {
            return PmSQLiteTable.Rows<PmExportComponent>(PmSQLiteTable.Select(path, "components", "select ID as id, ComType as comtype from components"));
        }

        public List<PmExportGjindexinfo> GetExportGjindexinfoFromPbim()
        {
            return PmSQLiteTable.Read<PmExportGjindexinfo>(path, "gjindexinfo");
        }

        public void SaveQDDEResultDataForTrans(List<PmExportQDDEData> datas, DataTable calcItemNames)
        {
            var names = calcItemNames.Rows.Cast<DataRow>().GroupBy(r => r["Calitemid"].ToString()).ToDictionary(g => g.Key, g => g.First()["CalitemName"].ToString());
            foreach (PmExportQDDEData d in datas.Where(d => string.IsNullOrEmpty(d.CalitemName) && d.Calitemid != null && names.ContainsKey(d.Calitemid)))
            {
                d.CalitemName = names[d.Calitemid];
            }
            PmSQLiteTable.Write(path, "pmaz_com_qdde", datas, true);
        }

        public void SaveSWLResultDataForTrans(List<PmExportQDDEData> datas)
        {
            PmSQLiteTable.Write(path, "swlresult5D", datas, true);
        }

        public void SaveQDDEComparisonDataForTrans(List<PmComparisonQDDEData> datas)
        {
            PmSQLiteTable.Write(path, "pmaz_qddecomparison", datas, true);
        }
    }

    public static class DBServiceFactory
    {
        public static IProjectInfoService GetProjectDB(Document doc)
        {
            return new ProjectInfoService(ConfigPathManager.GetCurProjectDB(doc));
        }

        public static IReportInfoService GetReportDB(string path)
        {
            return new ReportInfoService(path);
        }
    }
}
