/*
 * Holds one conversion job: the source file's Guid, name, type, extension, bucket and key, size
 * and MD5 strings, who queued it and when, a zip flag, status, work type, timing figures, a result
 * description, an enabled flag and a priority. The class only stores these values; it does not
 * schedule, time or run anything. As in the other models, ToObject creates an instance of a given
 * type by reflection and hands it with this one to BaseLib.ToObject, and ToExt returns an
 * mConverttaskExt made that way.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
	[Serializable]
    public class mConverttask
	{
		public long? TaskId
		{
            get { return _TaskId; }
			set{ _TaskId=value;}
		}
		public Guid? FileID
		{
            get { return _FileID; }
			set{ _FileID=value;}
		}
		public string FileName
		{
            get { return _FileName; }
			set{ _FileName=value;}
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
		public string ZipFileMd5
		{
            get { return _ZipFileMd5; }
			set{ _ZipFileMd5=value;}
		}
		public int? IsZip
		{
            get { return _IsZip; }
			set{ _IsZip=value;}
		}
		
		/// <summary>
		/// A plain int code; which values mean which states is not defined in this class.
		/// </summary>
		public int? ConvertStatus
		{
            get { return _ConvertStatus; }
			set{ _ConvertStatus=value;}
		}
        public int? WorkType
        {
            get { return _WorkType; }
            set { _WorkType = value; }
        }
		public string FileExtension
		{
            get { return _FileExtension; }
			set{ _FileExtension=value;}
		}
        /// <summary>
        /// 开始任务处理的时间
        /// </summary>
		public DateTime? StartHandleTime
		{
            // A DateTime? that is null until something sets it; the class does not set it itself.
            get { return _StartHandleTime; }
			set{ _StartHandleTime=value;}
		}
        /// <summary>
        /// 任务总的耗时
        /// </summary>
		public long? TotalTimeElapsed
		{
            // Stored on its own and not computed from the download, convert and upload times, so
            // it can differ from their sum, e.g. 10, 40 and 5 beside a total of 60.
            get { return _TotalTimeElapsed; }
			set{ _TotalTimeElapsed=value;}
		}
        /// <summary>
        /// 下载作业文件的耗时
        /// </summary>
		public long? DownloadTimeElapsed
		{
            get { return _DownloadTimeElapsed; }
			set{ _DownloadTimeElapsed=value;}
		}
        /// <summary>
        /// 解析作业模型文件的耗时
        /// </summary>
		public long? ConvertTimeElapsed
		{
            get { return _ConvertTimeElapsed; }
			set{ _ConvertTimeElapsed=value;}
		}
        /// <summary>
        /// 上传解析结果文件的耗时
        /// </summary>
		public long? UploadTimeElapsed
		{
            get { return _UploadTimeElapsed; }
			set{ _UploadTimeElapsed=value;}
		}
		public string ConvertResultDesc
		{
            get { return _ConvertResultDesc; }
			set{ _ConvertResultDesc=value;}
		}
        /// <summary>
        /// 任务是否可用1：可用   0：不可用
        /// </summary>
		public int? TaskEnabled
		{
            // An int, not bool: the 1/0 meaning is only a convention, so other ints and null can
            // also be stored.
            get { return _TaskEnabled; }
			set{ _TaskEnabled=value;}
		}
        /// <summary>
        /// 任务优先级，值越大优先级越高
        /// </summary>
		public int? TaskPriorityLevel
		{
            // Only stored here; nothing in the class sorts or compares tasks, and null is allowed.
            get { return _TaskPriorityLevel; }
			set{ _TaskPriorityLevel=value;}
		}
		

        public mConverttask GetBase()
        {
            return this;
        }
        
        private long? _TaskId;
        private Guid? _FileID;
        private string _FileName;
        private int? _FileTypeId;
        private string _FileBucket;
        private string _FileKey;
        private long? _FileSize;
        private string _FileMd5;
        private DateTime? _AddTime;
        private string _AddUser;
        private string _ZipFileMd5;
        private int? _IsZip;
        private int? _ConvertStatus;
        private int? _WorkType;
        private string _FileExtension;
        private DateTime? _StartHandleTime;
        private long? _TotalTimeElapsed;
        private long? _DownloadTimeElapsed;
        private long? _ConvertTimeElapsed;
        private long? _UploadTimeElapsed;
        private string _ConvertResultDesc;
        private int? _TaskEnabled;
        private int? _TaskPriorityLevel;

        public object ToObject(Type toObjType)
        {
            // Looks up a public parameterless constructor; a target type without one leaves this
            // null and the Invoke throws.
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
        /// The callback may replace the single list item; index 0 afterwards is returned, and a
        /// list emptied by the callback throws ArgumentOutOfRangeException.
        /// </summary>
        public mConverttaskExt ToExt(Action<System.Collections.Generic.List<mConverttaskExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mConverttaskExt> _ModelExt = new System.Collections.Generic.List<mConverttaskExt>();
            _ModelExt.Add(this.ToObject<mConverttaskExt>(typeof(mConverttaskExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
