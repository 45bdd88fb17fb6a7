/*
 * Holds one stored conversion output: its long id, the source file Guid and type id, a bucket and
 * key, its size and MD5 strings, who added it and when, a zip flag, work type and result type.
 * Values are nullable and start null. ToObject creates a new object of a given type by reflection
 * and passes it with this one to BaseLib.ToObject; ToExt uses that to make an mConvertresultExt,
 * which adds floor fields.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
	[Serializable]
    public class mConvertresult
	{
		public long? ConvertID
		{
            get { return _ConvertID; }
			set{ _ConvertID=value;}
		}
		public Guid? FileID
		{
            get { return _FileID; }
			set{ _FileID=value;}
		}
		public int? FileTypeId
		{
            get { return _FileTypeId; }
			set{ _FileTypeId=value;}
		}
		public string FileBucket
		{
            get { return _FileBucket; }
			set{ _FileBucket=value;}
		}
		public string FileKey
		{
            get { return _FileKey; }
			set{ _FileKey=value;}
		}
		public long? FileSize
		{
            get { return _FileSize; }
			set{ _FileSize=value;}
		}
		public string FileMd5
		{
            get { return _FileMd5; }
			set{ _FileMd5=value;}
		}
		public DateTime? AddTime
		{
            get { return _AddTime; }
			set{ _AddTime=value;}
		}
		public string AddUser
		{
            get { return _AddUser; }
			set{ _AddUser=value;}
		}
		/// <summary>
		/// Held beside FileMd5 as a separate string; nothing here computes or compares either hash.
		/// </summary>
		public string ZipFileMd5
		{
            get { return _ZipFileMd5; }
			set{ _ZipFileMd5=value;}
		}
		/// <summary>
		/// An int? rather than bool, so it can be null or any int; no value is checked.
		/// </summary>
		public int? IsZip
		{
            get { return _IsZip; }
			set{ _IsZip=value;}
		}
        public int? WorkType
        {
            get { return _WorkType; }
            set { _WorkType = value; }
        }
		
        public int? ResultType
		{
			get{ return _ResultType;}
			set{ _ResultType=value;}
		}

        public mConvertresult GetBase()
        {
            return this;
        }
        
        private long? _ConvertID;
        private Guid? _FileID;
        private int? _FileTypeId;
        private string _FileBucket;
        private string _FileKey;
        private long? _FileSize;
        private string _FileMd5;
        private DateTime? _AddTime;
        private string _AddUser;
        private string _ZipFileMd5;
        private int? _IsZip;
        private int? _WorkType;
        private int? _ResultType;

        public object ToObject(Type toObjType)
        {
            // Null when toObjType lacks a public parameterless constructor, making the Invoke
            // throw.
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
        /// Returns index 0 of the one-item list after the optional callback; the callback receives
        /// the mConvertresultExt copy and may set the floor fields that the Ext type adds.
        /// </summary>
        public mConvertresultExt ToExt(Action<System.Collections.Generic.List<mConvertresultExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mConvertresultExt> _ModelExt = new System.Collections.Generic.List<mConvertresultExt>();
            _ModelExt.Add(this.ToObject<mConvertresultExt>(typeof(mConvertresultExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
