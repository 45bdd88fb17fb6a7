using System;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 客户端文件传输接口：按文件服务器类型选用具体的传输对象（PMS文件服务器或对象存储）
    /// </summary>
    [Serializable]
    public class PmFileOperate
    {
        private readonly PmFileOperateBase _fileOperate;

        public PmFileOperate(int taskNum, FileOperateTaskArgs args)
        {
            _fileOperate = GlobalFileManObject.FileServerManager.CreateFileOperate(taskNum);
            _fileOperate.TaskArgs = args;
        }

        public FileOperateTaskArgs TaskArgs
        {
            get { return _fileOperate.TaskArgs; }
            set { _fileOperate.TaskArgs = value; }
        }

        public FileOperateProgressHandle ProgressHandle
        {
            get { return _fileOperate.ProgressHandle; }
            set { _fileOperate.ProgressHandle = value; }
        }

        public UploadFileResult UploadResult => _fileOperate.UploadResult;

        public DownloadFileResult DownloadResult => _fileOperate.DownloadResult;

        public string FileKey => _fileOperate.FileKey;

        public string FileBucket => _fileOperate.FileBucket;

        /// <summary>
        /// 是否为续传（首次检查已完成）
        /// </summary>
        public bool IsBreakpointTransfer()
        {
            return _fileOperate.IsBreakpointTransfer;
        }

        /// <summary>
        /// 重新开始前：传输对象改用当前任务参数（及其新的取消令牌）
        /// </summary>
        public void InitTokenSource()
        {
            _fileOperate.TaskArgs = TaskArgs;
            _fileOperate.IsPreCancel = false;
        }

        /// <summary>
        /// 文件已在服务端时直接使用其FileKey、FileBucket
        /// </summary>
        public void SetFileKeyAndFileBucket(string fileKey, string fileBucket)
        {
            _fileOperate.FileKey = fileKey;
            _fileOperate.FileBucket = fileBucket;
        }

        public int InitFileBucketAndFileKey()
        {
            return _fileOperate.InitFileBucketAndFileKey();
        }

        public int UploadFileToServer()
        {
            return _fileOperate.UploadFileToServer();
        }

        public int DownloadFileFromServer()
        {
            return _fileOperate.DownloadFileFromServer();
        }

        public bool Cancel()
        {
            return _fileOperate.Cancel();
        }

        public void ClearFileOperatePartsOrFile()
        {
            _fileOperate.ClearFileOperatePartsOrFile();
        }
    }
}
