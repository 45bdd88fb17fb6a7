/*
 * Describes one QR code attached to a model: project, sub-project, node and file keys, a text
 * model id, the creating user and time, an enable flag, position JSON, type, app id, memo,
 * password and expiry, keyed by QRCodeID. mModelQRCodeExt derives from it without new members.
 * ToObject creates a target through its public parameterless constructor and fills it with
 * BaseLib.ToObject. ToExt makes an mModelQRCodeExt copy that an optional callback can change
 * before it is returned.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：NT数据模型二维码
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelQRCode
    {
    	#region prop
    	/// <summary>
    	/// Value-type fields are Nullable, so each can be absent. Being [Serializable], the class's
    	/// private field names matter to field-based formatters.
    	/// </summary>
    	private Nullable<Int32> _QRCodeID;
    	private Nullable<Guid> _ProjectId;
    	private Nullable<Guid> _SubProjectId;
    	private Nullable<Guid> _NodeId;
    	private String _ModelId;
    	private String _AddUser;
    	private Nullable<DateTime> _AddTime;
    	private Nullable<Guid> _UserID;
    	private Nullable<Int32> _IsEnable;
    	private String _PositionJson;
    	private Nullable<Int32> _QRCodeType;
    	private Nullable<Int32> _AppId;
    	private String _Memo;
    	private String _PassWord;
    	private Nullable<DateTime> _ExpiredDate;
    	private Nullable<Guid> _FileId;
    	/// <summary>
    	/// QRCodeID
    	/// </summary>
    	public Nullable<Int32> QRCodeID
    	{
    		set { _QRCodeID = value; }
    		get { return _QRCodeID; }
    		
    	}
    	/// <summary>
    	/// 项目ID
    	/// </summary>
    	public Nullable<Guid> ProjectId
    	{
    		set { _ProjectId = value; }
    		get { return _ProjectId; }
    		
    	}
    	/// <summary>
    	/// 单体ID
    	/// </summary>
    	public Nullable<Guid> SubProjectId
    	{
    		set { _SubProjectId = value; }
    		get { return _SubProjectId; }
    		
    	}
    	/// <summary>
    	/// 构件ID
    	/// </summary>
    	public Nullable<Guid> NodeId
    	{
    		set { _NodeId = value; }
    		get { return _NodeId; }
    		
    	}
    	/// <summary>
    	/// 模型ID
    	/// </summary>
    	public String ModelId
    	{
    		// ModelId is a String while the other ids here are Nullable Guid, so no Guid format is
    		// enforced.
    		set { _ModelId = value; }
    		get { return _ModelId; }
    		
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
    	/// 添加记录的时间
    	/// </summary>
    	public Nullable<DateTime> AddTime
    	{
    		set { _AddTime = value; }
    		get { return _AddTime; }
    		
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
    	/// 是否有效
    	/// </summary>
    	public Nullable<Int32> IsEnable
    	{
    		// Stored as a nullable Int32, so any number or null is accepted.
    		set { _IsEnable = value; }
    		get { return _IsEnable; }
    		
    	}
    	/// <summary>
    	/// 位置信息
    	/// </summary>
    	public String PositionJson
    	{
    		set { _PositionJson = value; }
    		get { return _PositionJson; }
    		
    	}
    	/// <summary>
    	/// 二维码类型
    	/// </summary>
    	public Nullable<Int32> QRCodeType
    	{
    		set { _QRCodeType = value; }
    		get { return _QRCodeType; }
    		
    	}
    	/// <summary>
    	/// 应用ID
    	/// </summary>
    	public Nullable<Int32> AppId
    	{
    		set { _AppId = value; }
    		get { return _AppId; }
    		
    	}
    	/// <summary>
    	/// 备注
    	/// </summary>
    	public String Memo
    	{
    		set { _Memo = value; }
    		get { return _Memo; }
    		
    	}
    	/// <summary>
    	/// 密码
    	/// </summary>
    	public String PassWord
    	{
    		set { _PassWord = value; }
    		get { return _PassWord; }
    		
    	}
    	/// <summary>
    	/// 过期时间
    	/// </summary>
    	public Nullable<DateTime> ExpiredDate
    	{
    		// Null is allowed, and nothing in this class compares the value with the current time.
    		set { _ExpiredDate = value; }
    		get { return _ExpiredDate; }
    		
    	}
    	/// <summary>
    	/// FileId
    	/// </summary>
    	public Nullable<Guid> FileId
    	{
    		set { _FileId = value; }
    		get { return _FileId; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>NT数据模型二维码</returns>
    	public mModelQRCode GetBase()
    	{
    		// Gives back this instance, not a copy.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// Requires a public parameterless constructor on toObjType. Otherwise ci is null and
    		// Invoke throws NullReferenceException.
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
    		// The built type comes from toObjType, and T is only checked by the cast below.
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// Throws InvalidCastException when the constructed object is not a T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mModelQRCodeExt ToExt(Action<List<mModelQRCodeExt>> doModelExtMethod)
    	{
    		// A single-item list is handed to the callback so list-based code can edit the copy.
    		var list = new List<mModelQRCodeExt>();
    		list.Add(this.ToObject<mModelQRCodeExt>(typeof(mModelQRCodeExt)));
    		// When the callback is null, the copy is returned unchanged.
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Whatever occupies index 0 after the callback is returned. An emptied list throws
    		// ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：NT数据模型二维码模型扩展
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mModelQRCodeExt : mModelQRCode
    {
    	#region prop
    	#endregion prop
    }
}
