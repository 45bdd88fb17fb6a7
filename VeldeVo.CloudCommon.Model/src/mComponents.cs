/*
 * Holds one component: numeric ids, the result file it belongs to, name, floor, type code,
 * quantity, display order, remark and edit mode, plus three byte arrays. The arrays are kept
 * exactly as set; no compression or decompression happens in this class. As with the other models,
 * ToObject builds a new instance of a given type by reflection and hands it with this one to
 * BaseLib.ToObject, and ToExt uses that to produce an mComponentsExt.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 构件
    /// </summary>
	[Serializable]
    public class mComponents
	{
        /// <summary>
        /// 构件ID，以结果文件的ID为前提，产生以下所有ID
        /// </summary>
		public long? componentid
		{
            get { return _componentid; }
			set{ _componentid=value;}
		}
        /// <summary>
        /// 结果文件id
        /// </summary>
		public Guid? fileid
		{
            get { return _fileid; }
			set{ _fileid=value;}
		}
		public int? id
		{
            get { return _id; }
			set{ _id=value;}
		}
        /// <summary>
        /// 构件名称
        /// </summary>
		public string comname
		{
            get { return _comname; }
			set{ _comname=value;}
		}
        /// <summary>
        /// 楼层
        /// </summary>
		public int? floorid
		{
            get { return _floorid; }
			set{ _floorid=value;}
		}
        /// <summary>
        /// 类型 0独立基础 1墙 3 柱 4梁 2501，筏板 -2002 坡道 -9018区域板 -1300土建电梯井 -1301 土建电梯 -1503 土建楼梯
        /// </summary>
		public int? comtype
		{
            get { return _comtype; }
			set{ _comtype=value;}
		}
        /// <summary>
        /// 量
        /// </summary>
		public int? volume
		{
            get { return _volume; }
			set{ _volume=value;}
		}
        /// <summary>
        /// 构件参数信息(压缩存储)
        /// </summary>
		public byte[] comparms
		{
            get { return _comparms; }
			set{ _comparms=value;}
		}
        /// <summary>
        /// Qdde数据信息(压缩存储)
        /// </summary>
		public byte[] qddedata
		{
            get { return _qddedata; }
			set{ _qddedata=value;}
		}
        /// <summary>
        /// 构件空间坐标信息(vector)(压缩存储)
        /// </summary>
		public byte[] vectorparms
		{
            get { return _vectorparms; }
			set{ _vectorparms=value;}
		}
        /// <summary>
        /// 排序
        /// </summary>
		public int? showid
		{
            get { return _showid; }
			set{ _showid=value;}
		}
        /// <summary>
        /// 备注
        /// </summary>
		public string bz
		{
            get { return _bz; }
			set{ _bz=value;}
		}
        /// <summary>
        /// 编辑模式
        /// </summary>
		public int? editmode
		{
            get { return _editmode; }
			set{ _editmode=value;}
		}

        public mComponents GetBase()
        {
            return this;
        }
        
        /// <summary>
        /// componentid is a long while id is an int; the two are held as separate values.
        /// </summary>
        private long? _componentid;
        private Guid? _fileid;
        private int? _id;
        private string _comname;
        private int? _floorid;
        /// <summary>
        /// A plain int code; the meanings listed on the property are not enforced, so any int, or
        /// null, can be stored.
        /// </summary>
        private int? _comtype;
        private int? _volume;
        /// <summary>
        /// Arrays are references: the setter stores the caller's array itself, so later edits to
        /// that array show up here and in anything sharing it.
        /// </summary>
        private byte[] _comparms;
        private byte[] _qddedata;
        private byte[] _vectorparms;
        private int? _showid;
        private string _bz;
        private int? _editmode;

        public object ToObject(Type toObjType)
        {
            // Fails with an exception when toObjType has no public parameterless constructor,
            // since GetConstructor then returns null.
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return toObj;
        }

        public T ToObject<T>(Type toObjType)
        {
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return (T)toObj;
        }


        /// <summary>
        /// A null callback leaves the copy untouched; otherwise index 0 after the callback is
        /// returned.
        /// </summary>
        public mComponentsExt ToExt(Action<System.Collections.Generic.List<mComponentsExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mComponentsExt> _ModelExt = new System.Collections.Generic.List<mComponentsExt>();
            _ModelExt.Add(this.ToObject<mComponentsExt>(typeof(mComponentsExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
