using System;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    //文件操作信息 
    [Serializable]
    public class SubProjectFileOperateInfo
    {
        /// <summary>
        /// 魔方客户端--子项目文件操作信息
        /// </summary>
        public SubProjectFileOperateInfo()
        {
            // New operations start with nothing transferred and are not finished.
            CurrentLength = 0;
            IsFinished = false;
            // 65535 is the initial result value assigned before any operation outcome is recorded.
            OperateResult = 65535;
        }

        /// <summary>
        /// 魔方客户端--子项目文件操作信息
        /// </summary>
        /// <param name="fileOperateInfo"></param>
        public SubProjectFileOperateInfo(SubProjectFileOperateInfo fileOperateInfo)
        {
            // Copies each value field, so progress changes on the copy do not affect the source.
            // The argument must not be null.
            OperateId = fileOperateInfo.OperateId;
            CurrentLength = fileOperateInfo.CurrentLength;
            IsFinished = fileOperateInfo.IsFinished;
            OperateResult = fileOperateInfo.OperateResult;
        }

        /// <summary>
        /// 操作ID
        /// </summary>
        public string OperateId { get; set; }

        /// <summary>
        /// 当前处理长度
        /// </summary>
        public long CurrentLength { get; set; }

        /// <summary>
        /// 是否已经完成
        /// </summary>
        public bool IsFinished { get; set; }

        /// <summary>
        /// 操作结果
        /// </summary>
        public int OperateResult { get; set; }
    }


    //文件操作 子项目文件项
    [Serializable]
    public class SubProjectFileItem
    {
        /// <summary>
        /// 魔方客户端--子项目文件项
        /// </summary>
        public SubProjectFileItem()
        {
            // Every item is created with its own operation info, so FileOperateInfo is never null
            // after the default constructor.
            FileOperateInfo = new SubProjectFileOperateInfo();
        }

        /// <summary>
        /// 魔方客户端--子项目文件项
        /// </summary>
        /// <param name="fileItem"></param>
        public SubProjectFileItem(SubProjectFileItem fileItem)
        {
            // Gives the copy a separate operation info instance, so the two items track progress
            // independently. Only the fields listed below are carried over. The source item and
            // its FileOperateInfo must not be null.
            FileOperateInfo = new SubProjectFileOperateInfo(fileItem.FileOperateInfo);
            FileNameNoPath = fileItem.FileNameNoPath;
            FileMd5 = fileItem.FileMd5;
            NodeId = fileItem.NodeId;
            FileSize = fileItem.FileSize;
            FileName = fileItem.FileName;
            FileBucket = fileItem.FileBucket;
            FileKey = fileItem.FileKey;
            ZipFileMd5 = fileItem.ZipFileMd5;
            IsZip = fileItem.IsZip;
            IsUploadTmpFileMake = fileItem.IsUploadTmpFileMake;
            OperateFlag = fileItem.OperateFlag;
        }

        /// <summary>
        /// 文件的MD5
        /// </summary>
        public string FileMd5 { get; set; }

        /// <summary>
        /// 节点ID
        /// </summary>
        public Guid NodeId { get; set; }

        /// <summary>
        /// 父节点Id
        /// </summary>
        public Guid ParentNodeId { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// 文件操作--本地文件或远程文件
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 本地文件名（无路径）
        /// </summary>
        public string FileNameNoPath { get; set; }

        /// <summary>
        /// 本地的路径
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 文件类型（文件/表格）
        /// </summary>
        public eFileType  FileType { get; set; }

         /// <summary>
        /// 文件位置Bucket
        /// </summary>
        public string FileBucket { get; set; }

        /// <summary>
        /// 文件位置 Key
        /// </summary>
        public string FileKey { get; set; }

        /// <summary>
        /// ZIP包MD5
        /// </summary>
        public string ZipFileMd5 { get; set; }

        /// <summary>
        /// 是否是Zip包
        /// </summary>
        public bool IsZip { get; set; }

        /// <summary>
        /// 是否需要删除
        /// </summary>
        public bool IsDel { get; set; }

        /// <summary>
        /// 是否需要制作临时文件
        /// </summary>
        public bool IsUploadTmpFileMake { get; set; }

        /// <summary>
        /// 操作标记
        /// </summary>
        public OperateFlagControl OperateFlag { get; set; }

        /// <summary>
        /// 操作信息
        /// </summary>
        public SubProjectFileOperateInfo FileOperateInfo { get; set; }

    }
}
