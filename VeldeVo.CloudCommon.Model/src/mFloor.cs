/*
 * Carries one floor of a model file: its keys (floorid, fileid, id, showid), a name, numeric and
 * text attributes, file name, remark, areas and a sort number. mFloorExt derives from it with no
 * added members. ToObject creates a target through its public parameterless constructor and fills
 * it with BaseLib.ToObject. The generic ToObject adds a cast to the caller's type. ToExt builds an
 * mFloorExt that way, passes it to an optional callback in a one-item list, and returns the list's
 * first element.
 */
namespace VeldeVo.CloudCommon.Model
{
    using System;
    using System.Collections.Generic;
    using VeldeVo.Common;
    using VeldeVo.Common.Extension;
    
    ///<summary>
    ///说明：楼层三维图
    ///创建时间：2020-08-10 12:50:38
    ///</summary>
    [Serializable]
    public class mFloor
    {
    	#region prop
    	/// <summary>
    	/// Nullable wrappers let every numeric field stay null until set. With [Serializable],
    	/// field-based formatters write these private names, so renaming any of them changes the
    	/// serialized form.
    	/// </summary>
    	private Nullable<Int64> _floorid;
    	private Nullable<Guid> _fileid;
    	private Nullable<Int32> _id;
    	private Nullable<Int32> _showid;
    	private String _lcmc;
    	private String _lcxz;
    	private Nullable<Int32> _cs;
    	private String _cg;
    	private Nullable<Int32> _ldmbg;
    	private String _tqd;
    	private String _zdj;
    	private String _sjdj;
    	private String _filename;
    	private String _bz;
    	private String _ztjzmj;
    	private String _ytjzmj;
    	private String _jss;
    	private Nullable<Int32> _bh;
    	private Nullable<Int32> _dmj;
    	private String _tqd_qz;
    	private String _tqd_lb;
    	/// <summary>
    	/// 楼层ID
    	/// </summary>
    	public Nullable<Int64> floorid
    	{
    		set { _floorid = value; }
    		get { return _floorid; }
    		
    	}
    	/// <summary>
    	/// 模型文件ID
    	/// </summary>
    	public Nullable<Guid> fileid
    	{
    		set { _fileid = value; }
    		get { return _fileid; }
    		
    	}
    	/// <summary>
    	/// 楼层编号,从1开始对应可动构件的floor属性值
    	/// </summary>
    	public Nullable<Int32> id
    	{
    		// The setter takes any Int32, including 0 or negatives, even though the summary says
    		// numbering starts at 1. Nothing here keeps showid in step with it.
    		set { _id = value; }
    		get { return _id; }
    		
    	}
    	/// <summary>
    	/// 楼层编号，列表显示用，与id属性一一对应
    	/// </summary>
    	public Nullable<Int32> showid
    	{
    		set { _showid = value; }
    		get { return _showid; }
    		
    	}
    	/// <summary>
    	/// 楼层名称
    	/// </summary>
    	public String lcmc
    	{
    		set { _lcmc = value; }
    		get { return _lcmc; }
    		
    	}
    	/// <summary>
    	/// 楼层性质 0-2
    	/// </summary>
    	public String lcxz
    	{
    		// Held as a String despite the 0-2 range in its summary. The setter stores any text,
    		// null included, without checking it.
    		set { _lcxz = value; }
    		get { return _lcxz; }
    		
    	}
    	public Nullable<Int32> cs
    	{
    		set { _cs = value; }
    		get { return _cs; }
    		
    	}
    	public String cg
    	{
    		set { _cg = value; }
    		get { return _cg; }
    		
    	}
    	/// <summary>
    	/// 楼面模板高
    	/// </summary>
    	public Nullable<Int32> ldmbg
    	{
    		set { _ldmbg = value; }
    		get { return _ldmbg; }
    		
    	}
    	public String tqd
    	{
    		set { _tqd = value; }
    		get { return _tqd; }
    		
    	}
    	public String zdj
    	{
    		set { _zdj = value; }
    		get { return _zdj; }
    		
    	}
    	public String sjdj
    	{
    		set { _sjdj = value; }
    		get { return _sjdj; }
    		
    	}
    	/// <summary>
    	/// 文件名称
    	/// </summary>
    	public String filename
    	{
    		set { _filename = value; }
    		get { return _filename; }
    		
    	}
    	/// <summary>
    	/// 备注
    	/// </summary>
    	public String bz
    	{
    		set { _bz = value; }
    		get { return _bz; }
    		
    	}
    	/// <summary>
    	/// 主体结构面积
    	/// </summary>
    	public String ztjzmj
    	{
    		// Areas are kept as text, so summing or comparing them needs parsing by the caller.
    		// This class does no conversion or unit handling.
    		set { _ztjzmj = value; }
    		get { return _ztjzmj; }
    		
    	}
    	/// <summary>
    	/// 围护及内隔墙面积
    	/// </summary>
    	public String ytjzmj
    	{
    		set { _ytjzmj = value; }
    		get { return _ytjzmj; }
    		
    	}
    	public String jss
    	{
    		set { _jss = value; }
    		get { return _jss; }
    		
    	}
    	/// <summary>
    	/// 排序保存用
    	/// </summary>
    	public Nullable<Int32> bh
    	{
    		// A sort key that may be null, so code that orders by it must decide where null values
    		// land.
    		set { _bh = value; }
    		get { return _bh; }
    		
    	}
    	public Nullable<Int32> dmj
    	{
    		set { _dmj = value; }
    		get { return _dmj; }
    		
    	}
    	public String tqd_qz
    	{
    		set { _tqd_qz = value; }
    		get { return _tqd_qz; }
    		
    	}
    	public String tqd_lb
    	{
    		set { _tqd_lb = value; }
    		get { return _tqd_lb; }
    		
    	}
    	#endregion prop
    	
