/*
 * Links a model being worked on to a model it reuses: each side has a model guid string, a
 * software id and a revision, plus the user and time of the link, keyed by ID. mModelReuseExt
 * derives from it without extra members. ToObject constructs a target through its public
 * parameterless constructor and fills it with BaseLib.ToObject. ToExt produces an mModelReuseExt
 * copy and runs an optional callback on it before returning it.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：数据模型复用关联表
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelReuse
    {
    	#region prop
    	/// <summary>
    	/// The Operate* and Reuse* fields mirror each other as two sides of one link. Nothing here
    	/// checks that both sides are filled.
    	/// </summary>
    	private Nullable<Int32> _ID;
    	private String _OperateModelGuid;
    	private Nullable<Int32> _OperateSoftId;
    	private Nullable<Int32> _OperateRevision;
    	private String _ReuseModelGuid;
    	private Nullable<Int32> _ReuseSoftId;
    	private Nullable<Int32> _ReuseRevision;
    	private String _UserId;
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
    	/// 操作对应检索ID
    	/// </summary>
    	public String OperateModelGuid
    	{
    		// Guids are held as strings here, so no format check applies on set.
    		set { _OperateModelGuid = value; }
    		get { return _OperateModelGuid; }
    		
    	}
    	/// <summary>
    	/// 操作软件
    	/// </summary>
    	public Nullable<Int32> OperateSoftId
    	{
    		set { _OperateSoftId = value; }
    		get { return _OperateSoftId; }
    		
    	}
    	/// <summary>
    	/// 操作版本
    	/// </summary>
    	public Nullable<Int32> OperateRevision
    	{
    		set { _OperateRevision = value; }
    		get { return _OperateRevision; }
    		
    	}
    	/// <summary>
    	/// 复用模型guid
    	/// </summary>
    	public String ReuseModelGuid
    	{
    		set { _ReuseModelGuid = value; }
    		get { return _ReuseModelGuid; }
    		
    	}
    	/// <summary>
    	/// 复用软件
    	/// </summary>
    	public Nullable<Int32> ReuseSoftId
    	{
    		set { _ReuseSoftId = value; }
    		get { return _ReuseSoftId; }
    		
    	}
    	/// <summary>
    	/// 复用模型版本
    	/// </summary>
    	public Nullable<Int32> ReuseRevision
    	{
    		set { _ReuseRevision = value; }
    		get { return _ReuseRevision; }
    		
    	}
    	/// <summary>
    	/// 当前连接用户
    	/// </summary>
    	public String UserId
    	{
    		// UserId is a String in this class, unlike the Nullable Guid user ids in other models
    		// of this namespace.
    		set { _UserId = value; }
    		get { return _UserId; }
    		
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
    	/// <returns>数据模型复用关联表</returns>
    	public mModelReuse GetBase()
    	{
    		// Returns the same reference, not a copy.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// If toObjType has no public parameterless constructor, GetConstructor returns null
    		// and the next line throws NullReferenceException.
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
    		// toObjType and T are separate inputs; only the cast ties them together.
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// InvalidCastException results when the object is not a T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mModelReuseExt ToExt(Action<List<mModelReuseExt>> doModelExtMethod)
    	{
    		// The list wrapper exists so the callback can work on the copy.
    		var list = new List<mModelReuseExt>();
    		list.Add(this.ToObject<mModelReuseExt>(typeof(mModelReuseExt)));
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Reads index 0 after the callback, which throws ArgumentOutOfRangeException if the
    		// list was emptied.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：数据模型复用关联表模型扩展
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelReuseExt : mModelReuse
    {
    	#region prop
    	#endregion prop
    }
}
