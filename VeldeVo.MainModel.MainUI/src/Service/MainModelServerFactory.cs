using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Autodesk.Revit.DB;
using VeldeVo.Common.CommonClass;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.EntData.CalcModel;
using VeldeVo.MainModel.EntData.Civil5D;
using VeldeVo.MainModel.Service.IService;

namespace VeldeVo.MainModel.Service.IService
{
    /// <summary>
    /// 导出的模型库（pbim）上的操作
    /// </summary>
    public interface IOterDBService
    {
        void ModifiyProjectCodeAppId(string appId);
        void CreateTransValue();
        void SaveGjjminfo5D(List<Gjjminfo5D> gjjminfos);
    }

}

namespace VeldeVo.MainModel.Service
{
    /// <summary>
    /// 工程数据：构件编号表，以及工程库（模型旁的 project.pmdb）中计算所得的清单定额结果
    /// </summary>
    public interface IProjectInfoService
    {
        DataTable GetComIdDataTable();
        /// <summary> 计算项目编号与名称（Calitemid, CalitemName） </summary>
        DataTable GetCalcItemNameTable();
        List<PmExportQDDEData> GetPmExportQDDEData();
        List<PmExportQDDEData> GetPmExportSGDResultData();
        List<PmExportQDDEData> GetPmExportSWLData();
        List<Gjjminfo5D> GetGjjminfo();
    }

    /// <summary>
    /// 系统库：计算规则
    /// </summary>
    public interface ISysdataInfoService
    {
        DataTable GetSwlComCalcRuleData();
        SwlComCalcRuleData GetSwlComCalcRuleDataOfParmId(DataTable ruleData, string parmId);
    }

    public class ProjectDB : IProjectInfoService
    {
        private readonly DataTable comIdTable;
        private readonly Document doc;

        public ProjectDB(Document doc)
        {
            this.doc = doc;
            comIdTable = new DataTable("gjcomponents");
            comIdTable.Columns.Add("comid", typeof(int));
            comIdTable.Columns.Add("elementid", typeof(string));
            comIdTable.Columns.Add("floorid", typeof(string));
        }

        private string DbPath
        {
            get { return ConfigPathManager.GetCurProjectDB(doc); }
        }

        public DataTable GetComIdDataTable()
        {
            return comIdTable;
        }

        public DataTable GetCalcItemNameTable()
        {
            return PmSQLiteTable.Select(DbPath, "pm_calcitem", "select Calitemid, CalitemName from pm_calcitem");
        }

        public List<PmExportQDDEData> GetPmExportQDDEData()
        {
            return PmSQLiteTable.Read<PmExportQDDEData>(DbPath, "pm_qddedata");
        }

        public List<PmExportQDDEData> GetPmExportSGDResultData()
        {
            return PmSQLiteTable.Read<PmExportQDDEData>(DbPath, "pm_sgdresult");
        }

        public List<PmExportQDDEData> GetPmExportSWLData()
        {
            return PmSQLiteTable.Read<PmExportQDDEData>(DbPath, "pm_swldata");
        }

        public List<Gjjminfo5D> GetGjjminfo()
        {
            return PmSQLiteTable.Read<Gjjminfo5D>(DbPath, "pm_gjjminfo");
        }
    }

    public class OterDB : IOterDBService
    {
        private readonly string path;

        public OterDB(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 模型的来源程序号（ProjectCode 的 AppID）
        /// </summary>
        public void ModifiyProjectCodeAppId(string appId)
        {
            using (SQLiteConnection connection = PmSQLiteTable.Open(path))
            {
                PmSQLiteTable.Execute(connection, "create table if not exists ProjectCode (ParmName text primary key, ParmValue text)");
                PmSQLiteTable.Execute(connection, "delete from ProjectCode where lower(ParmName) = 'appid'");
                PmSQLiteTable.Execute(connection, "insert into ProjectCode (ParmName, ParmValue) values ('AppID', @v)", new SQLiteParameter("@v", appId));
            }
        }

        /// <summary>
        /// 重建 trans 表（构件句柄到构件编号）及其索引
        /// </summary>
        public void CreateTransValue()
        {
            using (SQLiteConnection connection = PmSQLiteTable.Open(path))
            {
                PmSQLiteTable.Execute(connection, "drop table if exists trans");
                PmSQLiteTable.Execute(connection, PmSQLiteTable.Exists(connection, "gjindexinfo")
                    ? "create table trans as select handle, comid from gjindexinfo" : "create table trans (handle text, comid integer)");
                PmSQLiteTable.Execute(connection, "create index if not exists idx_trans_handle on trans (handle)");
            }
        }

        public void SaveGjjminfo5D(List<Gjjminfo5D> gjjminfos)
        {
            PmSQLiteTable.Write(path, "gjjminfo5d", gjjminfos, true);
        }
    }

    public class SysdataDB : ISysdataInfoService
    {
        private readonly string path;

        public SysdataDB(string path)
        {
            this.path = path;
        }

        public DataTable GetSwlComCalcRuleData()
        {
            return PmSQLiteTable.Select(path, "swlcomcalcrule", "select ParmId, CalcProject from swlcomcalcrule");
        }

        /// <summary>
        /// 规则号对应的规则，没有时为 null
        /// </summary>
        public SwlComCalcRuleData GetSwlComCalcRuleDataOfParmId(DataTable ruleData, string parmId)
        {
            return PmSQLiteTable.Rows<SwlComCalcRuleData>(ruleData).FirstOrDefault(r => r.ParmId == parmId);
        }
    }

    public static class MainModelServerFactory
    {
        private static readonly Dictionary<Document, ProjectDB> projectDBs = new Dictionary<Document, ProjectDB>();

        /// <summary>
        /// 文档的工程数据，每个文档一份
        /// </summary>
        public static IProjectInfoService GetProjectDB(Document doc)
        {
            ProjectDB db;
            if (!projectDBs.TryGetValue(doc, out db))
            {
                db = new ProjectDB(doc);
                projectDBs[doc] = db;
            }
            return db;
        }

        public static IOterDBService GetOterDB(string path)
        {
            return new OterDB(path);
        }

        public static ISysdataInfoService GetSysDataDB(string path)
        {
            return new SysdataDB(path);
        }
    }
}
