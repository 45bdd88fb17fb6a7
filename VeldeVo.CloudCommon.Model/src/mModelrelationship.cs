/*
 * Relates a stored file to a model guid with its origin and revision, and to project, sub-project,
 * node and node-revision ids, plus a model version string and a time, keyed by ID. The base class
 * implements ISerizlizeUrl. mModelrelationshipExt inherits that and lists the interface again, and
 * it adds OriginFileMd5, a string property. ToObject builds a target through its public
 * parameterless constructor and fills it with BaseLib.ToObject. ToExt creates an
 * mModelrelationshipExt copy that an optional callback can complete, for example by setting
 * OriginFileMd5.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：数据模型关系表
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelrelationship: ISerizlizeUrl
    {
    	#region prop
    	/// <summary>
    	/// Only ID, ModelOrigin, Revision and AddTime are Nullable value types; every other id here
    	/// is a plain String. Being [Serializable], the class's field names are what field-based
    	/// formatters write.
    	/// </summary>
    	private Nullable<Int32> _ID;
    	private String _FileID;
    	private String _ModelGuid;
    	private Nullable<Int32> _ModelOrigin;
    	private Nullable<Int32> _Revision;
    	private String _ProjectID;
    	private String _SubprojectID;
    	private String _NodeID;
    	private String _NodeRevisionID;
    	private String _ModelVersion;
    	private Nullable<DateTime> _AddTime;
    	/// <summary>
    	/// ID
    	/// </summary>
    	public Nullable<Int32> ID
    	{
    		set { _ID = value; }
    		get { return _ID; }
    		
    	}
    	/// <summary>
    	/// 文件ID
    	/// </summary>
    	public String FileID
    	{
    		// These ids are strings here, while similar names in other models of this namespace
    		// are Nullable Guid. A ToObject copy that matches on both name and type would not
    		// carry them across.
    		set { _FileID = value; }
    		get { return _FileID; }
    		
    	}
    	/// <summary>
    	/// 模型ID
    	/// </summary>
    	public String ModelGuid
    	{
    		set { _ModelGuid = value; }
    		get { return _ModelGuid; }
    		
    	}
    	/// <summary>
    	/// 模型来源
    	/// </summary>
    	public Nullable<Int32> ModelOrigin
    	{
    		set { _ModelOrigin = value; }
    		get { return _ModelOrigin; }
    		
    	}
    	/// <summary>
    	/// 模型版本
    	/// </summary>
    	public Nullable<Int32> Revision
    	{
    		// Revision is numeric, whereas ModelVersion below is free text. The two are stored
    		// independently.
    		set { _Revision = value; }
    		get { return _Revision; }
    		
    	}
    	/// <summary>
    	/// 工程ID
    	/// </summary>
    	public String ProjectID
    	{
    		set { _ProjectID = value; }
    		get { return _ProjectID; }
    		
    	}
    	/// <summary>
    	/// 子工程ID
    	/// </summary>
    	public String SubprojectID
    	{
    		set { _SubprojectID = value; }
    		get { return _SubprojectID; }
    		
    	}
    	/// <summary>
    	/// 节点ID
    	/// </summary>
    	public String NodeID
    	{
    		set { _NodeID = value; }
    		get { return _NodeID; }
    		
    	}
    	/// <summary>
    	/// 节点版本ID
    	/// </summary>
    	public String NodeRevisionID
    	{
    		set { _NodeRevisionID = value; }
    		get { return _NodeRevisionID; }
    		
    	}
    	/// <summary>
    	/// 检索id.后续叹为重点
    	/// </summary>
    	public String ModelVersion
    	{
    		set { _ModelVersion = value; }
    		get { return _ModelVersion; }
    		
    	}
    	/// <summary>
    	/// 添加时间
    	/// </summary>
    	public Nullable<DateTime> AddTime
    	{
    		set { _AddTime = value; }
    		get { return _AddTime; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>数据模型关系表</returns>
    	public mModelrelationship GetBase()
    	{
    		// Returns this instance itself, not a copy.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// A missing public parameterless constructor on toObjType leaves ci null, and Invoke
    		// then throws NullReferenceException.
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		return returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <typeparam name="T">对象类型</typeparam>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public T ToObject<T>(Type toObjType)
    	{
    		// T only affects the cast; the constructed type comes from toObjType.
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// Throws InvalidCastException if the built object is not a T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mModelrelationshipExt ToExt(Action<List<mModelrelationshipExt>> doModelExtMethod)
    	{
    		// The copy starts with OriginFileMd5 unset on the new instance. The callback receiving
    		// this list is where it can be filled.
    		var list = new List<mModelrelationshipExt>();
    		list.Add(this.ToObject<mModelrelationshipExt>(typeof(mModelrelationshipExt)));
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Returns the element at index 0 after the callback. A callback that clears the list
    		// makes this throw ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：数据模型关系表模型扩展
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelrelationshipExt : mModelrelationship, ISerizlizeUrl
    {
    	#region prop
    	///<summary>
    	///原始模型文件md5
    	///</summary>
    	public string OriginFileMd5 { get; set; }
    	#endregion prop
    }
}
