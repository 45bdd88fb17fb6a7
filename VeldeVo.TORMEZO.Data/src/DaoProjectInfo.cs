/*
 * Reads and writes ProjectInfo rows, each pairing a ParmName/ParmValue with a ProGuid and a
 * BudgetType under the key ProjectInfoID. Queries select every column into a DataSet by calling
 * the helper directly, and ToEntity(DataSet) maps the first table to ModelProjectInfo objects. Add
 * and Set bind all five properties through GetParams. GetById and Del reach GetByField and
 * DelByField with ProjectInfoID as the field.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoProjectInfo:DaoBasic
    {
        /// <summary>
        /// With no helper argument, the instance creates and keeps its own DbHelper.
        /// </summary>
        public DaoProjectInfo()
        {
            _dbHelper = new DbHelper();
        }

        public DaoProjectInfo(DbHelper _helper)
        {
            _dbHelper = _helper;
        }

        public DbParameter[] GetParams(ModelProjectInfo obj)
        {
            DbParameter[] entityParam = { _dbHelper.GetParam("@ProjectInfoID",DbType.String)    ,
                                                 _dbHelper.GetParam("@ParmName",DbType.String)    ,
                                                 _dbHelper.GetParam("@ParmValue",DbType.String)    ,
                                                 _dbHelper.GetParam("@ProGuid",DbType.String)    ,
                                                 _dbHelper.GetParam("@BudgetType",DbType.Int32) };
            // Null strings become DBNull.Value so they are written as SQL NULL; BudgetType is
            // passed as it stands.
            entityParam[0].Value= obj.ProjectInfoID==null?DBNull.Value as Object:obj.ProjectInfoID;
            entityParam[1].Value= obj.ParmName==null?DBNull.Value as Object:obj.ParmName;
            entityParam[2].Value= obj.ParmValue==null?DBNull.Value as Object:obj.ParmValue;
            entityParam[3].Value= obj.ProGuid==null?DBNull.Value as Object:obj.ProGuid;
            entityParam[4].Value= obj.BudgetType;
            return entityParam;
        }

        #region //查询

        public List<ModelProjectInfo> GetList()
        {
            // "1" as the field name gives "where 1=@1" with @1 set to 1, which holds for every
            // row, so the whole table is returned.
            return GetByField("1", 1);
        }
        public List<ModelProjectInfo> GetByField(string FieldName, object val)
        {
            // FieldName is spliced into the SQL as both column and parameter name, e.g. "ProGuid"
            // gives "where ProGuid=@ProGuid".
            string SelectSql = "select * from ProjectInfo where "+FieldName+"=@"+FieldName;

            DbParameter[] cmdParms = { _dbHelper.GetParam2("@" + FieldName, val) };
            DataSet ds = _dbHelper.ExecuteDataSet(CommandType.Text, SelectSql, cmdParms);
            return ToEntity(ds);
        }

        public ModelProjectInfo GetById(object val)
        {
            List<ModelProjectInfo> objList = GetByField("ProjectInfoID", val);
            // Returns the first match, or null when no row has this ID.
            if (objList.Count > 0) return objList[0];
            else return null;
        }
        #endregion

        #region //修改
        public int Set(ModelProjectInfo obj)
		{
			// ProjectInfoID appears only in WHERE, so it picks the row and is never changed by
			// this update.
			string sqlText = "update ProjectInfo set ParmName=@ParmName,ParmValue=@ParmValue,ProGuid=@ProGuid,BudgetType=@BudgetType where ProjectInfoID=@ProjectInfoID ";
		
			return ExecuteNonQuery(sqlText, GetParams(obj));		
		}
        #endregion
        #region //删除
        public int Del(string pId)
        {
            return DelByField("ProjectInfoID", pId);

        }

        public int DelByField(string FieldName, object val)
        {
            string sqlText = "delete from ProjectInfo where "+FieldName+"=@"+FieldName;
            DbParameter[] cmdParms = { _dbHelper.GetParam2("@" + FieldName, val) };
            return ExecuteNonQuery(sqlText, cmdParms);
        }
        #endregion

        #region //增加

        public int Add(ModelProjectInfo obj)
        {
            // With no column list, the five values fill the table's columns in their declared
            // order, so the parameters here must follow that order.
            string sqlText = "insert into ProjectInfo values(@ProjectInfoID  , @ParmName  , @ParmValue  , @ProGuid  , @BudgetType ) ";


            return ExecuteNonQuery(sqlText, GetParams(obj));
        }
        #endregion
        #region ToEntity

        public List<ModelProjectInfo> ToEntity(DataSet ds)
        {
            List<ModelProjectInfo> objList = new List<ModelProjectInfo>();
            if (ds.Tables.Count > 0)
            {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            ModelProjectInfo obj = new ModelProjectInfo();
                            // Columns.Contains is evaluated for each row; a missing column leaves
                            // the property at its default, and a NULL string column reads back as
                            // "" through Convert.ToString.
                            if (dt.Columns.Contains("ProjectInfoID"))
                            {
                                obj.ProjectInfoID = Convert.ToString(dr["ProjectInfoID"]);
                            }
                            if (dt.Columns.Contains("ParmName"))
                            {
                                obj.ParmName = Convert.ToString(dr["ParmName"]);
                            }
                            if (dt.Columns.Contains("ParmValue"))
                            {
                                obj.ParmValue = Convert.ToString(dr["ParmValue"]);
                            }
                            if (dt.Columns.Contains("ProGuid"))
                            {
                                obj.ProGuid = Convert.ToString(dr["ProGuid"]);
                            }
                            if (dt.Columns.Contains("BudgetType"))
                            {
                                // A NULL BudgetType reads back as 0, so it can't be told apart
                                // from a stored 0.
                                if (dr["BudgetType"] == DBNull.Value)
                                    obj.BudgetType = 0;
                                else
                                    obj.BudgetType = Convert.ToInt32(dr["BudgetType"]);
                            }
                            objList.Add(obj);
                        }
                    }

            }
            return objList;
        }
        #endregion


    }
}
