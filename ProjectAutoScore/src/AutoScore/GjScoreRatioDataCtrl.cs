/*
 * Keeps a table of weighting ratios in a PBim database, one row per component type name, reached
 * through CBimConnectOpr. The constructor stores the path and table name and connects at once.
 * CreateTable builds the table from the GjScoreRatioTable schema when it is absent. AddRatioData
 * replaces every row with the given name-to-ratio map, and AddProjectInfoScore appends one row
 * under ScoreCommonFun.ProjectInfoKeyName. All methods share the single standBaseOpr connection,
 * which Dispose closes; the class does not implement IDisposable, so callers must call Dispose
 * themselves.
 */
using VeldeVo.ImportExport.Data.Data;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ProjectAutoScore.AutoScore
{

    class GjScoreRatioDataCtrl
    {
        /// <summary>
        /// Connection opened in the constructor and used by every method until Dispose closes it.
        /// </summary>
        protected CBimConnectOpr standBaseOpr;
        string sPBIMInfo = "";
        //PBim数据库存权重规则表;
        string sRuleTableName = "gjscoreratio";

        public GjScoreRatioDataCtrl(string strPBIMInfo,string strTableName)
        {
            sPBIMInfo = strPBIMInfo;
            // Replaces the "gjscoreratio" default; every delete and insert below targets this
            // name.
            sRuleTableName = strTableName;
            standBaseOpr = new CBimConnectOpr();
            standBaseOpr.ConnectDb(true, sPBIMInfo);
        }

        public void Dispose()
        {
            standBaseOpr.Close();
        }

        public bool CreateTable(string strPBIMInfo,string strTableName)
        {
            // Connects again with the given path, then creates the table only if it is missing. An
            // existing table counts as success, and a failed connect or create returns false. The
            // name checked here is strTableName, not sRuleTableName, so this call does not change
            // where later inserts go.
            if (!standBaseOpr.ConnectDb(true, strPBIMInfo))
            {
                return false;
            }
            if (standBaseOpr.IsTableExsit(strTableName) == false)
            {
                GjScoreRatioTable tempRuleTable = new GjScoreRatioTable();
                tempRuleTable.InitFieldStr();
                tempRuleTable.TableName = strTableName;
                return standBaseOpr.DoCreateSQLTable(tempRuleTable); 
            }
            return true;
        }

        /// <summary>
        /// 删除规则数据;
        /// </summary>
        /// <returns></returns>
        public bool DeleteRatioData()
        {
            // The :s specifier has no effect on string arguments, so this is a plain "delete from
            // <table>" that removes every row.
            string cmdInfo = System.String.Format("delete from {0:s}", sRuleTableName);
            CSQLTableCtrl sqlCmd = null;
            standBaseOpr.GetSQLTableCtrl(cmdInfo, ref sqlCmd);
            if (!sqlCmd.Update())
            {
                sqlCmd.Dispose();
                return false;
            }
            sqlCmd.Dispose();
            return true;
        }

        /// <summary>
        /// 重新生成项目权重规则;
        /// </summary>
        /// <returns></returns>
        public bool AddRatioData(Dictionary<string, double> dicRule)
        {
            // The table is emptied first and that result is ignored, so a failed insert later
            // leaves only the rows inserted before it.
            DeleteRatioData();
            // Ids start at 1 and follow the dictionary's enumeration order: for {墙:0.3, 门:0.2} the
            // rows are (1,墙,0.3) and (2,门,0.2). The loop stops at the first insert that fails.
            int index = 1;
            foreach (var item in dicRule)
            {
                string mainName = item.Key;
                double mainRatio = item.Value;
                string cmdInfo = System.String.Format("insert into {0:s} ({1:s},{2:s},{3:s}) " +
                    "values(?,?,?) ", sRuleTableName, GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.id, 
                    GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.mainComtypeName, GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.comTypeRatio);
                CSQLTableCtrl sqlCmd = null;
                standBaseOpr.GetSQLTableCtrl(cmdInfo, ref sqlCmd);
                sqlCmd.BindAsInterger(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.id, index);
                sqlCmd.BindAsString(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.mainComtypeName, mainName);
                sqlCmd.BindAsDouble(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.comTypeRatio, mainRatio);
                if (!sqlCmd.Update())
                {
                    index++;
                    sqlCmd.Dispose();
                    return false;
                }
                index++;
                sqlCmd.Dispose();
            }

            return true;
        }

        /// <summary>
        /// 增加项目信息数据;
        /// </summary>
        /// <returns></returns>
        public bool AddProjectInfoScore(double dScore)
        {
            string cmdInfo = System.String.Format("insert into {0:s} ({1:s},{2:s},{3:s}) " +
                "values(?,?,?) ", sRuleTableName, GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.id,
                GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.mainComtypeName, GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.comTypeRatio);
            CSQLTableCtrl sqlCmd = null;
            standBaseOpr.GetSQLTableCtrl(cmdInfo, ref sqlCmd);
            // Uses the fixed id 1000, not the 1-based sequence that AddRatioData writes.
            sqlCmd.BindAsInterger(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.id, 1000);
            sqlCmd.BindAsString(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.mainComtypeName, ScoreCommonFun.ProjectInfoKeyName);
            sqlCmd.BindAsDouble(GjScoreRatioDataCtrl.GjScoreRatioTable.CFieldInfo.comTypeRatio, dScore);
            bool bResult = sqlCmd.Update();
            sqlCmd.Dispose();
            return bResult;
        }

        /// <summary>
        /// 占比规则表;
        /// </summary>
        public class GjScoreRatioTable : CSQLDataSet
        {
            /// <summary>
            /// 基本构造函数;
            /// </summary>
            public GjScoreRatioTable()
            {

            }

            /// <summary>
            /// 初始化表头信息;
            /// </summary>
            /// <returns></returns>
            public virtual int InitFieldStr()
            {
                // Three columns: integer id, string type name and double ratio. These are the same
                // column names that PBIMDataInfo.InitDataInfo reads back as "mainComTypeName" and
                // "comTypeRatio".
                AddField(CFieldInfo.id, CPMDataSet_CellBase.FieldType.FT_Int);
                AddField(CFieldInfo.mainComtypeName, CPMDataSet_CellBase.FieldType.FT_String);
                AddField(CFieldInfo.comTypeRatio, CPMDataSet_CellBase.FieldType.FT_Double);
                
                // id becomes the primary key, so each row written to the table needs its own id.
                SetFieldPK(GetFieldIndex(CFieldInfo.id));
                return 0;
            }

            /// <summary>
            /// 字段信息;
            /// </summary>
            public struct CFieldInfo
            {
                public static readonly string id = "id";
                public static readonly string mainComtypeName = "mainComTypeName";
                public static readonly string comTypeRatio = "comTypeRatio";
            }
        }

    }
}
