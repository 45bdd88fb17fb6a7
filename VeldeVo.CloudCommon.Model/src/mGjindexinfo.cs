/*
 * Records that a component belongs to a model file: a file id, the component's id and comid, its
 * type, its floor and a handle string, keyed by a 64-bit infoid. mGjindexinfoExt derives from it
 * with no extra members. ToObject constructs a target through its public parameterless constructor
 * and fills it with BaseLib.ToObject. ToExt uses the generic overload to produce an
 * mGjindexinfoExt and lets an optional callback work on it before returning it.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：项目-构件关系列表
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mGjindexinfo
    {
    	#region prop
    	/// <summary>
    	/// infoid is Int64 while the other ids are Int32. Null in any nullable field means it was
    	/// never assigned.
    	/// </summary>
    	private Nullable<Int64> _infoid;
    	private Nullable<Guid> _fileid;
    	private Nullable<Int32> _id;
    	private Nullable<Int32> _comid;
    	private Nullable<Int32> _comtype;
    	private Nullable<Int32> _floorid;
    	private String _handle;
    	/// <summary>
    	/// 项目-构件关系id
    	/// </summary>
    	public Nullable<Int64> infoid
    	{
    		set { _infoid = value; }
    		get { return _infoid; }
    		
    	}
    	/// <summary>
    	/// 文件ID
    	/// </summary>
    	public Nullable<Guid> fileid
    	{
    		set { _fileid = value; }
    		get { return _fileid; }
    		
    	}
    	/// <summary>
    	/// 构件id，与ComID相同
    	/// </summary>
    	public Nullable<Int32> id
    	{
    		// The summary says this equals comid, but the two have separate fields, and setting
    		// one never updates the other.
    		set { _id = value; }
    		get { return _id; }
    		
    	}
    	/// <summary>
    	/// 构建ID，与ComID相同
    	/// </summary>
    	public Nullable<Int32> comid
    	{
    		set { _comid = value; }
    		get { return _comid; }
    		
    	}
    	/// <summary>
    	/// 构建类型
    	/// </summary>
    	public Nullable<Int32> comtype
    	{
    		set { _comtype = value; }
    		get { return _comtype; }
    		
    	}
    	/// <summary>
    	/// 构建所在楼层ID
    	/// </summary>
    	public Nullable<Int32> floorid
    	{
    		set { _floorid = value; }
    		get { return _floorid; }
    		
    	}
    	/// <summary>
    	/// 构建句柄
    	/// </summary>
    	public String handle
    	{
    		set { _handle = value; }
    		get { return _handle; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>项目-构件关系列表</returns>
    	public mGjindexinfo GetBase()
    	{
    		// Returns the same reference, so changes through it affect this object.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// Throws NullReferenceException at Invoke when toObjType lacks a public parameterless
    		// constructor, because GetConstructor then returns null.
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
    		// T and toObjType are not tied together. Only the cast on the return line checks that
    		// they fit.
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// InvalidCastException here means the object built from toObjType is not a T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mGjindexinfoExt ToExt(Action<List<mGjindexinfoExt>> doModelExtMethod)
    	{
    		// Wrapping the copy in a one-item list lets a list-based callback fill or replace it.
    		var list = new List<mGjindexinfoExt>();
    		list.Add(this.ToObject<mGjindexinfoExt>(typeof(mGjindexinfoExt)));
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Returns whatever is at index 0 after the callback. An emptied list throws
    		// ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：项目-构件关系列表模型扩展
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mGjindexinfoExt : mGjindexinfo
    {
    	#region prop
    	#endregion prop
    }
}
