/*
 * Reads and writes the texturefiletabletemp table as Modeltexturefiletabletemp objects through
 * DaoBasic's query helpers, with the same ten columns as the main texture table. Lookups build a
 * SELECT, run it through ExecuteDataReader and convert the reader with ToEntity; count and
 * existence methods funnel into GetCount(Dictionary). Inserts and full updates take their values
 * from GetParams, whose parameter names match the SQL placeholders. FillTempData bulk-copies every
 * row from BB.texturefiletable into this table in a single INSERT ... SELECT.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Text;

namespace VeldeVo.TORMEZO.Data
 {
 /// <summary>
 /// Dao:Daotexturefiletabletemp
 /// </summary>
 public class Daotexturefiletabletemp: DaoBasic
 {
    /// <summary>
    /// Keeps the helper, table name and key column in inherited fields. The helper creates every
    /// parameter later, so it must not be null.
    /// </summary>
    public Daotexturefiletabletemp(DbHelper dbHelper)
    {
     _dbHelper = dbHelper;
     _tableName = "texturefiletabletemp";
     _primaryKey = "id"; 
    }


    #region 获取参数
    /// <summary>
    /// 获取参数
    /// </summary>
    public DbParameter[] GetParams(Modeltexturefiletabletemp obj)
    {
      // The array order fixes the index of each column, and the assignments below use indexes 0 to
      // 9. Both must change together.
      DbParameter[] paras = new DbParameter[] { 
      _dbHelper.GetParam("@id", DbType.Int32) , 
      _dbHelper.GetParam("@imgname", DbType.String) , 
      _dbHelper.GetParam("@imgdata", DbType.Binary) , 
      _dbHelper.GetParam("@colordata", DbType.Int32) , 
      _dbHelper.GetParam("@transmission", DbType.Int32) , 
      _dbHelper.GetParam("@lighting", DbType.Int32) , 
      _dbHelper.GetParam("@glass", DbType.Binary) , 
      _dbHelper.GetParam("@facemove", DbType.Binary) , 
      _dbHelper.GetParam("@cutback", DbType.Binary) , 
      _dbHelper.GetParam("@texturetype", DbType.Binary)

            };
            paras[0].Value = obj.id;
            // imgname alone is converted to DBNull when null. The byte array and integer fields
            // are passed through unchanged.
            paras[1].Value = obj.imgname==null? DBNull.Value : (object)obj.imgname;
            paras[2].Value = obj.imgdata;
            paras[3].Value = obj.colordata;
            paras[4].Value = obj.transmission;
            paras[5].Value = obj.lighting;
            paras[6].Value = obj.glass;
            paras[7].Value = obj.facemove;
            paras[8].Value = obj.cutback;
            paras[9].Value = obj.texturetype;

            return paras;
    }
    #endregion


    #region 查询
    /// <summary>
    /// 查询texturefiletabletemp所有的数据
    /// </summary>
    /// <returns></returns>
    public List<Modeltexturefiletabletemp> Get()
    {
        // "1" as the field name yields "where 1=@1", and binding @1 to 1 makes the filter match
        // every row.
        return GetByField("1", 1);
    }

    /// <summary>
    /// 通过字段名、字段值拿到数据
    /// </summary>
    public List<Modeltexturefiletabletemp> GetByField(string fieldName, object val)
    {
        // The field name fills both the column and the parameter name. For example, "id" with 5
        // gives "... where id=@id" and @id = 5.
        string strSql = string.Format("select id, imgname, imgdata, colordata, transmission, lighting, glass, facemove, cutback, texturetype from texturefiletabletemp where {0}=@{0}", fieldName);
        DbParameter[] paras = new DbParameter[] { _dbHelper.GetParam2("@" + fieldName, val) };
        // The list is fully built by ToEntity before the using block disposes the reader.
        using (var dr = ExecuteDataReader(strSql, paras))
        {
            return ToEntity(dr);
        }
    }

    /// <summary>
    /// 通过Id拿数据
    /// </summary>
    /// <param name="val">值</param>
    /// <returns></returns>
    public Modeltexturefiletabletemp GetById(Object val)
    {
        var res = GetByField("id", val);
        // Returns the first matching row, or null when the list is empty.
        return res.Count > 0 ? res[0] : null;
    }

    /// <summary>
    /// 通过条件查找表
    /// </summary>
    /// <param name="conditions">条件</param>
    /// <param name="sortFields">排序</param> 
    /// <returns></returns>
    public List<Modeltexturefiletabletemp> Get(Dictionary<string, object> conditions, List<string> sortFields = null)
    {
        var sb = new StringBuilder();
        var paras = new List<DbParameter>();

        // Parameters made for the condition are appended to the list that is later sent along with
        // the query.
        string strCon = ComposeCondition(conditions, paras);

        sb.Append("select id, imgname, imgdata, colordata, transmission, lighting, glass, facemove, cutback, texturetype from texturefiletabletemp where");
        sb.Append(strCon);
        // Without sortFields, no ordering is added to the query.
        if (sortFields != null) sb.Append(ComposeSort(sortFields));
        using (var dr = ExecuteDataReader(sb.ToString(), paras.ToArray()))
        {
            return ToEntity(dr);
        }
    }

    /// <summary>
    /// 查询texturefiletabletemp总数
    /// </summary>
    public int GetCount(string fieldName, Object val)
    {
        // Turns the one field and value into a single-entry condition dictionary.
        return GetCount(new Dictionary<string, object> { { fieldName, val } });
    }

    /// <summary>
    /// 返回总数
    /// </summary>       
    public int GetCount(Dictionary<string, object> conditions)
    {
        var sb = new StringBuilder();
        var paras = new List<DbParameter>();

        string strCon = ComposeCondition(conditions, paras);

        sb.Append("select count(1) from texturefiletabletemp where");
        sb.Append(strCon);

        object result = ExecuteScalar(sb.ToString(), paras.ToArray());
        // Treats a null or DBNull result as zero matching rows.
        if (result is DBNull || result == null)
            return 0;
        return Convert.ToInt32(result);
    }

    #region 让表中的属性唯一
    /// <summary>
    /// 唯一性判断主键
    /// </summary>
    public bool IsExist(Object pId)
     {
       // Existence means the id count is above zero. Duplicate ids still give true.
       return  GetCount("id", pId)>0;
     }
     
    /// <summary>
    /// 唯一性判断 指定字段
    /// </summary>
    public bool IsExist(string fieldName, Object val)
    {
        return GetCount(fieldName, val) > 0;
    }

    /// <summary>
    /// 唯一性判断 指定条件
    /// </summary>
    public bool IsExist(Dictionary<string, object> conditions)
    {
        return GetCount(conditions) > 0;
    }
     
    #endregion  

    #endregion


    #region 修改
    /// <summary>
    /// 修改
    /// </summary>
    public int Set(Modeltexturefiletabletemp obj)
    {
      // The WHERE clause matches on id and the SET clause writes the same id, so only the row with
      // obj.id is changed. The method returns the number of affected rows.
      string strSql = "update texturefiletabletemp set id=@id , imgname=@imgname , imgdata=@imgdata , colordata=@colordata , transmission=@transmission , lighting=@lighting , glass=@glass , facemove=@facemove , cutback=@cutback , texturetype=@texturetype where id=@id "; 
      return ExecuteNonQuery(strSql, GetParams(obj));
    } 
     


    public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
    {
        var sb = new StringBuilder();
        var paras = new List<DbParameter>();

        string strCon = ComposeCondition(conditions, paras);
        // The SET values are composed after the condition, and both share one parameter list.
        string strSet = ComposeValue(values, paras);

        sb.Append("update texturefiletabletemp set ");
        sb.Append(strSet);
        sb.Append(" where " + strCon);

        return ExecuteNonQuery(sb.ToString(), paras.ToArray());
    }
    #endregion


    #region 删除
    /// <summary>
    /// 根据Id删除记录
    /// </summary>
    /// <returns></returns>
    public int Del(string pId)
    {
        // Routes through DelByField with the id column.
        return DelByField("id", pId);
    }
    /// <summary>
    /// 根据 指定字段数据 删除记录  user_id=1 id>1
    /// </summary>
    /// <returns></returns>
    public int DelByField(string fieldName, object val)
    {
        // Builds "delete from texturefiletabletemp where name=@name" from the given field name,
        // with the value bound as the single parameter.
        string strSql = String.Format("delete from texturefiletabletemp where {0}=@{0}", fieldName);
        DbParameter[] paras = new DbParameter[] { _dbHelper.GetParam2("@" + fieldName, val) };
        return ExecuteNonQuery(strSql, paras);
    }

    /// <summary>
    /// 根据 指定条件 删除
    /// </summary>
    /// <returns></returns>
    public int Del(Dictionary<string, object> conditions)
    {
        var sb = new StringBuilder();
        var paras = new List<DbParameter>();

        // Uses the same condition builder as the lookup and count methods, so the same dictionary
        // always selects the same rows.
        string strCon = ComposeCondition(conditions, paras);

        sb.Append("delete from texturefiletabletemp where ");
        sb.Append(strCon);
        return ExecuteNonQuery(sb.ToString(), paras.ToArray());
    }
    #endregion

    #region 增加
    /// <summary>
    /// 增加一条记录
    /// </summary>
    public int Add(Modeltexturefiletabletemp obj)
    {
      // The placeholders correspond one to one to the parameter names from GetParams, and the id
      // value comes from obj.id.
      string strSql = "insert into texturefiletabletemp(id, imgname, imgdata, colordata, transmission, lighting, glass, facemove, cutback, texturetype) values ( @id , @imgname , @imgdata , @colordata , @transmission , @lighting , @glass , @facemove , @cutback , @texturetype )"; 
       return ExecuteNonQuery(strSql, GetParams(obj));
    }

    #endregion

    #region 获取实体
    /// <summary>
    /// 把ds 的数据 赋值给 实体类 Modeltexturefiletabletemp
    /// </summary>
    public List<Modeltexturefiletabletemp> ToEntity(DataSet ds)
    {   
        var res = new List<Modeltexturefiletabletemp>();
    
        // No tables or no rows returns an empty list. Only the first table is converted.
        if (ds.Tables.Count > 0)
        {
            var dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
               // Flags are computed once per table. An absent column leaves the matching property
               // at its default for every row.
               bool Id = dt.Columns.Contains("id");
               bool Imgname = dt.Columns.Contains("imgname");
               bool Imgdata = dt.Columns.Contains("imgdata");
               bool Colordata = dt.Columns.Contains("colordata");
               bool Transmission = dt.Columns.Contains("transmission");
               bool Lighting = dt.Columns.Contains("lighting");
               bool Glass = dt.Columns.Contains("glass");
               bool Facemove = dt.Columns.Contains("facemove");
               bool Cutback = dt.Columns.Contains("cutback");
               bool Texturetype = dt.Columns.Contains("texturetype");
               foreach (DataRow dr in dt.Rows)
               {
                   var obj = new Modeltexturefiletabletemp();    
                       if (Id)
                       {
                           obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]); 
                       }
                       if (Imgname)
                       {
                           // Convert.ToString maps DBNull to "", so a null name becomes an empty
                           // string instead of null.
                           obj.imgname = Convert.ToString(dr["imgname"]); 
                       }
                       if (Imgdata)
                       {
                           // DBNull becomes null. Any other value is cast to Byte[] and throws if
                           // the provider returns another type.
                           obj.imgdata = dr["imgdata"] == DBNull.Value ? null : (Byte[])dr["imgdata"]; 
                       }
                       if (Colordata)
                       {
                           obj.colordata = dr["colordata"] == DBNull.Value ? 0 : Convert.ToInt32(dr["colordata"]); 
                       }
                       if (Transmission)
                       {
                           obj.transmission = dr["transmission"] == DBNull.Value ? 0 : Convert.ToInt32(dr["transmission"]); 
                       }
                       if (Lighting)
                       {
                           obj.lighting = dr["lighting"] == DBNull.Value ? 0 : Convert.ToInt32(dr["lighting"]); 
                       }
                       if (Glass)
                       {
                           obj.glass = dr["glass"] == DBNull.Value ? null : (Byte[])dr["glass"]; 
                       }
                       if (Facemove)
                       {
                           obj.facemove = dr["facemove"] == DBNull.Value ? null : (Byte[])dr["facemove"]; 
                       }
                       if (Cutback)
                       {
                           obj.cutback = dr["cutback"] == DBNull.Value ? null : (Byte[])dr["cutback"]; 
                       }
                       if (Texturetype)
                       {
                           obj.texturetype = dr["texturetype"] == DBNull.Value ? null : (Byte[])dr["texturetype"]; 
                       }

                   res.Add(obj);
               }

            }
        }
        return res;
    }

     /// <summary>
    /// 把datareader 的数据 赋值给 实体类 Modeltexturefiletabletemp
    /// </summary>
    public List<Modeltexturefiletabletemp> ToEntity(DbDataReader dr)
    {
        var res = new List<Modeltexturefiletabletemp>();
        try
        {
            // Returns an empty list when the reader is null or has no rows.
            if (dr != null && dr.HasRows)
            {
               // The inherited IsExistColumn stands in for DataTable.Columns.Contains, which a
               // reader does not have.
               bool Id = IsExistColumn(dr, "id");
               bool Imgname = IsExistColumn(dr, "imgname");
               bool Imgdata = IsExistColumn(dr, "imgdata");
               bool Colordata = IsExistColumn(dr, "colordata");
               bool Transmission = IsExistColumn(dr, "transmission");
               bool Lighting = IsExistColumn(dr, "lighting");
               bool Glass = IsExistColumn(dr, "glass");
               bool Facemove = IsExistColumn(dr, "facemove");
               bool Cutback = IsExistColumn(dr, "cutback");
               bool Texturetype = IsExistColumn(dr, "texturetype");
               // The loop reads forward once through the result set, building one object per row.
               while (dr.Read())
               {
               var obj = new Modeltexturefiletabletemp();
               if (Id)
                 {
                     obj.id = dr["id"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id"]);; 
                 }
               if (Imgname)
                 {
                     obj.imgname = Convert.ToString(dr["imgname"]); 
                 }
               if (Imgdata)
                 {
                     obj.imgdata = dr["imgdata"] == DBNull.Value ? null : (Byte[])dr["imgdata"]; 
                 }
               if (Colordata)
                 {
                     obj.colordata = dr["colordata"] == DBNull.Value ? 0 : Convert.ToInt32(dr["colordata"]);; 
                 }
               if (Transmission)
                 {
                     obj.transmission = dr["transmission"] == DBNull.Value ? 0 : Convert.ToInt32(dr["transmission"]);; 
                 }
               if (Lighting)
                 {
                     obj.lighting = dr["lighting"] == DBNull.Value ? 0 : Convert.ToInt32(dr["lighting"]);; 
                 }
               if (Glass)
                 {
                     obj.glass = dr["glass"] == DBNull.Value ? null : (Byte[])dr["glass"]; 
                 }
               if (Facemove)
                 {
                     obj.facemove = dr["facemove"] == DBNull.Value ? null : (Byte[])dr["facemove"]; 
                 }
               if (Cutback)
                 {
                     obj.cutback = dr["cutback"] == DBNull.Value ? null : (Byte[])dr["cutback"]; 
                 }
               if (Texturetype)
                 {
                     obj.texturetype = dr["texturetype"] == DBNull.Value ? null : (Byte[])dr["texturetype"]; 
                 }

                    res.Add(obj);
               }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return res;
    }

    #endregion


public void FillTempData()
{
    // Selects the same ten columns in the same order from BB.texturefiletable, so each source
    // column lands in its namesake. The copy runs entirely in the database, with no rows passing
    // through model objects.
    String temp = "Insert into texturefiletabletemp(id,imgname,imgdata,colordata,transmission,lighting,glass,facemove,cutback,texturetype) " +
                  "\r\n                           select id,imgname,imgdata,colordata,transmission,lighting,glass,facemove,cutback,texturetype from BB.texturefiletable";
    // Runs with an empty parameter array, since the statement has no placeholders.
    ExecuteNonQuery(temp, new DbParameter[0]);
}

}



}
