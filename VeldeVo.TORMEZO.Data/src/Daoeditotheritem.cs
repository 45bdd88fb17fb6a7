/*
 * Maps rows of the editotheritem table to Modeleditotheritem objects and back, on top of the
 * inherited DaoBasic helpers. Whole-row writes (Add and Set by model) bind every column through
 * GetParams. Filtered reads, counts, updates and deletes build a where clause from a field name or
 * a condition dictionary and send it with DbParameters to ExecuteDataReader, ExecuteScalar or
 * ExecuteNonQuery. Query results are turned into models by ToEntity, which takes a reader or a
 * DataSet, or by ToCustomEntity for the joined paged query. The two joined queries at the end pick
 * columns by mainmode and bring an extra xmtz value into ItemFeature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace VeldeVo.TORMEZO.Data
{
/// <summary>
///数据表 editotheritem的增删查改方法 
/// </summary>
public class  Daoeditotheritem : DaoBasic
{
	/// <summary>
	/// Stores the helper and table settings in fields inherited from DaoBasic. GetParams,
	/// GetByField and DelByField call _dbHelper directly, so it has to be set before any of them
	/// runs.
	/// </summary>
	public Daoeditotheritem(DbHelper dbHelper)
	{
		_dbHelper = dbHelper;
		_tableName = "editotheritem";
		_primaryKey = "id";
	 }
	/// <summary>
	///数据表字段 
	/// </summary>
	public DbParameter[] GetParams(Modeleditotheritem obj)
	{
		// Builds one parameter for each column of the insert and update statements. The
		// assignments below address these entries by array index, so adding or reordering a column
		// means changing both lists together. The SQL refers to the parameters by their @ names.
		DbParameter[] paramArr = 
		{ 
			_dbHelper.GetParam("@id",DbType.Int32 ),
			_dbHelper.GetParam("@indexs",DbType.Int32 ),
			_dbHelper.GetParam("@floorid",DbType.Int32 ),
			_dbHelper.GetParam("@floorshowid",DbType.Int32 ),
			_dbHelper.GetParam("@calitemid",DbType.String ),
			_dbHelper.GetParam("@calitemname",DbType.String ),
			_dbHelper.GetParam("@calitemnamelistdata",DbType.String ),
			_dbHelper.GetParam("@rationrow",DbType.Int32 ),
			_dbHelper.GetParam("@decode",DbType.String ),
			_dbHelper.GetParam("@dename",DbType.String ),
			_dbHelper.GetParam("@unit",DbType.String ),
			_dbHelper.GetParam("@unitlistdata",DbType.String ),
			_dbHelper.GetParam("@quantity",DbType.String ),
			_dbHelper.GetParam("@transformula",DbType.String ),
			_dbHelper.GetParam("@positions",DbType.String ),
			_dbHelper.GetParam("@qdid",DbType.String ),
			_dbHelper.GetParam("@qdname",DbType.String ),
			_dbHelper.GetParam("@qdcode",DbType.String ),
			_dbHelper.GetParam("@qdunit",DbType.String ),
			_dbHelper.GetParam("@qdunitlistdata",DbType.String ),
			_dbHelper.GetParam("@mainmode",DbType.String ),
			_dbHelper.GetParam("@mainmodelistdata",DbType.String ),
			_dbHelper.GetParam("@itemcharacter",DbType.Binary ),
			_dbHelper.GetParam("@variable",DbType.String )
		};
            // Integer fields are assigned as they are. The string fields below fall back to
            // DBNull.Value when null, so a null string is written as SQL NULL.
            paramArr[0].Value = obj.id;
            paramArr[1].Value = obj.indexs;
            paramArr[2].Value = obj.floorid;
            paramArr[3].Value = obj.floorshowid;
            paramArr[4].Value = obj.calitemid ?? (object)DBNull.Value;
            paramArr[5].Value = obj.calitemname ?? (object)DBNull.Value;
            paramArr[6].Value = obj.calitemnamelistdata ?? (object)DBNull.Value;
            paramArr[7].Value = obj.rationrow;
            paramArr[8].Value = obj.decode ?? (object)DBNull.Value;
            paramArr[9].Value = obj.dename ?? (object)DBNull.Value;
            paramArr[10].Value = obj.unit ?? (object)DBNull.Value;
            paramArr[11].Value = obj.unitlistdata ?? (object)DBNull.Value;
            paramArr[12].Value = obj.quantity ?? (object)DBNull.Value;
            paramArr[13].Value = obj.transformula ?? (object)DBNull.Value;
            paramArr[14].Value = obj.positions ?? (object)DBNull.Value;
            paramArr[15].Value = obj.qdid ?? (object)DBNull.Value;
            paramArr[16].Value = obj.qdname ?? (object)DBNull.Value;
            paramArr[17].Value = obj.qdcode ?? (object)DBNull.Value;
            paramArr[18].Value = obj.qdunit ?? (object)DBNull.Value;
            paramArr[19].Value = obj.qdunitlistdata ?? (object)DBNull.Value;
            paramArr[20].Value = obj.mainmode ?? (object)DBNull.Value;
            paramArr[21].Value = obj.mainmodelistdata ?? (object)DBNull.Value;
            // The byte array is assigned directly, without the DBNull fallback that the string
            // fields use.
            paramArr[22].Value = obj.itemcharacter;
            paramArr[23].Value = obj.variable ?? (object)DBNull.Value;
		return paramArr;
	}
	 
	/// 
	/// 获取表数据
	/// 
	public List<Modeleditotheritem> Get()
	{
		// Passing "1" as the field name builds "where 1=@1" with @1 bound to 1. That condition
		// holds for every row, so this returns the whole table through the same path as
		// GetByField.
		return GetByField("1",1);
	}
	/// <summary>
	/// 获取某字段的数据集
	/// </summary>
	/// <param name="fieldName">字段名称</param>
	/// <param name="val">值</param>
	public List<Modeleditotheritem> GetByField(string fieldName, object val)
	{
		// fieldName is placed into the SQL twice, as the column and as the parameter name. For
		// "floorid" the clause becomes "where floorid=@floorid". The column list is the same 24
		// columns that ToEntity(DbDataReader) checks for.
		string sql = string.Format(@"select id, indexs, floorid, floorshowid, calitemid, calitemname, calitemnamelistdata, rationrow, decode, dename, unit, unitlistdata, quantity, transformula, positions, qdid, qdname, qdcode, qdunit, qdunitlistdata, mainmode, mainmodelistdata, itemcharacter, variable from editotheritem where {0}=@{0}",fieldName);
		DbParameter[] pararArr = { _dbHelper.GetParam2("@"+fieldName, val) };
		// The reader is disposed when the using block ends. By then ToEntity has read every row
		// into the list, so the returned list does not depend on the reader.
		using(DbDataReader dr = ExecuteDataReader(sql, pararArr))
		{
            return ToEntity(dr);
		}
	}
            public Modeleditotheritem GetById(Object val)
		{
            List<Modeleditotheritem> list = GetByField("id", val);
            // Returns the first row matched on id, or null when none matches. If several rows
            // share the id, the rest are dropped.
            return list.Count > 0? list[0]:null;
		}        
	/// <summary>
	///  按条件获取
	/// </summary>
	/// <param name="conditions">条件，条件字段与对应的值，示例：{"name",val}</param>
	/// <param name="sortFields">多个排序字段，格式：字段 + 空格 + asc或desc，示例：new List<string>(){"name asc"||"name desc"}</param>
	/// <returns></returns>
	public List<Modeleditotheritem> Get(Dictionary<string, object> conditions, List<string> sortFields= null)
	{
		// ComposeCondition fills the parameter list as a side effect, and that list is then sent
		// with the SQL. The clause text and its parameters therefore have to come from the same
		// call.
		StringBuilder sqlSb = new StringBuilder();
		var param = new List<DbParameter>();
		var cuondition = ComposeCondition(conditions, param);
		sqlSb.Append("select id, indexs, floorid, floorshowid, calitemid, calitemname, calitemnamelistdata, rationrow, decode, dename, unit, unitlistdata, quantity, transformula, positions, qdid, qdname, qdcode, qdunit, qdunitlistdata, mainmode, mainmodelistdata, itemcharacter, variable from editotheritem where");
		// The condition text is appended straight after the keyword "where", with no space added
		// here.
		sqlSb.Append(cuondition);
		if (sortFields != null)
		{
			// Sorting is added only when sortFields is non-null. It is appended after the
			// condition text, so it follows the where clause.
			sqlSb.Append(ComposeSort(sortFields));
		}
		using(DbDataReader dr = ExecuteDataReader(sqlSb.ToString(), param.ToArray()))
		{
			return ToEntity(dr);
		}
	}

	/// <summary>
	///   按条件查询记录数
	/// </summary>
	/// <param name="filedName">字段名</param> 
	/// <param name="val">值名</param> 
	/// <returns></returns>
	public int GetCount(string fieldName, object val)
	{
        // Wraps the single field and value in a one-entry dictionary. This count therefore goes
        // through ComposeCondition, not through the string.Format path that GetByField and
        // DelByField use.
        return GetCount(new Dictionary<string, object>() { { fieldName, val } });
	}
	/// <summary>
	///   按条件查询记录数
	/// </summary>
	/// <param name="conditions">条件，条件字段与对应的值，示例：{"name",val}</param>
	/// <returns></returns>
	public int GetCount(Dictionary<string, object> conditions)
	{
		StringBuilder sqlSb = new StringBuilder();
		var param = new List<DbParameter>();
		var cuondition = ComposeCondition(conditions, param);
		// count(1) counts the matching rows. It uses the same kind of condition dictionary and
		// parameters as Get.
		sqlSb.Append("select count(1) from editotheritem where");
		sqlSb.Append(cuondition);
		var cnt = ExecuteScalar(sqlSb.ToString(), param.ToArray());
		// The scalar result is treated as zero when it is null or DBNull. Otherwise
		// Convert.ToInt32 narrows it; for example, a boxed long 3 becomes the int 3.
		if ( cnt == null || cnt is DBNull )
		{
			return 0;
		}
		return Convert.ToInt32(cnt);
	}
	/// <summary>
	///   记录是否存在
	/// </summary>
	/// <param name="pId">主键值</param> 
	public bool IsExist(System.Object pId)
	{
		// Checks by primary key through the two-argument GetCount. The row counts as existing when
		// at least one row has that id.
		return GetCount("id", pId) > 0;
	}
	/// <summary>
	///   记录是否存在
	/// </summary>
	/// <param name="filedName">字段名</param> 
	/// <param name="val">值</param> 
	public bool IsExist(string fieldName, object val)
	{
		return GetCount( fieldName, val) > 0;
	}
	/// <summary>
	///   记录是否存在
	/// </summary>
	/// <param name="conditions">条件，条件字段与对应的值，示例：{"name",val}</param>
	/// <returns></returns>
	public bool IsExist(Dictionary<string, object> conditions)
	{
		return GetCount( conditions) > 0;
	}
	/// <summary>
	///   更新
	/// </summary>
	/// <param name="obj">对象</param> 
	public int Set(Modeleditotheritem obj)
	{
		// Rewrites every column of the row whose id equals obj.id. Null strings on obj become NULL
		// and zero integers are stored as 0, so they overwrite the stored values. id=@id leaves
		// the key unchanged, because it is set to the value it was matched on. The method returns
		// what ExecuteNonQuery reports.
		string sql = @"update editotheritem set id=@id , indexs=@indexs , floorid=@floorid , floorshowid=@floorshowid , calitemid=@calitemid , calitemname=@calitemname , calitemnamelistdata=@calitemnamelistdata , rationrow=@rationrow , decode=@decode , dename=@dename , unit=@unit , unitlistdata=@unitlistdata , quantity=@quantity , transformula=@transformula , positions=@positions , qdid=@qdid , qdname=@qdname , qdcode=@qdcode , qdunit=@qdunit , qdunitlistdata=@qdunitlistdata , mainmode=@mainmode , mainmodelistdata=@mainmodelistdata , itemcharacter=@itemcharacter , variable=@variable where id=@id ";
		return ExecuteNonQuery(sql, GetParams(obj));
	}
	/// <summary>
	///   更新
	/// </summary>
	/// <param name="values">要修改的字段和值，示例：{"name",val}</param>
	/// <param name="conditions">条件，条件字段与对应的值，示例：{"name",val}</param>
	public int Set(Dictionary<string, object> values, Dictionary<string, object> conditions)
	{
	    StringBuilder sqlSb = new StringBuilder();
		var param = new List<DbParameter>();
		// ComposeCondition and ComposeValue add to the same parameter list, condition parameters
		// first, so one array carries the values for both the set part and the where part.
		var cuondition = ComposeCondition(conditions, param);
		var value = ComposeValue(values, param);
		sqlSb.Append("update editotheritem set ");
		sqlSb.Append(value);
		// Unlike Get and GetCount, this method adds its own spaces around "where".
		sqlSb.Append(" where " + cuondition);
		return ExecuteNonQuery(sqlSb.ToString(), param.ToArray());
	}
	
	/// <summary>
	///   删除
	/// </summary>
	/// <param name="pId">主键</param>
	public int Del(string pId)
	{
		// The primary key arrives as a string and is bound through GetParam2 like any other value
		// for the id column.
		return DelByField("id", pId);
	}
	/// <summary>
	///   按列删除
	/// </summary>
	/// <param name="filedName">字段名</param>
	/// <param name="val">值</param> 
	public int DelByField(string fieldName, object val)
	{
		// Uses the same name substitution as GetByField. For "floorid" the statement is "delete
		// from editotheritem where floorid=@floorid", which removes every matching row, not only
		// the first.
		string sql = string.Format(@"delete from editotheritem where {0}=@{0}",fieldName);
		DbParameter[] pararArr = { _dbHelper.GetParam2("@"+fieldName, val) };
		return ExecuteNonQuery(sql, pararArr);
	}
	/// <summary>
	///   删除
	/// </summary>
	/// <param name="conditions">条件，条件字段与对应的值，示例：{"name",val}</param>
	/// <returns></returns>
	public int Del(Dictionary<string, object> conditions)
	{
		StringBuilder sqlSb = new StringBuilder();
		var param = new List<DbParameter>();
		var cuondition = ComposeCondition(conditions, param);
		sqlSb.Append("delete from editotheritem where ");
		sqlSb.Append(cuondition);
		return ExecuteNonQuery(sqlSb.ToString(), param.ToArray());
	}
	/// <summary>
	///   新增
	/// </summary>
	public int Add(Modeleditotheritem obj)
	{
		// Supplies all 24 columns, including id, so the caller chooses the key. GetParams provides
		// a value for every @ name used here.
		string sql = @"insert into editotheritem(id, indexs, floorid, floorshowid, calitemid, calitemname, calitemnamelistdata, rationrow, decode, dename, unit, unitlistdata, quantity, transformula, positions, qdid, qdname, qdcode, qdunit, qdunitlistdata, mainmode, mainmodelistdata, itemcharacter, variable) values ( @id , @indexs , @floorid , @floorshowid , @calitemid , @calitemname , @calitemnamelistdata , @rationrow , @decode , @dename , @unit , @unitlistdata , @quantity , @transformula , @positions , @qdid , @qdname , @qdcode , @qdunit , @qdunitlistdata , @mainmode , @mainmodelistdata , @itemcharacter , @variable )";
		return ExecuteNonQuery(sql, GetParams(obj));
	}
	/// <summary>
	///   将DataSet结果集填充成实体
	/// </summary>
	/// <param name="ds">DataSet</param>
	public List<Modeleditotheritem> ToEntity(DataSet ds)
	{
		// Only the first table of the DataSet is read. An empty DataSet, or a table with no rows,
		// gives an empty list rather than null.
		List<Modeleditotheritem> list = new List<Modeleditotheritem>();
		if (ds.Tables.Count > 0)
		{
			DataTable dt = ds.Tables[0];
			if(dt.Rows.Count>0)
			{
				// Each column's presence is checked once per table, before the row loop. This lets
				// the same mapper serve queries that select only some columns, such as
				// GetAddEditItem. A missing column leaves that property as the new model has it.
				bool id_isexist = dt.Columns.Contains("id");
				bool indexs_isexist = dt.Columns.Contains("indexs");
				bool floorid_isexist = dt.Columns.Contains("floorid");
				bool floorshowid_isexist = dt.Columns.Contains("floorshowid");
				bool calitemid_isexist = dt.Columns.Contains("calitemid");
				bool calitemname_isexist = dt.Columns.Contains("calitemname");
				bool calitemnamelistdata_isexist = dt.Columns.Contains("calitemnamelistdata");
				bool rationrow_isexist = dt.Columns.Contains("rationrow");
				bool decode_isexist = dt.Columns.Contains("decode");
				bool dename_isexist = dt.Columns.Contains("dename");
				bool unit_isexist = dt.Columns.Contains("unit");
				bool unitlistdata_isexist = dt.Columns.Contains("unitlistdata");
				bool quantity_isexist = dt.Columns.Contains("quantity");
				bool transformula_isexist = dt.Columns.Contains("transformula");
				bool positions_isexist = dt.Columns.Contains("positions");
				bool qdid_isexist = dt.Columns.Contains("qdid");
				bool qdname_isexist = dt.Columns.Contains("qdname");
				bool qdcode_isexist = dt.Columns.Contains("qdcode");
				bool qdunit_isexist = dt.Columns.Contains("qdunit");
				bool qdunitlistdata_isexist = dt.Columns.Contains("qdunitlistdata");
				bool mainmode_isexist = dt.Columns.Contains("mainmode");
				bool mainmodelistdata_isexist = dt.Columns.Contains("mainmodelistdata");
				bool itemcharacter_isexist = dt.Columns.Contains("itemcharacter");
				bool variable_isexist = dt.Columns.Contains("variable");
				// xmtz is not among the columns the plain selects list. It arrives through the
				// editotheritem_xmtz join in GetAddEditItem and is copied into ItemFeature.
				bool xmtz_isexist = dt.Columns.Contains("xmtz");
				foreach(DataRow dr in dt.Rows)
				{
					Modeleditotheritem model = new Modeleditotheritem();
					if(id_isexist)
					{
					    // Integer columns map SQL NULL to 0, so a stored NULL and a stored 0 read
					    // back the same.
					    if (dr["id"] == DBNull.Value) model.id = 0;
					    else model.id = Convert.ToInt32(dr["id"]); 
					}
					if(indexs_isexist)
					{
					    if (dr["indexs"] == DBNull.Value) model.indexs = 0;
					    else model.indexs = Convert.ToInt32(dr["indexs"]); 
					}
					if(floorid_isexist)
					{
					    if (dr["floorid"] == DBNull.Value) model.floorid = 0;
					    else model.floorid = Convert.ToInt32(dr["floorid"]); 
					}
					if(floorshowid_isexist)
					{
					    if (dr["floorshowid"] == DBNull.Value) model.floorshowid = 0;
					    else model.floorshowid = Convert.ToInt32(dr["floorshowid"]); 
					}
					if(calitemid_isexist)
					{
					    // Convert.ToString turns DBNull into an empty string, so string properties
					    // read from a present column are never null.
					    model.calitemid = Convert.ToString(dr["calitemid"]); 
					}
					if(calitemname_isexist)
					{
					    model.calitemname = Convert.ToString(dr["calitemname"]); 
					}
					if(calitemnamelistdata_isexist)
					{
					    model.calitemnamelistdata = Convert.ToString(dr["calitemnamelistdata"]); 
					}
					if(rationrow_isexist)
					{
					    if (dr["rationrow"] == DBNull.Value) model.rationrow = 0;
					    else model.rationrow = Convert.ToInt32(dr["rationrow"]); 
					}
					if(decode_isexist)
					{
					    model.decode = Convert.ToString(dr["decode"]); 
					}
					if(dename_isexist)
					{
					    model.dename = Convert.ToString(dr["dename"]); 
					}
					if(unit_isexist)
					{
					    model.unit = Convert.ToString(dr["unit"]); 
					}
					if(unitlistdata_isexist)
					{
					    model.unitlistdata = Convert.ToString(dr["unitlistdata"]); 
					}
					if(quantity_isexist)
					{
					    model.quantity = Convert.ToString(dr["quantity"]); 
					}
					if(transformula_isexist)
					{
					    model.transformula = Convert.ToString(dr["transformula"]); 
					}
					if(positions_isexist)
					{
					    model.positions = Convert.ToString(dr["positions"]); 
					}
					if(qdid_isexist)
					{
					    model.qdid = Convert.ToString(dr["qdid"]); 
					}
					if(qdname_isexist)
					{
					    model.qdname = Convert.ToString(dr["qdname"]); 
					}
					if(qdcode_isexist)
					{
					    model.qdcode = Convert.ToString(dr["qdcode"]); 
					}
					if(qdunit_isexist)
					{
					    model.qdunit = Convert.ToString(dr["qdunit"]); 
					}
					if(qdunitlistdata_isexist)
					{
					    model.qdunitlistdata = Convert.ToString(dr["qdunitlistdata"]); 
					}
					if(mainmode_isexist)
					{
					    model.mainmode = Convert.ToString(dr["mainmode"]); 
					}
					if(mainmodelistdata_isexist)
					{
					    model.mainmodelistdata = Convert.ToString(dr["mainmodelistdata"]); 
					}
					if(itemcharacter_isexist)
					{
					    // The blob keeps NULL as a null array. Any other value is cast straight to
					    // byte[], so the column has to hold binary data for this cast to succeed.
					    if (dr["itemcharacter"] == DBNull.Value) model.itemcharacter = null;
					    else model.itemcharacter = (byte[])dr["itemcharacter"]; 
					}
					if(variable_isexist)
					{
					    model.variable = Convert.ToString(dr["variable"]); 
					}
					if(xmtz_isexist)
					{
					    model.ItemFeature = Convert.ToString(dr["xmtz"]); 
					}
					list.Add(model);
	       		}
	        }
	    }
	    return list;
	}
	
	/// <summary>
	///   将DataReader结果集填充成实体
	/// </summary>
	/// <param name="dr">DataReader</param>
	public List<Modeleditotheritem> ToEntity(DbDataReader dr)
	{
		List<Modeleditotheritem> list = new List<Modeleditotheritem>();
	    try
	    {
	       // A null reader, or one with no rows, yields an empty list. The column checks run once
	       // before the loop. The while loop consumes the forward-only reader, so it cannot be
	       // read again afterwards.
	       if(dr!=null && dr.HasRows)
	       {
	           // Unlike the DataSet version, this mapper does not look for xmtz, so it never sets
	           // ItemFeature.
	           bool id_isexist = IsExistColumn(dr, "id");
	       	   bool indexs_isexist = IsExistColumn(dr, "indexs");
	       	   bool floorid_isexist = IsExistColumn(dr, "floorid");
	       	   bool floorshowid_isexist = IsExistColumn(dr, "floorshowid");
	       	   bool calitemid_isexist = IsExistColumn(dr, "calitemid");
	       	   bool calitemname_isexist = IsExistColumn(dr, "calitemname");
	       	   bool calitemnamelistdata_isexist = IsExistColumn(dr, "calitemnamelistdata");
	       	   bool rationrow_isexist = IsExistColumn(dr, "rationrow");
	       	   bool decode_isexist = IsExistColumn(dr, "decode");
	       	   bool dename_isexist = IsExistColumn(dr, "dename");
	       	   bool unit_isexist = IsExistColumn(dr, "unit");
	       	   bool unitlistdata_isexist = IsExistColumn(dr, "unitlistdata");
	       	   bool quantity_isexist = IsExistColumn(dr, "quantity");
	       	   bool transformula_isexist = IsExistColumn(dr, "transformula");
	       	   bool positions_isexist = IsExistColumn(dr, "positions");
	       	   bool qdid_isexist = IsExistColumn(dr, "qdid");
	       	   bool qdname_isexist = IsExistColumn(dr, "qdname");
	       	   bool qdcode_isexist = IsExistColumn(dr, "qdcode");
	       	   bool qdunit_isexist = IsExistColumn(dr, "qdunit");
	       	   bool qdunitlistdata_isexist = IsExistColumn(dr, "qdunitlistdata");
	       	   bool mainmode_isexist = IsExistColumn(dr, "mainmode");
	       	   bool mainmodelistdata_isexist = IsExistColumn(dr, "mainmodelistdata");
	       	   bool itemcharacter_isexist = IsExistColumn(dr, "itemcharacter");
	       	   bool variable_isexist = IsExistColumn(dr, "variable");
	           while(dr.Read ())
	           {
	           		Modeleditotheritem model= new Modeleditotheritem();
	           		if(id_isexist)
	           		{
					    if (dr["id"] == DBNull.Value) model.id = 0;
					    else model.id = Convert.ToInt32(dr["id"]);
	           		}
	           		if(indexs_isexist)
	           		{
					    if (dr["indexs"] == DBNull.Value) model.indexs = 0;
					    else model.indexs = Convert.ToInt32(dr["indexs"]);
	           		}
	           		if(floorid_isexist)
	           		{
					    if (dr["floorid"] == DBNull.Value) model.floorid = 0;
					    else model.floorid = Convert.ToInt32(dr["floorid"]);
	           		}
	           		if(floorshowid_isexist)
	           		{
					    if (dr["floorshowid"] == DBNull.Value) model.floorshowid = 0;
					    else model.floorshowid = Convert.ToInt32(dr["floorshowid"]);
	           		}
	           		if(calitemid_isexist)
	           		{
						model.calitemid = Convert.ToString(dr["calitemid"]); 
	           		}
	           		if(calitemname_isexist)
	           		{
						model.calitemname = Convert.ToString(dr["calitemname"]); 
	           		}
	           		if(calitemnamelistdata_isexist)
	           		{
						model.calitemnamelistdata = Convert.ToString(dr["calitemnamelistdata"]); 
	           		}
	           		if(rationrow_isexist)
	           		{
					    if (dr["rationrow"] == DBNull.Value) model.rationrow = 0;
					    else model.rationrow = Convert.ToInt32(dr["rationrow"]);
	           		}
	           		if(decode_isexist)
	           		{
						model.decode = Convert.ToString(dr["decode"]); 
	           		}
	           		if(dename_isexist)
	           		{
						model.dename = Convert.ToString(dr["dename"]); 
	           		}
	           		if(unit_isexist)
	           		{
						model.unit = Convert.ToString(dr["unit"]); 
	           		}
	           		if(unitlistdata_isexist)
	           		{
						model.unitlistdata = Convert.ToString(dr["unitlistdata"]); 
	           		}
	           		if(quantity_isexist)
	           		{
						model.quantity = Convert.ToString(dr["quantity"]); 
	           		}
	           		if(transformula_isexist)
	           		{
						model.transformula = Convert.ToString(dr["transformula"]); 
	           		}
	           		if(positions_isexist)
	           		{
						model.positions = Convert.ToString(dr["positions"]); 
	           		}
	           		if(qdid_isexist)
	           		{
						model.qdid = Convert.ToString(dr["qdid"]); 
	           		}
	           		if(qdname_isexist)
	           		{
						model.qdname = Convert.ToString(dr["qdname"]); 
	           		}
	           		if(qdcode_isexist)
	           		{
						model.qdcode = Convert.ToString(dr["qdcode"]); 
	           		}
	           		if(qdunit_isexist)
	           		{
						model.qdunit = Convert.ToString(dr["qdunit"]); 
	           		}
	           		if(qdunitlistdata_isexist)
	           		{
						model.qdunitlistdata = Convert.ToString(dr["qdunitlistdata"]); 
	           		}
	           		if(mainmode_isexist)
	           		{
						model.mainmode = Convert.ToString(dr["mainmode"]); 
	           		}
	           		if(mainmodelistdata_isexist)
	           		{
						model.mainmodelistdata = Convert.ToString(dr["mainmodelistdata"]); 
	           		}
	           		if(itemcharacter_isexist)
	           		{
					    if (dr["itemcharacter"] == DBNull.Value) model.itemcharacter = null;
					    else model.itemcharacter = (byte[])dr["itemcharacter"];
	           		}
	           		if(variable_isexist)
	           		{
						model.variable = Convert.ToString(dr["variable"]); 
	           		}
	           		list.Add(model);
	           }
	       	}
	    }
	    catch (Exception ex)
	    {
	    	throw ex;
	    }
	    return list;
	}
	#region 用法示例，重新写没有Sql
	/// <summary>
	/// Reads one page of rows together with their joined name and xmtz values. For limitNum 20 and
	/// offsetNum 40, the query skips 40 rows and returns up to the next 20. Both numbers are
	/// written into the SQL text, so the parameter array is empty.
	/// </summary>
	public List<Modeleditotheritem> Get(int limitNum, int offsetNum)
	{
            // When mainmode is 1 the qd columns are returned; for any other value, decode, dename
            // and unit come back under the qd names, so callers read one set of fields either way.
            // The xmtz left join keeps rows that have no feature entry. IFNULL prefers the name
            // from editotheritem_calitemName whose id equals E.calitemname, and falls back to the
            // stored value when there is no such row.
            string sql = $@"SELECT E.id,
                                   floorid,
                                   calitemid,
                                   mainmode,
                                   CASE mainmode WHEN 1 THEN qdid ELSE decode END AS qdid,
                                   CASE mainmode WHEN 1 THEN qdname ELSE dename END AS qdname,
                                   CASE mainmode WHEN 1 THEN qdunit ELSE unit END qdunit,
                                   quantity,
                                   X.xmtz,
                                   IFNULL(EC.calitemname,E.Calitemname) as Calitemname       
                              FROM editotheritem E
                                   LEFT JOIN
                                   editotheritem_xmtz X ON E.id = X.id
                                   LEFT JOIN
                                   editotheritem_calitemName EC ON E.calitemname = EC.id Limit {limitNum} Offset {offsetNum}";
            DbParameter[] pararArr = { };
            using (DbDataReader dr = ExecuteDataReader(sql, pararArr))
            {
                // The result has only ten columns and includes xmtz, so it is mapped by
                // ToCustomEntity rather than ToEntity.
                return ToCustomEntity(dr);
            }
        }

        public List<Modeleditotheritem> ToCustomEntity(DbDataReader dr)
        {
            List<Modeleditotheritem> list = new List<Modeleditotheritem>();
            try
            {
                if (dr != null && dr.HasRows)
                {
                    // Checks only the columns the paged query can return. qdcode is not in that
                    // select, so its flag is false there and qdcode stays as the new model has it.
                    bool id_isexist = IsExistColumn(dr, "id");
                    bool floorid_isexist = IsExistColumn(dr, "floorid");
                    bool calitemid_isexist = IsExistColumn(dr, "calitemid");
                    bool calitemname_isexist = IsExistColumn(dr, "calitemname");
                    bool quantity_isexist = IsExistColumn(dr, "quantity");
                    bool qdid_isexist = IsExistColumn(dr, "qdid");
                    bool qdname_isexist = IsExistColumn(dr, "qdname");
                    bool qdcode_isexist = IsExistColumn(dr, "qdcode");
                    bool qdunit_isexist = IsExistColumn(dr, "qdunit");
                    bool mainmode_isexist = IsExistColumn(dr, "mainmode");
                    bool xmtz_isexist = IsExistColumn(dr, "xmtz");

                    while (dr.Read())
                    {
                        Modeleditotheritem model = new Modeleditotheritem();
                        if (id_isexist)
                        {
                            if (dr["id"] == DBNull.Value) model.id = 0;
                            else model.id = Convert.ToInt32(dr["id"]);
                        }
                        if (floorid_isexist)
                        {
                            if (dr["floorid"] == DBNull.Value) model.floorid = 0;
                            else model.floorid = Convert.ToInt32(dr["floorid"]);
                        }
                        if (calitemid_isexist)
                        {
                            model.calitemid = Convert.ToString(dr["calitemid"]);
                        }
                        if (calitemname_isexist)
                        {
                            model.calitemname = Convert.ToString(dr["calitemname"]);
                        }
                        if (quantity_isexist)
                        {
                            model.quantity = Convert.ToString(dr["quantity"]);
                        }
                        if (qdid_isexist)
                        {
                            model.qdid = Convert.ToString(dr["qdid"]);
                        }
                        if (qdname_isexist)
                        {
                            model.qdname = Convert.ToString(dr["qdname"]);
                        }
                        if (qdcode_isexist)
                        {
                            model.qdcode = Convert.ToString(dr["qdcode"]);
                        }
                        if (qdunit_isexist)
                        {
                            model.qdunit = Convert.ToString(dr["qdunit"]);
                        }
                        if (mainmode_isexist)
                        {
                            // mainmode is copied as text, so a stored 1 arrives as "1".
                            model.mainmode = Convert.ToString(dr["mainmode"]);
                        }
                        if (xmtz_isexist)
                        {
                            // The joined xmtz value goes into ItemFeature. When there is no
                            // matching join row it is DBNull, which becomes an empty string.
                            model.ItemFeature = Convert.ToString(dr["xmtz"]);
                        }

                        list.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }


        /// <summary>
        /// Returns the editotheritem items that have no current, undeleted Flag 4 record in
        /// EntityQuantityDetail for the given subproject. The rows are mapped through
        /// ToEntity(DataSet), so xmtz reaches ItemFeature. The caller supplies and owns the
        /// connection.
        /// </summary>
        public List<Modeleditotheritem> GetAddEditItem(DbConnection conn, int subProjectSeq)
        {
            // For each recordSeq with Flag 4 in this subproject, the inner query finds the highest
            // rev. Joining back on recordSeq and rev with DELREV 0 gives the ObjIds to exclude.
            // The left join plus "r1.objid IS NULL" then drops every item whose id appears there.
            // Example: recordSeq 7 has revs 1, 2 and 3, and rev 3 has ObjId 12 and DELREV 0, so
            // item 12 is left out. If rev 3 had a nonzero DELREV, record 7 would exclude nothing.
            string sql = $@"SELECT E.id,
                                               floorid,
                                               calitemid,
                                               mainmode,
                                               CASE mainmode WHEN 1 THEN qdid ELSE decode END AS qdid,
                                               CASE mainmode WHEN 1 THEN qdname ELSE dename END AS qdname,
                                               CASE mainmode WHEN 1 THEN qdunit ELSE unit END qdunit,
                                               quantity,
                                               X.xmtz,
                                               IFNULL(EC.calitemname, E.Calitemname) AS Calitemname
                                          FROM editotheritem E
                                               LEFT JOIN
                                               editotheritem_xmtz X ON E.id = X.id
                                               LEFT JOIN
                                               (
                                                   SELECT ObjId
                                                     FROM EntityQuantityDetail AS a
                                                          INNER JOIN
                                                          (
                                                              SELECT recordSeq,
                                                                     max(rev) AS rev
                                                                FROM EntityQuantityDetail
                                                               WHERE Flag = 4 AND 
                                                                     SubProjectSeq = {subProjectSeq}
                                                               GROUP BY recordSeq
                                                          )
                                                          AS p ON a.recordseq = p.recordseq AND 
                                                                  a.rev = p.rev AND 
                                                                  A.DELREV = 0
                                               )
                                               AS r1 ON e.id = r1.objid
                                               LEFT JOIN
                                               editotheritem_calitemName EC ON E.calitemname = EC.id
                                         WHERE r1.objid IS NULL;";
            // ExecuteDataSet runs on the passed connection with no parameters, because
            // subProjectSeq is written into the text. Mapping happens on the filled DataSet after
            // the query finishes.
            DataSet ds = _dbHelper.ExecuteDataSet(conn, System.Data.CommandType.Text, sql, new DbParameter[] { });
            return ToEntity(ds);
        }
        #endregion
}
}
