/*
 * Holds one detail row of a model annotation: a description, a position, a numeric type, a time
 * and eight photo-id slots, keyed by MIID and linked to the head row through MPID.
 * mModelPinInfoExt derives from it with no extra members. ToObject constructs a target through its
 * public parameterless constructor and fills it with BaseLib.ToObject. ToExt builds an
 * mModelPinInfoExt copy, offers it to an optional callback in a one-item list, and returns the
 * first element.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：NT数据模型批注子表
    ///创建时间：2020-08-10 12:50:38
    ///</summary>
    [Serializable]
    public class mModelPinInfo
    {
    	#region prop
    	/// <summary>
    	/// Nullable fields are null until set. As a [Serializable] class, its private field names
    	/// are what field-based formatters write.
    	/// </summary>
    	private Nullable<Int32> _MIID;
    	private Nullable<Int32> _MPID;
    	private String _Description;
    	private String _Position;
    	private Nullable<Int32> _Type;
    	private Nullable<DateTime> _AddTime;
    	private String _PhotoFileId1;
    	private String _PhotoFileId2;
    	private String _PhotoFileId3;
    	private String _PhotoFileId4;
    	private String _PhotoFileId5;
    	private String _PhotoFileId6;
    	private String _PhotoFileId7;
    	private String _PhotoFileId8;
    	/// <summary>
    	/// 批注子表的ID
    	/// </summary>
    	public Nullable<Int32> MIID
    	{
    		set { _MIID = value; }
    		get { return _MIID; }
    		
    	}
    	/// <summary>
    	/// 外键，对应批注主表MPID
    	/// </summary>
    	public Nullable<Int32> MPID
    	{
    		set { _MPID = value; }
    		get { return _MPID; }
    		
    	}
    	/// <summary>
    	/// 批注信息描述
    	/// </summary>
    	public String Description
    	{
    		set { _Description = value; }
    		get { return _Description; }
    		
    	}
    	/// <summary>
    	/// 批注位置
    	/// </summary>
    	public String Position
    	{
    		set { _Position = value; }
    		get { return _Position; }
    		
    	}
    	/// <summary>
    	/// 批注类型，0是文字描述，1是上传照片形式
    	/// </summary>
    	public Nullable<Int32> Type
    	{
    		// The setter accepts any Int32 or null, so values other than the two listed in the
    		// summary can still be stored.
    		set { _Type = value; }
    		get { return _Type; }
    		
    	}
    	/// <summary>
    	/// 添加批注信息的时间
    	/// </summary>
    	public Nullable<DateTime> AddTime
    	{
    		set { _AddTime = value; }
    		get { return _AddTime; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId1
    	{
    		// Each of the eight slots is its own string, and any one may hold several ids joined
    		// by '#'. Splitting, counting and ordering photos across slots is left to callers.
    		set { _PhotoFileId1 = value; }
    		get { return _PhotoFileId1; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId2
    	{
    		set { _PhotoFileId2 = value; }
    		get { return _PhotoFileId2; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId3
    	{
    		set { _PhotoFileId3 = value; }
    		get { return _PhotoFileId3; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId4
    	{
    		set { _PhotoFileId4 = value; }
    		get { return _PhotoFileId4; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId5
    	{
    		set { _PhotoFileId5 = value; }
    		get { return _PhotoFileId5; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId6
    	{
    		set { _PhotoFileId6 = value; }
    		get { return _PhotoFileId6; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId7
    	{
    		set { _PhotoFileId7 = value; }
    		get { return _PhotoFileId7; }
    		
    	}
    	/// <summary>
    	/// 照片ID集合，不同照片使用#进行分隔
    	/// </summary>
    	public String PhotoFileId8
    	{
    		set { _PhotoFileId8 = value; }
    		get { return _PhotoFileId8; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>NT数据模型批注子表</returns>
    	public mModelPinInfo GetBase()
    	{
    		// Returns this object itself, not a copy.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// The name is fully qualified because inside this class the simple name Type binds to
    		// the Type property, a nullable int, so Type.EmptyTypes would not compile. In the
    		// parameter list, Type is read as a type name, so it still means System.Type. A null
    		// constructor result makes the next line throw NullReferenceException.
    		var ci = toObjType.GetConstructor(System.Type.EmptyTypes);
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
    		// System.Type is spelled out here for the same reason. toObjType picks the built type;
    		// T only picks the cast.
    		var ci = toObjType.GetConstructor(System.Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// Throws InvalidCastException if the constructed object is not a T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mModelPinInfoExt ToExt(Action<List<mModelPinInfoExt>> doModelExtMethod)
    	{
    		// A one-item list lets the list-based callback adjust or replace the copy.
    		var list = new List<mModelPinInfoExt>();
    		list.Add(this.ToObject<mModelPinInfoExt>(typeof(mModelPinInfoExt)));
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Returns index 0 after the callback. An empty list at this point throws
    		// ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：NT数据模型批注子表模型扩展
    ///创建时间：2020-08-10 12:50:38
    ///</summary>
    [Serializable]
    public class mModelPinInfoExt : mModelPinInfo
    {
    	#region prop
    	#endregion prop
    }
}
