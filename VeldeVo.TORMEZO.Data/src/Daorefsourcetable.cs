/*
 * Maps rows of refsourcetable, each holding an integer id, a datatype text, two binary columns
 * modelext and buffer, and a detail text, to Modelrefsourcetable objects and back. Lookups run
 * through a data reader and ToEntity(DbDataReader), with ToEntity(DataSet) giving the same mapping
 * for a loaded DataSet. Add and Set bind all five properties through GetParams. The
 * dictionary-based Get, GetCount, Set and Del build their SQL from ComposeCondition, ComposeValue
 * and ComposeSort. GetCount underlies every IsExist overload, and the by-ID helpers pass "id" as
 * the field name.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System;

namespace VeldeVo.TORMEZO.Data
{
    public class Daorefsourcetable : DaoBasic
    {
    /// <summary>
    /// Fills the base-class fields with the shared helper, the table name and its key column id.
    /// </summary>
    public Daorefsourcetable(DbHelper dbHelper)
    {
        _dbHelper=dbHelper;
        _tableName="refsourcetable";
        _primaryKey="id";
    }
   public DbParameter[] GetParams(Modelrefsourcetable obj)
    {
        // Declares five named parameters: id as Int32, the two texts as String and the two byte
        // columns as Binary.
        DbParameter[] entityParam = { _dbHelper.GetParam("@id",DbType.Int32),_dbHelper.GetParam("@datatype",DbType.String),_dbHelper.GetParam("@modelext",DbType.Binary),_dbHelper.GetParam("@buffer",DbType.Binary),_dbHelper.GetParam("@detail",DbType.String) };
        entityParam[0].Value= obj.id;
        // Null strings become DBNull.Value so they are written as SQL NULL.
        entityParam[1].Value= obj.datatype ?? DBNull.Value as Object;
        // The byte arrays and id are assigned as they stand, without the DBNull mapping the
        // strings get.
        entityParam[2].Value= obj.modelext;
        entityParam[3].Value= obj.buffer;
        entityParam[4].Value= obj.detail ?? DBNull.Value as Object;
        return entityParam;
    }
   
   
      #region --获取相关操作
   /// <summary>
   /// 返回一列数据
   /// </summary>
   /// <returns></returns>
   public List<Modelrefsourcetable> Get()
   {
       // "1" as the field name gives "where 1=@1" with @1 bound to 1, true for every row, so the
       // whole table, binary columns included, is returned.
       return GetByField("1", 1);
   }
   
   /// <summary>
   /// 按某一字段获取
   /// </summary>
   /// <param name="fieldName">掉段名</param>
   /// <param name="val">值</param>
   /// <returns></returns>
   public List<Modelrefsourcetable> GetByField(string fieldName, Object val)
   {
        string sqlText;
        // The field name goes into the SQL as both column and parameter name, e.g. "datatype"
        // gives "where datatype=@datatype"; only the value is a parameter.
        sqlText = $"select id, datatype, modelext, buffer, detail from refsourcetable where {fieldName}=@{fieldName}";
         DbParameter[] cmdParms = { _dbHelper.GetParam2("@" + fieldName, val) };
         // The reader is disposed after ToEntity has copied all rows, byte arrays included.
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
   public Modelrefsourcetable GetById(Object val)
   {
       List<Modelrefsourcetable> objList = GetByField("id", val);
       
       
       // Returns the first match, or null when no row has this id.
       if (objList.Count > 0) return objList[0];
       else return null;
   }
   
   /// <summary>
   /// 按条件获取
   /// </summary>
   /// <returns></returns>
   public List<Modelrefsourcetable> Get(Dictionary<string,object> conditions,List<string> sortFields=null)
   {
       StringBuilder sqlText;
       List<DbParameter> parms;
       String conText;
       
       sqlText = new StringBuilder();
       parms = new List<DbParameter>();
       // ComposeCondition adds the condition values to parms and returns the text that follows
       // "where".
       conText = ComposeCondition(conditions, parms);
       
       sqlText.Append("select id, datatype, modelext, buffer, detail from refsourcetable where");
       sqlText.Append(conText);
       
       
       // A null sortFields adds no ordering text.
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
       dics.Add(fieldName, val);
       // One-entry dictionary so both counting overloads share a single path.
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
       
       sqlText.Append("select count(1) from refsourcetable where");
       sqlText.Append(conText);

       
       object val = ExecuteScalar(sqlText.ToString(), parms.ToArray());
       // A missing or NULL scalar counts as zero; otherwise Convert.ToInt32 accepts the provider's
       // numeric type, e.g. a 64-bit count of 4 becomes 4.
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
       // True when at least one row has this id.
       return GetCount("id",pId)>0;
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
  public int Set(Modelrefsourcetable obj)
  {
        // id is set and matched through the same parameter, so the row keeps its id while the
        // other four columns, both blobs included, are overwritten.
        string sqlText = "update refsourcetable set id=@id , datatype=@datatype , modelext=@modelext , buffer=@buffer , detail=@detail where id=@id ";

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
       // Conditions are composed first and values second into one parms list, so the command
       // carries the parameters of both fragments.
       conText = ComposeCondition(conditions, parms);
       valText = ComposeValue(values, parms);
       
       sqlText.Append("update refsourcetable set ");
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
            // The string ID is passed on as the value for the id column.
            return DelByField("id", pId);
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
        sqlText = $"delete from refsourcetable where {fieldName}=@{fieldName}";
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
       
       sqlText.Append("delete from refsourcetable where ");
       sqlText.Append(conText);
       
       return ExecuteNonQuery(sqlText.ToString(), parms.ToArray());
   }

  #endregion

  public int Add(Modelrefsourcetable obj)
  {
        // id comes from the entity, so the caller supplies the key, and both blobs are written
        // from the model's arrays.
        string sqlText = "insert into refsourcetable(id, datatype, modelext, buffer, detail) values ( @id , @datatype , @modelext , @buffer , @detail )";


        return ExecuteNonQuery(sqlText, GetParams(obj));
  }  
         
  public List<Modelrefsourcetable> ToEntity(DataSet ds)
  {
        List<Modelrefsourcetable> objList = new List<Modelrefsourcetable>();
        // Only the first table is read; an empty DataSet or table yields an empty list.
        if (ds.Tables.Count > 0)
        {
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Column presence is checked once before the loop; a missing column leaves its
                // property at the default.
                bool bExistid = dt.Columns.Contains("id");
                bool bExistdatatype = dt.Columns.Contains("datatype");
                bool bExistmodelext = dt.Columns.Contains("modelext");
                bool bExistbuffer = dt.Columns.Contains("buffer");
                bool bExistdetail = dt.Columns.Contains("detail");

                foreach(DataRow dr in dt.Rows)
                {
                   Modelrefsourcetable obj = new Modelrefsourcetable();
                   if (bExistid) 
                   {
                       // A NULL id reads back as 0; any other value goes through Convert.ToInt32.
                       if (dr["id"]==DBNull.Value) obj.id=0;
                       else obj.id= Convert.ToInt32(dr["id"]);
                   }
                   if (bExistdatatype) 
                   {
                       obj.datatype= Convert.ToString(dr["datatype"]);
                   }
                   if (bExistmodelext) 
                   {
                       // A NULL blob becomes a null array; otherwise the value is cast to byte[],
                       // so the provider must return the column as a byte array or the cast throws
                       // InvalidCastException.
                       if (dr["modelext"]==DBNull.Value) obj.modelext=null;
                       else obj.modelext= (byte[])dr["modelext"];
                   }
                   if (bExistbuffer) 
                   {
                       if (dr["buffer"]==DBNull.Value) obj.buffer=null;
                       else obj.buffer= (byte[])dr["buffer"];
                   }
                   if (bExistdetail) 
                   {
                       // Convert.ToString turns DBNull into an empty string, so a NULL detail
                       // reads back as "".
                       obj.detail= Convert.ToString(dr["detail"]);
                   }
                   objList.Add(obj);
                }    
            }
        }
        return objList;
  }   

  public List<Modelrefsourcetable> ToEntity(DbDataReader dr)
  {
        List<Modelrefsourcetable> objList = new List<Modelrefsourcetable>();

        
        try
        {
            // A null reader or one with no rows yields an empty list.
            if (dr != null && dr.HasRows)
            {
                bool bExistid = IsExistColumn(dr, "id");
                bool bExistdatatype = IsExistColumn(dr, "datatype");
                bool bExistmodelext = IsExistColumn(dr, "modelext");
                bool bExistbuffer = IsExistColumn(dr, "buffer");
                bool bExistdetail = IsExistColumn(dr, "detail");

                while(dr.Read())
                {
                   Modelrefsourcetable obj = new Modelrefsourcetable();
                   if (bExistid) 
                   {
                       if (dr["id"]==DBNull.Value) obj.id=0;
                       else obj.id= Convert.ToInt32(dr["id"]);
                   }
                   if (bExistdatatype) 
                   {
                       obj.datatype= Convert.ToString(dr["datatype"]);
                   }
                   if (bExistmodelext) 
                   {
                       // Same NULL handling as the DataSet path: a NULL blob gives null, anything
                       // else must cast to byte[].
                       if (dr["modelext"]==DBNull.Value) obj.modelext=null;
                       else obj.modelext= (byte[])dr["modelext"];
                   }
                   if (bExistbuffer) 
                   {
                       if (dr["buffer"]==DBNull.Value) obj.buffer=null;
                       else obj.buffer= (byte[])dr["buffer"];
                   }
                   if (bExistdetail) 
                   {
                       obj.detail= Convert.ToString(dr["detail"]);
                   }
                   objList.Add(obj);
                }  
            }
        }
        catch (Exception ex)
        {
            // Read errors go back to the caller; the list is returned only after every row is
            // read.
            throw ex;
        }
        return objList;
  }  
    }
}
