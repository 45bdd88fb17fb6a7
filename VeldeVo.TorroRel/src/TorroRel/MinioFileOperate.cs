/*
 * Moves files between local disk and a MinIO bucket through a lazily built MinioClient, as a
 * PmFileOperateBase implementation. Uploads below 5 MiB go up in one put. Larger uploads start a
 * multipart upload and cut the file into numbered TransUploadPart entries in Parts. Several tasks
 * claim and send those parts under UploadPartLockObj, then the server's part count is checked and
 * the upload completed with the collected ETags. Downloads stat the object and split it into
 * ranged parts handed out in contiguous runs to tasks, each filling its own temporary file, which
 * are then concatenated and renamed to TaskArgs.FileName. Flags such as IsBreakpointTransfer,
 * IsDownloadCompleted, IsDownloadCombined and IsUploadCompleted live on the instance so a repeated
 * call skips phases already done, and TaskArgs must be assigned first because its setter creates
 * the ProgressEvent every transfer updates.
 */
namespace VeldeVo.TorroRel
{
    using Minio;
    using Minio.DataModel;
    using Minio.Exceptions;
    using VeldeVo.CloudCommon;
    using VeldeVo.CloudCommon.Model;
    using VeldeVo.Common;
    using VeldeVo.Log;
    using VeldeVo.PmsFileOperateWeb.Models;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Debugger = System.Diagnostics.Debugger;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;


    /// <summary>
    /// minio操作的具体实现类
    /// </summary>
    [Serializable]
    internal class MinioFileOperate : PmFileOperateBase
    {
        /// <summary>
        /// 上传部分的数量
        /// </summary>
        private int _uploadTotalPartCount;

        /// <summary>
        /// 上传部分的大小
        /// </summary>
        private long _uploadPartSize;

        /// <summary>
        /// 上传的任务数量
        /// </summary>
        private int _uploadTaskNum;

        /// <summary>
        /// 载带操作传部分开始索引数组
        /// </summary>
        private int[] _downloadStartPartIndexArr;

        /// <summary>
        /// 下载总部分
        /// </summary>
        private int _downloadTotalPartCount;

        /// <summary>
        /// 每个部分的大小
        /// </summary>
        private long _downloadPartSize;

        /// <summary>
        /// 下载任务数量
        /// </summary>
        private int _downloadTaskNum;

        /// <summary>
        /// 是否下载完成
        /// </summary>
        public bool IsDownloadCompleted;

        /// <summary>
        /// 是否下载部分合并完成
        /// </summary>
        public bool IsDownloadCombined;



        /// <summary>
        /// minio 客户端对象
        /// </summary>
        private MinioClient _client;

        /// <summary>
        /// 下载部分文件名列表
        /// </summary>
        private List<string> DownloadPartFileNames { get; set; }

        /// <summary>
        /// 是否下载
        /// </summary>
        public bool IsDownload { get; set; }

        /// <summary>
        /// 是否上传
        /// </summary>
        public bool IsUpload { get; set; }

        /// <summary>
        /// 是否初始化
        /// </summary>
        public bool IsInit { get; private set; } = false;

        /// <summary>
        /// 是否上传完成
        /// </summary>
        public bool IsUploadCompleted { get; set; } = false;

        /// <summary>
        /// Minio 客户端
        /// </summary>
        public MinioClient Client
        {
            // The client is built once and cached in _client. Once it is set, every later read
            // returns it at once and skips the parameter and bucket checks below.
            get
            {
                if (_client != null) return _client;


                // GetFileServerParams runs before FileServerParams is read on the next line, so
                // the read sees whatever that call leaves in the global object. Parameters
                // reporting IsEmpty stop client creation with ArgumentNullException before any
                // client exists.
                GlobalFileManObject.FileServerManager.GetFileServerParams();
                var fileServerParams = GlobalFileManObject.FileServerParams;

                if (fileServerParams.IsEmpty())
                    throw new ArgumentNullException($"{nameof(FileServerParams)} 对象为空，无法创建 OssClient");

                // Assigning through the setter caches the new client in _client right away, so it
                // is already stored if the bucket check below throws.
                Client = CreateOssClient();

                //初始化UploadResult,用于对象实例化之前初始化FILEBUCKET;
                if (string.IsNullOrWhiteSpace(fileServerParams.OssBucketName))
                    throw new ArgumentNullException($"{nameof(FileServerParams)}  OssBucketName 不得为空");

                // A bucket already present in UploadResult is kept; only a blank one takes the
                // configured OssBucketName.
                if (string.IsNullOrWhiteSpace(UploadResult.FileBucket))
                    UploadResult.FileBucket = fileServerParams.OssBucketName;

                return _client;
            }
            set { _client = value; }
        }

        /// <summary>
        /// 上传id
        /// </summary>
        private string _uploadId = "";

        /// <summary>
        /// 传输模型列表对象
        /// </summary>
        public List<TransUploadPart> Parts { get; } = new List<TransUploadPart>();

        /// <summary>
        /// 上传时文件部分的锁
        /// </summary>
        public object UploadPartLockObj = new();

        /// <summary>
        /// 默认构造
        /// </summary>
        public MinioFileOperate() { }

        /// <summary>
        /// 指定任务数量的构造
        /// </summary>
        public MinioFileOperate(int taskNum) : base(taskNum)
        {

        }

        /// <summary>
        /// 初始化oss 客户端
        /// </summary>
        /// <returns></returns>
        private MinioClient CreateOssClient()
        {
            FileServerParams fileServerParams = GlobalFileManObject.FileServerParams;
            // Access mode "0" builds the client with empty strings for the last two constructor
            // arguments; any other mode value passes fileServerParams.SecurityToken as the fourth
            // argument and still leaves the fifth empty.
            switch (fileServerParams.OssAccessMode)
            {
                case "0":
                    // 公有读（私有写）
                    return new MinioClient(fileServerParams.OssEndPoint, fileServerParams.AccessKeyId, fileServerParams.AccessKeySecret, "", "");
                default:
                    // 公有读写和私有读写的情形暂不区分处理
                    return new MinioClient(fileServerParams.OssEndPoint, fileServerParams.AccessKeyId, fileServerParams.AccessKeySecret, fileServerParams.SecurityToken, "");
            }
        }

        /// <summary>
        /// 操作任务参数数据结构
        /// </summary>
        public override FileOperateTaskArgs TaskArgs
        {
            get => base.TaskArgs;
            set
            {
                base.TaskArgs = value;
                // Each assignment replaces ProgressEvent with a fresh one for the new OperateId
                // and Data, with both lengths at zero, so no progress carries over from an earlier
                // task. Upload and download write into this object, so TaskArgs must be set before
                // either runs.
                ProgressEvent = new PmFileOperateEventArgs(TaskArgs.OperateId, 0L, 0L, TaskArgs.Data);
            }
        }

        /// <summary>
        /// 清除上传文件块或文件
        /// </summary>
        public override void ClearFileOperatePartsOrFile()
        {
            #region 清除上传的文件块

            // A non-empty _uploadId means PreviewUploadFile started a multipart upload; aborting
            // it discards the parts already stored on the server under that id.
            if (!string.IsNullOrWhiteSpace(_uploadId) && UploadResult != null)
            {
                try
                {
                    Client.RemoveUploadAsync(UploadResult.FileBucket, UploadResult.FileKey, _uploadId, TaskArgs.CancelToken.Token).GetAwaiter().GetResult();
                }
                catch (MinioException e)
                {
                    // NoSuchUpload means the server no longer holds this upload, for example after
                    // it was completed or aborted, so it is not logged; any other failure is
                    // logged and swallowed.
                    if (e.XmlError != "NoSuchUpload")
                    {
                        PmLog.Instance.Error(GetType(), "清理上传文件碎片失败！");
                        PmLog.Instance.Error(GetType(), e);
                    }
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(GetType(), "清理上传文件碎片失败！");
                    PmLog.Instance.Error(GetType(), ex);
                }
            }

            #endregion

            #region 删除服务端的文件

            // IsUploadCompleted is set only after CompleteUploadPart finished the multipart
            // upload, so only then is the assembled object under FileKey removed. Failures are
            // logged and not thrown.
            if (IsUploadCompleted && UploadResult != null)
            {
                try
                {
                    Client.RemoveObjectAsync(UploadResult.FileBucket, UploadResult.FileKey).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    PmLog.Instance.Error(GetType(), "删除服务端文件失败！");
                    PmLog.Instance.Error(GetType(), e);
                }
            }

            #endregion
        }

