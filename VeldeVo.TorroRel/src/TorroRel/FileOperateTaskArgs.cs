using System;
using System.Collections.Generic;
using System.Threading;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 文件传输任务参数
    /// </summary>
    [Serializable]
    public class FileOperateTaskArgs
    {
        public string OperateId { get; set; }
        public FileOperateType Direction { get; set; }
        public TaskOperateType BussinessType { get; set; }
        public FileTaskOperateOwnerType OperateOwnerType { get; set; }
        public int SoftId { get; set; }
        public Guid ProjectId { get; set; }
        public Guid SubProjectId { get; set; }
        public Guid ParentNodeId { get; set; }
        public Guid NodeId { get; set; }
        public string NodeName { get; set; }
        public eNodeType? NodeType { get; set; }
        public eFileType? FileType { get; set; }
        public long RevisionId { get; set; }
        public string RevisionRemark { get; set; }
        public bool IsNewRevision { get; set; }

        /// <summary>
        /// 本地文件（子项目同步时为子项目主文件）
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 计算相对路径的基准文件夹
        /// </summary>
        public string OperateTaskBaseDirectory { get; set; }
        public string FileBucket { get; set; }
        public string FileKey { get; set; }
        public string FileMd5 { get; set; }
        public string ZipFileMd5 { get; set; }
        /// <summary>
        /// 下载前与服务端比对的本地文件MD5
        /// </summary>
        public string OperateFileMd5 { get; set; }
        public bool IsCheckMd5 { get; set; }
        public bool IsZip { get; set; }
        public bool IsHide { get; set; }
        public bool IsUploadTmpFileMake { get; set; }

        public bool IsSyncLock { get; set; }
        public bool IsSyncUpload { get; set; }
        public bool IsSyncDownload { get; set; }
        public bool IsResultDownload { get; set; }
        public bool IsSilentDownload { get; set; }
        public List<eFileType> IgnoreUploadFileTypes { get; set; }
        public List<eFileType> IgnoreDownloadFileTypes { get; set; }
        public List<string> IgnoreUploadFiles { get; set; }
        public List<string> IgnoreDownloadFiles { get; set; }
        public List<SubModelItem> SubModelList { get; set; }

        /// <summary>
        /// 从调用方给定的外部对象存储下载
        /// </summary>
        public bool IsExtra { get; set; }
        public string ExtraOssAccessMode { get; set; }
        public string ExtraAccessKeyId { get; set; }
        public string ExtraAccessKeySecret { get; set; }
        public string ExtraOssEndPoint { get; set; }
        public string ExtraOssBucketName { get; set; }
        public string ExtraSecurityToken { get; set; }

        public object Data { get; set; }

        [field: NonSerialized]
        public CancellationTokenSource CancelToken { get; set; }
        [field: NonSerialized]
        public FileOperateProgressHandle ProgressHandle { get; set; }
        [field: NonSerialized]
        public FileOperateResultHandle ResultHandle { get; set; }

        public FileOperateTaskArgs()
        {
        }

        /// <summary>
        /// 复制另一个任务的参数
        /// </summary>
        public FileOperateTaskArgs(FileOperateTaskArgs args)
        {
            foreach (System.Reflection.PropertyInfo p in typeof(FileOperateTaskArgs).GetProperties())
            {
                p.SetValue(this, p.GetValue(args, null), null);
            }
        }
    }

    /// <summary>
    /// 子项目中的子模型
    /// </summary>
    [Serializable]
    public class SubModelItem
    {
        public string ModelName { get; set; }
        public string FilePath { get; set; }
    }
}
