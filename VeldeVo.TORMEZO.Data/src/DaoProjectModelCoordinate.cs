/*
 * Maps rows of ProjectModelCoordinate, each holding an integer Id, a ProGuid and a BasePoint text,
 * to ModelProjectModelCoordinate objects and back. Single-field and condition queries run through
 * a data reader and ToEntity(DbDataReader); ToEntity(DataSet) offers the same mapping for a loaded
 * DataSet. Writes either bind all three properties with GetParams, or build SET and WHERE text
 * with ComposeValue and ComposeCondition into one shared parameter list. GetCount underlies every
 * IsExist overload, and the by-ID helpers pass "Id" to GetByField, GetCount and DelByField.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System;

namespace VeldeVo.TORMEZO.Data
{
    public class DaoProjectModelCoordinate : DaoBasic
    {
    /// <summary>
    /// Fills the base-class fields with the shared helper, the table name and its key column Id.
    /// </summary>
    public DaoProjectModelCoordinate(DbHelper dbHelper)
    {
        _dbHelper=dbHelper;
        _tableName="ProjectModelCoordinate";
        _primaryKey="Id";
    }
   public DbParameter[] GetParams(ModelProjectModelCoordinate obj)
    {
        // Id is declared Int32 and the two text columns String; Add and Set both bind through this
        // array.
        DbParameter[] entityParam = { _dbHelper.GetParam("@Id",DbType.Int32),_dbHelper.GetParam("@ProGuid",DbType.String),_dbHelper.GetParam("@BasePoint",DbType.String) };
        // Id is assigned directly, while null strings below become DBNull.Value so they are
        // written as SQL NULL.
        entityParam[0].Value= obj.Id;
        entityParam[1].Value= obj.ProGuid ?? DBNull.Value as Object;
        entityParam[2].Value= obj.BasePoint ?? DBNull.Value as Object;
        return entityParam;
    }
   
   
      #region --获取相关操作
   /// <summary>
   /// 返回一列数据
   /// </summary>
   /// <returns></returns>
   public List<ModelProjectModelCoordinate> Get()
   {
       // "1" as the field name yields "where 1=@1" with @1 bound to 1, true for every row, so all
       // coordinates come back.
       return GetByField("1", 1);
   }
   
   /// <summary>
   /// 按某一字段获取
   /// </summary>
   /// <param name="fieldName">掉段名</param>
   /// <param name="val">值</param>
   /// <returns></returns>
   public List<ModelProjectModelCoordinate> GetByField(string fieldName, Object val)
   {
        string sqlText;
        // The field name is placed in the SQL text as both column and parameter name, e.g.
        // "ProGuid" gives "where ProGuid=@ProGuid"; only the value is parameterised.
        sqlText = $"select Id, ProGuid, BasePoint from ProjectModelCoordinate where {fieldName}=@{fieldName}";
         DbParameter[] cmdParms = { _dbHelper.GetParam2("@" + fieldName, val) };
         // Disposing the reader after ToEntity is safe because every row is already copied into
         // the list.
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
   public ModelProjectModelCoordinate GetById(Object val)
   {
       List<ModelProjectModelCoordinate> objList = GetByField("Id", val);
       
       
       // Only the first match is returned; no match gives null.
       if (objList.Count > 0) return objList[0];
       else return null;
   }
   
   /// <summary>
   /// 按条件获取
   /// </summary>
   /// <returns></returns>
   public List<ModelProjectModelCoordinate> Get(Dictionary<string,object> conditions,List<string> sortFields=null)
   {
       StringBuilder sqlText;
       List<DbParameter> parms;
       String conText;
       
       sqlText = new StringBuilder();
       parms = new List<DbParameter>();
       // ComposeCondition adds the condition values to parms and returns the text that follows
       // "where".
       conText = ComposeCondition(conditions, parms);
       
       sqlText.Append("select Id, ProGuid, BasePoint from ProjectModelCoordinate where");
       sqlText.Append(conText);
       
       
       // When sortFields is null, no ordering text is appended.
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
       var dics=new Dictionary<string,object>();
       // Wraps the single pair in a dictionary so both overloads share one counting path.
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
       
       sqlText.Append("select count(1) from ProjectModelCoordinate where");
       sqlText.Append(conText);

       
       object val = ExecuteScalar(sqlText.ToString(), parms.ToArray());
       // A missing or NULL scalar counts as zero; otherwise Convert.ToInt32 accepts the provider's
       // numeric type, e.g. a 64-bit count of 2 becomes 2.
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
       // True when at least one row has this Id.
       return GetCount("Id",pId)>0;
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
  public int Set(ModelProjectModelCoordinate obj)
  {
        // Id is set and matched through the same parameter, so the row keeps its Id; only ProGuid
        // and BasePoint take new values.
        string sqlText = "update ProjectModelCoordinate set Id=@Id , ProGuid=@ProGuid , BasePoint=@BasePoint where Id=@Id ";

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
       // Conditions are composed before values, and both append to one parms list, so the command
       // carries the parameters of both fragments.
       conText = ComposeCondition(conditions, parms);
       valText = ComposeValue(values, parms);
       
       sqlText.Append("update ProjectModelCoordinate set ");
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
            // The string ID is passed on as the value for the Id column.
            return DelByField("Id", pId);
  }
  
    /// <summary>
    /// 按某一字段删除
    /// </summary>
    /// <param name="fieldName">掉段名</param>
    /// <param name="val">值</param>
    public int DelByField(string fieldName, Object val)
    {
        string sqlText;
        // Removes every row whose field equals the value; the result is what ExecuteNonQuery
        // returns.
        sqlText = $"delete from ProjectModelCoordinate where {fieldName}=@{fieldName}";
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
       
       sqlText.Append("delete from ProjectModelCoordinate where ");
       sqlText.Append(conText);
       
       return ExecuteNonQuery(sqlText.ToString(), parms.ToArray());
   }

  #endregion

  public int Add(ModelProjectModelCoordinate obj)
  {
        // Id is inserted from the entity, so the caller supplies the key value.
        string sqlText = "insert into ProjectModelCoordinate(Id, ProGuid, BasePoint) values ( @Id , @ProGuid , @BasePoint )";


        return ExecuteNonQuery(sqlText, GetParams(obj));
  }  
         
  public List<ModelProjectModelCoordinate> ToEntity(DataSet ds)
  {
        List<ModelProjectModelCoordinate> objList = new List<ModelProjectModelCoordinate>();
        // Only the first table is read; an empty DataSet or table yields an empty list.
        if (ds.Tables.Count > 0)
        {
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Column presence is checked once before the loop; a missing column leaves its
                // property at the default.
                bool bExistId = dt.Columns.Contains("Id");
                bool bExistProGuid = dt.Columns.Contains("ProGuid");
                bool bExistBasePoint = dt.Columns.Contains("BasePoint");

                foreach(DataRow dr in dt.Rows)
                {
                   ModelProjectModelCoordinate obj = new ModelProjectModelCoordinate();
                   if (bExistId) 
                   {
                       // A NULL Id reads back as 0; any other value goes through Convert.ToInt32.
                       if (dr["Id"]==DBNull.Value) obj.Id=0;
                       else obj.Id= Convert.ToInt32(dr["Id"]);
                   }
                   if (bExistProGuid) 
                   {
                       // Convert.ToString turns DBNull into an empty string, so NULL text reads
                       // back as "".
                       obj.ProGuid= Convert.ToString(dr["ProGuid"]);
                   }
                   if (bExistBasePoint) 
                   {
                       obj.BasePoint= Convert.ToString(dr["BasePoint"]);
                   }
                   objList.Add(obj);
                }    
            }
        }
        return objList;
  }   

  public List<ModelProjectModelCoordinate> ToEntity(DbDataReader dr)
  {
        List<ModelProjectModelCoordinate> objList = new List<ModelProjectModelCoordinate>();

        
        try
        {
            // A null reader or one with no rows yields an empty list.
            if (dr != null && dr.HasRows)
            {
                bool bExistId = IsExistColumn(dr, "Id");
                bool bExistProGuid = IsExistColumn(dr, "ProGuid");
                bool bExistBasePoint = IsExistColumn(dr, "BasePoint");

                while(dr.Read())
                {
                   ModelProjectModelCoordinate obj = new ModelProjectModelCoordinate();
                   if (bExistId) 
                   {
                       if (dr["Id"]==DBNull.Value) obj.Id=0;
                       else obj.Id= Convert.ToInt32(dr["Id"]);
                   }
                   if (bExistProGuid) 
                   {
                       obj.ProGuid= Convert.ToString(dr["ProGuid"]);
                   }
                   if (bExistBasePoint) 
                   {
                       obj.BasePoint= Convert.ToString(dr["BasePoint"]);
                   }
                   objList.Add(obj);
                }  
            }
        }
        catch (Exception ex)
        {
            // Read errors go back to the caller; the list is returned only once all rows are read.
            throw ex;
        }
        return objList;
  }  
    }
}
