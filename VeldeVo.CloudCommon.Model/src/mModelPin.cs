/*
 * Holds the head record of an annotation pinned to a model: project, sub-project and node keys,
 * floor name and id, component id and handle, author, time, flags and a JSON position string,
 * keyed by MPID. mModelPinExt extends it with a PinInfos list of mModelPinInfo detail rows, which
 * carry this MPID as their own MPID. ToObject builds a target through its public parameterless
 * constructor and fills it with BaseLib.ToObject. ToExt makes an mModelPinExt that way and lets an
 * optional callback finish it, for example by loading PinInfos.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：NT数据模型批注主表
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelPin
    {
    	#region prop
    	/// <summary>
    	/// Nullable fields stay null until assigned. The class is [Serializable], and the Ext
    	/// subclass repeats the attribute because it is not inherited. Without it, serializing an
    	/// mModelPinExt fails.
    	/// </summary>
    	private Nullable<Int32> _MPID;
    	private Nullable<Guid> _FK_SubProjectId;
    	private Nullable<Guid> _FK_NodeId;
    	private String _FloorName;
    	private Nullable<Int32> _ComponentId;
    	private String _AddUser;
    	private Nullable<DateTime> _AddTime;
    	private Nullable<Int32> _IsEnable;
    	private Nullable<Guid> _UserID;
    	private Nullable<Int32> _IsDependentComponent;
    	private String _PositionJson;
    	private Nullable<Guid> _FK_ProjectId;
    	private String _Handle;
    	private Nullable<Int32> _NodeOrderId;
    	private Nullable<Int32> _FloorId;
    	/// <summary>
    	/// 表ID
    	/// </summary>
    	public Nullable<Int32> MPID
    	{
    		set { _MPID = value; }
    		get { return _MPID; }
    		
    	}
    	/// <summary>
    	/// 外键，所属工程标识
    	/// </summary>
    	public Nullable<Guid> FK_SubProjectId
    	{
    		set { _FK_SubProjectId = value; }
    		get { return _FK_SubProjectId; }
    		
    	}
    	/// <summary>
    	/// 外键，构件ID标识
    	/// </summary>
    	public Nullable<Guid> FK_NodeId
    	{
    		set { _FK_NodeId = value; }
    		get { return _FK_NodeId; }
    		
    	}
    	/// <summary>
    	/// 楼层信息
    	/// </summary>
    	public String FloorName
    	{
    		// FloorName and FloorId are separate fields, and neither is derived from the other
    		// here.
    		set { _FloorName = value; }
    		get { return _FloorName; }
    		
    	}
    	/// <summary>
    	/// 构件ID
    	/// </summary>
    	public Nullable<Int32> ComponentId
    	{
    		set { _ComponentId = value; }
    		get { return _ComponentId; }
    		
    	}
    	/// <summary>
    	/// 添加批注的用户
    	/// </summary>
    	public String AddUser
    	{
    		set { _AddUser = value; }
    		get { return _AddUser; }
    		
    	}
    	/// <summary>
    	/// 添加批注的时间
    	/// </summary>
    	public Nullable<DateTime> AddTime
    	{
    		set { _AddTime = value; }
    		get { return _AddTime; }
    		
    	}
    	/// <summary>
    	/// 是否有效
    	/// </summary>
    	public Nullable<Int32> IsEnable
    	{
    		// A flag held as a nullable Int32, so 0, 1, any other number and null can all be
    		// stored. Readers must decide how to treat values other than 0 and 1.
    		set { _IsEnable = value; }
    		get { return _IsEnable; }
    		
    	}
    	/// <summary>
    	/// 添加批注的用户的用户ID
    	/// </summary>
    	public Nullable<Guid> UserID
    	{
    		set { _UserID = value; }
    		get { return _UserID; }
    		
    	}
    	/// <summary>
    	/// 是否为组装件关联构件
    	/// </summary>
    	public Nullable<Int32> IsDependentComponent
    	{
    		// Same Int32 flag pattern as IsEnable, with no range check.
    		set { _IsDependentComponent = value; }
    		get { return _IsDependentComponent; }
    		
    	}
    	/// <summary>
    	/// 挂载位置，包括关联构件内位置以及批注挂载位置
    	/// </summary>
    	public String PositionJson
    	{
    		// Stored as raw text; this class neither parses nor validates the JSON.
    		set { _PositionJson = value; }
    		get { return _PositionJson; }
    		
    	}
    	/// <summary>
    	/// 外键，申报工程标识
    	/// </summary>
    	public Nullable<Guid> FK_ProjectId
    	{
    		set { _FK_ProjectId = value; }
    		get { return _FK_ProjectId; }
    		
    	}
    	/// <summary>
    	/// 构件句柄
    	/// </summary>
    	public String Handle
    	{
    		set { _Handle = value; }
    		get { return _Handle; }
    		
    	}
    	/// <summary>
    	/// 构件顺序
    	/// </summary>
    	public Nullable<Int32> NodeOrderId
    	{
    		set { _NodeOrderId = value; }
    		get { return _NodeOrderId; }
    		
    	}
    	/// <summary>
    	/// 楼层Id
    	/// </summary>
    	public Nullable<Int32> FloorId
    	{
    		set { _FloorId = value; }
    		get { return _FloorId; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>NT数据模型批注主表</returns>
    	public mModelPin GetBase()
    	{
    		// Returns this instance, not a copy. On an mModelPinExt it is the same object typed as
    		// the base.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// If toObjType has no public parameterless constructor, GetConstructor gives null and
    		// the Invoke below throws NullReferenceException.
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
    		// T and toObjType can disagree; ToExt keeps them equal by passing
    		// typeof(mModelPinExt).
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// InvalidCastException is thrown when the built object cannot be cast to T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mModelPinExt ToExt(Action<List<mModelPinExt>> doModelExtMethod)
    	{
    		// The new mModelPinExt starts with PinInfos unset. The callback receiving this list is
    		// the place to fill it.
    		var list = new List<mModelPinExt>();
    		list.Add(this.ToObject<mModelPinExt>(typeof(mModelPinExt)));
    		// A null callback returns the bare copy, with PinInfos still null.
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Index 0 is read after the callback, so a replaced element is returned. An emptied
    		// list throws ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：NT数据模型批注主表模型扩展
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelPinExt : mModelPin
    {
    	#region prop
    	///<summary>
    	///批注子表
    	///</summary>
    	public List<mModelPinInfo> PinInfos { get; set; }
    	#endregion prop
    }
}
