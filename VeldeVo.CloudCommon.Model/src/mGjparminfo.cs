/*
 * Stores one parameter of a component as a name/value pair, tagged with a numeric parameter type
 * and tied to a file id and component ids, keyed by a 64-bit infoid. mGjparminfoExt derives from
 * it without new members. ToObject makes a target through its public parameterless constructor and
 * fills it using BaseLib.ToObject. ToExt makes an mGjparminfoExt copy, offers it to an optional
 * callback in a one-item list, and returns the first element.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：构件-参数键值对
    ///创建时间：2020-08-10 12:50:38
    ///</summary>
    [Serializable]
    public class mGjparminfo
    {
    	#region prop
    	/// <summary>
    	/// Nullable numeric fields start as null. Being [Serializable], the class is written field
    	/// by field by field-based formatters, so these private names form part of that format.
    	/// </summary>
    	private Nullable<Int64> _infoid;
    	private Nullable<Guid> _fileid;
    	private Nullable<Int32> _id;
    	private Nullable<Int32> _gjid;
    	private Nullable<Int32> _parmtype;
    	private String _parmname;
    	private String _parmvalue;
    	/// <summary>
    	/// 构件参数信息id
    	/// </summary>
    	public Nullable<Int64> infoid
    	{
    		set { _infoid = value; }
    		get { return _infoid; }
    		
    	}
    	/// <summary>
    	/// 文件id
    	/// </summary>
    	public Nullable<Guid> fileid
    	{
    		set { _fileid = value; }
    		get { return _fileid; }
    		
    	}
    	/// <summary>
    	/// 构件id
    	/// </summary>
    	public Nullable<Int32> id
    	{
    		set { _id = value; }
    		get { return _id; }
    		
    	}
    	/// <summary>
    	/// 对应构件表id
    	/// </summary>
    	public Nullable<Int32> gjid
    	{
    		// Kept apart from id; nothing here keeps the two equal or checks either one.
    		set { _gjid = value; }
    		get { return _gjid; }
    		
    	}
    	/// <summary>
    	/// 构件参数类型 1stirrup--箍筋、2majorDiameter--直径
    	/// </summary>
    	public Nullable<Int32> parmtype
    	{
    		// Any Int32 or null is accepted. Nothing in this class limits the value to the two
    		// codes in the summary.
    		set { _parmtype = value; }
    		get { return _parmtype; }
    		
    	}
    	/// <summary>
    	/// 构件参数名称
    	/// </summary>
    	public String parmname
    	{
    		set { _parmname = value; }
    		get { return _parmname; }
    		
    	}
    	/// <summary>
    	/// 构件参数值
    	/// </summary>
    	public String parmvalue
    	{
    		// The value is free text whatever parmtype says, so a numeric diameter, for example,
    		// must be parsed by the reader.
    		set { _parmvalue = value; }
    		get { return _parmvalue; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>构件-参数键值对</returns>
    	public mGjparminfo GetBase()
    	{
    		// Gives back this object itself, not a copy.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// Needs a public parameterless constructor on toObjType. Without one, ci is null and
    		// the next line throws NullReferenceException.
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
    		// toObjType decides the built type and T only the cast, so mismatched arguments
    		// compile and fail at run time.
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
    	public mGjparminfoExt ToExt(Action<List<mGjparminfoExt>> doModelExtMethod)
    	{
    		// A one-item list lets a callback written for lists adjust the new copy.
    		var list = new List<mGjparminfoExt>();
    		list.Add(this.ToObject<mGjparminfoExt>(typeof(mGjparminfoExt)));
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Reads index 0 after the callback has run. If the callback removed the item, this
    		// throws ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：构件-参数键值对模型扩展
    ///创建时间：2020-08-10 12:50:38
    ///</summary>
    [Serializable]
    public class mGjparminfoExt : mGjparminfo
    {
    	#region prop
    	#endregion prop
    }
}
