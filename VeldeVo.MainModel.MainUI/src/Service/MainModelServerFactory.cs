using System.Collections.Generic;
using System.Data;
using Autodesk.Revit.DB;

namespace VeldeVo.MainModel.Service
{
    /// <summary>
    /// 工程数据：构件编号表（构件编号、图元编号、楼层编号）
    /// </summary>
    public class ProjectDB
    {
        private readonly DataTable comIdTable;

        public ProjectDB()
        {
            comIdTable = new DataTable("gjcomponents");
            comIdTable.Columns.Add("comid", typeof(int));
            comIdTable.Columns.Add("elementid", typeof(string));
            comIdTable.Columns.Add("floorid", typeof(string));
        }

        public DataTable GetComIdDataTable()
        {
            return comIdTable;
        }
    }

    public static class MainModelServerFactory
    {
        private static readonly Dictionary<Document, ProjectDB> projectDBs = new Dictionary<Document, ProjectDB>();

        /// <summary>
        /// 文档的工程数据，每个文档一份
        /// </summary>
        public static ProjectDB GetProjectDB(Document doc)
        {
            ProjectDB db;
            if (!projectDBs.TryGetValue(doc, out db))
            {
                db = new ProjectDB();
                projectDBs[doc] = db;
            }
            return db;
        }
    }
}
