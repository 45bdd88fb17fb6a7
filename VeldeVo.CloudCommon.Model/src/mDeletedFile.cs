/*
 * Holds one record of a stored file that was put aside as discarded: its storage bucket and key,
 * who logged it and when, and the file's own id, size, name, upload time and uploader.
 * mDeletedFileExt derives from it and adds no members. ToObject builds an instance of a requested
 * type through that type's public parameterless constructor, then hands both objects to
 * BaseLib.ToObject to fill it. ToExt uses the generic overload to make an mDeletedFileExt, lets an
 * optional callback work on it inside a one-item list, and returns whatever sits at index 0
 * afterwards.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：数据模型文件被歌舞表，存储转储时被动回收的文件
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mDeletedFile
    {
    	#region prop
    	/// <summary>
    	/// Value-type fields are wrapped in Nullable, so null can mean "never set" as distinct from
    	/// 0 or DateTime.MinValue. Because the class is [Serializable], field-based formatters
    	/// write these private names, so renaming a field changes the serialized shape.
    	/// </summary>
    	private Nullable<Int32> _DeletedFileID;
    	private String _FileBucket;
    	private String _FileKey;
    	private Nullable<DateTime> _AddTime;
    	private String _AddUser;
    	private Nullable<Guid> _FileID;
    	private Nullable<Int64> _FileSize;
    	private Nullable<DateTime> _FileAddTime;
    	private String _FileName;
    	private String _FileAddUser;
    	/// <summary>
    	/// 文件丢弃ID
    	/// </summary>
    	public Nullable<Int32> DeletedFileID
    	{
    		set { _DeletedFileID = value; }
    		get { return _DeletedFileID; }
    		
    	}
    	/// <summary>
    	/// 文件存放空间
    	/// </summary>
    	public String FileBucket
    	{
    		set { _FileBucket = value; }
    		get { return _FileBucket; }
    		
    	}
    	/// <summary>
    	/// 文件Key，文件存放地址
    	/// </summary>
    	public String FileKey
    	{
    		set { _FileKey = value; }
    		get { return _FileKey; }
    		
    	}
    	/// <summary>
    	/// 记录时间
    	/// </summary>
    	public Nullable<DateTime> AddTime
    	{
    		set { _AddTime = value; }
    		get { return _AddTime; }
    		
    	}
    	/// <summary>
    	/// 记录人
    	/// </summary>
    	public String AddUser
    	{
    		set { _AddUser = value; }
    		get { return _AddUser; }
    		
    	}
    	/// <summary>
    	/// 文件ID
    	/// </summary>
    	public Nullable<Guid> FileID
    	{
    		set { _FileID = value; }
    		get { return _FileID; }
    		
    	}
    	/// <summary>
    	/// 文件大小
    	/// </summary>
    	public Nullable<Int64> FileSize
    	{
    		set { _FileSize = value; }
    		get { return _FileSize; }
    		
    	}
    	/// <summary>
    	/// 文件上传时间
    	/// </summary>
    	public Nullable<DateTime> FileAddTime
    	{
    		set { _FileAddTime = value; }
    		get { return _FileAddTime; }
    		
    	}
    	/// <summary>
    	/// 文件名称
    	/// </summary>
    	public String FileName
    	{
    		set { _FileName = value; }
    		get { return _FileName; }
    		
    	}
    	/// <summary>
    	/// 文件上传用户
    	/// </summary>
    	public String FileAddUser
    	{
    		set { _FileAddUser = value; }
    		get { return _FileAddUser; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>数据模型文件被歌舞表，存储转储时被动回收的文件</returns>
    	public mDeletedFile GetBase()
    	{
    		// Returns this same instance, not a copy. Called on an mDeletedFileExt, it hands back
    		// that same object typed as the base.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// GetConstructor returns null when toObjType has no public parameterless constructor,
    		// and the Invoke on the next line then throws NullReferenceException. A null toObjType
    		// throws before that.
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
    		// toObjType and T are independent: toObjType decides what gets built and T only drives
    		// the cast. ToExt passes typeof(T) so the two agree.
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// Throws InvalidCastException when the built object is not a T. For example, toObjType
    		// = typeof(mDeletedFile) with T = mDeletedFileExt builds a base object that cannot be
    		// cast down.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mDeletedFileExt ToExt(Action<List<mDeletedFileExt>> doModelExtMethod)
    	{
    		// The single copy goes into a list so that a callback written for lists can adjust the
    		// item in place or replace it.
    		var list = new List<mDeletedFileExt>();
    		list.Add(this.ToObject<mDeletedFileExt>(typeof(mDeletedFileExt)));
    		// With a null callback the plain copy is returned unchanged.
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Index 0 is read after the callback runs, so an element the callback put there is
    		// what comes back. A callback that empties the list makes this throw
    		// ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：数据模型文件被歌舞表模型扩展
    ///创建时间：2020-08-10 12:50:39
    ///</summary>
    [Serializable]
    public class mDeletedFileExt : mDeletedFile
    {
    	#region prop
    	#endregion prop
    }
}
