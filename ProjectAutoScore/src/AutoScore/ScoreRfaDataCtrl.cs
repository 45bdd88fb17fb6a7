/*
 * Defines the error codes used by the scoring checks and a small store that writes scoring results
 * into a PBIM database file. ScoreRfaDataCtrl connects in its constructor and keeps that
 * connection until Dispose. Its methods use the connection to create the "scorerfadata" and
 * "rfamaterialdata" tables when missing, clear them, and insert rows through parameterized
 * statements. Each Add method clears its table first, so a table holds only the data from the
 * latest write.
 */
using VeldeVo.Common.RevitClass;
using VeldeVo.ImportExport.Data.Data;
using VeldeVo.ImportExport.Data.Excel;
using VeldeVo.ImportExport.Data.Geo;
using VeldeVo.ImportExport.Data.PBim;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.ImportExport.Data.ModelProvider;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// eOK is 0 and every error code is numbered from 100 to 112, so any nonzero value marks a
    /// failed check.
    /// </summary>
    public enum CampErrorMode
    {
        eOK,
        eFloorCountErr=100,
        eFloorBGErr=101,
        eGJInfoMiss=102,

        eFamily_TextureErr=103,
        eFamily_VolumeErr=104,
        eFamily_AreaErr=105,

        eRef_ProjectErr=106,

        eProject_SumErr=107,

        eProject_ProjectParmErr=108,
        eProject_ReportInfoErr=109,
        eProject_AxisInfoErr=110,

        eGJInfo_PosInfoErr=111,

        eDataBaseErr=112
    }

    class ScoreRfaDataCtrl
    {

        /// <summary>
        /// Opened in the constructor and shared by every method; nothing in this class reopens it
        /// after Dispose.
        /// </summary>
        protected VeldeVo.ImportExport.Data.Data.CBimConnectOpr standBaseOpr;
        string sPBIMInfo = "";
        string sScoreRfaTableName = "scorerfadata";
        string sRfaMaterialTableName = "rfamaterialdata";
        
        /// <summary>
        /// Connects immediately, so the path must name the database before any table method is
        /// called.
        /// </summary>
        public ScoreRfaDataCtrl(string strPBIMInfo)
        {
            sPBIMInfo = strPBIMInfo;
            standBaseOpr = new VeldeVo.ImportExport.Data.Data.CBimConnectOpr();
            standBaseOpr.ConnectDb(true, sPBIMInfo);
        }

        /// <summary>
        /// The class does not implement IDisposable, so this method must be called directly to
        /// close the connection; it cannot be used in a using block.
        /// </summary>
        public void Dispose()
        {
            standBaseOpr.Close();
        }

        /// <summary>
        /// Reconnects with the given path before checking for the table, then creates the table
        /// with the ScoreRfaTable schema only if it is missing. Returns true when the table already
        /// exists.
        /// </summary>
        public bool CreateScoreRfaTable(string strPBIMInfo)
        {
            if(!standBaseOpr.ConnectDb(true, strPBIMInfo))
            {
                return false;
            }
           
            if (!standBaseOpr.IsTableExsit(sScoreRfaTableName))
            {
                ScoreRfaTable slSynDataSet = new ScoreRfaTable();
                slSynDataSet.InitFieldStr();
                slSynDataSet.TableName = sScoreRfaTableName;
                return standBaseOpr.DoCreateSQLTable(slSynDataSet);
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Removes every row of the scoring table with a plain delete statement. Returns false when
        /// the update fails, and disposes the control object on both paths.
        /// </summary>
        public bool DeleteScoreRfaData()
        {
            string sSqlString = string.Format("delete from {0:s}", sScoreRfaTableName);
            VeldeVo.ImportExport.Data.Data.CSQLTableCtrl sqlctrl = null;
            standBaseOpr.GetSQLTableCtrl(sSqlString, ref sqlctrl);
            if(!sqlctrl.Update())
            {
                sqlctrl.Dispose();
                return false;
            }
            sqlctrl.Dispose();
            return true;
        }

        /// <summary>
        /// Clears the table and then writes exactly one row with id 1, so the table holds at most
        /// that row. For example, sums of 12.5 and 40.0 with a type string give the single row (1,
        /// 12.5, 40.0, type). The delete result is not checked; the return value is that of the
        /// insert.
        /// </summary>
        public bool AddScoreRfaData(double dblVolumeSum,double dblAreaSum,string strRevitType)
        {
            DeleteScoreRfaData();
            int id = 1;
            double volumeSum = dblVolumeSum;
            double areaSum = dblAreaSum;
            string revitType = strRevitType;
            // Values are passed through ? placeholders bound by field name rather than placed in
            // the SQL text, so a type string containing quotes is stored as it is.
            string sSqlString = string.Format("insert into {0:s} ({1:s},{2:s},{3:s},{4:s}) values(?,?,?,?) ",
                sScoreRfaTableName, ScoreRfaTable.CFieldInfo.id, ScoreRfaTable.CFieldInfo.volumeSum,
                ScoreRfaTable.CFieldInfo.areaSum, ScoreRfaTable.CFieldInfo.revitType);
            VeldeVo.ImportExport.Data.Data.CSQLTableCtrl sqlctrl = null;
            standBaseOpr.GetSQLTableCtrl(sSqlString, ref sqlctrl);
            sqlctrl.BindAsInterger(ScoreRfaTable.CFieldInfo.id, id);
            sqlctrl.BindAsDouble(ScoreRfaTable.CFieldInfo.volumeSum, volumeSum);
            sqlctrl.BindAsDouble(ScoreRfaTable.CFieldInfo.areaSum, areaSum);
            sqlctrl.BindAsString(ScoreRfaTable.CFieldInfo.revitType, revitType);
            bool bUpdated = sqlctrl.Update();
            sqlctrl.Dispose();
            return bUpdated;
        }


        public bool CreateRfaMaterialTable(string strPBIMInfo)
        {
            if (!standBaseOpr.IsTableExsit(sRfaMaterialTableName))
            {
                RfaMaterialTable slSynDataSet = new RfaMaterialTable();
                slSynDataSet.InitFieldStr();
                slSynDataSet.TableName = sRfaMaterialTableName;
                return standBaseOpr.DoCreateSQLTable(slSynDataSet);
            }
            else
            {
                return true;
            }

        }

        public bool DeleteRfaMaterialData()
        {
            string sSqlString = string.Format("delete from {0:s}", sRfaMaterialTableName);
            VeldeVo.ImportExport.Data.Data.CSQLTableCtrl sqlctrl = null;
            standBaseOpr.GetSQLTableCtrl(sSqlString, ref sqlctrl);
            if (!sqlctrl.Update())
            {
                sqlctrl.Dispose();
                return false;
            }
            sqlctrl.Dispose();
            return true;
        }

        /// <summary>
        /// Clears the table, then inserts one row per name with ids 1, 2, 3 in list order, so
        /// duplicate names get separate rows. An empty list leaves the table empty and returns
        /// true. At the first failed insert it returns false and keeps the rows already inserted.
        /// </summary>
        public bool AddRfaMaterialData(List<string> strMaterialNameList)
        {
            DeleteRfaMaterialData();
            int id = 1;

            foreach(string materialNameTemp in strMaterialNameList)
            { 
                string sSqlString = string.Format("insert into {0:s} ({1:s},{2:s}) values(?,?) ",
                    sRfaMaterialTableName, RfaMaterialTable.CFieldInfo.id, RfaMaterialTable.CFieldInfo.materialName);
                VeldeVo.ImportExport.Data.Data.CSQLTableCtrl sqlctrl = null;
                standBaseOpr.GetSQLTableCtrl(sSqlString, ref sqlctrl);
                sqlctrl.BindAsInterger(RfaMaterialTable.CFieldInfo.id, id);
                sqlctrl.BindAsString(RfaMaterialTable.CFieldInfo.materialName, materialNameTemp);
                if(!sqlctrl.Update())
                {
                    id++;
                    sqlctrl.Dispose();
                    return false;
                }
                id++;
                sqlctrl.Dispose();
            }
            return true;
        }
        /// <summary>
        /// The nested schemas set only the columns; the caller assigns TableName after InitFieldStr
        /// and before creating the table.
        /// </summary>
        private class ScoreRfaTable : CSQLDataSet
        {
            public ScoreRfaTable()
            {
            }

            public virtual int InitFieldStr()
            {
                AddField(CFieldInfo.id, FieldType.eFT_Int);
                AddField(CFieldInfo.volumeSum, FieldType.eFT_Double);
                AddField(CFieldInfo.areaSum, FieldType.eFT_Double);
                AddField(CFieldInfo.revitType, FieldType.eFT_CharArr);
                SetFieldPK(GetFieldIndex(CFieldInfo.id));
                return 0;
            }
            public struct CFieldInfo
            {
                public static readonly string id = "id";
                public static readonly string volumeSum = "volumeSum";
                public static readonly string areaSum = "areaSum";
                public static readonly string revitType = "revitType";
            }
        }

        /// <summary>
        /// Material table: id as the primary key and a text name.
        /// </summary>
        private class RfaMaterialTable : CSQLDataSet
        {
            public RfaMaterialTable()
            {
            }

            public virtual int InitFieldStr()
            {
                AddField(CFieldInfo.id, FieldType.eFT_Int);
                AddField(CFieldInfo.materialName, FieldType.eFT_CharArr);
                SetFieldPK(GetFieldIndex(CFieldInfo.id));
                return 0;
            }
            public struct CFieldInfo
            {
                public static readonly string id = "id";
                public static readonly string materialName = "materialName";
            }
        }
    }
}
