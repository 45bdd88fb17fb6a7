/*
 * Maps rows of the ProjectCode table to ModelProjectCode objects and back. Each row is a
 * ParmName/ParmValue pair keyed by ParmName. Most reads run SQL through the DaoBasic helpers into
 * a data reader and ToEntity(DbDataReader); GetByParmName instead loads a DataSet and uses
 * ToEntity(DataSet). Writes either bind both entity properties with GetParams, or build SET and
 * WHERE text with ComposeValue and ComposeCondition into one shared parameter list. GetCount backs
 * every IsExist overload, and GetById, IsExist(Object) and Del(string) route through GetByField,
 * GetCount and DelByField with ParmName as the key.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoProjectCode : DaoBasic
    {
    /// <summary>
    /// Fills the base-class fields with the shared helper, the table name and its key column
    /// ParmName.
    /// </summary>
    public DaoProjectCode(DbHelper dbHelper)
    {
        _dbHelper=dbHelper;
        _tableName="ProjectCode";
        _primaryKey="ParmName";
    }
   /// <summary>
   /// Builds the two named string parameters shared by Add and Set, so both statements bind the
   /// same entity values.
   /// </summary>
   public DbParameter[] GetParams(ModelProjectCode obj)
    {
        DbParameter[] entityParam = { _dbHelper.GetParam("@ParmName",DbType.String),_dbHelper.GetParam("@ParmValue",DbType.String) };
        // A null property becomes DBNull.Value so the column is written as SQL NULL; the cast to
        // Object gives both sides of ?? a common type.
        entityParam[0].Value= obj.ParmName ?? DBNull.Value as Object;
        entityParam[1].Value= obj.ParmValue ?? DBNull.Value as Object;
        return entityParam;
    }
   
   
      #region --获取相关操作
   /// <summary>
   /// 返回一列数据
   /// </summary>
   /// <returns></returns>
   public List<ModelProjectCode> Get()
   {
       // Passing "1" as the field name produces "where 1=@1" with @1 bound to 1, a comparison that
       // holds for every row, so the whole table comes back.
       return GetByField("1", 1);
   }
   
   /// <summary>
   /// 按某一字段获取
   /// </summary>
   /// <param name="fieldName">掉段名</param>
   /// <param name="val">值</param>
   /// <returns></returns>
   public List<ModelProjectCode> GetByField(string fieldName, Object val)
   {
        string sqlText;
        // The field name is placed in the SQL text as both column and parameter name, e.g.
        // "ParmName" gives "where ParmName=@ParmName", so it must be a usable column name; only
        // the value travels as a parameter.
        sqlText = $"select ParmName, ParmValue from ProjectCode where {fieldName}=@{fieldName}";
         DbParameter[] cmdParms = { _dbHelper.GetParam2("@" + fieldName, val) };
         // The using block disposes the reader once ToEntity has copied every row into the list.
         using (DbDataReader dr = ExecuteDataReader(sqlText, cmdParms))
         {
           return ToEntity(dr);
         }
   }
  
   
   /// <summary>
   /// 按主键获取
   /// </summary>
   /// <param name="val">值</param>
   /// <returns></returns>
   public ModelProjectCode GetById(Object val)
   {
       List<ModelProjectCode> objList = GetByField("ParmName", val);
       
       
       // Only the first match is returned; with no match the caller gets null rather than an empty
       // model.
       if (objList.Count > 0) return objList[0];
       else return null;
   }
   
   /// <summary>
   /// 按条件获取
   /// </summary>
   /// <returns></returns>
   public List<ModelProjectCode> Get(Dictionary<string,object> conditions,List<string> sortFields=null)
   {
       StringBuilder sqlText;
       List<DbParameter> parms;
       String conText;
       
       sqlText = new StringBuilder();
       parms = new List<DbParameter>();
       // ComposeCondition adds the condition values to parms and returns the text that follows
       // "where".
       conText = ComposeCondition(conditions, parms);
       
       sqlText.Append("select ParmName, ParmValue from ProjectCode where");
       sqlText.Append(conText);
       
       
       // With no sort fields, no ordering text is appended.
       if (sortFields!=null)
       {
           sqlText.Append(ComposeSort(sortFields));
       }          
       
       
       
       using (DbDataReader dr = ExecuteDataReader(sqlText.ToString(), parms.ToArray()))
       {
           return ToEntity(dr);
       }
   }
   /// <summary>
   /// 根据字段和值，获取记录数
   /// </summary>
   /// <param name="fieldName"></param>
   /// <param name="val"></param>
   /// <returns></returns>
   public int GetCount(string fieldName, System.Object val)
   {
       // Wraps the single pair in a dictionary so both overloads share one counting path.
       var dics=new Dictionary<string,object>();
       dics.Add(fieldName, val);
       return GetCount(dics);
   }
   
   /// <summary>
   /// 根据条件获取记录数
   /// </summary>
   /// <param name="conditions"></param>
   /// <returns></returns>
   public int GetCount(Dictionary<string,object> conditions)
   {
       StringBuilder sqlText;
       List<DbParameter> parms;
       String conText;   
       
       sqlText = new StringBuilder();
       parms = new List<DbParameter>();
       conText = ComposeCondition(conditions, parms);
       
       sqlText.Append("select count(1) from ProjectCode where");
       sqlText.Append(conText);

       
       object val = ExecuteScalar(sqlText.ToString(), parms.ToArray());
       // A missing or NULL scalar counts as zero; otherwise Convert.ToInt32 accepts whatever
       // numeric type the provider returns, e.g. a 64-bit count of 3 becomes 3.
       if (val == null || val is DBNull)
       {
           return 0;
       }
       else
       {
           return Convert.ToInt32(val);
       }
   }

   /// <summary>
   /// 判断某个ID是否存在
   /// </summary>
   /// <param name="pId"></param>
   /// <returns></returns>
   public bool IsExist(Object pId)
   {
       // True when at least one row carries this ParmName.
       return GetCount("ParmName",pId)>0;
   }
   /// <summary>
   /// 判断某个字段值是否存在
   /// </summary>
   /// <param name="fieldName"></param>
   /// <param name="val"></param>
   /// <returns></returns>
   public bool IsExist(string fieldName, System.Object val)
   {
       return GetCount(fieldName, val)>0;
   }
   /// <summary>
   /// 判断某个条件下是否存在记录
   /// </summary>
   /// <param name="conditions"></param>
   /// <returns></returns>
   public bool IsExist(Dictionary<string,object> conditions)
   {
       return GetCount(conditions)>0;
   }
    #endregion
   #region --修改相关操作
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
  public int Set(ModelProjectCode obj)
  {
        // ParmName is both set and matched through the same parameter, so the key is rewritten
        // with its own value and can't be renamed here; the result is what ExecuteNonQuery
        // returns.
        string sqlText = "update ProjectCode set ParmName=@ParmName , ParmValue=@ParmValue where ParmName=@ParmName ";

        return ExecuteNonQuery(sqlText, GetParams(obj));
  }  

   /// <summary>
   /// 按一定的条件来修改
   /// </summary>
   /// <param name="values">键是字段名，值是要修改的值</param>
   /// <param name="conditions">键是字段名，值是查询条件</param>
   /// <returns></returns>
   public int Set(Dictionary<string,object> values, Dictionary<string,object> conditions)
   {
       StringBuilder sqlText;
       List<DbParameter> parms;
       String conText, valText;

       sqlText = new StringBuilder();
       parms = new List<DbParameter>();
       // Both composers append to the same parms list, conditions first, so the command carries
       // every parameter the two text fragments refer to.
       conText = ComposeCondition(conditions, parms);
       valText = ComposeValue(values, parms);
       
       sqlText.Append("update ProjectCode set ");
       sqlText.Append(valText);
       sqlText.Append(" where " + conText);

       
       return ExecuteNonQuery(sqlText.ToString(), parms.ToArray());
       
   }
    #endregion
    #region --删除相关操作
    /// <summary>
    /// 按id删除
    /// </summary>
    /// <param name="pId"></param>
    /// <returns></returns>
    public int Del(string pId)
  {
            // Hands off to DelByField with ParmName as the column.
            return DelByField("ParmName", pId);
  }
  
    /// <summary>
    /// 按某一字段删除
    /// </summary>
    /// <param name="fieldName">掉段名</param>
    /// <param name="val">值</param>
    public int DelByField(string fieldName, Object val)
    {
        string sqlText;
        sqlText = $"delete from ProjectCode where {fieldName}=@{fieldName}";
        DbParameter[] cmdParms = { _dbHelper.GetParam2("@" + fieldName, val) };
        return ExecuteNonQuery(sqlText, cmdParms);
    }
    
    
   /// <summary>
   /// 按条件删除
   /// </summary>
   /// <returns></returns>
   public int Del(Dictionary<string,object> conditions)
   {
       StringBuilder sqlText;
       List<DbParameter> parms;
       String conText;
       
       sqlText = new StringBuilder();
       parms = new List<DbParameter>();
       conText = ComposeCondition(conditions, parms);
       
       sqlText.Append("delete from ProjectCode where ");
       sqlText.Append(conText);
       
       return ExecuteNonQuery(sqlText.ToString(), parms.ToArray());
   }

  #endregion

  public int Add(ModelProjectCode obj)
  {
        // The explicit column list ties each named parameter from GetParams to its column.
        string sqlText = "insert into ProjectCode(ParmName, ParmValue) values ( @ParmName , @ParmValue )";


        return ExecuteNonQuery(sqlText, GetParams(obj));
  }  
         
  public List<ModelProjectCode> ToEntity(DataSet ds)
  {
        List<ModelProjectCode> objList = new List<ModelProjectCode>();
        // Only the first table is read; an empty DataSet or table yields an empty list, never
        // null.
        if (ds.Tables.Count > 0)
        {
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Column presence is checked once before the loop; a missing column leaves that
                // property at its default.
                bool bExistParmName = dt.Columns.Contains("ParmName");
                bool bExistParmValue = dt.Columns.Contains("ParmValue");

                foreach(DataRow dr in dt.Rows)
                {
                   ModelProjectCode obj = new ModelProjectCode();
                   if (bExistParmName) 
                   {
                       // Convert.ToString turns DBNull into an empty string, so a NULL column
                       // reads back as "" rather than null.
                       obj.ParmName= Convert.ToString(dr["ParmName"]);
                   }
                   if (bExistParmValue) 
                   {
                       obj.ParmValue= Convert.ToString(dr["ParmValue"]);
                   }
                   objList.Add(obj);
                }    
            }
        }
        return objList;
  }   

  public List<ModelProjectCode> ToEntity(DbDataReader dr)
  {
        List<ModelProjectCode> objList = new List<ModelProjectCode>();

        
        try
        {
            // A null reader or one with no rows yields an empty list.
            if (dr != null && dr.HasRows)
            {
                bool bExistParmName = IsExistColumn(dr, "ParmName");
                bool bExistParmValue = IsExistColumn(dr, "ParmValue");

                while(dr.Read())
                {
                   ModelProjectCode obj = new ModelProjectCode();
                   if (bExistParmName) 
                   {
                       obj.ParmName= Convert.ToString(dr["ParmName"]);
                   }
                   if (bExistParmValue) 
                   {
                       obj.ParmValue= Convert.ToString(dr["ParmValue"]);
                   }
                   objList.Add(obj);
                }  
            }
        }
        catch (Exception ex)
        {
            // Any read error goes back to the caller; the list is returned only after every row
            // has been read.
            throw ex;
        }
        return objList;
  }  
  
   /// <summary>
   /// 按参数名获取（不区分大小写）
   /// </summary>
   /// <returns></returns>
   public ModelProjectCode GetByParmName(string key)
   {
       // Lowercasing both the column and the key makes the match case-insensitive, e.g. key
       // "DefVersion" is sent as "defversion" and matches a stored "DEFVERSION".
       String sqlText = "select * from ProjectCode where lower(parmname)=@parmname";
       // key must not be null, since ToLower is called on it before the query runs.
       DbParameter[] cmdParms = { _dbHelper.GetParam2("@parmname", key.ToLower()) };

        DataSet ds = ExecuteDataSet(sqlText, cmdParms);
        // If several names differ only by case, the first returned row wins.
        List<ModelProjectCode> list = ToEntity(ds);
        if (list.Count>0) {
            return list[0];
        }
       return null;
   }

   /// <summary>
   /// 读取二维模型的版本
   /// </summary>
   /// <returns></returns>
   public double GetModelVersion()
   {
       // Reads the value stored under the name defversion in any letter case; the name is a
       // literal, so an empty parameter array is passed.
       var sqlText = "select parmvalue from ProjectCode where lower(parmname)='defversion'";
       var val= ExecuteStringScalar(sqlText, new DbParameter[0]);

       return Convert.ToDouble(val);
   }

    }
}
