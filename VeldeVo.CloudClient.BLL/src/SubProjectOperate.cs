/*
 * Synchronizes one sub-project folder with the server by acting as a parent operation that spreads
 * the work over per-file child operations. For upload and sync it has a SubProjectSyncObj build
 * the upload, download and mark-delete lists, checks space, creates the server node for a new
 * sub-project, may lock it to get a revision, submits mark-deletes, then queues child uploads and
 * downloads with the global task manager. For download it builds the download list from the server
 * nodes that fall inside the sync directory and queues them the same way. Children report back
 * through the progress and finish handlers, which total progress over all items and, once every
 * item has finished, run FileOperateFinished and raise success or an error result. IsInit records
 * that children were queued, so repeated Inner calls only report waiting and stop, start and
 * cancel reach children only after that point. The state, including the child list and error map,
 * goes through custom serialization.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using VeldeVo.Common;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;

#endregion

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    ///     本地子项目、文件同步，创建本地XML文件
    /// </summary>
    [Serializable]
    public class SubProjectOperate : GeneralFileOperate
    {
        /// <summary>
        /// </summary>
        public SubProjectOperate(FileOperateTaskArgs args, FileActivity activity)
            : base(args, activity)
        {
            // FileOperateType starts as Sync, and FileOperateFinished checks this value when it
            // decides whether to end the sub-project lock.
            MySubProjectSyncObj = new SubProjectSyncObj();
            SubProjectLockInfo = new SubProjectLockInfoModel();
            FileOperateType = FileOperateType.Sync;
        }

        /// <summary>
        /// </summary>
        protected SubProjectSyncObj MySubProjectSyncObj { get; set; }

        /// <summary>
        ///     子项目文件状态
        /// </summary>
        public SubProjectLockInfoModel SubProjectLockInfo { get; set; }

        /// <summary>
        ///     子项目工程文件信息
        /// </summary>
        public mSubProjectExt ProjectFileNodeExt { get; set; }

        /// <summary>
        /// Set to true only at the end of a successful InnerUpload or InnerDownload, after children
        /// are queued, and serialized with the task. While it is true the Inner methods do not
        /// rebuild lists, and stop, start and cancel are passed on to children.
        /// </summary>
        private bool IsInit { get; set; } = false;

        /// <summary>
        ///     子节点操作对象
        /// </summary>
        public List<IGeneralFileOperate> ChildFileOperate { get; protected set; } =
            new List<IGeneralFileOperate>();

        /// <summary>
        ///     上传错误队列
        /// </summary>
        protected Dictionary<string, SubProjectFileItem> DicError { get; set; } =
            new Dictionary<string, SubProjectFileItem>();

        /// <summary>
        ///     上传速度计算对象
        /// </summary>
        protected SpeedCalcHelper SpeedCalc { get; } = new SpeedCalcHelper();

        /// <summary>
        /// </summary>
        protected override void InnerUpload()
        {
            // Once children are queued, a repeat call only reports 操作等待中. It does not recompute
            // the lists, which would queue duplicate children.
            if (IsInit)
            {
                FileOperateResult = EnumFileResultCode.操作等待中.GetHashCode();
                return;
            }

            // 初始化子项目同步对象
            FileOperateResult = MySubProjectSyncObj.CheckSubProjectSyncList(TaskArgs);
            // A null token ends the run here with the result of CheckSubProjectSyncList. Later
            // steps read CancelToken.IsCancellationRequested without a null check, so this return
            // guards them.
            if (TaskArgs.CancelToken == null || TaskArgs.CancelToken.IsCancellationRequested)
                return;

            // 初始化出错
            if (FileOperateResult != FileResult.操作成功.GetHashCode())
            {
                // Both codes go to the log only. FileOperateResult keeps the code from
                // CheckSubProjectSyncList, not 创建同步文件元素失败.
                WirteInitSyncSubprojectFileListLog(MySubProjectSyncObj.CheckFileOperateFailedList,
                    FileOperateResult, EnumFileResultCode.创建同步文件元素失败.GetHashCode());
                return;
            }

            // 获取活动总大小
            if (Activity != null)
            {
                // The same GetTotalSize total is the denominator for percent progress in
                // OnInnerProgressHandle.
                Activity.FileSize = MySubProjectSyncObj.GetTotalSize();
            }

            // 已取消
            if (TaskArgs.CancelToken.IsCancellationRequested)
                return;

            // 无可用同步，则推出
            if (MySubProjectSyncObj.UploadFileList.Count == 0 &&
                MySubProjectSyncObj.DownloadFileList.Count == 0 &&
                MySubProjectSyncObj.MarkDelFileList.Count == 0)
            {
                // Nothing to upload, download or mark deleted: the task ends with 子项目无需同步 and
                // IsInit stays false.
                FileOperateResult = EnumFileResultCode.子项目无需同步.GetHashCode();
                return;
            }

            // 判断磁盘可用空间
            // 计算预期上传的文件大小
            float expectedFileSize = MySubProjectSyncObj.UploadFileList.Sum(x => x.FileSize);
            // 本地计算可用空间大小
            float user1024Spaceused = 0;
            // The byte sum of the upload list is divided by 1024 twice before it is compared with
            // the figures Spacesize fills in. Example: size 100, used 99.5, uploads of 2,097,152
            // bytes give 100 - 99.5 - 2 = -1.5, which is below zero, so the task stops with
            // 没有足够的可用空间. If Spacesize returns false the check is skipped and the sync goes on.
            float user1024Spacesize = 0;
            if (ProjectBll.Instance.Spacesize(TaskArgs.ProjectId.ToString(), ref user1024Spaceused,
                ref user1024Spacesize))
            {
                if (user1024Spacesize - user1024Spaceused - expectedFileSize/1024/1024 < 0)
                {
                    FileOperateResult = EnumFileResultCode.没有足够的可用空间.GetHashCode();
                    return;
                }
            }

            // Clears failures left from an earlier run so this run's list starts empty.
            MySubProjectSyncObj.SyncFileOperateFailedList.Clear();
            var name = Path.GetFileNameWithoutExtension(TaskArgs.FileName);
            // 新子项目，请求web api创建子项目目录节点
            if (MySubProjectSyncObj.IsNewSubProject)
            {
                // 添加 子项目目录 节点
                Guid subProjectParentNodeId;
                Guid subProjectId;
                // For a new sub-project the server creates a directory node named after the file
                // name without its extension. The returned ids go into TaskArgs, which each
                // child's args copy, and into the sync object.
                var isAddProjectDirNode = SubProjectBll.Instance.AddProjectDirNode(TaskArgs.FileName,
                    TaskArgs.ProjectId, name, out subProjectParentNodeId, out subProjectId);
                if (isAddProjectDirNode == false)
                {
                    FileOperateResult = EnumFileResultCode.创建子项目节点失败.GetHashCode();
                    return;
                }

                TaskArgs.SubProjectId = subProjectId;
                TaskArgs.ParentNodeId = subProjectParentNodeId;
                MySubProjectSyncObj.SetSubProjectId(subProjectId.ToString(), subProjectParentNodeId.ToString(),
                    TaskArgs.ProjectId.ToString());
            }
            else
            {
                // For an existing sub-project the ids come from the sync object built by
                // CheckSubProjectSyncList.
                TaskArgs.ParentNodeId = MySubProjectSyncObj.SubProjectParentNodeId;
                TaskArgs.SubProjectId = MySubProjectSyncObj.SubProjectId;
            }

            // Copies the parent node id onto this operation, apart from TaskArgs.
            ParentNodeId = TaskArgs.ParentNodeId;
            // 开始同步，锁定子项目状态
            var isNeedLock = (TaskArgs.IsSyncLock && TaskArgs.IsSyncUpload &&
                              MySubProjectSyncObj.UploadFileList.Count > 0) ||
                             (TaskArgs.IsSyncLock && MySubProjectSyncObj.MarkDelFileList.Count > 0);

            // 没有同步上传，且非设置编制人情况的锁定子项目，不为同步锁定和同步上传情况，则直接执行获取版本号操作
            if (isNeedLock)
            {
                long revisionId;
                // A lock is taken only when IsSyncLock is set and either uploads are enabled with
                // files to upload or there are items to mark deleted. A failed lock returns its
                // own code as the task result, before any child is queued.
                var lockSubProjectResult = SubProjectBll.Instance.BeginLockSubProject(TaskArgs.SubProjectId,
                    SubProjectLockInfo, TaskArgs.RevisionRemark, out revisionId);
                if (lockSubProjectResult != FileResult.操作成功.GetHashCode())
                {
                    // 获取失败
                    FileOperateResult = lockSubProjectResult;
                    PmLog.Instance.Warn(typeof(SubProjectOperate),
                        "Invoke BeginLockSubProject failed in HandleSubProjectSyncList,OperateResult:{0}",
                        lockSubProjectResult);
                    return;
                }

                // The revision issued with the lock goes into TaskArgs, and from there to
                // HandleMarkDel and to every child through HandleFileList.
                TaskArgs.RevisionId = revisionId;
                MySubProjectSyncObj.CloudVersion = revisionId.ToString();
            }
            else
            {
                // Without a lock, a revision supplied by the caller is kept. Only a zero revision
                // is replaced by the server's latest.
                if (TaskArgs.RevisionId == 0)
                    TaskArgs.RevisionId = SubProjectBll.Instance.GetLatestRevision(TaskArgs.SubProjectId);
                MySubProjectSyncObj.CloudVersion = TaskArgs.RevisionId.ToString();
            }
            // Written after either branch, so the sync object holds the revision the children will
            // use.
            MySubProjectSyncObj.SetRevisionId(TaskArgs.RevisionId.ToString());
            // 开始同步，处理同步文件队列
            if (!FileOperate.IsBreakpointTransfer() && TaskArgs.IsSyncUpload && MySubProjectSyncObj.UploadFileList.Count > 0)
            {
                // A temporary-file record is added only when the transfer is not a breakpoint
                // transfer and there are files to upload. Its size is expectedFileSize truncated
                // to long. The record is removed by OperateId in FileOperateFinished or in Cancel.
                var tempFileBll = TempFileBLL.Instance;
                var tempFileModel = new mTempFileExt
                {
                    ProjectID = TaskArgs.ProjectId,
                    SubProjectId = TaskArgs.SubProjectId,
                    AddTime = DateTime.Now,
                    FileSize = (long) expectedFileSize,
                    OperateID = Guid.Parse(TaskArgs.OperateId),
                    TempType = (int) TempFileType.上传,
                    Source = (int) TempFileSource.本地
                };
                tempFileBll.AddTempFile(tempFileModel);
            }
            // 处理标记删除的文件/文件夹
            HandleMarkDel(TaskArgs.RevisionId);
            // 处理文件队列，上传文件和可能的权限同步
            HandleFileList(TaskArgs.RevisionId);
            // Waiting is set after HandleFileList, which writes its own result codes, so the task
            // shows as pending while children run. A cancel during queuing keeps the cancelled
            // result.
            if (TaskArgs.CancelToken.IsCancellationRequested)
            {
                FileOperateResult = EnumFileResultCode.操作已取消.GetHashCode();
                return;
            }
            FileOperateResult = EnumFileResultCode.操作等待中.GetHashCode();
            IsInit = true;
        }

        /// <summary>
        /// </summary>
        protected override void InnerDownload()
        {
            // Same re-entry guard as in InnerUpload: once children are queued, a repeat call only
            // reports waiting.
            if (IsInit)
            {
                FileOperateResult = EnumFileResultCode.操作等待中.GetHashCode();
                return;
            }

            // 获取子项目 父节点信息
            var subProjectParentNodeId = NodeBll.Instance.GetSubProjectParentNodeId(TaskArgs.ProjectId,
                TaskArgs.SubProjectId);
            // An empty parent node id means the server has no sub-project node to download from.
            // The task ends with 子项目节点下没有任何文件.
            if (subProjectParentNodeId == Guid.Empty)
            {
                PmLog.Instance.Error(typeof(SubProjectOperate),
                    "_subProjectParentNodeId is Empty in  InnerDownload ProjectId:{0},SubProjectId:{1}", TaskArgs.ProjectId,
                    TaskArgs.SubProjectId);
                FileOperateResult = EnumFileResultCode.子项目节点下没有任何文件.GetHashCode();
                return;
            }
            long revisionId;
            // A non-zero revision from the caller is used as is. Otherwise the highest normal
            // revision is fetched, and a zero result there means no usable revision, which is
            // checked next.
            if (TaskArgs.RevisionId != 0)
                revisionId = TaskArgs.RevisionId;
            else
            {
                revisionId = SubProjectBll.Instance.GetSubprojectMaxNormalRevision(TaskArgs.SubProjectId);
            }
            if (revisionId == 0)
            {
                PmLog.Instance.Error(typeof(SubProjectOperate), "revisionId = 0 in InnerDownload ProjectId:{0},SubProjectId:{1}",
                    TaskArgs.ProjectId, TaskArgs.SubProjectId);
                FileOperateResult = EnumFileResultCode.服务器未能获取最新版本.GetHashCode();
                return;
            }
            // 服务器端子项目文件节点
            var serverFile =
                NodeBll.Instance.GetSubProjectFilesByIngoreFileTypes(TaskArgs.SubProjectId, TaskArgs.ProjectId,
                    revisionId, TaskArgs.IgnoreDownloadFileTypes);
            // Nodes of the types in IgnoreDownloadFileTypes are already filtered out. An empty
            // result ends the task before any local state is changed.
            if (serverFile.Count == 0)
            {
                PmLog.Instance.Error(typeof(SubProjectOperate), "serverFile.Count = 0 in FirstDownloadSubProject ProjectId:{0},SubProjectId:{1}",
                    TaskArgs.ProjectId, TaskArgs.SubProjectId);
                FileOperateResult = EnumFileResultCode.服务器未能获取最新版本下的节点.GetHashCode();
                return;
            }
            // Lists left from an earlier run are cleared before the sync XML is started, so only
            // this server listing is queued.
            MySubProjectSyncObj.ClearFileList();
            // 开始同步，新建本地同步XML文件
            var syncDir = TaskArgs.FileName;
            MySubProjectSyncObj.InitSynchronousXml(syncDir);
            MySubProjectSyncObj.SetSubProjectId(TaskArgs.SubProjectId.ToString(),
                subProjectParentNodeId.ToString(), TaskArgs.ProjectId.ToString());
            // 遍历服务器端子项目文件节点，添加到主队列
            foreach (var serverNode in serverFile)
            {
                string fileName;
                // Builds the local path from the node's relative folder. Example: syncDir
                // "D:\Sync\A", FilePath "docs", FileName "m.rvt" gives "D:\Sync\A\docs\m.rvt".
                // With no FilePath the file goes straight under syncDir.
                if (!string.IsNullOrWhiteSpace(serverNode.FilePath))
                    // ReSharper disable once AssignNullToNotNullAttribute
                    fileName = Path.Combine(syncDir, serverNode.FilePath, serverNode.FileName);
                else
                    fileName = Path.Combine(syncDir, serverNode.FileName);
                // Path.Combine drops the earlier parts when a later part is rooted, and ".."
                // segments can climb upward. A node whose full path resolves outside syncDir is
                // logged and left out of the download list.
                if (!IsPathInsideDirectory(syncDir, fileName))
                {
                    PmLog.Instance.Error(typeof(SubProjectOperate),
                        "Node path is outside the sync directory in InnerDownload,NodeId:{0},FileName:{1}",
                        serverNode.NodeID, fileName);
                    continue;
                }
                // Nullable server fields fall back to Guid.Empty or 0 through GetValueOrDefault.
                var fileOperateInfo = new SubProjectFileItem
                {
                    NodeId = serverNode.NodeID.GetValueOrDefault(),
                    ParentNodeId = serverNode.ParentID.GetValueOrDefault(),
                    FileName = fileName,
                    FileNameNoPath = serverNode.FileName,
                    FileSize = serverNode.FileSize.GetValueOrDefault(),
                    FileMd5 = serverNode.FileMd5,
                    FileBucket = serverNode.FileBucket,
                    FileKey =serverNode.FileKey
                };

                var fileItemModel = fileOperateInfo;
                fileItemModel.FileName = fileName;
                // IsZip is true only when the server flag equals 1. OperateFlag marks the item as
                // a download for the sync object.
                fileItemModel.IsZip = (serverNode.IsZip == 1);
                fileItemModel.ZipFileMd5 = serverNode.ZipFileMd5;
                fileItemModel.OperateFlag = OperateFlagControl.DownloadFlag;
                MySubProjectSyncObj.DownloadFileList.Add(fileItemModel); // 添加一个文件的操作信息对象
            }
            // 根据 主项目队列，设置同步队列
            HandleFileList(TaskArgs.RevisionId);
            // A cancel during queuing keeps the cancelled result.
            if (TaskArgs.CancelToken.IsCancellationRequested)
            {
                FileOperateResult = EnumFileResultCode.操作已取消.GetHashCode();
                return;
            }
            // The resolved revision is recorded only after the children are queued and the task
            // was not cancelled.
            MySubProjectSyncObj.SetRevisionId(revisionId.ToString());
            PmLog.Instance.Debug(typeof(SubProjectOperate),
                "Finished in DownloadSubProject,OperateState:{0},Direcotry:{1}", FileOperateResult, syncDir);
            FileOperateResult = EnumFileResultCode.操作等待中.GetHashCode();
            IsInit = true;
        }

        /// <summary>
        /// </summary>
        protected override void InnerDelete()
        {
            // ProjectFileNodeExt and its SubProjectId must be set before a delete. Calling .Value
            // on an empty nullable throws InvalidOperationException.
            var apiResult = SubProjectBll.Instance.DeleteSubProject(ProjectFileNodeExt.SubProjectId.Value);
            if (!apiResult.Success)
            {
                PmLog.Instance.Error(GetType(),"Failed to delete in InnerDelete,SubProjectId:{0},resultCode:{1},ResultMsg:{2}",ProjectFileNodeExt.SubProjectId,apiResult.Code,apiResult.Msg);
                FileOperateResult = EnumFileResultCode.删除子项目服务器端失败.GetHashCode();
                return;
            }
            FileOperateResult = FileResult.操作成功.GetHashCode();
            PmLog.Instance.Debug(GetType(), "DeleteSubProject succeed in InnerDelete,SubProjectId:{0}",ProjectFileNodeExt.SubProjectId);
        }

        /// <summary>
        /// </summary>
        protected override void InnerSync()
        {
            // Sync shares the upload path. The guard keeps a repeat call from reaching InnerUpload
            // once children are queued.
            if (IsInit)
            {
                FileOperateResult = EnumFileResultCode.操作等待中.GetHashCode();
                return;
            }
            InnerUpload();
        }

        /// <summary>
        ///     成功之后，结束锁定备份修订版节点和其他一些处理
        /// </summary>
        protected override void OnFileOperateSuccess()
        {
            // Cleanup runs first. If it fails, its code replaces the success result and the result
            // event is raised here instead of through the base success path.
            var actionResult = FileOperateFinished();
            if (actionResult != FileResult.操作成功.GetHashCode())
            {
                FileOperateResult = actionResult;
                RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), true,
                    false,
                    false,
                    false,
                    false, true);
            }
            else
                base.OnFileOperateSuccess();
        }

        /// <summary>
        /// Cleanup after all children finish, called on both the success and the error path. Any
        /// exception becomes a failure code, so callers always get an int.
        /// </summary>
        private int FileOperateFinished()
        {
            try
            {
                // The temporary-file record is removed only when it could have been created here:
                // uploads enabled and files to upload.
                if (TaskArgs.IsSyncUpload && MySubProjectSyncObj.UploadFileList.Count>0)
                {
                    var tempFileBll= new TempFileBLL();
                    tempFileBll.DelTempFile(TaskArgs.OperateId);
                }
                // 解锁子项目状态
                var actionResult = 0;
                // Because && binds tighter than ||, EndLockSubProject runs either when the type is
                // Upload or Sync with IsSyncLock, IsSyncUpload and files to upload, or whenever
                // MarkDelFileList is not empty. When neither holds, actionResult stays 0 and is
                // returned as is.
                if ((FileOperateType == FileOperateType.Upload ||
                     FileOperateType == FileOperateType.Sync) && 
                    TaskArgs.IsSyncLock &&
                    TaskArgs.IsSyncUpload && 
                    MySubProjectSyncObj.UploadFileList.Count> 0 || 
                                     MySubProjectSyncObj.MarkDelFileList.Count> 0)
                    actionResult = SubProjectBll.Instance.EndLockSubProject(TaskArgs.SubProjectId, SubProjectLockInfo,
                        (int) TaskArgs.RevisionId);
                // 重新生成sync.xml
                MySubProjectSyncObj.RefreshXmlFile();
                // RefreshXmlFile above runs whether or not an unlock was made, so the sync XML
                // holds the node ids and MD5s the finish handler copied onto the items.
                PmLog.Instance.Debug(typeof(SubProjectOperate),
                    "Invoke FileOperateFinished,OperateId:{0},Result:{1}", TaskArgs.OperateId, actionResult);
                return actionResult;
            }
            catch (Exception ex)
            {
                // Any exception from temp-file removal, unlocking or the XML refresh is logged and
                // reported as 数据操作失败.
                PmLog.Instance.Error(typeof(SubProjectOperate), "Exception in FileOperateFinished,OperateId:{0},Message:{1}",
                   TaskArgs.OperateId, ex);
                return EnumFileResultCode.数据操作失败.GetHashCode();
            }
        }

        #region 处理文件队列

        /// <summary>
        ///     遍历文件队列，上传和下载文件
        /// </summary>
        /// <returns></returns>
        protected void HandleFileList(long revisionId)
        {
            // Starts as failed. If both lists are empty nothing is queued and this failure result
            // stays.
            IsSuccess = false;
            // 初始化上传 ， 0 失败情况下 说明没有任何子操作
            FileOperateResult = (int) ProjectOperateResult.操作失败;

            // Children are added while a lock on the child list is held.
            lock (ChildFileOperate)
            {
                //  添加上传子操作
                if (MySubProjectSyncObj.UploadFileList != null && MySubProjectSyncObj.UploadFileList.Count > 0)
                {
                    foreach (var fileItem in MySubProjectSyncObj.UploadFileList)
                    {
                        // On cancel the loop stops with 操作已取消. Children queued earlier in this
                        // loop stay in the task manager and in ChildFileOperate.
                        if (TaskArgs.CancelToken.IsCancellationRequested)
                        {
                            FileOperateResult = EnumFileResultCode.操作已取消.GetHashCode();
                            return;
                        }


                        // A fresh OperateId per item is the key the finish and progress handlers
                        // use to match child events back to this item.
                        fileItem.FileOperateInfo.OperateId = Guid.NewGuid().ToString();
                        // 构造文件操作对象--上传
                        var paramsModel = new FileOperateTaskArgs(TaskArgs)
                        {
                            // ReSharper disable once AssignNullToNotNullAttribute
                            IsHide = true,
                            IsZip = fileItem.IsZip,
                            SubProjectId = TaskArgs.SubProjectId,
                            RevisionId = revisionId,
                            Direction = FileOperateType.Upload,
                            BussinessType = TaskOperateType.Upload,
                            // 不能在子线程里面执行，需要在当前线程里执行
                            FileType = (GetFileTypeByFileName(fileItem.FileName)),
                            NodeType = eNodeType.工程文件,
                            OperateId = fileItem.FileOperateInfo.OperateId,
                            NodeId = fileItem.NodeId,
                            FileName = fileItem.FileName,
                            IsUploadTmpFileMake = fileItem.IsUploadTmpFileMake,
                            ProgressHandle = null,
                            ResultHandle = null,
                            Data = this
                        };
                        // Each child shares the parent's token, so cancelling the parent token
                        // also reaches the children.
                        paramsModel.CancelToken = TaskArgs.CancelToken;
                        // Success and error both go to ProjectFileOperate_Finished, which tells
                        // them apart by result code. Only uploads subscribe to the deflate event
                        // that updates the compressed size.
                        var projectFileOperate = new ProjectFileOperate(paramsModel,null,this);
                        projectFileOperate.OnDeflateFileProgress += ProjectFileOperate_OnDeflateFileProgress;
                        projectFileOperate.OnProgress += ProjectFileOperate_OnProgress;
                        projectFileOperate.OnSuccess += ProjectFileOperate_Finished;
                        projectFileOperate.OnError += ProjectFileOperate_Finished;
                        ChildFileOperate.Add(projectFileOperate);

                        // 独立开来，避免线程等待问题，需要在队列中加入任务对象
                        GlobalClientObject.FileOperateTaskMan.AddTaskMainOperates(projectFileOperate);
                    }
                }

                // 添加下载子操作
                if (MySubProjectSyncObj.DownloadFileList != null && MySubProjectSyncObj.DownloadFileList.Count > 0)
                {
                    // Same queuing as for uploads, but with a plain GeneralFileOperate. The
                    // server's MD5 and storage keys are passed on, and IsCheckMd5 is false.
                    foreach (var fileItem in MySubProjectSyncObj.DownloadFileList)
                    {
                        if (TaskArgs.CancelToken.IsCancellationRequested)
                        {
                            FileOperateResult = EnumFileResultCode.操作已取消.GetHashCode();
                            return;
                        }
                        // New key for matching this download's events back to its item.
                        fileItem.FileOperateInfo.OperateId = Guid.NewGuid().ToString();
                        // 构造文件操作对象--下载
                        var paramsModel = new FileOperateTaskArgs(TaskArgs)
                        {
                            // ReSharper disable once AssignNullToNotNullAttribute
                            IsHide = true,
                            IsZip = fileItem.IsZip,
                            SubProjectId = TaskArgs.SubProjectId,
                            RevisionId = revisionId,
                            Direction = FileOperateType.Download,
                            BussinessType = TaskOperateType.Upload,
                            FileType = fileItem.FileType,
                            NodeType = eNodeType.工程文件,
                            OperateId = fileItem.FileOperateInfo.OperateId,
                            NodeId = fileItem.NodeId,
                            FileName = fileItem.FileName,
                            FileMd5 = fileItem.FileMd5,
                            ZipFileMd5 = fileItem.ZipFileMd5,
                            FileBucket = fileItem.FileBucket,
                            FileKey = fileItem.FileKey,
                            IsCheckMd5 = false,
                            ProgressHandle = null,
                            ResultHandle = null,
                            Data = this
                        };
                        // Shared cancellation, as for uploads.
                        paramsModel.CancelToken = TaskArgs.CancelToken;
                        // Download children are tracked in ChildFileOperate and the task manager
                        // in the same way as uploads.
                        var projectFileOperate = new GeneralFileOperate(paramsModel, null, this);
                        projectFileOperate.OnProgress += ProjectFileOperate_OnProgress;
                        projectFileOperate.OnSuccess += ProjectFileOperate_Finished;
                        projectFileOperate.OnError += ProjectFileOperate_Finished;
                        ChildFileOperate.Add(projectFileOperate);

                        // 独立开来，避免线程等待问题，需要在队列中加入任务对象
                        GlobalClientObject.FileOperateTaskMan.AddTaskMainOperates(projectFileOperate);
                    }
                }
            }
        }

        /// <summary>
        ///     遍历标记删除队列，向服务器提交删除标记
        /// </summary>
        /// <returns></returns>
        private void HandleMarkDel(long revisionId)
        {
            // Only items not yet flagged are sent. Each becomes a node carrying a node revision
            // with IsDel = 1 under the current revision.
            foreach (var fileItem in MySubProjectSyncObj.MarkDelFileList)
            {
                if (fileItem.IsDel == false)
                {
                    var node = new mNodeExt()
                    {
                        ParentID = TaskArgs.ParentNodeId,
                        ProjectID = TaskArgs.ProjectId,
                        NodeID = fileItem.NodeId,
                        NodeName = Path.GetFileName(fileItem.FileName),
                        SubProjectID = TaskArgs.SubProjectId
                    };
                    // NodeRevisionId carries the revision passed in, which is the locked or latest
                    // revision from InnerUpload. RevisionId is a new Guid for this entry.
                    node.NodeRevision = new mNodeRevisionExt
                    {
                        NodeRevisionId = revisionId,
                        RevisionId = Guid.NewGuid(),
                        NodeId = fileItem.NodeId,
                        NodeName = node.NodeName,
                        IsDel = 1
                    };
                    eFileType fileType;
                    eNodeType nodeType;
                    // 获取文件类型，目前api的获取方式不大一致
                    var fileExtension = Path.GetExtension(fileItem.FileName);
                    // The type is looked up from the extension. Only nodeType is used on the node;
                    // fileType is not used.
                    GlobalClientObject.SubProjectConfig.GetNodeTypeAndFileType(fileExtension, out fileType,
                        out nodeType);
                    node.NodeType = (int) nodeType;
                    Guid nodeId;
                    // A failed AddFile is logged and the loop goes on.
                    var actionResult = GlobalApiAgency.mFileApi.AddFile(node, out nodeId);
                    if (!actionResult)
                    {
                        PmLog.Instance.Error(typeof(GeneralFileOperate), "Failed to add node in InnerUploadFileToServer,nodeId:{0},fileName:{1}",
                            fileItem.NodeId, fileItem.FileName);
                    }
                    // The flag is set whatever AddFile returned, so this loop does not send the
                    // item again on a later call.
                    fileItem.IsDel = true;
                }
            }

            // With no child operations to queue, no child completion will finish the task, so
            // success is raised here, once after all mark-delete items.
            if (MySubProjectSyncObj.MarkDelFileList.Count > 0 &&
                MySubProjectSyncObj.UploadFileList.Count == 0 &&
                MySubProjectSyncObj.DownloadFileList.Count == 0)
            {
                FileOperateResult = FileResult.操作成功.GetHashCode();
                OnFileOperateSuccess();
            }
        }

        #endregion

        #region 事件处理

        /// <summary>
        ///     将上传后zip文件的大小更新到xml文件
        /// </summary>
        private void ProjectFileOperate_OnDeflateFileProgress(object sender, PmFileOperateEventArgs e)
        {
            // Acts only on the final (100) deflate event. The upload item's FileSize becomes the
            // compressed length, and the XML is rewritten with it.
            if (e.CurrentProgress != 100) return;
            var operate = sender as GeneralFileOperate;
            if (operate == null || operate.TaskArgs == null)
                return;
            // Matches the child through the OperateId assigned in HandleFileList.
            var fileItem = MySubProjectSyncObj.UploadFileList
                .Find(x => x.FileOperateInfo.OperateId == operate.OperateId);
            fileItem.FileSize = e.TotalLength;
            MySubProjectSyncObj.RefreshXmlFile();
        }

        private void ProjectFileOperate_Finished(object sender, PmFileOperateResultArgs e)
        {
            // Without TaskArgs there is nothing to match or report, so the event is ignored.
            if (TaskArgs == null)
            {
                return;
            }
            // projectFileOperate使用过自己添加了任务只能由自己删除
            if (e.OperateResult == FileResult.操作成功.GetHashCode() &&
                e.ResultType == ResultType.ProjectFileOperate)
            {
                // Only successful ProjectFileOperate children are removed from the task manager
                // here. Failed ones and download children stay registered.
                GlobalClientObject.FileOperateTaskMan.RemoveTaskOperate(e.OperateId);
            }

            // Uploads and downloads are searched together, since one handler serves both. The same
            // list gives the finished count below.
            var fileItems = MySubProjectSyncObj.UploadFileList.Union(MySubProjectSyncObj.DownloadFileList).ToList();
            var fileItem =
                fileItems.FirstOrDefault(x => x.FileOperateInfo.OperateId == e.OperateId);
            // Events from operations this task did not create are ignored.
            if (fileItem == null) return;

            // Marks the item done whether it succeeded or failed. Both outcomes count toward
            // completion.
            fileItem.FileOperateInfo.OperateResult = e.OperateResult;
            fileItem.FileOperateInfo.IsFinished = true;

            var spfOperateItem = (IGeneralFileOperate) sender;
            // When the child reports a node id, the item takes that id and MD5, and the XML
            // refresh at the end writes them out.
            if (spfOperateItem.NodeId != Guid.Empty)
            {
                fileItem.NodeId = spfOperateItem.NodeId;
                fileItem.FileMd5 = spfOperateItem.FileMd5;
                if (spfOperateItem.IsZip)
                {
                    var subProjectOperate = (GeneralFileOperate) sender;
                    subProjectOperate.NodeId = subProjectOperate.NodeId;
                    subProjectOperate.ZipFileMd5 = subProjectOperate.ZipFileMd5;
                }
            }

            // 失败加入失败队列
            if (e.OperateResult != FileResult.操作成功.GetHashCode() && !DicError.ContainsKey(e.OperateId))
                DicError.Add(e.OperateId, fileItem);

            // DicError is keyed by child OperateId, so a repeated failure event for the same child
            // is stored once. Example: with 3 items, the third finish event makes the count 3 of 3
            // and ends the task.
            var finishedCount = fileItems != null ? fileItems.Count(x => x.FileOperateInfo.IsFinished) : 0;
            // When every child has finished and any failed, the error list goes out as
            // TaskArgs.Data with an internal-error result. Execution then returns without
            // reporting success.
            if (finishedCount == fileItems.Count && DicError.Count > 0)
            {
                FileOperateResult = FileResult.内部错误.GetHashCode();
                TaskArgs.Data = DicError.ToArray();
                // Cleanup still runs on the error path. If cleanup fails, its code replaces 内部错误
                // and a different flag set is passed to RaiseResultEvent.
                var actionResult = FileOperateFinished();
                if (actionResult != FileResult.操作成功.GetHashCode())
                {
                    FileOperateResult = actionResult;
                    RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), true,
                        false,
                        false,
                        false,
                        false, true);
                }
                else
                {
                    RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), false,
                        false, false,
                        false,
                        false, true);
                }
                return;
            }

            // 所有子操作完成
            if (finishedCount == fileItems.Count)
            {
                // All items finished and no failures recorded: the task finishes through
                // OnFileOperateSuccess, which runs cleanup.
                FileOperateResult = FileResult.操作成功.GetHashCode();
                OnFileOperateSuccess();
            }
        }

        /// <summary>
        ///     进度处理
        /// </summary>
        private void ProjectFileOperate_OnProgress(object sender, PmFileOperateEventArgs e)
        {
            // Finds the item by the child's OperateId. Events with unknown ids are dropped.
            var projectFileOperateList = MySubProjectSyncObj.UploadFileList.Union(MySubProjectSyncObj.DownloadFileList);

            var fileItem =
                projectFileOperateList.FirstOrDefault(x => x.FileOperateInfo.OperateId == e.OperateId);
            if (fileItem == null) return;

            // 进度更新
            fileItem.FileBucket = e.FileBucket;
            // The latest storage bucket and key reported by the child are kept on the item.
            fileItem.FileKey = e.FileKey;
            OnInnerProgressHandle(this, fileItem.FileOperateInfo, e);
        }

        #endregion

        #region 进度处理

        /// <summary>
        ///     同步进度情况
        /// </summary>
        public void OnInnerProgressHandle(object sender, SubProjectFileOperateInfo fileItem, PmFileOperateEventArgs e)
        {
            // Converts one child's progress into progress for the whole task. The child's current
            // length is stored on its item, then GetCurrentLength totals the current lengths,
            // which are capped at GetTotalSize.
            if (MySubProjectSyncObj == null)
                return;
            var totallength = MySubProjectSyncObj.GetTotalSize();
            var progressArgs = new PmFileOperateEventArgs(OperateId, e.CurrentLength, totallength, e.Data)
            {
                FileBucket = e.FileBucket,
                FileKey = e.FileKey,
                IsUpload = e.IsUpload
            };
            fileItem.CurrentLength = e.CurrentLength;
            var currentLength = MySubProjectSyncObj.GetCurrentLength();
            if (currentLength > totallength)
                currentLength = totallength;
            // Example: total 200, current 50 gives 25. A zero total reports 100 instead of
            // dividing by zero, and the result is also capped at 100.
            var currentProgress = (totallength > 0 ? currentLength*100/totallength : 100);
            progressArgs.CurrentLength = currentLength;
            progressArgs.CurrentProgress = (currentProgress > 100 ? 100 : currentProgress);
            // Speed and expected finish time come from the shared SpeedCalc, which sees the
            // combined length, not a single file's.
            progressArgs.Speed = SpeedCalc.GetCurrentSpeed(currentLength, totallength);
            progressArgs.SpeedToShow = SpeedCalc.CurrentSpeedToShow;
            progressArgs.ExpectedFinishTime = SpeedCalc.ExpectedFinishTime;
            base.OnFileOperateProgress(progressArgs);
        }

        #endregion

        #region 工具方法

        /// <summary>
        ///     根据文件名称判断文件类型
        /// </summary>
        private eFileType GetFileTypeByFileName(string fileName)
        {
            // A file with the same name as the main file is first classified by config. A 主模型文件
            // result becomes 卫星附属文件, and any other result becomes 其他.
            eFileType fileType;
            // 和主文件同名，则是备份主文件
            if (fileName.IsSameFileName(TaskArgs.FileName))
            {
                fileType = GlobalClientObject.SubProjectConfig.GetFileType(TaskArgs.SoftId, fileName,
                    MySubProjectSyncObj.SubProjectFileDir,
                    TaskArgs.SubModelList?.Select(m => m.FilePath.ToLower()).ToArray());
                if (fileType == eFileType.主模型文件)
                {
                    // 如果和主文件同名，类型都为模型文件，则为备份主文件，强制规定为卫星附属文件类型
                    fileType = eFileType.卫星附属文件;
                }
                else
                {
                    fileType = eFileType.其他;
                }
            }
            else
            {
                // Other files are looked up with "_pbim.autozip" replaced by ".pbim" in the name.
                // Sub-model paths are compared in lower case, and a null SubModelList passes null.
                fileName = fileName.Replace("_pbim.autozip", ".pbim");
                fileType = GlobalClientObject.SubProjectConfig.GetFileType(TaskArgs.SoftId, fileName,
                    MySubProjectSyncObj.SubProjectFileDir,
                    TaskArgs.SubModelList?.Select(m => m.FilePath.ToLower()).ToArray());
            }
            return fileType;
        }

        /// <summary>
        /// Both paths are made absolute and the base gets a trailing separator, so "C:\Sync\A" does
        /// not match "C:\Sync\AB\f". An empty base means the current directory, and the comparison
        /// ignores case.
        /// </summary>
        private static bool IsPathInsideDirectory(string baseDir, string path)
        {
            try
            {
                var fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any exception from path resolution counts as outside, so the node is skipped.
                return false;
            }
        }

        private void WirteInitSyncSubprojectFileListLog(List<SyncFileOperateResultModel> operateFailedList,
            int operateResult, int newOperateResult)
        {
            // Writes nothing when there are no failures. Otherwise one warning holds the counts,
            // codes and one line per failed file.
            if (operateFailedList.Count > 0)
            {
                var sb = new StringBuilder();
                sb.AppendFormat(
                    "Failed in CheckSyncFileOperateResult,operateFailedList.Count:{0},operateResult:{1},newOperateResult={2}",
                    operateFailedList.Count, operateResult, newOperateResult);
                foreach (var operateFailedItem in operateFailedList)
                    sb.AppendFormat("\r\nFileName:{0},OperateResult:{1}", operateFailedItem.FileName,
                        operateFailedItem.OperateResult.OperateResultDescription());
                PmLog.Instance.Warn(typeof(SubProjectOperate), sb.ToString());
            }
        }
        #endregion

        /// <summary>
        ///     取消操作
        /// </summary>
        public override void Cancel()
        {
            // The base cancel runs and the result becomes 操作已取消 before children are looked up by
            // sub-project id.
            base.Cancel();
            FileOperateResult = EnumFileResultCode.操作已取消.GetHashCode();
            var operateItems = GlobalClientObject.FileOperateTaskMan.GetTaskOperateBySubprject(TaskArgs.SubProjectId);
            
            // Before initialization no children exist and no temporary-file record was made, so
            // there is nothing more to cancel.
            if(!IsInit)
                return;
            foreach (var operate in operateItems)
            {
                // The lookup by sub-project id returns this task as well. Skipping it avoids
                // calling Cancel on itself again.
                if (operate == this)
                    continue;
                operate.Cancel();
            }
            // Removes the temporary-file record keyed by this task's OperateId.
            var tempFileBll = new TempFileBLL();
            tempFileBll.DelTempFile(TaskArgs.OperateId);
        }
        /// <summary>
        ///     暂停操作--支持的操作
        /// </summary>
        public override void StopOperate()
        {
            // Pausing before initialization does nothing, since no children exist yet.
            if (!IsInit)
                return;
            base.StopOperate();
            // 对所有子节点进行同样的操作
            if (ChildFileOperate != null && ChildFileOperate.Count > 0)
            {
                foreach (var operateItem in ChildFileOperate)
                {
                    // Nested SubProjectOperate children, succeeded children and completed children
                    // are not paused.
                    if (operateItem is SubProjectOperate || operateItem.IsSuccess ||
                        operateItem.OperateState == FileTaskOperateState.Completed)
                        continue;
                    operateItem.StopOperate();
                }
            }
            // The parent result becomes 操作暂停中 after the children are paused.
            FileOperateResult = ((int)ProjectOperateResult.操作暂停中);
        }

        /// <summary>
        ///     开始操作
        /// </summary>
        public override void StartOperate()
        {
            // Resuming before initialization does nothing, so a start cannot queue children twice.
            if (!IsInit)
                return;
            base.StartOperate();

            // 对所有子节点进行同样的操作
            if (ChildFileOperate != null && ChildFileOperate.Count > 0)
            {
                foreach (var operateItem in ChildFileOperate)
                {
                    // Uses the same skip rules as StopOperate, so only children still pending are
                    // resumed.
                    if (operateItem is SubProjectOperate || operateItem.IsSuccess ||
                        operateItem.OperateState == FileTaskOperateState.Completed)
                        continue;
                    // A child missing from the task manager is added back before it starts. The
                    // cast throws InvalidCastException for a child that is not a
                    // GeneralFileOperate.
                    if (!GlobalClientObject.FileOperateTaskMan.TaskManOperates.ContainsKey(operateItem.OperateId))
                    {
                        GlobalClientObject.FileOperateTaskMan.AddTaskMainOperates((GeneralFileOperate) operateItem);
                    }
                    operateItem.StartOperate();
                }
            }
            // The parent result returns to 操作等待中 while the children run.
            FileOperateResult = EnumFileResultCode.操作等待中.GetHashCode();
        }

        #region 序列化与反序列化

        /// <summary>
        ///     重新定义GetObjectData方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each key written here must match the name read in the deserialization constructor. A
            // missing name makes GetValue throw a SerializationException.
            base.GetObjectData(info, context);
            info.AddValue("IsInit", IsInit);
            info.AddValue("MySubProjectSyncObj", MySubProjectSyncObj, typeof(SubProjectSyncObj));
            info.AddValue("SubProjectLockInfo", SubProjectLockInfo, typeof(SubProjectLockInfoModel));
            info.AddValue("ProjectFileNodeExt", ProjectFileNodeExt, typeof(mSubProjectExt));
            info.AddValue("DicError", DicError, typeof(Dictionary<string, SubProjectFileItem>));
            info.AddValue("ChildFileOperate", ChildFileOperate, typeof(List<IGeneralFileOperate>));
        }

        /// <summary>
        ///     反序列化构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SubProjectOperate(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // SpeedCalc is not serialized. Its initializer runs again for this constructor, so
            // speed figures start fresh after restore.
            IsInit = info.GetBoolean("IsInit");
            SubProjectLockInfo = info.GetValue("SubProjectLockInfo", typeof(SubProjectLockInfoModel)) as
                SubProjectLockInfoModel;
            ProjectFileNodeExt =
                info.GetValue("ProjectFileNodeExt", typeof(mSubProjectExt)) as mSubProjectExt;
            DicError =
                info.GetValue("DicError", typeof(Dictionary<string, SubProjectFileItem>)) as
                    Dictionary<string, SubProjectFileItem>;
            MySubProjectSyncObj = info.GetValue("MySubProjectSyncObj", typeof(SubProjectSyncObj)) as SubProjectSyncObj;
            // IsInit comes back with the children. A restored task that was already started only
            // reports waiting, and it passes stop and start on to its children.
            ChildFileOperate = info.GetValue("ChildFileOperate", typeof(List<IGeneralFileOperate>)) as List<IGeneralFileOperate>;
        }

        #endregion
    }
}