    	/// <summary>
    	/// 获取模型本身
    	/// </summary>
    	/// <returns>楼层三维图</returns>
    	public mFloor GetBase()
    	{
    		// Hands back this very object, not a copy. On an mFloorExt it is the same instance
    		// seen through the base type.
    		return this;
    	}
    	
    	/// <summary>
    	/// 转换为某类型的对象
    	/// </summary>
    	/// <param name="toObjType">对象类型</param>
    	/// <returns>转换后的对象</returns>
    	public object ToObject(Type toObjType)
    	{
    		// toObjType needs a public parameterless constructor. Otherwise GetConstructor yields
    		// null and the Invoke below throws NullReferenceException.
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
    		// The Type argument picks what is constructed, and T only picks the cast. ToExt keeps
    		// them equal by passing typeof(mFloorExt).
    		var ci = toObjType.GetConstructor(Type.EmptyTypes);
    		var returnObj = ci.Invoke(null);
    		//拷贝所有相同属性名称和类型的成员，属性类型需支持拷贝或类型就是PMBaseLib类型。
    		BaseLib.ToObject(this, returnObj);
    		// Fails with InvalidCastException if the object built from toObjType is not assignable
    		// to T.
    		return (T)returnObj;
    	}
    	
    	/// <summary>
    	/// 转换为模型扩展类
    	/// </summary>
    	/// <param name="doModelExtMethod">由于影响模型相关属性的方法</param>
    	/// <returns>一个模型扩展实例对象</returns>
    	public mFloorExt ToExt(Action<List<mFloorExt>> doModelExtMethod)
    	{
    		// A list is used only so the callback, which takes a List, can read and change the new
    		// copy.
    		var list = new List<mFloorExt>();
    		list.Add(this.ToObject<mFloorExt>(typeof(mFloorExt)));
    		// No callback means the copy from BaseLib.ToObject is returned as is.
    		if(doModelExtMethod != null)
    			doModelExtMethod(list);
    		// Reads index 0 after the callback, so a replacement element put there is what the
    		// caller gets. If the callback leaves the list empty, this throws
    		// ArgumentOutOfRangeException.
    		return list[0]; 
    	}
    }
    	
    ///<summary>
    ///说明：楼层三维图模型扩展
    ///创建时间：2020-08-10 12:50:38
    ///</summary>
    [Serializable]
    public class mFloorExt : mFloor
    {
    	#region prop
    	#endregion prop
    }
}
