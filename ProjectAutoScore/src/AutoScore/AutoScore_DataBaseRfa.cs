/*
 * Defines a summary record for scored components, two table schemas, two controllers that each
 * write one table, and a reader for a PBIM file. Each controller opens its connection in the
 * constructor; CreateTable makes its table if needed, and AddData first empties the table and then
 * inserts rows. The controllers' Dispose method closes the connection and has to be called
 * explicitly. StandardPBimInfo loads a PBIM file once and hands it to AutoScore_GJInfo to fill a
 * list of ScoreDataItem entries.
 */
using Autodesk.Revit.DB;
using VeldeVo.ImportExport.Data.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// The list properties are created in the constructor, so they start empty rather than null;
    /// the numeric totals start at 0.
    /// </summary>
    class ScoreDataItem
    {
        public string MainType { get; set; }


        public int GjNumber { get; set; }

        public List<string> SubTypeList { get; set; }


        public Double VolumeSum { get; set; }


        public Double AreaSum { get; set; }

        public Double LengthSum { get; set; }

        public int TreadSum { get; set; }

        public Double StepHeight { get; set; }

        public List<string> LineInfoList { get; set; }

        public List<string> PointInfoList { get; set; }

        public List<string> MatList { get; set; }

        public ScoreDataItem(string mainType)
        {
            MainType = mainType;
            SubTypeList = new List<string>();
            LineInfoList = new List<string>();
            PointInfoList = new List<string>();
            MatList = new List<string>();
        }
    }

    /// <summary>
    /// A four-column schema with id as the primary key. InitFieldStr does not set a table name, so
    /// the caller sets TableName.
    /// </summary>
    class ScoreRfaTable : CSQLDataSet
    {
        /// <summary>
        /// These names are used both when the table is created and in AddData's insert statement,
        /// so the two must stay the same.
        /// </summary>
        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string volumeSum = "volumeSum";
            public static readonly string areaSum = "areaSum";
            public static readonly string revitType = "revitType";

        };
        public ScoreRfaTable()
        {

        }
        /// <summary>
        /// This has to run before the object is passed to DoCreateSQLTable. It always returns 0.
        /// </summary>
        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.Integer);
            AddField(CFieldInfo.volumeSum, FieldType.Double);
            AddField(CFieldInfo.areaSum, FieldType.Double);
            AddField(CFieldInfo.revitType, FieldType.String);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));
            return 0;
        }
    }

    /// <summary>
    /// A two-column schema for material names with id as the primary key; the caller also sets its
    /// table name.
    /// </summary>
    class RfaMaterialTable : CSQLDataSet
    {
        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string materialName = "materialName";

        };
        public RfaMaterialTable()
        {

        }
        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.Integer);
            AddField(CFieldInfo.materialName, FieldType.String);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));
            return 0;
        }
    }

    /// <summary>
    /// Writes one row of volume, area and type totals to the "scorerfadata" table.
    /// </summary>
    class ScoreRfaDataCtrl
    {
        private string sPBIMInfo = "";
        private string sScoreRfaTableName = "scorerfadata";
        protected CBimConnectOpr standBaseOpr;

        /// <summary>
        /// The result of ConnectDb is not checked here; CreateTable connects again with the string
        /// it is given.
        /// </summary>
        public ScoreRfaDataCtrl(string strPBIMInfo)
        {
            sPBIMInfo = strPBIMInfo;
            //连接数据库
            standBaseOpr = new CBimConnectOpr();
            standBaseOpr.ConnectDb(true, sPBIMInfo);
        }

        /// <summary>
        /// The class does not implement IDisposable, so using blocks will not call this.
        /// </summary>
        public void Dispose()
        {
            standBaseOpr.Close();
        }
        /// <summary>
        /// 创建数据库相关表
        /// </summary>
        /// <param name="strPBIMInfo"></param>
        /// <returns></returns>
        public bool CreateTable(string strPBIMInfo)
        {
            //连接数据库
            if (!standBaseOpr.ConnectDb(true, strPBIMInfo))
            {
                // Returned when connecting with the passed string fails; the table step is then
                // skipped.
                return false;
            }
            //判断表是否存在，如果不存在则创建表
            if (!standBaseOpr.IsTableExsit(sScoreRfaTableName))
            {
                // The table is only created when missing, so an existing table is kept with
                // whatever columns it has.
                ScoreRfaTable oScoreRfaTable = new ScoreRfaTable();
                oScoreRfaTable.InitFieldStr();
                oScoreRfaTable.TableName = sScoreRfaTableName;
                if (!standBaseOpr.DoCreateSQLTable(oScoreRfaTable))
                {
                    return false;
                }
            }
            return true;
        }
        public bool DeleteData()
        {
            // Has no WHERE clause, so every row is removed.
            string sqlString = string.Format("delete from {0:s}", sScoreRfaTableName);
            CSQLTableCtrl oInfoSet = null;
            standBaseOpr.GetSQLTableCtrl(sqlString, ref oInfoSet);
            // Update runs the statement. The control object is disposed on both the success and
            // failure paths.
            if (!oInfoSet.Update())
            {
                oInfoSet.Dispose();
                return false;
            }
            oInfoSet.Dispose();
            return true;
        }
        /// <summary>
        /// 插入族数据
        /// </summary>
        /// <param name="dblVolumeSum"></param>
        /// <param name="dblAreaSum"></param>
        /// <param name="strRevitType"></param>
        /// <returns></returns>
        public bool AddData(double dblVolumeSum, double dblAreaSum,  string strRevitType)
        {
            //首先删除表中的所有数据
            DeleteData();
            // After a successful run the table holds a single row with id 1, because all rows are
            // deleted first.
            int index = 1;
            double dblVoluTemp = dblVolumeSum;
            double dblAreaTemp = dblAreaSum;
            string strTypeTemp = strRevitType;                         
            // The values are bound by field name to the ? placeholders rather than formatted into
            // the SQL text.
            string sqlInfo = string.Format("insert into {0:s} ({1:s},{2:s},{3:s},{4:s}) values(?,?,?,?) ",
                                             sScoreRfaTableName,
                                             ScoreRfaTable.CFieldInfo.id,
                                             ScoreRfaTable.CFieldInfo.volumeSum,
                                             ScoreRfaTable.CFieldInfo.areaSum,
                                             ScoreRfaTable.CFieldInfo.revitType);
            CSQLTableCtrl oInfoSet = null;
            standBaseOpr.GetSQLTableCtrl(sqlInfo, ref oInfoSet);
            oInfoSet.BindAsInterger(ScoreRfaTable.CFieldInfo.id, index);
            oInfoSet.BindAsDouble(ScoreRfaTable.CFieldInfo.volumeSum, dblVoluTemp);
            oInfoSet.BindAsDouble(ScoreRfaTable.CFieldInfo.areaSum, dblAreaTemp);
            oInfoSet.BindAsString(ScoreRfaTable.CFieldInfo.revitType, strTypeTemp);
            if (!oInfoSet.Update())
            {
                oInfoSet.Dispose();
                return false;
            }
            oInfoSet.Dispose();
            return true;
        }
    }

    /// <summary>
    /// Writes one row per material name to the "rfamaterialdata" table.
    /// </summary>
    class RfaMaterialDataCtrl
    {
        private string sPBIMInfo = "";
        private string sRfaMaterialTableName = "rfamaterialdata";
        protected CBimConnectOpr standBaseOpr;
        public RfaMaterialDataCtrl(string strPBIMInfo)
        {
            sPBIMInfo = strPBIMInfo;
            //连接数据库
            standBaseOpr = new CBimConnectOpr();
            standBaseOpr.ConnectDb(true, sPBIMInfo);
        }
        public void Dispose()
        {
            standBaseOpr.Close();
        }

        /// <summary>
        /// Unlike ScoreRfaDataCtrl, this uses the connection opened in the constructor and does not
        /// reconnect.
        /// </summary>
        public bool CreateTable(string strPBIMInfo)
        {
            //判断表是否存在，如果不存在则创建表
            if (!standBaseOpr.IsTableExsit(sRfaMaterialTableName ))
            {
                RfaMaterialTable oRfaMaterialTable = new RfaMaterialTable();
                oRfaMaterialTable.InitFieldStr();
                oRfaMaterialTable.TableName = sRfaMaterialTableName;
                if (!standBaseOpr.DoCreateSQLTable(oRfaMaterialTable))
                {
                    return false;
                }
            }
            return true;
        }
        public bool DeleteData()
        {
            string sqlString = string.Format("delete from {0:s}", sRfaMaterialTableName );
            CSQLTableCtrl oInfoSet = null;
            standBaseOpr.GetSQLTableCtrl(sqlString, ref oInfoSet);
            if (!oInfoSet.Update())
            {
                oInfoSet.Dispose();
                return false;
            }
            oInfoSet.Dispose();
            return true;
        }

        /// <summary>
        /// 添加族材质名
        /// </summary>
        /// <param name="strMaterialNameList"></param>
        /// <returns></returns>
        public bool AddData(List<string> strMaterialNameList)
        {

            //首先删除表中的所有数据
            DeleteData();
            // Ids follow list order from 1. For ["Concrete","Steel"], the rows get ids 1 and 2.
            // Duplicate names get separate rows, and an empty list leaves the table empty and
            // returns true.
            int index = 1;
            foreach(var material in strMaterialNameList)
            {
                string strTempName = material;

                // A fresh statement and control object are created for every material and disposed
                // before the next one.
                string sqlInfo = string.Format("insert into {0:s} ({1:s},{2:s}) values(?,?) ",
                                                 sRfaMaterialTableName ,
                                                 RfaMaterialTable.CFieldInfo.id,
                                                 RfaMaterialTable.CFieldInfo.materialName);
                CSQLTableCtrl oInfoSet = null;
                standBaseOpr.GetSQLTableCtrl(sqlInfo, ref oInfoSet);
                oInfoSet.BindAsInterger(RfaMaterialTable.CFieldInfo.id, index);
                oInfoSet.BindAsString(RfaMaterialTable.CFieldInfo.materialName, strTempName);
                
                if (!oInfoSet.Update())
                {
                    index++;
                    oInfoSet.Dispose();
                    return false;
                }
                index++;
                oInfoSet.Dispose();
            }
            return true;
        }

    }

    /// <summary>
    /// 处理PBIM中构件信息的类
    /// </summary>
    class StandardPBimInfo : IDisposable
    {
        /// <summary>
        /// Filled once in the constructor from the file path and released in Dispose.
        /// </summary>
        protected PBIMDataInfo standPBIMInfo;
        /// <summary>
        /// 读取数据信息的文件
        /// </summary>
        /// <param name="sStandPBIMPath"></param>
        public StandardPBimInfo(string sStandPBIMPath)
        {
            standPBIMInfo = new PBIMDataInfo();
            //读取标准pbim文件
            standPBIMInfo.InitDataInfo(sStandPBIMPath);
        }

        /// <summary>
        /// 获取构件信息数据
        /// </summary>
        /// <param name="dataItemArr"></param>
        /// <returns></returns>
        public bool GetGjInfo(ref List<ScoreDataItem> dataItemArr)
        {
            //构件的名称及计算GJ的算法
            if (null == standPBIMInfo) return false;
            // GetStandardPBimData has to load the data before GetStandardPBimGjType can fill the
            // caller's list.
            AutoScore_GJInfo oAutoScore_GJInfo = new AutoScore_GJInfo();
            oAutoScore_GJInfo.GetStandardPBimData(standPBIMInfo);
            oAutoScore_GJInfo.GetStandardPBimGjType(ref dataItemArr);
            return true;
        }
        public void Dispose()
        {
            if (standPBIMInfo != null)
                standPBIMInfo.Dispose();
        }
    }
}
