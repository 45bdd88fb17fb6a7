/*
 * Defines the abstract base for one file transfer task, plus helper types for OSS multipart
 * uploads. A subclass is built with a task number, which also loads the web service URL and
 * creates fresh upload and download result objects. The subclass then implements the bucket/key
 * setup, upload, download and delete operations; Stop and Cancel only signal the cancellation
 * source in TaskArgs, which PmsFileOperate's transfer loops poll. Progress state (task number,
 * resume flag, part count, result code, key, bucket and results) is saved through ISerializable so
 * a task can be rebuilt, while TaskArgs and the progress handler are not. TransUploadPart
 * describes one upload part and converts into an UploadPartRequest, SerializablePartETag is a
 * serializable copy of a part's ETag, and PartETagComparer orders ETags by part number.
 */
using System;
using System.Collections.Generic;
using Aliyun.OSS;
using System.Text;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Log;
using System.IO;
using System.Web;
using System.Net.Http;
using System.Net.Http.Formatting;
using VeldeVo.CloudClient.Model;
using VeldeVo.PmsFileOperateWeb.Models;
using System.Runtime.Serialization;

namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 文件操作基类
    /// </summary>
    [Serializable]
    public abstract class PmFileOperateBase:IDisposable,ISerializable
    {
        /// <summary>
        /// 绑定参数前，设置参数
        /// </summary>
        protected int TaskNum { get; set; }

        /// <summary>
        /// PmsFileOperate sets this once the first-run checks of an upload or download pass, so a
        /// later call on the same task or on a deserialized task skips them and resumes.
        /// GetObjectData saves it.
        /// </summary>
        public bool IsBreakpointTransfer { get; set; }

        /// <summary>
        /// 已经完成的块数--用于更新已经进度
        /// </summary>
        protected int FinishedPartCount ;

        /// <summary>
        /// GetObjectData does not write this field, so after deserialization TaskArgs is null until
        /// a caller assigns it.
        /// </summary>
        private FileOperateTaskArgs _TaskArgs;

        /// <summary>
        /// Lets Dispose(bool) run its cleanup only once; a second Dispose returns straight away.
        /// </summary>
        [NonSerialized]
        private bool _disposed = false;

        /// <summary>
        /// 绑定参数后，取出参数
        /// </summary>
        public virtual FileOperateTaskArgs TaskArgs 
        { 
            get { return _TaskArgs; }
            set { _TaskArgs = value; }
        }

        /// <summary>
        /// 上传成功结果
        /// </summary>
        public UploadFileResult UploadResult;

        /// <summary>
        /// 下载成功结果
        /// </summary>
        public DownloadFileResult DownloadResult;

        /// <summary>
        /// 每个进度事件处理函数
        /// </summary>
        public FileOperateProgressHandle ProgressHandle;
        /// <summary>
        /// 每次进度参数
        /// </summary>
        public PmFileOperateEventArgs ProgressEvent;

        private string _FileKey;
        private string _FileBucket;
        /// <summary>
        /// Write-once: after it holds non-blank text, later assignments are ignored, so setting "a"
        /// then "b" leaves "a". Null or whitespace can still be overwritten. The serialization
        /// constructor writes the backing field directly, past this guard.
        /// </summary>
        public string FileKey
        {
            get { return _FileKey; }
            set
            {
                if (!String.IsNullOrWhiteSpace(_FileKey))
                {
                    return;
                }
                _FileKey = value;
            }
        }
        /// <summary>
        /// Same write-once rule as FileKey.
        /// </summary>
        public string FileBucket
        {
            get { return _FileBucket; }
            set
            {
                if (!String.IsNullOrWhiteSpace(_FileBucket))
                {
                    return;
                }
                _FileBucket = value;
            }
        }

        /// <summary>
        /// 文件操作webUrl
        /// </summary>
        protected string FileOperateWebUrl;
        /// <summary>
        /// 文件操作结果
        /// </summary>
        protected int FileOperateResult;
        /// <summary>
        /// 取消操作时说明已经执行cancel操作
        /// </summary>
        public bool IsPreCancel { get; set; }

        /// <summary>
        /// Only the taskNum constructor and the serialization constructor call this. The
        /// parameterless constructor leaves FileOperateWebUrl, UploadResult and DownloadResult
        /// null.
        /// </summary>
        private void InitData()
        {
            this.IsPreCancel = false;
            this.FileOperateWebUrl = FileManConfig.FileOperateWebUrl;
            UploadResult = new UploadFileResult();
            DownloadResult = new DownloadFileResult();
        }
        public PmFileOperateBase()
        {
            
        }

        /// <summary>
        /// Clamps the task number to at least 1, so 0 or -3 become 1.
        /// </summary>
        protected PmFileOperateBase(int taskNum)
        {
            TaskNum = taskNum;
            if (TaskNum <= 0)
            {
                TaskNum = 1;
            }
            InitData();
        }

        /// <summary>
        /// 初始化文件上传时FileBucket和FileKey
        /// </summary>
        /// <returns></returns>
        public abstract int InitFileBucketAndFileKey();

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        public abstract int UploadFileToServer();

        /// <summary>
        /// Stop and Cancel both only request cancellation; Cancel also sets IsPreCancel first. When
        /// TaskArgs or its CancelToken is null, they do nothing and still return true.
        /// </summary>
        public virtual bool Stop()
        {
            TaskArgs?.CancelToken?.Cancel();
            return true;
        }
        public virtual bool Cancel()
        {
            IsPreCancel = true;
            TaskArgs?.CancelToken?.Cancel();
            return true;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <returns></returns>
        public abstract int DownloadFileFromServer();

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <returns></returns>
        public abstract int DeleteFileFromServer();

        public abstract void ClearFileOperatePartsOrFile();

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <returns></returns>
        public abstract int DeleteFilesFromServer(List<Tuple<List<Guid>, string, List<string>>> BucketAndKeyList);
        #region IDispose

        public void Dispose()
        {
            // 必须为true
            Dispose(true);
            // 通知垃圾回收机制不再调用终结器（析构器）
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 非密封类修饰用protected virtual
        /// 密封类修饰用private
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // 如果已经被回收，就中断执行
            if(_disposed)
                return;
         
            // Disposes the cancellation source and clears the reference, so later Stop and Cancel
            // calls find it null and do nothing.
            if(disposing)
            {
                // 清理托管资源
                TaskArgs?.CancelToken?.Dispose();
                if (TaskArgs != null)
                    TaskArgs.CancelToken = null;
            }
         
            // 让类型知道自己已经被释放
            _disposed = true;
        }

        /// <summary>
        /// The finalizer passes false, so it touches no managed objects and only marks the instance
        /// disposed.
        /// </summary>
        ~PmFileOperateBase()
        {
            // 必须为false
            Dispose(false);
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Runs InitData first, so the web URL comes from the current FileManConfig and both result
        /// objects exist even if a later read fails; the stored values then overwrite them. Each
        /// key name must match the one GetObjectData writes. Any exception is logged and swallowed,
        /// leaving the fields read so far set and the rest at their defaults.
        /// </summary>
        protected PmFileOperateBase(SerializationInfo info, StreamingContext context)
        {
            try
            {
                PmLog.Instance.Debug(typeof(PmFileOperateBase), "Invoke PmFileOperateBase(Deserialize)");

                InitData();
                
                TaskNum = info.GetInt32("TaskNum");
                IsBreakpointTransfer = info.GetBoolean("IsBreakpointTransfer");
                FinishedPartCount = info.GetInt32("FinishedPartCount");
                FileOperateResult = info.GetInt32("FileOperateResult");

                // Writes the backing fields directly, so the write-once guards of FileKey and
                // FileBucket do not apply here.
                _FileKey = info.GetString("_FileKey");
                _FileBucket = info.GetString("_FileBucket");

                UploadResult = (UploadFileResult)info.GetValue("UploadResult", typeof(UploadFileResult));
                DownloadResult = (DownloadFileResult)info.GetValue("DownloadResult", typeof(DownloadFileResult));
                // Handlers are not carried over, so a restored task reports no progress until one
                // is attached again.
                ProgressHandle = null;
                ProgressEvent = null;
                
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmFileOperateBase), "Exception in PmFileOperateBase with info:{0}", ex);
            }
        }

        /// <summary>
        /// Virtual so a subclass can call this first and then add its own keys, as PmsFileOperate
        /// does. Exceptions are logged and swallowed, so a failure leaves the info partly filled
        /// without reaching the caller.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                PmLog.Instance.Debug(typeof(PmFileOperateBase), "Invoke GetObjectData(Serialize)");
                
                info.AddValue("TaskNum", TaskNum);
                info.AddValue("IsBreakpointTransfer", IsBreakpointTransfer);
                info.AddValue("FinishedPartCount", FinishedPartCount);
                info.AddValue("FileOperateResult", FileOperateResult);

                info.AddValue("UploadResult", UploadResult);
                info.AddValue("DownloadResult", DownloadResult);
                info.AddValue("_FileKey", _FileKey);
                info.AddValue("_FileBucket", _FileBucket);

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmFileOperateBase), "Exception in GetObjectData with info:{0}", ex);
            }
        }
        #endregion

    }

    /// <summary>
    /// 分片操作结果码
    /// </summary>
    [Serializable]
    public class TransUploadPart
    {
        public bool IsFinished;

        /// <summary>
        /// Not serialized, so it reads false after deserialization.
        /// </summary>
        [NonSerialized]
        public bool IsSelectedForUpload;

        /// <summary>
        /// Holds the part's ETag in a form that is saved along with the part.
        /// </summary>
        public SerializablePartETag PartETag;

        public long InputStreamPosition;

        public int OperateResult;

        /// <summary>
        /// Not serialized, so it is null after deserialization while InputStreamPosition is kept.
        /// </summary>
        [NonSerialized]
        public Stream InputStream;

        /// <summary>
        /// Builds a new OssClient on every read from the global FileServerParams as they stand at
        /// that moment, so changed credentials apply to the next read. An OssAccessMode of "0" uses
        /// the key id and secret only; any other value, including null, also passes SecurityToken.
        /// </summary>
        public OssClient Client
        {
            get
            {
                FileServerParams serverparam = GlobalFileManObject.FileServerParams;

                string strOssAccessMode = serverparam.OssAccessMode;
                if (strOssAccessMode == "0")
                {
                    return new OssClient(serverparam.OssEndPoint, serverparam.AccessKeyId, serverparam.AccessKeySecret);
                }
                else
                {
                    return new OssClient(serverparam.OssEndPoint, serverparam.AccessKeyId,
                        serverparam.AccessKeySecret, serverparam.SecurityToken);
                }
            }
        }

        public string ETag { get; set; }

        public string ThreadName { get; set; }

        public string BucketName { get; }

        public string Key { get; }

        public string Md5Digest { get; set; }

        public int? PartNumber { get; set; }
        public long? PartSize { get; set; }

        public string UploadId { get; }
        

        /// <summary>
        /// BucketName, Key and UploadId are set only here and are read-only afterwards.
        /// </summary>
        public TransUploadPart(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
        }

        /// <summary>
        /// Copies bucket, key, upload id, size, number, MD5 and the same InputStream object into
        /// the request. ETag, ThreadName, PartETag and the progress fields are not part of it.
        /// </summary>
        public static explicit operator UploadPartRequest(TransUploadPart part)
        {
            return new UploadPartRequest(part.BucketName, part.Key, part.UploadId)
            {
                PartSize = part.PartSize,
                PartNumber = part.PartNumber,
                Md5Digest = part.Md5Digest,
                InputStream = part.InputStream
            };
        }
    }

    /// <summary>
    /// Plain copy of an Aliyun.OSS PartETag's number and ETag, marked Serializable. The
    /// parameterless constructor allows creation before the properties are set.
    /// </summary>
    [Serializable]
    public class SerializablePartETag
    {
        public int PartNumber { get; set; }
        public string ETag { get; set; }
        public SerializablePartETag() { }

        public SerializablePartETag(int key,string value)
        {
            this.PartNumber = key;
            this.ETag = value;
        }

        /// <summary>
        /// Copies PartNumber and ETag; a null PartETag throws NullReferenceException.
        /// </summary>
        public static explicit operator SerializablePartETag(PartETag part)
        {
            return new SerializablePartETag(part.PartNumber, part.ETag);
        }
    }
    /// <summary>
    /// Part号排序
    /// </summary>
    public class PartETagComparer : IComparer<PartETag>
    {
        /// <summary>
        /// 从小到大排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(PartETag x, PartETag y)
        {
            if (x == null || y == null)
                return -1;

            // Sorts ascending by part number: comparing part 3 with part 1 gives 1, so a sort puts
            // part 1 first.
            if (x.PartNumber > y.PartNumber)
                return 1;
            else if (x.PartNumber < y.PartNumber)
                return -1;
            else
                return 0;
        }
    }

}
