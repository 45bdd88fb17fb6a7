/*
 * Runs one plain-file upload or download through a PmFileOperate built from a private copy of the
 * task arguments, with a per-task thread count from the client config. Each operation returns 0 on
 * success or an error code: exceptions are logged and mapped to 3, and an MD5 failure to 52. A
 * successful upload records bucket, key, size and MD5 in UploadResult and marks the object
 * finished, so a repeat call returns 0 at once. A download is skipped when the local file's MD5
 * already matches the expected one.
 */
using System;
using System.IO;
using System.Threading;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.TorroRel;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 普通文件上传下载操作
    /// </summary>
    [Serializable]
    public class NormalFilesOperate
    {
        public UploadFileResult UploadResult;

        public PmFileOperate FileOperate { get; set; }

        public FileOperateTaskArgs TaskArgs { get; set; }

        public bool IsOperateFinished { get; private set; }

        private int TaskNum { get; set; }

        public NormalFilesOperate(FileOperateTaskArgs taskArgs)
        {
            // A fresh cancellation source is set on the caller's arguments before they are copied,
            // and the copy is then marked as a NormalFile task.
            taskArgs.CancelToken = new CancellationTokenSource();
            TaskArgs = new FileOperateTaskArgs(taskArgs);
            TaskArgs.BussinessType = TaskOperateType.NormalFile;
            // Upload and download take their thread counts from the client config; any other
            // direction gets 1.
            if (TaskArgs.Direction == FileOperateType.Upload)
                TaskNum = GlobalClientObject.CloudClientConfig.UploadThreadNumPerTask;
            else if (TaskArgs.Direction == FileOperateType.Download)
                TaskNum = GlobalClientObject.CloudClientConfig.DownloadThreadNumPerTask;
            else
                TaskNum = 1;
            FileOperate = new PmFileOperate(TaskNum, TaskArgs);
            UploadResult = new UploadFileResult();
        }

        /// <summary>
        /// 上传文件到服务器
        /// </summary>
        /// <returns>0表示成功，其他为错误码</returns>
        public int NormalUploadFileToServer()
        {
            // After one successful upload this flag makes later calls return 0 without contacting
            // the server.
            if (IsOperateFinished)
                return 0;

            try
            {
                int result = FileOperate.InitFileBucketAndFileKey();
                if (result != 0)
                {
                    return result;
                }
                result = FileOperate.UploadFileToServer();
                // Code 25 is returned as is, without the error log written for other nonzero
                // codes.
                if (result == 25)
                {
                    return result;
                }
                if (result != 0)
                {
                    PmLog.Instance.Error(typeof(NormalFilesOperate), "Failed to upload file in NormalUploadFileToServer,fileName:{0},result:{1}", TaskArgs.FileName, result);
                    return result;
                }
                UploadResult.FileBucket = FileOperate.UploadResult.FileBucket;
                UploadResult.FileKey = FileOperate.UploadResult.FileKey;
                UploadResult.ZipFileMd5 = string.Empty;
                // The MD5 is computed from the original file after the upload finishes, and
                // ZipFileMd5 is set empty.
                UploadResult.FileMd5 = FileCheckManager.CheckFileMd5(TaskArgs.FileName, TaskArgs.CancelToken, null);
                if (string.IsNullOrEmpty(UploadResult.FileMd5))
                {
                    return 52;
                }
                UploadResult.FileSize = FileOperate.UploadResult.FileSize;
                // A temporary upload file made for this task is deleted only after every step
                // above has succeeded.
                if (TaskArgs.IsUploadTmpFileMake)
                {
                    File.Delete(TorroRelPubfun.GetUploadTmpFileName(TaskArgs.FileName));
                }
                // The flag is set only here, so any failure above leaves the object able to run
                // the upload again.
                IsOperateFinished = true;
                return 0;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(NormalFilesOperate), "Exception in NormalUploadFileToServer,fileName:{0},exception:{1}", TaskArgs.FileName, ex);
                return 3;
            }
        }

        /// <summary>
        /// 从服务器下载文件
        /// </summary>
        /// <returns>0表示成功，其他为错误码</returns>
        public int NormalDownloadFileFromServer()
        {
            try
            {
                int result;
                // A matching MD5 returns 0 before the "unknown md5" check is reached, so only an
                // existing file whose MD5 cannot be read gives 52.
                if (File.Exists(TaskArgs.FileName))
                {
                    string localFileMd5 = FilePubfun.GetMd5HashFromFile(TaskArgs.FileName, out result);
                    string serverFileMd5 = TaskArgs.FileMd5;
                    if (FilePubfun.IsSameFileMd5(localFileMd5, serverFileMd5))
                    {
                        PmLog.Instance.Debug(typeof(NormalFilesOperate), "Ingnore to Download file(fileName:{0}) in NormalDownloadFileFromServer,because local file is latest", TaskArgs.FileName);
                        return 0;
                    }
                    if (string.Equals(localFileMd5, "unknown md5", StringComparison.OrdinalIgnoreCase))
                    {
                        PmLog.Instance.Warn(typeof(NormalFilesOperate), "Failed to Get FileMd5 in NormalDownloadFileFromServer(fileName:{0})", TaskArgs.FileName);
                        return 52;
                    }
                }
                // For a zipped transfer, TaskArgs.FileName is overwritten with the temp zip name
                // and ZipFileMd5 becomes the expected hash; otherwise FileMd5 is expected. The
                // updated args are handed to FileOperate before downloading.
                TaskArgs.FileName = TaskArgs.IsZip ? TorroRelPubfun.GetAutoZipTmpFileName(TaskArgs.FileName) : TaskArgs.FileName;
                TaskArgs.OperateFileMd5 = TaskArgs.IsZip ? TaskArgs.ZipFileMd5 : TaskArgs.FileMd5;
                FileOperate.TaskArgs = TaskArgs;
                result = FileOperate.DownloadFileFromServer();
                if (result != 0)
                {
                    PmLog.Instance.Error(typeof(NormalFilesOperate), "Failed to download file in NormalDownloadFileFromServer,fileBucket:{0},fileKey:{1},result:{2},FileToDownload:{3}", TaskArgs.FileBucket, TaskArgs.FileKey, result, TaskArgs.FileName);
                    return result;
                }
                return result;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(), ex);
                PmLog.Instance.Error(typeof(NormalFilesOperate), "Failed to NormalDownloadFileFromServer with error info: {0}", ex.Message);
                return 3;
            }
        }
    }
}
