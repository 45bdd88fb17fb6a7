/*
 * Runs one file transfer job (upload, download, delete or sync) as a synchronous unit through
 * Work(). Work first prepares the job in OnFileOperateStart (MD5, length, optional compression),
 * then runs the matching Inner* method, then turns the resulting code into success, cancel or
 * error handling. The PmFileOperate instance does the actual transfer, and its progress comes back
 * through FileOperate_ProgressHandle to the FileActivity, OnProgress subscribers and
 * TaskArgs.ProgressHandle. StopOperate and Cancel set OperateState and cancel the token; the
 * Inner* methods read that state after the transfer returns and overwrite the code, and
 * StartOperate must rebuild the token before another run. Custom ISerializable code saves
 * properties and any event subscribers whose target type is serializable, and forces the Stopped
 * state so a restored job counts as paused.
 */
using ICSharpCode.SharpZipLib.Core;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 通用文件操作实现
    /// 此类文件或其子类最终实现 FileOperate 
    /// 并以任务方式执行 FileOperate操作
    /// 可暂停执行
    /// </summary>
    [Serializable]
    public partial class GeneralFileOperate : IGeneralFileOperate, IDisposable, ISerializable
    {
        /// <summary>
        /// 文件操作结果事件
        /// </summary>
        private FileOperateResultHandle _onFinished, _onSuccess, _onError, _onCancel, _onStop, _onStart;

        /// <summary>
        /// 文件操作进度事件
        /// </summary>
        private FileOperateProgressHandle _onProgress, _onDeflateFileProgress;

        /// <summary>
        /// 文件操作上传任务参数
        /// </summary>
        public FileOperateTaskArgs TaskArgs { get; private set; }

        /// <summary>
        /// 文件操作活动
        /// </summary>
        public FileActivity Activity { get; private set; }

        /// <summary>
        /// 父文件操作类
        /// 掌管上下层次之间通信协调工作
        /// </summary>
        public IGeneralFileOperate Parent { get; private set; }

        /// <summary>
        /// 当前操作结果 成功结构为0 否则为失败原因
        /// </summary>
        public int FileOperateResult { get; set; }

        /// <summary>
        /// 完成（主要指成功、或者失败）任务
        /// </summary>
        public event FileOperateResultHandle OnFinished
        {
            // Each event adds to or removes from its private field, so the serializer sees the
            // same subscriber list that RaiseResultEvent invokes.
            add { _onFinished += value; }
            remove { _onFinished -= value; }
        }

        /// <summary>
        /// 成功完成任务
        /// </summary>
        public event FileOperateResultHandle OnSuccess
        {
            add { _onSuccess += value; }
            remove { _onSuccess -= value; }
        }

        /// <summary>
        /// 任务失败
        /// </summary>
        public event FileOperateResultHandle OnError
        {
            add { _onError += value; }
            remove { _onError -= value; }
        }

        /// <summary>
        /// 任务取消
        /// </summary>
        public event FileOperateResultHandle OnCancel
        {
            add { _onCancel += value; }
            remove { _onCancel -= value; }
        }

        /// <summary>
        /// 操作线程暂停
        /// </summary>
        public event FileOperateResultHandle OnStop
        {
            add { _onStop += value; }
            remove { _onStop -= value; }
        }

        /// <summary>
        /// 任务开始
        /// 任务意味着一个线程的启动以及异步还没挂起工作已经启动
        /// </summary>
        public event FileOperateResultHandle OnStart
        {
            add { _onStart += value; }
            remove { _onStart -= value; }
        }

        /// <summary>
        /// 进度操作事件
        /// </summary>
        public event FileOperateProgressHandle OnProgress
        {
            add { _onProgress += value; }
            remove { _onProgress -= value; }
        }

        /// <summary>
        ///  进度操作事件
        /// </summary>
        public event FileOperateProgressHandle OnDeflateFileProgress
        {
            add { _onDeflateFileProgress += value; }
            remove { _onDeflateFileProgress -= value; }
        }

        #region 触发事件
        /// <summary>
        /// 触发事件
        /// </summary>
        protected void RaiseResultEvent(PmFileOperateResultArgs args, bool isError = false, bool isCancel = false, bool isStop = false, bool isStart = false, bool isSuccess = false,bool isFinished=true)
        {
            // Overwrites the caller's OperateType so subscribers always see this operation's type,
            // whatever the caller put in args.
            args.OperateType = FileOperateType;
            // Two argument objects are used: args goes to this object's own events, while
            // clientEventArgs is built from TaskArgs and the current FileOperateResult and goes
            // only to TaskArgs.ResultHandle at the end.
            var clientEventArgs = new PmFileOperateResultArgs(TaskArgs.OperateId, FileOperateResult,
                TaskArgs.Data) { UploadResult = GetUploadResult() };

            // isFinished defaults to true, so every call except a start call also raises
            // OnFinished. For example, a call with isSuccess:true raises OnFinished and then
            // OnSuccess.
            if (isStart) //去掉开始的 抛出任务已经完成
                isFinished = false;

            args.UploadResult = GetUploadResult();
            if (isFinished)
            {
                // Several flags can be set in one call, so ResultType is overwritten by each block
                // in turn (Finished, Success, Error, Canceled, Stoped, Start) and ends up as the
                // last one raised.
                args.ResultType = clientEventArgs.ResultType = ResultType.Finished;
                _onFinished?.Invoke(this, args);
            }
            if (isSuccess)
            {
                args.ResultType = clientEventArgs.ResultType = ResultType.Success;
                _onSuccess?.Invoke(this, args);
            }
            if (isError) // 记得当子文件类出现错误时会引起父类事件重复执行
            {
                args.ResultType = clientEventArgs.ResultType = ResultType.Error;
                _onError?.Invoke(this, args);
            }
            if (isCancel)
            {
                args.ResultType = clientEventArgs.ResultType = ResultType.Canceled;
                _onCancel?.Invoke(this, args);
            }
            if (isStop)
            {
                args.ResultType = clientEventArgs.ResultType = ResultType.Stoped;
                _onStop?.Invoke(this, args);
            }

            if (isStart)
            {
                args.ResultType = clientEventArgs.ResultType = ResultType.Start;
                _onStart?.Invoke(this, args);
            }
            clientEventArgs.OperateType = FileOperateType;
            // TaskArgs.ResultHandle gets only success, error or cancel outcomes. A stop call
            // (isStop plus the default isFinished) matches this test, is logged at debug level and
            // returns, so only OnFinished and OnStop fire for it.
            if ((isFinished || isStart || isStop) && !isError && !isSuccess && !isCancel)
            {
                PmLog.Instance.Debug(typeof(GeneralFileOperate), "Ingore to Invoke ResultHandle in RaiseResultEvent,OperateResult={0},OperateId={1},ResultType={2}", clientEventArgs.OperateResult, clientEventArgs.OperateId, (int)clientEventArgs.ResultType);
                return;
            }
            PmLog.Instance.Info(typeof(GeneralFileOperate), "Invoke ResultHandle in RaiseResultEvent,OperateResult={0},OperateId={1},ResultType={2}", clientEventArgs.OperateResult, clientEventArgs.OperateId, (int)clientEventArgs.ResultType);
            TaskArgs?.ResultHandle?.Invoke(this, clientEventArgs);
        }
        #endregion

        #region 抽象方法
        /// <summary>
        /// 文件操作成功抽象虚方法
        /// </summary>
        protected virtual void OnFileOperateSuccess()
        {
            // The completed state and the activity status are set before any event is raised, so
            // handlers that read OperateState or the activity already see the final values.
            IsSuccess = true;
            OperateState = FileTaskOperateState.Completed;
            SetFileActivityStatus(FileActivityStatus.Completed, FileOperateResult);
            // Moves the activity from the unfinished list to the finished list. With NoCache or
            // Temp cache types it is only removed and never recorded as finished.
            if (Activity != null)
            {
                Activity.FinishTime = DateTime.Now;
                GlobalClientObject.FileOperateTaskMan.RemoveFileActivityWithoutFinished(Activity);
                if (TaskCacheType != TaskCacheType.NoCache && TaskCacheType != TaskCacheType.Temp)
                    GlobalClientObject.FileOperateTaskMan.AddToFinishedFileActivity(Activity);
            }
            // Runs the type hook before the generic events. For uploads, the base hook already
            // invokes TaskArgs.ResultHandle once, so that handler gets a second call from
            // RaiseResultEvent below.
            switch (FileOperateType)
            {
                case FileOperateType.UploadFile:
                    OnOperateUploadFinished();
                    break;
                case FileOperateType.DownloadFile:
                    OnOperateDownloadFinished();
                    break;
            }
            // This raises OnFinished, then OnSuccess, then ResultHandle with ResultType Success.
            RaiseResultEvent(new PmFileOperateResultArgs(TaskArgs.OperateId, FileOperateResult, TaskArgs.Data), isSuccess:true);

            // 移除任务操作
            GlobalClientObject.FileOperateTaskMan.RemoveTaskOperate(this);
            
        }

        /// <summary>
        /// 文件操作下载完成后抽象虚方法
        /// </summary>
        protected virtual void OnOperateDownloadFinished()
        {
        }

        /// <summary>
        /// 文件操作上传完成后抽象虚方法
        /// </summary>
        protected virtual void OnOperateUploadFinished()
        {
            // Sends result code 0 with an UploadFileResult that holds only the node ids, unlike
            // the full snapshot that GetUploadResult builds.
            TaskArgs?.ResultHandle?.Invoke(this, new PmFileOperateResultArgs(OperateId, 0, TaskArgs.Data)
            {
                UploadResult = new UploadFileResult {NodeId = NodeId, ParentNodeId= ParentNodeId }
            });
        }

        /// <summary>
        /// 文件操作失败抽象虚方法
        /// </summary>
        protected virtual void OnFileOperateError()
        {
            // The state is set before the null check, so even without TaskArgs the operation ends
            // in Error state without raising events.
            OperateState = FileTaskOperateState.Error;
            if (TaskArgs == null) return;
                // Raises OnFinished, OnError and ResultHandle (isError is the first positional
                // flag). The activity is then told of the result and given an Error status whose
                // description comes from the failure code.
                RaiseResultEvent(new PmFileOperateResultArgs(TaskArgs.OperateId, FileOperateResult, TaskArgs.Data), true);
                Activity?.OnFileOperateResultHandle(this, new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data)); // Activity完成任务
                SetFileActivityStatus(FileActivityStatus.Error, FileOperateResult);
        }

        /// <summary>
        /// 文件操作取消抽象虚方法
        /// </summary>
        protected virtual void CancelFileOperate()
        {
            // Cancels the shared token first so the compression and MD5 steps that take this token
            // stop, then asks PmFileOperate to stop its own transfer.
            TaskArgs?.CancelToken?.Cancel();
            FileOperate?.Cancel();
        }

        /// <summary>
        /// 初始化文件操作取消TOKEN
        /// </summary>
        protected virtual void InitFileOperateCancelToken()
        {
            // Sharing the parent's token lets one parent cancel cover all its children.
            // OnFileOperateStart replaces TaskArgs.CancelToken with a new source when Work runs,
            // so the sharing holds only until then.
            if (Parent != null) //假如存在父类 则统一使用父类的取消TOKEN 用于多个同时操作 但可跟踪不同的文件操作均可以取消
                TaskArgs.CancelToken = Parent.TaskArgs.CancelToken;
            else
                TaskArgs.CancelToken = new CancellationTokenSource(); //统一初始化装配CancelToken 在构造函数中挪过来了
            // Gives PmFileOperate a fresh token source after a stop, so a later Work can transfer
            // again, and hooks its progress back into this object.
            FileOperate.InitTokenSource();
            FileOperate.ProgressHandle += FileOperate_ProgressHandle;
            if(Activity!=null)
                Activity.Statues = FileActivityStatus.NotStart;
        }

        /// <summary>
        /// 文件操作取消后抽象虚方法
        /// </summary>
        protected virtual void OnFileOperateCancel()
        {
            // Raises OnFinished, OnCancel and ResultHandle with ResultType Canceled before the
            // activity is updated and removed from the unfinished list.
            RaiseResultEvent(new PmFileOperateResultArgs(TaskArgs.OperateId, FileOperateResult, TaskArgs.Data),
                isCancel:true);
            SetFileActivityStatus(FileActivityStatus.Canceled);
            if (Activity != null)
            {
                Activity.OnFileOperateResultHandle(this, new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data)); // Activity完成任务
                GlobalClientObject.FileOperateTaskMan.RemoveFileActivityWithoutFinished(Activity);
            }
            // 移除则移除掉
            if (OperateState == FileTaskOperateState.Canceled)
                GlobalClientObject.FileOperateTaskMan.RemoveTaskOperate(this);
        }

        /// <summary>
        /// 删除分块文件信息介绍
        /// </summary>
        private void ClearFileOperatePartsOrFile()
        {
            // Only uploads leave parts behind, so other operation types do nothing here. Cancel
            // runs this on a background task.
            if (FileOperateType == FileOperateType.UploadFile)
                FileOperate?.ClearFileOperatePartsOrFile();
        }

        /// <summary>
        /// 暂停抽象虚方法
        /// </summary>
        protected virtual void OnFileOperateStop()
        {
            // Progress for compression and MD5 checking is reset to 0 so that a resumed run shows
            // those steps starting again.
            if (Activity != null)
            {
                Activity.OnFileOperateResultHandle(this, new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data)); // Activity任务暂停
                SetFileActivityStatus(FileActivityStatus.Stoped);
                Activity.ZipProgress = 0;
                Activity.ChekFileProgress = 0;
            }
           // With isStop set and no outcome flag, this raises only OnFinished and OnStop;
           // TaskArgs.ResultHandle is skipped by the filter in RaiseResultEvent.
           RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), isStop:true);
        }

        /// <summary>
        /// 开始开始方法
        /// </summary>
        protected virtual bool OnFileOperateStart()
        {
            // Every run starts with the in-progress code and a new token source, which replaces
            // any token set by InitFileOperateCancelToken, including one shared with a parent.
            FileOperateResult = (int)CloudFileOperateResultCode.FileUploadIng;
            TaskArgs.CancelToken = new CancellationTokenSource();
            SetFileActivityStatus(FileActivityStatus.Started);
            // OnStart is invoked directly rather than through RaiseResultEvent, so starting never
            // raises OnFinished or calls TaskArgs.ResultHandle.
            _onStart?.Invoke(this, new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data));
            // Without a transfer instance the job cannot run: an error is raised here and false is
            // returned, which Work treats as a failed start.
            if (FileOperate == null)
            {
                FileOperateResult = (int) CloudFileOperateResultCode.FileOperateInstanceIsNull;
                RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, Data), isError:true);
                return false;
            }
            // During a download the target file does not exist yet, so this step applies to
            // uploads. An MD5 the caller already supplied is reused; otherwise it is computed, and
            // an empty result (a failure, or a cancelled token) ends the start with
            // FileCheckFileMd5Error.
            if (File.Exists(FileName))//下载过程文件肯定是不存在的
            {
                if (string.IsNullOrWhiteSpace(FileMd5))
                {
                    FileMd5 = FileCheckManager.CheckFileMd5(FileName, TaskArgs.CancelToken, GetFileMd5Progress);
                    if (string.IsNullOrEmpty(FileMd5))
                    {
                        FileOperateResult = (int) CloudFileOperateResultCode.FileCheckFileMd5Error;
                        return false;
                    }
                }
                FileLength = new FileInfo(FileName).Length;
            }
            // Compression runs only for uploads and only while ZipFileMd5 is empty. A resumed
            // upload that already compressed the file skips this and reuses the earlier archive.
            if (IsZip && string.IsNullOrWhiteSpace(ZipFileMd5))
            {
                if (FileOperateType == FileOperateType.UploadFile)
                {
                    // The archive path replaces TaskArgs.FileName so the transfer sends the
                    // compressed file, while FileName, FileMd5 and FileLength still describe the
                    // original file.
                    var zipFileName = DeflateFileManager.ZipFile(TaskArgs.FileName, TaskArgs.FileName, TaskArgs.CancelToken, DeflateFileProgress);
                    if (!TaskArgs.CancelToken.IsCancellationRequested)
                    {
                        FileZipLength = new FileInfo(zipFileName).Length;
                        ZipFileName = zipFileName;
                        ZipFileMd5 = FileCheckManager.CheckFileMd5(zipFileName, TaskArgs.CancelToken, GetFileMd5Progress);
                        if (string.IsNullOrEmpty(ZipFileMd5))
                        {
                            FileOperateResult = (int)CloudFileOperateResultCode.FileCheckFileMd5Error;
                            return false;
                        }
                        TaskArgs.FileName = zipFileName;
                    }
                    else
                        return false;
                }
            }            
            return true;
        }

        /// <summary>
        /// Reports compression progress on the parent's activity when there is one, so child
        /// operations show their progress on the parent's row; otherwise on this activity, and if
        /// neither exists it does nothing.
        /// </summary>
        private void DeflateFileProgress(object sender, ProgressEventArgs e)
        {
            FileActivity theActivity = null;
            if (Parent?.Activity != null)
                theActivity = Parent.Activity;
            else if (Activity != null)
                theActivity = Activity;
            else
                return;
            // The event is skipped when Processed is 0, so Processed is never the divisor of the
            // value below while it is zero.
            if (e.Processed != 0)
            {
                _onDeflateFileProgress?.Invoke(this, new PmFileOperateEventArgs(OperateId, (long)(e.Target / (e.Processed * 100f)), e.Target, TaskArgs.Data)
                {
                    CurrentProgress = e.Processed
                });
            }
            // ZipProgress is set on every callback, including when Processed is 0.
            theActivity.ZipProgress = (int)e.Processed;
        }

        /// <summary>
        /// MD5 progress goes only to this operation's own activity, unlike compression progress,
        /// which prefers the parent's.
        /// </summary>
        private void GetFileMd5Progress(object obj, FileCheckProgressArgs args)
        {
            if (Activity != null)
            {
                Activity.ChekFileProgress = args.Value;
            }
        }


        /// <summary>
        /// 文件操作任务进度虚方法
        /// </summary>
        /// <param name="arg">事件参数</param>
        protected virtual void OnFileOperateProgress(PmFileOperateEventArgs arg)
        {
            // The same progress arguments go to three places in order: the activity, this object's
            // OnProgress subscribers, and the per-task handler in TaskArgs.
            Activity?.OnFileOperateProgressHandle(this, arg);
            _onProgress?.Invoke(this, arg);
            TaskArgs?.ProgressHandle?.Invoke(this, arg);
        }
        #endregion

        #region 接口字段

        /// <summary>
        /// 客户端文件传输接口向上提供 对文件进行传输操作
        /// </summary>
        protected PmFileOperate FileOperate { get; set; }


        /// <summary>
        /// 操作唯一标识ID
        /// </summary>
        public string OperateId { get; private set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; protected set; }


        /// <summary>
        /// 压缩文件大小
        /// </summary>
        public long FileZipLength { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileLength { get; set; }


        /// <summary>
        /// 文件KEY
        /// </summary>
        public string FileKey => FileOperate?.FileKey;

        /// <summary>
        /// 文件Bucket
        /// </summary>
        public string FileBucket => FileOperate?.FileBucket;

        /// <summary>
        /// 文件MD5（如果压缩则为压缩前的文件md5）
        /// </summary>
        public string FileMd5 { get; set; }

        /// <summary>
        /// 文件是否进行压缩传输
        /// </summary>
        public bool IsZip { get; }

        /// <summary>
        /// 压缩文件名
        /// </summary>
        public string ZipFileName { get; set; }

        /// <summary>
        /// 压缩文件的md5值
        /// </summary>
        public string ZipFileMd5 { get; set; }


        /// <summary>
        /// 操作是否成功
        /// </summary>
        public bool IsSuccess { get; set; }


        /// <summary>
        /// 项目节点ID
        /// </summary>
        public Guid NodeId { get; set; }

        /// <summary>
        /// 父项目节点id
        /// </summary>
        public Guid ParentNodeId { get; set; }

        /// <summary>
        /// 是否是最新版本 主要针对文件操作而言
        /// </summary>
        
        public bool IsNewRevision { get; set; }
        #endregion

        #region 接口属性
        /// <summary>
        /// 操作自定义对象参数
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public FileOperateType FileOperateType { get; set; }

        /// <summary>
        /// 文件操作状态
        /// </summary>
        public FileTaskOperateState OperateState { get; set; }

        /// <summary>
        /// 任务缓存类型
        /// </summary>
        public TaskCacheType TaskCacheType { get; set; }
        #endregion

        #region 构造

        /// <summary>
        /// 构造单文件操作（上传或下载）
        /// </summary>
        /// <param name="args">文件参数</param>
        public GeneralFileOperate(FileOperateTaskArgs args)
        {
            // FileName is copied once here. Later compression changes only TaskArgs.FileName, so
            // FileName always points at the uncompressed file.
            OperateId = args.OperateId;
            FileName = args.FileName;
            IsZip = args.IsZip;
            TaskArgs = args;
            FileOperateType = args.Direction;
            // The transfer object receives the same TaskArgs instance, with a thread count taken
            // from global client config.
            FileOperate = new PmFileOperate(GlobalClientObject.CloudClientConfig.TransSingleFileThreadNum, args);
            // Progress from the transfer is routed through OnFileOperateProgress from construction
            // onward. Activity and Parent are set by the chained constructors after this one
            // returns.
            FileOperate.ProgressHandle += FileOperate_ProgressHandle;
        }

        /// <summary>
        /// 构造带有Activity的单个文件操作
        /// </summary>
        /// <param name="args">文件参数</param>
        /// <param name="activity">活动</param>
        public GeneralFileOperate(FileOperateTaskArgs args, FileActivity activity)
            : this(args)
        {
            // The activity receives status, speed and progress updates throughout the job.
            Activity = activity;
        }

        /// <summary>
        /// 构造带有父计划，Activity的单个文件操作
        /// </summary>
        /// <param name="args">文件参数</param>
        /// <param name="activity">活动</param>
        /// <param name="parentFileOperate">父类operate</param>
        public GeneralFileOperate(FileOperateTaskArgs args, FileActivity activity
            , IGeneralFileOperate parentFileOperate) : this(args, activity)
        {
            // A parent supplies the cancel token in InitFileOperateCancelToken and the activity
            // that compression progress prefers. A SubProjectOperate parent also stops temp-file
            // registration and cleanup.
            Parent = parentFileOperate;
        }
        #endregion

        #region 事件
        private void FileOperate_ProgressHandle(object sender, PmFileOperateEventArgs e)
        {
            // Forwards transfer progress into the overridable progress path so subclasses can
            // intercept it.
            OnFileOperateProgress(e);
        }

        #endregion

        #region 方法
        /// <summary>
        /// 任务工作单元 该过程非异步调用
        /// </summary>
        public void Work()
        {
            try
            {
                // A failed start with the token cancelled is treated as a silent abort: no error
                // or cancel event is raised here, since StopOperate or Cancel have already raised
                // their own.
                if (!OnFileOperateStart())
                {
                    if (TaskArgs.CancelToken.IsCancellationRequested)
                    {
                        return;
                    }
                    OnFileOperateError();
                    return;
                }
                // Only these four types have work; InnerDelete and InnerSync in this class just
                // set the code to 0.
                switch (FileOperateType)
                {
                    case FileOperateType.UploadFile:
                        InnerUpload();
                        break;
                    case FileOperateType.DownloadFile:
                        InnerDownload();
                        break;
                    case FileOperateType.DeleteFile:
                        InnerDelete();
                        break;
                    case FileOperateType.SyncFile:
                        InnerSync();
                        break;
                }
                // The final code chooses the outcome. CancelOperateUpload leads to cancel handling
                // unless Cancel() already ran it (state Canceled). UploadFileSuccess leads to
                // success, for downloads as well. The two stop codes raise nothing more because
                // StopOperate already raised the stop events. Any other code is an error.
                if (FileOperateResult == (int)CloudClientOperateFileResultCode.CancelOperateUpload)
                {
                    if (OperateState != FileTaskOperateState.Canceled)
                        OnFileOperateCancel();
                }
                else if (FileOperateResult == (int) CloudClientOperateFileResultCode.UploadFileSuccess)
                    OnFileOperateSuccess();
                
                else if (FileOperateResult != (int)CloudClientOperateFileResultCode.GreatOrLittleThanFileLengthStop
                    && FileOperateResult != (int) CloudClientOperateFileResultCode.ForceStopOperateUpload)
                    OnFileOperateError();
            }
            catch (Exception ex)
            {
                // Any exception, including a non-GUID OperateId in InnerUpload or a file error, is
                // logged and ends as an error with FileOperateEggtionError.
                PmLog.Instance.Error(typeof(GeneralFileOperate), ex);
                FileOperateResult = (int)CloudClientOperateFileResultCode.FileOperateEggtionError;
                OnFileOperateError();
            }
        }

        /// <summary>
        /// Every status change also resets Speed to 0. The description is derived from the given
        /// result code, which defaults to 0.
        /// </summary>
        protected void SetFileActivityStatus(FileActivityStatus status, int description = 0)
        {
            if (Activity != null)
            {
                Activity.Speed = 0;
                Activity.Statues = status;
                Activity.StatusDescription = CloudCommonFun.OperateResultDescription(description);
            }
        }

        /// <summary>
        /// 逻辑上传
        /// </summary>
        protected virtual void InnerUpload()
        {
            // FastDev-owned operations skip the server-side duplicate check and always upload. All
            // other owners first ask whether the server already stores a file with this MD5 and
            // length.
            var isDirectUpload = TaskArgs.OperateOwnerType != FileTaskOperateOwnerType.FastDev;
            var checkFileResult = true;
            if (isDirectUpload)
            {
                var result = ProjectFileBLL.Instance.CheckFileIsExist(FileMd5, FileLength);
                checkFileResult = result.Success;
                // When a match exists, no bytes are sent. UploadResult is filled from the existing
                // record, linked by its FileID and marked finished, and the code is set to
                // UploadFileSuccess.
                if (checkFileResult)
                {
                    FileOperate.UploadResult.FileSize = result.Item.FileSize ?? 0;
                    FileOperate.UploadResult.FileMd5 = result.Item.FileMd5;
                    FileOperate.UploadResult.FileBucket = result.Item.FileBucket;
                    FileOperate.UploadResult.FileKey = result.Item.FileKey;
                    FileOperate.UploadResult.IsFinished = true;
                    // A null IsZip in the record counts as compressed; only an explicit 0 means
                    // not compressed.
                    FileOperate.UploadResult.IsZip = result.Item.IsZip == null || result.Item.IsZip != 0;
                    FileOperate.UploadResult.ZipFileMd5 = result.Item.ZipFileMd5;
                    FileOperate.UploadResult.LinkFileId = result.Item.FileID;
                    FileOperate.SetFileKeyAndFileBucket(FileOperate.UploadResult.FileKey, FileOperate.UploadResult.FileBucket);
                    FileOperateResult = (int) CloudClientOperateFileResultCode.UploadFileSuccess;
                }
            }
            if (!isDirectUpload || !checkFileResult)
            {
                // Used for FastDev or when no match was found. A bucket and key are obtained
                // first, and the upload runs only if that step returns UploadFileSuccess.
                FileOperateResult = FileOperate.InitFileBucketAndFileKey();
                if (FileOperateResult == (int) CloudClientOperateFileResultCode.UploadFileSuccess)
                {
                    //如果不处于子项目操作中 且 不存在断点 那么先登记临时文件
                    if (!(Parent is SubProjectOperate) && !FileOperate.IsBreakpointTransfer() && TaskArgs.OperateOwnerType != FileTaskOperateOwnerType.FastDev)
                    {
                        // A temp-file record is kept for a fresh upload that is not a child of
                        // SubProjectOperate and not FastDev. Cancel deletes it by OperateId under
                        // a matching condition. Guid.Parse throws if OperateId is not a GUID.
                        TempFileBLL.Instance.AddTempFile(new mTempFileExt()
                        {
                            ProjectID = TaskArgs.ProjectId,
                            AddTime = DateTime.Now,
                            FileSize = FileLength,
                            OperateID = Guid.Parse(TaskArgs.OperateId),
                            FileBucket = FileOperate.UploadResult.FileBucket,
                            FileKey = FileOperate.UploadResult.FileKey,
                            TempType = (int) TempFileType.FileUpload,
                            Source = (int) TempFileSource.CloudClient
                        });
                    }

                    FileOperateResult = FileOperate.UploadFileToServer();
                }
            }
            // Stop or cancel state overrides whatever code the transfer returned. For example, a
            // transfer cut short by StopOperate ends as ForceStopOperateUpload, and Work raises no
            // error for it.
            if (OperateState == FileTaskOperateState.Canceled)
                FileOperateResult = (int) CloudClientOperateFileResultCode.CancelOperateUpload;
            else if (OperateState == FileTaskOperateState.Stopped)
                FileOperateResult = (int) CloudClientOperateFileResultCode.ForceStopOperateUpload;
            // The temporary archive is deleted only on result 0. After a stop it stays in place,
            // together with ZipFileMd5 and TaskArgs.FileName, so the resumed upload sends the same
            // archive.
            if (IsZip && !string.IsNullOrWhiteSpace(ZipFileName) && FileOperateResult == 0)
                File.Delete(ZipFileName);
        }

        /// <summary>
        /// 下载
        /// </summary>
        protected virtual void InnerDownload()
        {
            // The transfer is checked against the compressed file's MD5 when the download is
            // compressed.
            TaskArgs.OperateFileMd5 = TaskArgs.IsZip ? TaskArgs.ZipFileMd5 : TaskArgs.FileMd5;
            FileOperateResult = FileOperate.DownloadFileFromServer();
            if (OperateState == FileTaskOperateState.Canceled)
                FileOperateResult = (int)CloudClientOperateFileResultCode.CancelOperateUpload;
            else if (OperateState == FileTaskOperateState.Stopped)
                FileOperateResult = (int)CloudClientOperateFileResultCode.ForceStopOperateUpload;
            // The state check above runs before this early return, so a stop or cancel is reported
            // as such rather than as a transfer failure.
            if (FileOperateResult != 0)
                return;
            FileLength = FileOperate.DownloadResult.FileSize;
            // The downloaded file is unzipped in place. If the unzipped file ends up with a
            // different name, it is moved to the expected FileName. If decompression is cancelled,
            // this step is skipped and the stop or cancel state sets the result below.
            if (FileOperateResult == (int)CloudClientOperateFileResultCode.UploadFileSuccess && TaskArgs.IsZip)
            {
                // Decompression uses the same token, so StopOperate or Cancel interrupts it as
                // well.
                var unzFileName = DeflateFileManager.UnZipFile(TaskArgs.FileName, TaskArgs.FileName, TaskArgs.CancelToken, DeflateFileProgress);
                if (!TaskArgs.CancelToken.IsCancellationRequested)
                {
                    if (unzFileName != FileName)
                    {
                        File.Move(unzFileName, FileName);
                    }
                    // ZipFileName and TaskArgs.FileName now both point at the final uncompressed
                    // file, and FileLength is read again from disk.
                    ZipFileName = FileName;
                    TaskArgs.FileName = FileName;
                    FileLength = new FileInfo(FileName).Length;
                }
            }
            // An MD5 is computed from the final file only when none was supplied. A supplied MD5
            // is kept as is and not checked here. When compressed, the computed value is stored as
            // ZipFileMd5 as well.
            if (string.IsNullOrWhiteSpace(FileMd5) && !TaskArgs.CancelToken.IsCancellationRequested)
            {
                FileMd5 = FileCheckManager.CheckFileMd5(FileName, TaskArgs.CancelToken, GetFileMd5Progress);
                if (string.IsNullOrEmpty(FileMd5))
                {
                    FileOperateResult = (int)CloudFileOperateResultCode.FileCheckFileMd5Error;
                }
                else if (IsZip)
                    ZipFileMd5 = FileMd5;
            }
            // Checked again because a stop or cancel can arrive during decompression or MD5
            // checking, after the earlier check.
            if (OperateState == FileTaskOperateState.Canceled)
                FileOperateResult = (int)CloudClientOperateFileResultCode.CancelOperateUpload;
            else if (OperateState == FileTaskOperateState.Stopped)
                FileOperateResult = (int)CloudClientOperateFileResultCode.ForceStopOperateUpload;
        }


        /// <summary>
        /// This class has no delete work; 0 is the code that Work then maps to an outcome.
        /// </summary>
        protected virtual void InnerDelete()
        {
            FileOperateResult = 0;
        }

        /// <summary>
        /// This class has no sync work; 0 is the code that Work then maps to an outcome.
        /// </summary>
        protected virtual void InnerSync()
        {
            FileOperateResult = 0;
        }

        /// <summary>
        /// Builds a new snapshot on each call. FileKey and FileBucket come from FileOperate and are
        /// null without it, and FileSize is the uncompressed length.
        /// </summary>
        private UploadFileResult GetUploadResult()
        {
            return new UploadFileResult()
            {
                FileBucket = FileBucket,
                FileSize = FileLength,
                ParentNodeId = ParentNodeId,
                NodeId = NodeId,
                FileMd5 = FileMd5,
                ZipFileMd5 = ZipFileMd5,
                IsZip = IsZip,
                FileKey = FileKey,
                Data = Data,
                IsNewRevision = IsNewRevision,
        };
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public virtual void StopOperate()
        {
            // The state is set first so that a running Work, once its transfer returns, maps the
            // code to ForceStopOperateUpload. Cancelling the token also stops compression and MD5
            // steps. To resume, StartOperate must run before Work.
            OperateState = FileTaskOperateState.Stopped;
            CancelFileOperate();
            OnFileOperateStop();
            FileOperateResult = (int)CloudClientOperateFileResultCode.ForceStopOperateUpload;
        }

        /// <summary>
        /// 开始（应用于暂停后 重新恢复）
        /// </summary>
        public virtual void StartOperate()
        {
            // Does not run the job: it resets state, rebuilds the token and sets the in-progress
            // code, and Work must be run afterwards.
            OperateState = FileTaskOperateState.NotStart;

            InitFileOperateCancelToken();

            FileOperateResult = (int)CloudFileOperateResultCode.FileUploadIng;
        }


        /// <summary>
        /// 取消
        /// </summary>
        public virtual void Cancel()
        {
            // The code and state are set before cancelling, so when Work returns it finds state
            // Canceled and does not run OnFileOperateCancel a second time.
            FileOperateResult = (int)CloudClientOperateFileResultCode.CancelOperateUpload;
            OperateState = FileTaskOperateState.Canceled;
            CancelFileOperate();
            OnFileOperateCancel();
            // Removes the temp-file record that InnerUpload registers, under the same parent and
            // owner conditions.
            if (!(Parent is SubProjectOperate) && TaskArgs.OperateOwnerType != FileTaskOperateOwnerType.FastDev)
            {
                new TempFileBLL().DelTempFile(TaskArgs.OperateId);
            }
            if (TaskArgs.BussinessType != TaskOperateType.SingleDel
                && TaskArgs.BussinessType != TaskOperateType.DirectoryDel
                && TaskArgs.BussinessType != TaskOperateType.FastDevDownload)
            {
                // Part cleanup runs on a background task and is skipped for delete business types
                // and FastDev downloads; ClearFileOperatePartsOrFile itself acts only on uploads.
                Task.Factory.StartNew(ClearFileOperatePartsOrFile);
            }
        }

        public void ClearTaskArgsDataAndProgressEvent(FileOperateProgressHandle handle)
        {
            // Undoes SetTaskArgsDataAndProgressEvent; the same handler must be passed for it to be
            // removed.
            if (TaskArgs == null)
                return;
            TaskArgs.ProgressHandle -= handle;
            TaskArgs.Data = null;
        }

        public void SetTaskArgsDataAndProgressEvent(object t, FileOperateProgressHandle onFileDownloadModelProgessHandle)
        {
            if (TaskArgs == null)
                return;
            // Attaches a caller's data and progress handler to the per-task args, which
            // OnFileOperateProgress invokes on each progress update.
            TaskArgs.ProgressHandle += onFileDownloadModelProgessHandle;
            TaskArgs.Data = t;
        }

        public virtual void Dispose()
        {
            // Drops subscribers and references. Handlers held in TaskArgs are cleared before
            // TaskArgs itself is released, and TaskArgs is null afterwards.
            _onSuccess = null;
            _onError = null;
            _onCancel = null;
            _onStop = null;
            _onStart = null;
            _onProgress = null;
            Parent = null;
            Activity = null;
            TaskArgs.ProgressHandle = null;
            TaskArgs.ResultHandle = null;
            TaskArgs = null;
        }

        #region Serialize
        private void SerializeGeneralEvent(SerializationInfo info, StreamingContext context)
        {
            var generalFileOperateType = typeof(GeneralFileOperate);
            // Finds the event backing fields by their delegate type, not by name, and writes each
            // under its field name.
            var lists = generalFileOperateType
                .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(FileOperateResultHandle) || x.FieldType == typeof(FileOperateProgressHandle));
            foreach (var filedInfo in lists)
            {
                var list = filedInfo.GetValue(this) as Delegate;
                if (list == null)
                {
                    // A null entry is still written so that DeserializeGeneralEvent finds every
                    // key.
                    info.AddValue(filedInfo.Name, null, filedInfo.FieldType);
                    continue;
                }
                foreach (var filter in list.GetInvocationList())
                {
                    if (filter == null)
                        continue;
                    // Subscribers whose target type lacks [Serializable] are removed from the list
                    // before it is written. Delegate.Remove returns null once the list is empty.
                    if (filter.Target.GetType().GetCustomAttributes(typeof(SerializableAttribute), false).Length == 0)
                        list = Delegate.Remove(list, filter);
                }
                info.AddValue(filedInfo.Name, list, filedInfo.FieldType);
            }
        }

        private void DeserializeGeneralEvent(SerializationInfo info, StreamingContext context)
        {
            var generalFileOperateType = typeof(GeneralFileOperate);
            var bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var lists = generalFileOperateType
                .GetFields(bindingAttr).Where(x => x.FieldType == typeof(FileOperateResultHandle) || x.FieldType == typeof(FileOperateProgressHandle));
            foreach (var filedInfo in lists)
            {
                // Each key written by SerializeGeneralEvent is read back; null entries leave the
                // field unset.
                var val = info.GetValue(filedInfo.Name, filedInfo.FieldType);
                if (val == null)
                    continue;
                filedInfo.SetValue(this, val, bindingAttr, null, null);
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The state is forced to Stopped before the properties are written, so a restored job
            // reads as paused and needs StartOperate before Work.
            OperateState = FileTaskOperateState.Stopped;
            var generalFileOperateType = typeof(GeneralFileOperate);
            // Includes non-public instance properties such as FileOperate, and computed ones such
            // as FileKey. Values are written with their runtime type, and nulls are written as
            // null.
            var propeties = generalFileOperateType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var property in propeties)
            {
                var val = property.GetValue(this, null);
                if (val == null)
                {
                    info.AddValue(property.Name, null);
                    continue;
                }
                info.AddValue(property.Name, val, val.GetType());
            }
            SerializeGeneralEvent(info, context);
        }

        protected GeneralFileOperate(SerializationInfo info, StreamingContext context)
        {
            var generalFileOperateType = typeof(GeneralFileOperate);
            // Only public properties are restored in this loop. Entries that fail to read are
            // skipped, and properties without a setter (IsZip, FileKey, FileBucket) are left
            // alone.
            var propeties = generalFileOperateType.GetProperties();
            foreach (var property in propeties)
            {
                object val = null;
                try
                {
                   val = info.GetValue(property.Name, property.PropertyType);
                }
                catch (Exception)
                {
                    continue;
                }
                if(property.CanWrite)
                    property.SetValue(this, val, null);
            }
            
            // The protected FileOperate and the references with private setters are then read
            // explicitly. IsZip is get-only, so it is restored from TaskArgs.
            FileOperate = info.GetValue("FileOperate", typeof(PmFileOperate)) as PmFileOperate;
            TaskArgs = info.GetValue("TaskArgs", typeof(FileOperateTaskArgs)) as FileOperateTaskArgs;
            IsZip = TaskArgs.IsZip;
            Activity = info.GetValue("Activity", typeof(FileActivity)) as FileActivity;
            Parent = info.GetValue("Parent", typeof(IGeneralFileOperate)) as IGeneralFileOperate;
            DeserializeGeneralEvent(info, context);
            // A new token source replaces whatever was stored, and FileOperate.TaskArgs is pointed
            // back at the restored TaskArgs so both share one args object again.
            TaskArgs.CancelToken = new CancellationTokenSource();
            FileOperate.TaskArgs = TaskArgs;
        }
        #endregion
        #endregion
    }
}
