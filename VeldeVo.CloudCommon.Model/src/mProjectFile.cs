/*
 * Holds one project file record as nullable fields behind properties that only read or write them,
 * so null stands for a value that was never set. For a richer shape, callers use ToExt. It builds
 * an mProjectFileExt through the reflective ToObject<T>, hands it to an optional callback inside a
 * one-element list, and returns whatever is at index 0 afterwards. ToObject creates the target
 * through its public parameterless constructor, passes this object and the new one to
 * BaseLib.ToObject, and returns the new one. mProjectFileExt adds node, project, paging and
 * display properties; its IsCurrent is a plain int, so it starts at 0, the first case of the
 * scheme described for it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 对应的存储过程返回的具体Model属性信息，与数据库中表字段信息相同
    /// </summary>
    [Serializable]
    public class mProjectFile
    {

        /// <summary>
        /// FileID, RevisionId and LinkFileID are all Guid?, and any of them can be null on an
        /// instance; nothing in the class links one to another.
        /// </summary>
        private Guid? _FileID;
        private Guid? _RevisionId;
        private string _FileName;
        private int? _FileTypeId;
        private string _FileBucket;
        private string _FileKey;
        /// <summary>
        /// long? rather than int?, so sizes above 2,147,483,647 bytes still fit.
        /// </summary>
        private long? _FileSize;
        private string _FileMd5;
        private DateTime? _AddTime;
        private string _AddUser;
        private string _ZipFileMd5;
        /// <summary>
        /// IsZip and the status fields are int? codes; this class accepts any int or null and gives
        /// no value a meaning.
        /// </summary>
        private int? _IsZip;
        private string _FilePath;
        private int? _UploadStatus;
        private int? _ConvertStatus;
        private string _FileExtension;
        private int? _WorkType;
        private int? _TaskEnabled;
        private int? _RecycleStatus;
        private DateTime? _RecycleBatch;
        private Guid? _LinkFileID;
        private string _ConvertResultDesc;
        private DateTime? _ConvertTime;
        public Guid? FileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
        public Guid? RevisionId
        {
            get { return _RevisionId; }
            set { _RevisionId = value; }
        }
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        public int? FileTypeId
        {
            get { return _FileTypeId; }
            set { _FileTypeId = value; }
        }
        public string FileBucket
        {
            get { return _FileBucket; }
            set { _FileBucket = value; }
        }
        public string FileKey
        {
            get { return _FileKey; }
            set { _FileKey = value; }
        }
        public long? FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
        public string FileMd5
        {
            get { return _FileMd5; }
            set { _FileMd5 = value; }
        }

        public DateTime? AddTime
        {
            get { return _AddTime; }
            set { _AddTime = value; }
        }
        public string AddUser
        {
            get { return _AddUser; }
            set { _AddUser = value; }
        }
        public string ZipFileMd5
        {
            get { return _ZipFileMd5; }
            set { _ZipFileMd5 = value; }
        }
        public int? IsZip
        {
            get { return _IsZip; }
            set { _IsZip = value; }
        }
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public int? UploadStatus
        {
            get { return _UploadStatus; }
            set { _UploadStatus = value; }
        }
        public int? ConvertStatus
        {
            get { return _ConvertStatus; }
            set { _ConvertStatus = value; }
        }
        public string FileExtension
        {
            get { return _FileExtension; }
            set { _FileExtension = value; }
        }
        public int? WorkType
        {
            get { return _WorkType; }
            set { _WorkType = value; }
        }
        public int? TaskEnabled
        {
            get { return _TaskEnabled; }
            set { _TaskEnabled = value; }
        }
        public int? RecycleStatus
        {
            get { return _RecycleStatus; }
            set { _RecycleStatus = value; }
        }
        public DateTime? RecycleBatch
        {
            get { return _RecycleBatch; }
            set { _RecycleBatch = value; }
        }
        public Guid? LinkFileID
        {
            get { return _LinkFileID; }
            set { _LinkFileID = value; }
        }
        public string ConvertResultDesc
        {
            get { return _ConvertResultDesc; }
            set { _ConvertResultDesc = value; }
        }
        public DateTime? ConvertTime
        {
            get { return _ConvertTime; }
            set { _ConvertTime = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mProjectFile GetBase()
        {
            // Returns the same reference, not a copy; on an mProjectFileExt it is that instance
            // typed as the base, so changes made through either are seen by both.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // GetConstructor returns null when toObjType has no public parameterless constructor,
            // and the Invoke on the next line then throws NullReferenceException; a null toObjType
            // throws here instead.
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            // The new instance and this object go to BaseLib.ToObject, and that same new instance
            // is what the method returns.
            BaseLib.ToObject(this, newObj);
            return newObj;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <param name="toObjType">待转换的类型</param>
        /// <returns></returns>
        public T ToObject<T>(Type toObjType)
        {
            // T is not tied to toObjType, so the cast below throws InvalidCastException when the
            // created object is not a T; ToExt avoids this by passing mProjectFileExt for both.
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            BaseLib.ToObject(this, newObj);
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mProjectFileExt ToExt(Action<List<mProjectFileExt>> doModelExtMethod)
        {
            // Wrapping the result in a one-element list lets the callback change it in place or
            // replace it by assigning res[0].
            List<mProjectFileExt> res = new List<mProjectFileExt>();
            // mProjectFileExt declares no constructor, so its implicit public parameterless one is
            // found and the lookup in ToObject does not come back null.
            res.Add(ToObject<mProjectFileExt>(typeof(mProjectFileExt)));
            if (doModelExtMethod != null)
            {
                // Whatever the callback leaves at index 0 is returned; if it empties the list, the
                // indexer below throws ArgumentOutOfRangeException.
                doModelExtMethod(res);
            }
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mProject_File 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mProjectFileExt : mProjectFile, VeldeVo.Common.Extension.ICastable, VeldeVo.Common.Extension.ISerizlizeUrl
    {
        public string NodeName { get; set; }
        public Guid? ParentID { get; set; }
        public Guid? ProjectID { get; set; }
        public Guid? SubProjectID { get; set; }
        public string ProjectName { get; set; }
        /// <summary>
        /// CurPage and PageSize are int?, so an unset pair stays null rather than becoming zero; no
        /// range check is made here.
        /// </summary>
        public int? CurPage { get; set; }
        public int? PageSize { get; set; }

        public Guid? NodeID { get; set; }
        /// <summary>
        /// NodeRevisionId is long? while the inherited RevisionId is Guid?, so the two are
        /// different kinds of identifier and cannot be compared directly.
        /// </summary>
        public long? NodeRevisionId { get; set; }

        /// <summary>
        /// 当前节点文件的版本类型 0 所属节点版本号大于当前节点对应的版本号 1 所属节点版本号等这当前节点对应的版本号 2 所属节点版本号小于当前节点对应的版本号
        /// </summary>
        public int IsCurrent { get; set; }

        public string RevisionNodeName { get; set; }

        /// <summary>
        /// Icon starts null; EnabledDownloadButton below is a plain bool, so it reads false until
        /// something sets it.
        /// </summary>
        public string Icon { get; set; }
        //页面传递使用
        public bool EnabledDownloadButton { get; set; }

    }
}