        /// <summary>
        /// 删除文件逻辑
        /// </summary>
        /// <returns></returns>
        public override int DeleteFileFromServer()
        {
            try
            {
                // IsInit marks that an operation has started on this instance; the delete,
                // download and upload entry points all set it.
                IsInit = true;

                // This stat call fails for a missing object before anything is deleted. It checks
                // the same bucket and key from TaskArgs that the delete uses.
                ObjectStat objectStat = Client
                    .StatObjectAsync(TaskArgs.FileBucket, TaskArgs.FileKey)
                    .GetAwaiter().GetResult();
                // Reached only if the stat above returned. A MinioException from either call
                // becomes ServerException.
                Client.RemoveObjectAsync(TaskArgs.FileBucket, TaskArgs.FileKey).GetAwaiter().GetResult();
                PmLog.Instance.Debug(typeof(MinioFileOperate), "DeleteFileFromServer succeeded");
                return (int)FileOperateResultEnum.Success;
            }
            catch (MinioException e)
            {
                PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to DeleteFileFromServer with error code: {0}; Error info: {1}. \nRequestID:{2}\tHostID:{3}",
              e.XmlError, e.Message, e.Source, e.HResult);
                return (int)FileOperateResultEnum.ServerException;
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to DeleteFileFromServer with error info: {0}", e);
                // Any non-Minio failure is reported as FileIsNotExists when the bucket name
                // contains a backslash, and as UnknowError otherwise.
                return IsValidBucketName(TaskArgs.FileBucket) ? (int)FileOperateResultEnum.UnknowError : (int)FileOperateResultEnum.FileIsNotExists;
            }
        }

        private bool IsValidBucketName(string fileBucket)
        {
            // Returns false for any name containing a backslash; no other character is checked.
            return fileBucket.Contains(@"\") == false;
        }


        /// <summary>
        /// Each tuple gives a bucket in Item2 and a list of keys in Item3. Processing stops at the
        /// first failing tuple and returns its code, so earlier tuples stay deleted and later ones
        /// are never attempted; an empty list returns Success.
        /// </summary>
        public override int DeleteFilesFromServer(List<Tuple<List<Guid>, string, List<string>>> BucketAndKeyList)
        {
            IsInit = true;
            foreach (var item in BucketAndKeyList)
            {
                try
                {
                    // All keys of one tuple go in a single call with a default cancellation token,
                    // so TaskArgs cancellation does not reach it.
                    var task = Client.RemoveObjectAsync(item.Item2, item.Item3, default);
                    task.GetAwaiter().GetResult();
                    PmLog.Instance.Debug(typeof(MinioFileOperate),
                        "DeleteFilesFromServer succeeded");
                }
                catch (MinioException e)
                {
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "Failed to DeleteFilesFromServer with error code: {0}; Error info: {1}. \nRequestID:{2}\tHostID:{3}",
                        e.XmlError, e.Message, e.Source, e.HResult);
                    return (int)FileOperateResultEnum.ServerException;
                }
                catch (Exception e)
                {
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "Failed to DeleteFilesFromServer with error info: {0}", e.Message);
                    return (int)FileOperateResultEnum.UnknowError;
                }
            }
            return (int)FileOperateResultEnum.Success;
        }

        /// <summary>
        ///其有效值为（单位是字节） 共分了三个阶段
        /// </summary>
        ///第一阶段，路径检测的处理
        /// 1：判断文件是否存在 
        /// 2：并获取网盘文件或对象存储文件大小
        /// 3：初始化下载块的大小 
        /// 4：初始化下载块的个数 
        /// 5：初始化下载任务的数目
        /// 6：初始化下载的路径 
        /// 同时在异常之后，返回的错误码
        /// 
        /// ///第二阶段，文件读取写入本地临时文件的处理
        /// 1：根据部分任务的数目，创建了相关的任务，并且对任务进行了包装
        /// 2：对结果参数和流的参数进行了初始化的处理
        ///3：通过快速判断的方式，将相关的执行结果添加到指定的结果变量中
        ///4：对于文件流对象也同样的回收处理，如果有，则回收流
        /// 
        /// ///第三阶段，文件合并和下载后续的处理
        /// 1：对第二阶段的结果，进行快速判断和处理
        /// 2：对路径名称和相关路径文件做处理
        /// 3：文件块和文件块的大小处理
        /// 4：块与块之间的合并处理
        /// 5：改变文件的名称等操作处理
        /// <returns></returns>
        public override int DownloadFileFromServer()
        {
            // Only MinioException is caught at this level; other exceptions thrown outside the
            // inner try blocks reach the caller.
            try
            {
                IsInit = true;
                IsDownload = true;

                //文件总大小
                ObjectStat obj = Client.StatObjectAsync(TaskArgs.FileBucket, TaskArgs.FileKey, cancellationToken: TaskArgs.CancelToken.Token).GetAwaiter().GetResult();
                // The stat size drives everything below: part size, part count, task count and the
                // progress total.
                DownloadResult.FileSize = obj.Size;

                //下载的部分的大小，每次下载会有所变化，需要根据下载的整个数据大小，分几次下载，重新计算文件每部分的大小
                _downloadPartSize = CalcPartSizeByLength(DownloadResult.FileSize);
                //下载文件总部分数
                _downloadTotalPartCount = CalDownloadPartCount(DownloadResult.FileSize, _downloadPartSize);
                //进度事件中的总长度
                ProgressEvent.TotalLength = DownloadResult.FileSize;

                // 若下载未完成，则保存了部分下载临时文件名t，因此会话中断下次续传时需要使用；
                // 若下载已完成但未合并，最终文件可能已经经历了 DownloadResult.DownloadFileName => FileName的改名，
                // 因此保存的DownloadResult.DownloadFileName可能已经标记完成状态合并阶段使用；
                DownloadResult.DownloadFileName = TorroRelPubfun.GetDownloadTmpFileName(TaskArgs.FileName);

                #region 下载前的必要检测

                // IsBreakpointTransfer is false only on the first call on this instance and is set
                // at the end of this block. A repeated call therefore keeps the earlier
                // _downloadTaskNum and does not delete the temporary file again.
                if (!IsBreakpointTransfer)
                {
                    //下载任务数量
                    _downloadTaskNum = CalcTaskNum(DownloadResult.FileSize, TaskNum);
                    // Capping keeps every task busy: with 2 parts and 4 tasks, allotNumber in
                    // InnerDownloadBuffer would be 1 and tasks 2 and 3 would get no part. A single
                    // task is never capped.
                    if (_downloadTaskNum > 1 && _downloadTaskNum > _downloadTotalPartCount)
                        _downloadTaskNum = _downloadTotalPartCount;

                    if (File.Exists(DownloadResult.DownloadFileName))
                    {
                        try
                        {
                            // A leftover temporary file from an earlier run is removed on the
                            // first attempt; if it cannot be deleted the download stops with
                            // FilePermissionDenied.
                            File.Delete(DownloadResult.DownloadFileName);
                        }
                        catch (Exception e)
                        {
                            PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to Delete file({0}) in DownloadFileFromServer with error info: {1}", DownloadResult.DownloadFileName, e);
                            return (int)FileOperateResultEnum.FilePermissionDenied;
                        }
                    }

                    IsBreakpointTransfer = true;
                }
                #endregion



                //文件块的流对象
                var bufferedStreams = new BufferedStream[_downloadTaskNum];


                #region 根据各个参数，将大文件分成小文件，从服务端读取文件，并生成下载的任务

                // Skipped once an earlier call fetched every part, so a failed merge can be
                // repeated without downloading again.
                if (!IsDownloadCompleted)
                {
                    Task[] tasks = new Task[_downloadTaskNum];
                    DownloadPartFileNames = new List<string>();
                    // A fresh array starts every slot at zero, so each task's loop in
                    // InnerDownloadBuffer begins at part 0 and then filters by its own range.
                    _downloadStartPartIndexArr = new int[_downloadTaskNum];
                    // Tasks write their slot only on failure or cancellation; the slots are read
                    // after WaitAll.
                    int[] taskOperateResults = new int[_downloadTaskNum];

                    //每个任务一次一次的读取服务端的数据的块，写入本地临时文件。
                    for (var i = 0; i < _downloadTaskNum; i++)
                    {
                        var taskIndex = i;
                        // On a new list, Insert at i appends, giving names ending in .task0,
                        // .task1 and so on in task order, which is also the order of the merge.
                        DownloadPartFileNames.Insert(i, DownloadResult.DownloadFileName + ".task" + taskIndex);
                        //创建文件流对象，这样还可以使用System.IO.BufferedStream方法
                        bufferedStreams[taskIndex] =
                            new BufferedStream(new FileStream(DownloadPartFileNames[taskIndex],
                                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite));

                        // The lambda passes taskOperateResults[taskIndex] by ref, so each task
                        // writes straight into its own array slot. The copied taskIndex binds each
                        // lambda to its own index instead of the loop variable. The token makes a
                        // task that has not started yet end as Canceled.
                        tasks[taskIndex] = new Task(() => InnerDownloadBuffer(taskIndex,
                            bufferedStreams[taskIndex],
                            ref taskOperateResults[taskIndex]), TaskArgs.CancelToken.Token);
                        // With one task the work runs on the calling thread. A task created with
                        // an already cancelled token is already completed, and RunSynchronously
                        // throws on such a task, hence the IsCompleted check.
                        if (_downloadTaskNum == 1 && taskIndex == 0)
                        {
                            //在第一个任务启动后启动，防止IsFinished的值异常
                            if (!tasks[0].IsCompleted)
                                tasks[taskIndex].RunSynchronously();
                        }
                        else
                            tasks[taskIndex].Start();
                    }

                    try
                    {
                        //等待所有的部分下载成功。
                        Task.WaitAll(tasks);
                    }
                    catch (AggregateException e)
                    {
                        // A cancelled token or a wrapped TaskCanceledException gives
                        // OperateCanceled, a wrapped socket or web exception gives
                        // NetDisconnection, anything else UnknowError.
                        var res = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.UnknowError);
                        PmLog.Instance.Error(GetType(), "AggregateException in DownloadFileFromServer,OperateResult:{0},Message:{1}", res, e);
                        return res;
                    }
                    catch (Exception e)
                    {
                        var res = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.UnknowError);
                        PmLog.Instance.Error(GetType(), "Exception in DownloadFileFromServer,OperateResult:{0},Message:{1}", res, e);
                        return res;
                    }
                    finally
                    {
                        // Runs on success and failure. Closing each BufferedStream also closes the
                        // FileStream it wraps, so all part files are released before the merge
                        // reopens them.
                        CloseStreams(bufferedStreams);
                    }

                    // Returns the first non-success code in task order; later slots are not
                    // inspected.
                    for (var i = 0; i < _downloadTaskNum; i++)
                    {
                        if (taskOperateResults[i] == (int)FileOperateResultEnum.Success)
                        {
                            //等于0说明是正常处理的
                            continue;
                        }
                        return taskOperateResults[i];
                    }

                    // Reached only when every slot reported success.
                    IsDownloadCompleted = true;
                }
                #endregion

                #region 文件合并的处理

                if (!IsDownloadCombined)
                {
                    //文件流对象、名称小文件文件改名的操作
                    try
                    {
                        //合并时会自旋式创建文件，预判必须删除残留文件
                        if (File.Exists(DownloadResult.DownloadFileName)) File.Delete(DownloadResult.DownloadFileName);
                        // The destination file is removed as well, before the rename below writes
                        // to that name.
                        if (File.Exists(TaskArgs.FileName)) File.Delete(TaskArgs.FileName);
                    }
                    catch (Exception e)
                    {
                        Debugger.Log(1111, "Minio多线程文件服务器合并文件前删除文件出错：", "");
                        PmLog.Instance.Error(GetType(), "Minio多线程文件服务器合并文件前删除文件出错");
                        PmLog.Instance.Error(GetType(), e);

                        return (int)FileOperateResultEnum.FilePermissionDenied;
                    }

                    //将所有的小文件放到一个大文件中保存
                    if (_downloadTaskNum == 1)
                    {
                        // With one task there is nothing to concatenate: its .task0 file becomes
                        // the file renamed below, and DownloadResult.DownloadFileName now points
                        // at it.
                        DownloadResult.DownloadFileName = DownloadPartFileNames.First();
                    }
                    else
                    {
                        FileStream fs = null;
                        try
                        {
                            // CreateNew throws if the file exists, which is why leftovers were
                            // deleted just above.
                            fs = new FileStream(DownloadResult.DownloadFileName, FileMode.CreateNew,
                                FileAccess.Write);
                            foreach (string p in DownloadPartFileNames)
                            {

                                // A 4 MiB copy buffer, also passed as the buffer size of each part
                                // file's FileStream.
                                var bytes = new byte[4194304];
                                try
                                {
                                    // DeleteOnClose removes each part file once it has been read
                                    // and closed, so after a full merge only the combined file
                                    // remains.
                                    using (var tempFs = new FileStream(p, FileMode.Open, FileAccess.Read, FileShare.Read,
                                        bytes.Length, FileOptions.DeleteOnClose))
                                    {
                                        var bufferedStream = new BufferedStream(tempFs);
                                        int i = -1;
                                        // Copies until Read returns 0, appending parts in
                                        // DownloadPartFileNames order, which matches the order of
                                        // the byte ranges the tasks fetched.
                                        while ((i = bufferedStream.Read(bytes, 0, bytes.Length)) > 0)
                                        {
                                            fs.Write(bytes, 0, i);
                                        }

                                        tempFs.Flush();
                                        tempFs.Close();
                                    }
                                    fs.Flush();//补充 minio,文件效验异常问题
                                }
                                catch (Exception e)
                                {
                                    PmLog.Instance.Error(GetType(), "Exception in DownloadFileFromServer,Message:{0}", e);
                                    Debugger.Log(1111, "阿里云多线程文件服务器合并文件出错：", e.Message);
                                    // A copy failure ends the merge with UnknowError;
                                    // IsDownloadCombined stays false.
                                    return (int)FileOperateResultEnum.UnknowError;
                                }
                            }
                            fs.Flush();
                        }
                        finally
                        {
                            // The combined file's handle is closed on every exit from the merge,
                            // including the early return above.
                            if (fs?.SafeFileHandle != null
                                && !fs.SafeFileHandle.IsClosed)
                                fs.SafeFileHandle.Close();
                        }
                    }

                    // Renames the combined or single part file to TaskArgs.FileName; a failed
                    // rename returns FileOperateFailed and leaves IsDownloadCombined false.
                    if (!FilePubfun.ChangeFileName(DownloadResult.DownloadFileName, TaskArgs.FileName))
                    {
                        PmLog.Instance.Error(GetType(), "ChangeFileName Failed in DownloadFileFromServer,SourceFileName:{0},DestFileName:{1}", DownloadResult.DownloadFileName, TaskArgs.FileName);
                        Debugger.Log(1111, "Minio多线程文件服务器合并文件 文件改名出错：", "");
                        return (int)FileOperateResultEnum.FileOperateFailed;
                    }

                    // From here on a repeated call skips both phases and returns Success.
                    IsDownloadCombined = true;
                }

                #endregion
                return (int)FileOperateResultEnum.Success;
            }
            catch (MinioException err)
            {
                PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to DownLoadFileFromServer with error code: {0}; Error info: {1}. \nRequestID:{2}\tHostID:{3}",
                     err.XmlError, err, err.HResult, err.HelpLink);
                Debugger.Log(1111, "Minio服务器出错：", err.Message);

                return (int)FileOperateResultEnum.ServerException;
            }
        }

        /// <summary>
        /// 初始化文件Buket 和 FileKey
        /// </summary>
        /// <returns></returns>
        public override int InitFileBucketAndFileKey()
        {
            // An existing FileKey is kept, so a second call neither changes the bucket nor makes a
            // new key.
            if (!string.IsNullOrWhiteSpace(FileKey)) return (int)FileOperateResultEnum.Success;

            // PBIM JSON uploads go to OssPBIMJsonBucket, all others to OssBucketName; the base
            // FileBucket copies the choice.
            UploadResult.FileBucket = GlobalFileManObject.FileServerManager.IsUploadPBIMJsonFile ? GlobalFileManObject.FileServerParams.OssPBIMJsonBucket : GlobalFileManObject.FileServerParams.OssBucketName;
            FileBucket = UploadResult.FileBucket;

            //给fileKey 赋值当前时间 然这样方便插件使用
            return GetFileMd5AndFileKey();
        }


        /// <summary>
        /// 上传文件逻辑
        /// </summary>
        /// <returns></returns>
        public override int UploadFileToServer()
        {
            // Cancellation before any work returns OperateCanceled without setting IsInit or
            // IsUpload.
            if (TaskArgs.CancelToken.IsCancellationRequested) return (int)FileOperateResultEnum.OperateCanceled;
            IsInit = true;
            IsUpload = true;
            try
            {
                // Sizes from 0 up to just under MinimumPartSize (5 MiB) go up in one request,
                // using the UploadResult.FileSize already held; a negative size falls through to
                // the multipart path.
                if (UploadResult.FileSize < MinimumPartSize && UploadResult.FileSize >= 0)
                {
                    using var fs = new FileStream(TaskArgs.FileName, FileMode.Open, FileAccess.Read);
                    {
                        if (fs == null)
                        {
                            PmLog.Instance.Error(typeof(MinioFileOperate), "Invalid input stream, cannot be null");

                            return (int)FileOperateResultEnum.FileIsNotExists;
                        }

                        // Reads FileSize bytes into memory at once; a buffer of any other length
                        // is reported as FileIsNotExists.
                        var buffer = Client.ReadFullAsync(fs, (int)UploadResult.FileSize).GetAwaiter().GetResult();
                        if (buffer != null && buffer.Length != (int)UploadResult.FileSize)
                        {
                            PmLog.Instance.Error(typeof(MinioFileOperate),
                                                    $"Data read {buffer.Length} is shorter than the size {UploadResult.FileSize} of input buffer.");
                            return (int)FileOperateResultEnum.FileIsNotExists;
                        }

                        var headerMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        headerMap.Add("Content-Type", "application/octet-stream");

                        // Passes no upload id and part number 0, unlike the part uploads in
                        // InnerUploadBuffer, which pass _uploadId and the part's number.
                        Client.PutObjectAsync(UploadResult.FileBucket, UploadResult.FileKey, null, 0, buffer, headerMap, new Dictionary<string, string>(), TaskArgs.CancelToken.Token).GetAwaiter().GetResult();

                        return (int)FileOperateResultEnum.Success;
                    }
                }

                #region 上传前的准备工作

                // Part size and count use the FileSize held before the file is reopened below.
                // Example: 12 MiB gives a 5 MiB part size and Ceiling(2.4) = 3 parts.
                _uploadPartSize = CalcPartSizeByLength(UploadResult.FileSize);
                _uploadTotalPartCount = (int)Math.Ceiling(UploadResult.FileSize * 1.0 / _uploadPartSize);
                // Guards against a count of zero, so there is always at least one part.
                _uploadTotalPartCount = _uploadTotalPartCount == 0 ? 1 : _uploadTotalPartCount;
                ProgressEvent.TotalLength = UploadResult.FileSize;

                bool fileExist = File.Exists(TaskArgs.FileName);
                if (!fileExist)
                {
                    PmLog.Instance.Warn(typeof(MinioFileOperate),
                        "Failed to UploadFileToServer because file is not exists: {0}",
                        TaskArgs.FileName);
                    return (int)FileOperateResultEnum.FileIsNotExists;
                }

                try
                {
                    // Rereads the length from the file on disk; from here UploadResult.FileSize is
                    // that value, used for the task count and the part boundaries in
                    // PreviewUploadFile.
                    using var fs = File.Open(TaskArgs.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    UploadResult.FileSize = fs.Length;
                }
                catch (Exception e)
                {
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "Failed to Calc FileSize in UploadFileToServer,FileName:{0},message:{1}",
                        TaskArgs.FileName, e);
                    return (int)FileOperateResultEnum.PrepareFileFailed;
                }

                //上传任务数量
                if (!IsBreakpointTransfer)
                {
                    // The first call fixes the task count and builds Parts. After
                    // PreviewUploadFile sets IsBreakpointTransfer, a repeated call reuses the task
                    // count, Parts and _uploadId, so only unfinished parts are sent again.
                    _uploadTaskNum = CalcTaskNum(UploadResult.FileSize, TaskNum);

                    // Capped at the part count so each task can claim at least one part.
                    if (_uploadTaskNum > 1 && _uploadTaskNum > _uploadTotalPartCount)
                        _uploadTaskNum = _uploadTotalPartCount;

                    //检验文件块的数目是不是与本地缓存的数目一样
                    int preRes = PreviewUploadFile();
                    if (preRes != (int)FileOperateResultEnum.Success) return preRes;
                }
                #endregion

                // The code is stored in the FileOperateResult member before it is checked, so it
                // stays readable after this method returns.
                FileOperateResult = CompleteUploadPart();
                if (FileOperateResult != (int)FileOperateResultEnum.Success)
                {
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "Failed to UploadFileToServer with error code: {0} {1}",
                        FileOperateResult, FileOperateResult.OperateResultDescription());
                    return FileOperateResult;
                }

                // Forces the final progress report to the full length.
                ProgressEvent.CurrentLength = ProgressEvent.TotalLength;
                ProgressHandle?.Invoke(this, ProgressEvent);
                return (int)FileOperateResultEnum.Success;
            }
            catch (MinioException e)
            {
                PmLog.Instance.Error(typeof(MinioFileOperate),
                    "Failed to UploadFileToServer with error code:{0},Error info:{1},OperateFileName:{2}",
                    e.XmlError, e, TaskArgs.FileName);

                return (int)FileOperateResultEnum.ServerException;
            }
            catch (Exception e)
            {

                PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to UploadFileToServer with error info:{0},OperateFileName:{1}", e, TaskArgs.FileName);
                return (int)FileOperateResultEnum.UnknowError;
            }
        }


        /// <summary>
        /// 预览上传文件
        /// </summary>
        /// <returns></returns>
        private int PreviewUploadFile()
        {
            // The multipart upload is started once; a retry keeps the existing _uploadId so parts
            // already on the server still belong to it.
            if (string.IsNullOrWhiteSpace(_uploadId))
            {
                _uploadId = InitiateMultipartUpload(UploadResult.FileKey, GlobalFileManObject.FileServerManager.IsUploadPBIMJsonFile);
                PmLog.Instance.Info(this.GetType(), new Exception("\t\t\t InitiateMultipartUpload \t\t\t UploadId:" + _uploadId + "\t\t\t  Key: " + UploadResult.FileKey));
            }

            #region 检测和缓存上传的文件块

            if (TaskArgs.CancelToken.IsCancellationRequested) return (int)FileOperateResultEnum.OperateCanceled;
            // InitiateMultipartUpload returns an empty string on failure, which ends here with
            // ServerException.
            if (string.IsNullOrEmpty(_uploadId)) return (int)FileOperateResultEnum.ServerException;

            // True when the last part is shorter than _uploadPartSize.
            var remainder = _uploadPartSize != 0 && UploadResult.FileSize % _uploadPartSize > 0;
            // Example: 12 MiB with 5 MiB parts gives part 1 at offset 0 and part 2 at 5 MiB, each
            // 5 MiB long, and part 3 at 10 MiB with the remaining 2 MiB. Part numbers start at 1.
            for (var i = 0; i < _uploadTotalPartCount; i++)
            {
                var transModel =
                    new TransUploadPart(UploadResult.FileBucket, UploadResult.FileKey, _uploadId)
                    { PartNumber = i + 1 };
                long pos = 0;
                long length = 0;

                if (remainder && i == _uploadTotalPartCount - 1)
                {
                    length = UploadResult.FileSize - _uploadPartSize * i;
                    pos = UploadResult.FileSize - length;
                }
                else
                {
                    length = _uploadPartSize;
                    pos = length * i;
                }


                transModel.InputStreamPosition = pos;
                transModel.PartSize = length;
                // Parts is only appended to here; IsBreakpointTransfer, set right after, keeps
                // UploadFileToServer from calling this again on the same instance.
                Parts.Add(transModel);
            }
            IsBreakpointTransfer = true;
            return (int)FileOperateResultEnum.Success;
            #endregion
        }

        /// <summary>
        /// 初始化上传 获取id
        /// </summary>
        /// <param name="objectName"></param>
        /// <param name="isPBIMJSONFile"></param>
        /// <returns></returns>

        private string InitiateMultipartUpload(string objectName, bool isPBIMJSONFile)
        {
            try
            {
                // 设置元数据
                var headerMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var metaMap = new Dictionary<string, string>();

                // Extra headers are set only for PBIM JSON uploads, chosen by the lower-cased
                // extension: .js as application/javascript; .json and .jsont as application/json
                // with Content-Language json; .jsonb, .buffer and .bin as application/json with
                // Content-Language binnary. All three add the same Content-Encoding value; any
                // other file gets no headers.
                if (isPBIMJSONFile && Path.GetExtension(objectName).ToLower() == ".js")
                {
                    //设置content-type 信息
                    headerMap.Add("Content-Type", "application/javascript");
                    headerMap.Add("Content-Encoding", "gzip,deflate,compress");
                }
                else if (isPBIMJSONFile && (Path.GetExtension(objectName).ToLower() == ".json" || Path.GetExtension(objectName).ToLower() == ".jsont"))
                {
                    //设置content-type 信息
                    headerMap.Add("Content-Type", "application/json");
                    headerMap.Add("Content-Encoding", "gzip,deflate,compress");
                    headerMap.Add("Content-Language", "json");
                }
                else if (isPBIMJSONFile && (Path.GetExtension(objectName).ToLower() == ".jsonb" || Path.GetExtension(objectName).ToLower() == ".buffer" || Path.GetExtension(objectName).ToLower() == ".bin"))
                {
                    //设置content-type 信息
                    headerMap.Add("Content-Type", "application/json");
                    headerMap.Add("Content-Encoding", "gzip,deflate,compress");
                    headerMap.Add("Content-Language", "binnary");
                }

                //初始化上传文件
                return Client.NewMultipartUploadAsync(UploadResult.FileBucket, objectName, headerMap, metaMap, TaskArgs.CancelToken.Token).GetAwaiter().GetResult();
            }
            catch (MinioException e)
            {
                PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to InitiateMultipartUpload with error code: {0}; Error info: {1}.", e.XmlError, e);
                // Failures never leave this method; the empty upload id returned in both catches
                // is what PreviewUploadFile tests for.
                return "";
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(this.GetType(), e);
                PmLog.Instance.Error(typeof(MinioFileOperate), "Failed to InitiateMultipartUpload with error info: {0}", e.Message);
                return "";
            }
        }

        /// <summary>
        /// 完成上传任务
        /// </summary>
        /// <returns></returns>
        private int CompleteUploadPart()
        {
            // Once UploadResult.IsFinished is set, nothing is uploaded or completed again.
            if (UploadResult.IsFinished) return (int)FileOperateResultEnum.Success;

            #region 先准备好相关数据然后根据数据决定是否创建任务处理

            var tasks = new Task[_uploadTaskNum];
            for (int i = 0; i < _uploadTaskNum; i++)
            {
                // Each task receives its index as state and passes it as a string. The index only
                // labels ThreadName on claimed parts, because tasks take parts from the shared
                // list rather than by index.
                tasks[i] = new Task(index =>
                    InnerUploadBuffer(Parts, index.ToString(), TaskArgs.CancelToken.Token), i);
            }

            var operateResult = (int)FileOperateResultEnum.Success;

            try
            {
                // With one task the work runs on the calling thread, as in the download path.
                if (_uploadTaskNum == 1)
                {
                    //在第一个任务启动后启动，防止IsFinished的值异常
                    if (!tasks[0].IsCompleted)
                        tasks[0].RunSynchronously();
                }
                else
                    tasks.Any(x =>
                    {
                        // The predicate always returns false, so Any walks the whole array and
                        // starts every task.
                        x.Start();
                        return false;
                    });

                // The token only ends the wait: once it is cancelled WaitAll throws
                // OperationCanceledException, and the running tasks check the token themselves.
                Task.WaitAll(tasks, TaskArgs.CancelToken.Token);

                // When IsPreCancel is set, the started multipart upload is aborted and
                // OperateCanceled returned.
                if (IsPreCancel)
                {
                    return OnUploadCancel();
                }
            }

            catch (AggregateException e)
            {
                // Here a failure with no recognised cause counts as OperateCanceled instead of
                // UnknowError.
                operateResult = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.OperateCanceled);
                PmLog.Instance.Error(GetType(), "AggregateException in CompleteUploadPart,OperateResult:{0},message:{1}", operateResult, e);

                return operateResult;
            }
            catch (OperationCanceledException e)
            {
                operateResult = (int)FileOperateResultEnum.OperateCanceled;
                PmLog.Instance.Error(GetType(), "OperationCanceledException in CompleteUploadPart,OperateResult:{0},message:{1}", operateResult, e);

                return operateResult;
            }
            catch (Exception e)
            {
                operateResult = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.UnknowError);
                PmLog.Instance.Error(GetType(), "Exception in CompleteUploadPart,OperateResult:{0},message:{1}", operateResult, e);

                return operateResult;
            }

            #endregion

            if (Parts == null)
            {
                PmLog.Instance.Error(GetType(), "Part Is Null in CompleteUploadPart");
                return (int)FileOperateResultEnum.UnknowError;
            }

            // Part tasks catch their own errors and only leave parts unfinished, so this check is
            // where a failed part becomes the method's result.
            if (Parts.Any(x => x.IsFinished == false))
            {
                if (TaskArgs.CancelToken.IsCancellationRequested) return (int)FileOperateResultEnum.OperateCanceled;
                PmLog.Instance.Warn(GetType(), $"存在未完成项,文件上传失败,文件名:{TaskArgs.FileName}");
                return (int)FileOperateResultEnum.UnknowError;
            }

            #region 在完成任务之后的对账处理

            try
            {
                //提交上传任务前，检查一下服务端已上传的分片数量是否与本地一致
                var result = Client.ServerListParts(UploadResult.FileBucket, UploadResult.FileKey, _uploadId,
                    TaskArgs.CancelToken.Token);
                if (!(result != null && result.Any()) || result.Count != Parts.Count)
                {
                    //对账失败
                    PmLog.Instance.Error(GetType(), $"校验本地块与服务端块数量失败,文件名:{TaskArgs.FileName}");
                    return (int)FileOperateResultEnum.LocalPartETagNotEqualsServer;
                }
                // A repeated call after a successful completion stops here, still after the server
                // check.
                if (IsUploadCompleted) return (int)FileOperateResultEnum.Success;

                var completes = new Dictionary<int, string>();
                // Builds PartNumber to ETag pairs for the completion call; the dictionary keeps
                // one ETag per part number.
                foreach (TransUploadPart partETag in Parts)
                {
                    Debug.Assert(partETag.PartNumber != null, "partETag.PartNumber != null");
                    completes[(int)partETag.PartNumber] = partETag.ETag;
                }
                Client.CompleteMultipartUploadAsync(UploadResult.FileBucket, UploadResult.FileKey, _uploadId, completes, TaskArgs.CancelToken.Token)
                    .GetAwaiter().GetResult();

                // Set only after the server accepted the completion; ClearFileOperatePartsOrFile
                // reads it to decide whether to remove the object.
                IsUploadCompleted = true; //标记已完成任务
            }
            catch (MinioException e)
            {
                // A MinioException from listing or completing returns UnknowError; other
                // exceptions reach the handler in UploadFileToServer.
                operateResult = (int)FileOperateResultEnum.UnknowError;

                if (operateResult != (int)FileOperateResultEnum.Success)
                    PmLog.Instance.Error(GetType(), "OssException in CompleteUploadPart,OperateResult:{0},message:{1}", operateResult, e);

                return operateResult;
            }

            return (int)FileOperateResultEnum.Success;

            #endregion
        }

        /// <summary>
        /// 准备取消每个文件部分上传所处的状态
        /// </summary>
        private int OnUploadCancel()
        {
            #region 重置已提交的第一批次真正的文件，为了解决操作取消的问题

            try
            {
                // Aborts the multipart upload under _uploadId so stored parts are discarded;
                // exceptions are only logged, and OperateCanceled is returned either way.
                Client.RemoveUploadAsync(UploadResult.FileBucket, UploadResult.FileKey, _uploadId, TaskArgs.CancelToken.Token)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                PmLog.Instance.Info(this.GetType(), "Exception in MinioFileOperate_OnUploadCancel,Message:{0}", e);
            }

            #endregion

            return (int)FileOperateResultEnum.OperateCanceled;
        }


        /// <summary>
        /// 文件部分的上传的处理
        /// </summary>
        /// <param name="transModel">传输模型列表对象</param>
        /// <param name="threadIndex">线程的索引</param>
        /// <param name="token">取消令牌</param>
        private void InnerUploadBuffer(List<TransUploadPart> transModel, string threadIndex,
            CancellationToken token)
        {
            //说明：此处fs是共享的方式打开的
            FileStream fs = File.Open(TaskArgs.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            // Each task opens its own read stream with FileShare.Read, so several tasks read the
            // file at once, each with its own position.
            var partCount = _uploadTotalPartCount;

            //先选择了数量 （先选择客户端分配到每个线程的数量）
            var allotCount = partCount % _uploadTaskNum == 0 ? partCount / _uploadTaskNum : partCount / _uploadTaskNum + 1;

            //参数A(已经提前实例化好的块列表对象)
            //x.IsFinished 块是否完成
            //x => x.IsFinished || x.IsSelectedForUpload 块是否完成或块是否被选择性的上传
            //x.IsFinished 块是否完成
            //x.IsSelectedForUpload 块是否被位置性的选择上传
            //allotCount 分配到每个线程的数量 


            List<TransUploadPart> currentTrans;

            //如果块列表中的IsSelectedForUpload为false，那么就可以保证每个块只被取到一次，需不需要将块传递到后台看，所选区块的大小趋近分配到线程的块的大小
            lock (UploadPartLockObj)
            {
                // Under the lock, the stable OrderBy puts unfinished parts before finished ones,
                // SkipWhile drops leading parts that are finished or already claimed, and Take
                // claims up to allotCount, the ceiling of parts per task. Example: 7 parts and 3
                // tasks give allotCount 3; the first task to lock takes parts 1-3, the next 4-6,
                // the last 7. Marking IsSelectedForUpload inside the same lock keeps two tasks
                // from claiming the same leading run.
                currentTrans = transModel.OrderBy(x => x.IsFinished)
                    .SkipWhile(x => x.IsFinished || x.IsSelectedForUpload)
                    .Take(allotCount)
                    .ToList();
                // ThreadName records which task claimed the part.
                currentTrans.ForEach(x =>
                {
                    x.ThreadName = "UploadPartThread" + threadIndex;
                    x.IsSelectedForUpload = true;
                });
            }

            //异常的检测
            int operateResult = (int)FileOperateResultEnum.Success;
            foreach (TransUploadPart model in currentTrans)
            {
                try
                {
                    // Cancellation is checked before each part and again after each upload;
                    // claimed parts not reached stay unfinished.
                    if (token.IsCancellationRequested)
                    {
                        //简易判断
                        model.OperateResult = (int)FileOperateResultEnum.OperateCanceled;
                        operateResult = model.OperateResult;
                        break;
                    }

                    //TransUploadPart 中重要的取值参数的设置为InputStream
                    model.InputStream = fs;
                    // Applies the part's offset to this task's stream; ReadFullAsync below reads
                    // PartSize bytes from there.
                    model.InputStream.Position = model.InputStreamPosition;
                    // An offset past the end of the file stops this task with UnknowError.
                    if (model.InputStream.Position > fs.Length)
                    {
                        PmLog.Instance.Error(GetType(), string.Format("Invalid Param in InnerUploadBuffer,InputStream.Position:{0},fs.Length:{1}", model.InputStream.Position, fs.Length));
                        model.OperateResult = (int)FileOperateResultEnum.UnknowError;
                        operateResult = model.OperateResult;
                        break;
                    }

                    var headerMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    headerMap.Add("Content-Type", "application/octet-stream");
                    var metaMap = new Dictionary<string, string>();
                    var buffer = Client.ReadFullAsync(fs, (int)model.PartSize.Value).GetAwaiter().GetResult();

                    // Sends the bytes as part PartNumber of the upload _uploadId; the returned
                    // ETag is kept for CompleteMultipartUploadAsync.
                    var eTag = Client.PutObjectAsync(UploadResult.FileBucket, UploadResult.FileKey, _uploadId, (int)model.PartNumber,
                        buffer, headerMap, metaMap, token).GetAwaiter().GetResult();

                    if (token.IsCancellationRequested)
                    {
                        model.OperateResult = (int)FileOperateResultEnum.OperateCanceled;
                        operateResult = model.OperateResult;
                        break;
                    }

                    // A part counts as finished only after the put returned and no cancellation
                    // was seen.
                    model.IsFinished = true;
                    model.ETag = eTag;
                    model.OperateResult = (int)FileOperateResultEnum.Success;

                    // Progress sums PartSize over every finished part from all tasks, so it stays
                    // right when parts finish out of order. Example: with parts of 5, 5 and 2 MiB,
                    // finishing parts 1 and 3 reports 7 MiB.
                    ProgressEvent.CurrentLength =
                        transModel.Where(x => x.IsFinished).Sum(x => (long)(x.PartSize==null? 0L: x.PartSize));

                    ProgressHandle?.Invoke(this, ProgressEvent);
                }
                catch (ArgumentOutOfRangeException e)
                {
                    // Each exception type maps to its own code, records it on the part and stops
                    // this task; nothing is rethrown, so the task completes normally and
                    // CompleteUploadPart sees the failure through unfinished parts.
                    model.OperateResult = (int)FileOperateResultEnum.UnknowError;
                    operateResult = model.OperateResult;
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "ArgumentOutOfRangeException in InnerUploadBuffer,OperateResult:{0},Message:{1}",
                        model.OperateResult, e);
                    break;
                }
                catch (WebException e)
                {
                    // WebException always counts as NetDisconnection, without consulting the
                    // token.
                    model.OperateResult = (int)FileOperateResultEnum.NetDisconnection;
                    operateResult = model.OperateResult;
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "WebException in InnerUploadBuffer,OperateResult:{0},Message:{1}",
                        model.OperateResult, e);
                    break;
                }
                catch (IOException e)
                {
                    // IOException defaults to CantAccessOrWriteTargetFile unless the token or the
                    // inner exception points to cancellation or a network failure.
                    model.OperateResult = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.CantAccessOrWriteTargetFile);
                    operateResult = model.OperateResult;
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "IOException in InnerUploadBuffer,OperateResult:{0},Message:{1}",
                        model.OperateResult, e);
                    break;
                }
                catch (Exception e)
                {
                    model.OperateResult = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.UnknowError);
                    operateResult = model.OperateResult;
                    PmLog.Instance.Error(typeof(MinioFileOperate),
                        "Exception in InnerUploadBuffer,OperateResult:{0},Message:{1}", model.OperateResult, e);
                    break;
                }
            }

            // On any failure, this task's claimed but unfinished parts are released under the lock
            // so a later pass can claim them again; finished parts keep their flags.
            if (operateResult != (int)FileOperateResultEnum.Success)
            {
                lock (UploadPartLockObj)
                {
                    if (currentTrans.Any())
                        currentTrans.Where(x => x.IsFinished == false && x.IsSelectedForUpload == true).ToList().ForEach(x => x.IsSelectedForUpload = false);
                }
            }

            //将其他类型的流对象关闭
            if (fs == null) return;
            // Reached on normal exit, including after a caught failure.
            fs.Close();
        }


        /// <summary>
        /// 获取文件存放在服务器的唯一Key 通过时间戳key
        /// </summary>
        private string GetFileKeyByTime()
        {
            while (true)
            {
                // The key is the local time down to six fractional second digits, an underscore,
                // then the SubProjectId and another underscore when it is not empty, then the file
                // name. Example: report.txt with no sub-project gives a 20-digit timestamp
                // followed by _report.txt. The loop returns on its first pass.
                var time = DateTime.Now.ToString("yyyyMMddHHmmssffffff");
                string empid = TaskArgs.SubProjectId != Guid.Empty ? TaskArgs.SubProjectId + "_" : string.Empty;
                return time + "_" + empid + Path.GetFileName(TaskArgs.FileName);
            }

        }


        private int GetFileMd5AndFileKey()
        {
            try
            {
                //获取已经赋好值的fileKey
                UploadResult.FileKey = GetFileKeyByTime();
                // The base FileKey copies the upload key, which makes InitFileBucketAndFileKey
                // return early on its next call.
                FileKey = UploadResult.FileKey;
                return (int)FileOperateResultEnum.Success;
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(e.GetType(), e);
                // Any failure here is reported with the LocalPartETagNotEqualsServer code.
                return (int)FileOperateResultEnum.LocalPartETagNotEqualsServer;
            }
        }

        /// <summary>
        /// Largest number of parts a multipart upload may use; CalcPartSizeByLength grows the part
        /// size to stay within it.
        /// </summary>
        private static int MaxParts = 10000;

        /// <summary>
        /// 5 MiB: smaller uploads use a single request, and every computed part size is a whole
        /// multiple of it.
        /// </summary>
        private static long MinimumPartSize = 5 * 1024 * 1024;

        private static long MaximumPartSize = 5L * 1024 * 1024 * 1024;


        /// <summary>
        /// 10000 × 5 MiB = 52,428,800,000 bytes, about 48.8 GiB, the length assumed when
        /// CalcPartSizeByLength gets -1. Static initializers run in text order, so this must stay
        /// after MaxParts and MinimumPartSize.
        /// </summary>
        private static long MaximumStreamObjectSize = MaxParts * MinimumPartSize;

        /// <summary>
        /// 5 TiB, the largest length CalcPartSizeByLength accepts.
        /// </summary>
        private static long MaxMultipartPutObjectSize = 5L * 1024 * 1024 * 1024 * 1024;



        /// <summary>
        /// 为文件所用
        /// </summary>
        /// Calculates the part size given the total object size. Depends on
        /// whether the object size is larger than 5GiB.
        /// Filesize    PartSize
        /// 50 GiB       5 MiB
        /// 5 TiB        5 MiB
        /// 48.8 TiB     5 MiB
        /// 48.81 TiB    6 MiB
        /// 500 TiB      50 MiB
        /// 5 Pib        500 MiB
        /// 48.83 Pib    5120 MiB
        /// <param name="fileLength">total stream length</param>
        /// <returns>partSize used to chunk the object</returns>
        private static long CalcPartSizeByLength(long fileLength)
        {
            // -1 stands for an unknown length and is sized as MaximumStreamObjectSize, which
            // yields 5 MiB parts.
            if (fileLength == -1)
            {
                fileLength = MaximumStreamObjectSize;
            }

            // Longer lengths throw EntityTooLargeException instead of returning a size.
            if (fileLength > MaxMultipartPutObjectSize)
            {
                throw new EntityTooLargeException(
                    $"Your proposed upload size {fileLength} exceeds the maximum allowed object size {MaxMultipartPutObjectSize}");
            }

            // Use floats for part size for all calculations to avoid overflow
            // errors.
            double partSize = Math.Ceiling(fileLength * 1.0 / MaxParts);//可确认最后返回值除以5M的结果

            // Divides the length by MaxParts, rounds up, then rounds up to a whole multiple of 5
            // MiB. Example: 100 MiB gives 10486 bytes and then 5 MiB; 60 GiB gives 6442451 bytes
            // and then 10 MiB, or 6144 parts; 5 TiB gives 525 MiB. A length of 0 gives 0.
            partSize = Math.Ceiling(partSize / MinimumPartSize) * MinimumPartSize;

            return (long)partSize;
        }


        private int ConvertExceptionToOperateResult(CancellationTokenSource cancelToken,
            Exception ex, int defaultResult)
        {
            // Checks run in order: a cancelled token wins over everything; then only the exact
            // type of the direct InnerException is compared, so subclasses and deeper nesting fall
            // back to defaultResult. For an AggregateException, InnerException is its first inner
            // exception.
            if (cancelToken != null && cancelToken.IsCancellationRequested) return (int)FileOperateResultEnum.OperateCanceled;
            if (ex.InnerException != null && ex.InnerException.GetType() == typeof(TaskCanceledException))
                return (int)FileOperateResultEnum.OperateCanceled;
            if (ex.InnerException != null && ex.InnerException.GetType() == typeof(System.Net.Sockets.SocketException))
                return (int)FileOperateResultEnum.NetDisconnection;
            if (ex.InnerException != null && ex.InnerException.GetType() == typeof(System.Net.WebException))
                return (int)FileOperateResultEnum.NetDisconnection;
            return defaultResult;
        }


        /// <summary>
        /// 下载请求
        /// </summary>
        /// <param name="taskIndex">任务索引</param>
        /// <param name="bufferedStream">缓冲流</param>
        /// <param name="operateResult">操作结果</param>
        private void InnerDownloadBuffer(int taskIndex, Stream bufferedStream, ref int operateResult)
        {
            //任务的分配数目处理
            var allotNumber = _downloadTotalPartCount % _downloadTaskNum == 0
                ? _downloadTotalPartCount / _downloadTaskNum
                : _downloadTotalPartCount / _downloadTaskNum + 1;

            //任务分配之后的流的位置
            long bufferdStartPos = 0;

            //循环文件部分数目
            for (var j = _downloadStartPartIndexArr[taskIndex]; j < _downloadTotalPartCount; j++)
            {
                //检测取消
                if (TaskArgs.CancelToken.IsCancellationRequested)
                {
                    // Cancellation stops this task between parts and leaves OperateCanceled in its
                    // slot.
                    operateResult = (int)FileOperateResultEnum.OperateCanceled;
                    break;
                }

                //是属于在本任务的部分的处理或属于最后的一部分的处理
                if ((j >= taskIndex * allotNumber && j < (taskIndex + 1) * allotNumber) ||
                    (taskIndex + 1 == _downloadTaskNum && j >= taskIndex * allotNumber))
                {
                    //开始的位置
                    var startPos = _downloadPartSize * j;

                    //(小于_downloadPartSize下载块的大小)==>取下载文件的大小与位置的差值,=>的取值的认证
                    var length = _downloadPartSize < DownloadResult.FileSize - startPos
                        ? _downloadPartSize
                        : DownloadResult.FileSize - startPos;

                    //结束的位置
                    var endPos = _downloadPartSize * j + length - 1;

                    // Example: a 12 MiB file with 5 MiB parts has 3 parts; with 2 tasks
                    // allotNumber is 2, so task 0 takes parts 0 and 1 and task 1 takes part 2 plus
                    // any later part through the last-task clause. Part 2 starts at 10 MiB with
                    // length 2 MiB and endPos at 12 MiB minus 1. This lock only serialises the
                    // debug log line.
                    lock (this)
                    {
                        PmLog.Instance.Debug(typeof(MinioFileOperate),
                            "invoke DoDownloadBuffer partIndex:{0}/{1},startPos:{2},length:{3},taskIndex:{4}/{5}",
                            j, _downloadTotalPartCount, startPos, length, taskIndex, _downloadTaskNum);
                    }

                    try
                    {
                        // Requests only bytes startPos through startPos + length - 1 and copies
                        // the returned stream into this task's file at bufferdStartPos, so the
                        // task's parts sit one after another in its own file.
                        Client.GetObjectAsync(TaskArgs.FileBucket, TaskArgs.FileKey, startPos, length, stream =>
                        {
                            Stream s = null;
                            try
                            {
                                bufferedStream.Seek(bufferdStartPos, SeekOrigin.Begin);
                                s = stream;
                                s.CopyTo(bufferedStream);
                            }
                            finally
                            {
                                s?.Dispose();
                            }
                        })
                            .GetAwaiter().GetResult();
                    }
                    catch (WebException e)
                    {
                        operateResult = (int)FileOperateResultEnum.NetDisconnection;
                        PmLog.Instance.Error(typeof(MinioFileOperate),
                            "WebException in InnerDownloadBuffer,operateResult:{0},Message:{1}", operateResult, e);
                        return;
                    }
                    catch (IOException e)
                    {
                        operateResult = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.CantAccessOrWriteTargetFile);
                        PmLog.Instance.Error(typeof(MinioFileOperate),
                            "IOException in InnerDownloadBuffer,OperateResult:{0},Message:{1}", operateResult, e);
                        return;
                    }
                    catch (MinioException e)
                    {
                        // NoSuchKey means the object is missing and gives FileIsNotExists; any
                        // other server error gives ServerException.
                        operateResult = e.XmlError == "NoSuchKey"
                            ? (int)FileOperateResultEnum.FileIsNotExists
                            : (int)FileOperateResultEnum.ServerException;
                        PmLog.Instance.Error(typeof(MinioFileOperate),
                            "OssException in InnerDownloadBuffer,OperateResult:{0},Message:{1}", operateResult, e);
                        return;
                    }
                    catch (Exception e)
                    {
                        operateResult = ConvertExceptionToOperateResult(TaskArgs.CancelToken, e, (int)FileOperateResultEnum.UnknowError);
                        PmLog.Instance.Error(typeof(MinioFileOperate),
                            "IOException in InnerDownloadBuffer,OperateResult:{0},Message:{1}", operateResult, e);
                        return;
                    }

                    // Advances the write offset by this part's length so the next part of this
                    // task follows directly.
                    bufferdStartPos += endPos - startPos + 1;

                    // Records the part index this task would continue from.
                    _downloadStartPartIndexArr[taskIndex] = j + 1;
                    lock (this)
                    {
                        // FinishedPartCount is shared by all tasks and changed only under
                        // lock(this). Before the last part, progress is count × part size; the
                        // last update uses FileSize because the final part may be shorter.
                        // Example: 2 of 3 parts of a 12 MiB file report 10 MiB, the third 12 MiB.
                        FinishedPartCount++;
                        if (FinishedPartCount != _downloadTotalPartCount) //使用的是进度条，处理进度条(参数)
                            ProgressEvent.CurrentLength = FinishedPartCount * _downloadPartSize;
                        else
                            ProgressEvent.CurrentLength = DownloadResult.FileSize;
                        try
                        {
                            // A throwing progress handler is logged and does not fail the
                            // download.
                            ProgressHandle?.Invoke(this, ProgressEvent);
                        }
                        catch (Exception e)
                        {
                            PmLog.Instance.Error(typeof(MinioFileOperate), "下载文件时进度事件出错" + e);
                            Debugger.Log(1111, "下载文件时进度事件出错", e.Message);
                        }

                        PmLog.Instance.Debug(typeof(MinioFileOperate),
                            "download finish {0}/{1},taskIndex:{2}/{3}",
                            FinishedPartCount, _downloadTotalPartCount, taskIndex, _downloadTaskNum);
                    }
                }
            }

            // Writes the remaining buffered bytes to the task's file; the early returns above skip
            // this, and closing the BufferedStream in CloseStreams flushes as well.
            bufferedStream.Flush();//将缓存中的文件内容推送到物理文件中
        }


        /// <summary>
        /// 关闭相关的数据流
        /// </summary>
        /// <param name="source"></param>
        public void CloseStreams(IEnumerable<Stream> source)
        {
            // A Stream[], including a BufferedStream[] through array covariance, is used as it is;
            // any other sequence is copied into an array.
            var streams = source as Stream[] ?? source.ToArray();
            if (!streams.Any()) return;
            // One try covers the whole loop, so an exception ends the loop; it is logged and not
            // rethrown.
            try
            {
                foreach (var stream in streams)
                {
                    switch (stream)
                    {
                        case null:
                            continue;
                        // A FileStream only has its handle closed. Any other stream, such as the
                        // BufferedStreams from DownloadFileFromServer, is closed normally, which
                        // flushes it and closes the stream it wraps.
                        case FileStream:
                            (stream as FileStream)?.SafeFileHandle?.Close();
                            break;
                        default:
                            {
                                if (stream is null)
                                {
                                    continue;
                                }

                                stream.Close();
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                PmLog.Instance.Error(typeof(MinioFileOperate), "Minio关闭流出错" + e.Message);
                Debugger.Log(1111, "Minio关闭流出错", e.Message);
            }
        }




        /// <summary>
        /// 为文件或对象选择任务数
        /// </summary>
        /// <param name="fileLength"> 为文件或对象选择任务数</param>
        /// <param name="maxTaskNum">最大任务数目</param>
        /// <returns></returns>
        private int CalcTaskNum(long fileLength, int maxTaskNum)
        {
            //如果最大线程数量小于或等于1根本就不需要进入多线程模式
            if (maxTaskNum <= 1) return 1;

            var taskNum = 1;
            var minFileSizeToUseMultiThreads = GlobalFileManObject.MinFileSizeToUseMultiThreads;
            // With maxTaskNum above 1, files up to MinFileSizeToUseMultiThreads MiB use one task;
            // larger files get one task per whole threshold plus one, capped at maxTaskNum.
            // Example: with a threshold of 10 and maxTaskNum 4, a 35 MiB file gives 35 / 10 = 3,
            // plus 1 = 4 tasks, and a 25 MiB file gives 3.
            if (fileLength > minFileSizeToUseMultiThreads * 1024 * 1024)
            {
                taskNum = (int)(fileLength / (minFileSizeToUseMultiThreads * 1024 * 1024)) + 1;
                if (taskNum > maxTaskNum)
                    taskNum = maxTaskNum;
            }

            return taskNum;
        }

        /// <summary>
        /// 计算下载部分的数量
        /// </summary>
        /// <param name="fileLength">文件长度</param>
        /// <param name="partSize">根据长度剪切后的部分大小</param>
        /// <returns></returns>
        private static int CalDownloadPartCount(long fileLength, long partSize)
        {
            // A zero length or zero part size yields one part, so the download still plans a
            // single range. Example: 12 MiB with 5 MiB parts gives 2 whole parts plus 1 for the
            // remainder, 3 in all.
            if (partSize == 0 || fileLength == 0) return 1;
            var partCount = (int)(fileLength / partSize);
            if (fileLength % partSize != 0) //当总量整除单次大小不等于0的逻辑处理（比如有余数的情况下）
                partCount += 1;
            return partCount;
        }
    }
}
