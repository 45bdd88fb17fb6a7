/*
 * Builds the upload and download plan for one sub-project folder by comparing three file lists:
 * the files on disk now, the files the Synchronous.xml record says were last synced, and the files
 * the cloud holds at its latest revision. CheckSubProjectSyncList drives the sequence. It scans
 * the folder, checks and parses the sync record, and fetches the cloud revision and file list. It
 * then runs the per-file comparison and the cloud-only pass, which fill UploadFileList,
 * DownloadFileList and MarkDelFileList. Progress readers and CheckOperateFinished share _lockObj,
 * and RefreshXmlFile, SetSubProjectId and SetRevisionId write results back into the sync record.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.TorroRel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 子工程本地同步对象
    /// </summary>
    [Serializable]
    public class SubProjectSyncObj
    {
        /// <summary>
        /// Name of the sync record kept in the sub-project folder. The disk scan skips any file
        /// with this exact name at every depth, so the record is never compared or uploaded.
        /// InitSynchronousXml joins it to the folder path.
        /// </summary>
        public const string ProjectSyncXmlFileName = "Synchronous.xml";

        #region 公有属性
        /// <summary>
        /// 操作标记：True:增量方式；False:全量方式
        /// </summary>
        public bool OperateFlag { get; set; }
        /// <summary>
        /// 工程ID
        /// </summary>
        public Guid ProjectId { get; set; }
        /// <summary>
        /// 子工程父节点ID
        /// </summary>
        public Guid SubProjectParentNodeId { get; set; }
        /// <summary>
        /// 子工程ID
        /// </summary>
        public Guid SubProjectId { get; set; }
        /// <summary>
        /// 子工程名称
        /// </summary>
        public string SubProjectName { get; set; }
        /// <summary>
        /// 同步任务参数
        /// </summary>
        public FileOperateTaskArgs SyncTaskArgs { get; set; }
        /// <summary>
        /// 同步列表
        /// </summary>
        public List<SubProjectFileItem> LocalFileList { get; set; }
        /// <summary>
        /// 云端文件列表
        /// </summary>
        public List<SubProjectFileItem> ServerFileList { get; set; }
        /// <summary>
        /// 本地文件列表
        /// </summary>
        public List<SubProjectFileItem> CurrentFileList { get; set; }
        #endregion

        #region 私有属性
        /// <summary>
        /// 同步XML文件全路径
        /// </summary>
        private string SyncXmlFullPathFileName { get; set; }
        /// <summary>
        /// 子工程目录名
        /// </summary>
        public string SubProjectFileDir { get; set; }
        /// <summary>
        /// 同步XML
        /// </summary>
        public SynchronousXml SynchronousXml { get; set; }

        /// <summary>
        /// 待上传文件列表
        /// </summary>
        public List<SubProjectFileItem> UploadFileList { get; set; }
        /// <summary>
        /// 待下载文件列表
        /// </summary>
        public List<SubProjectFileItem> DownloadFileList { get; set; }
        /// <summary>
        /// 外部下载文件保护列表
        /// </summary>
        public List<SubProjectFileItem> MarkDelFileList { get; set; }
        /// <summary>
        /// 检查文件操作失败列表
        /// </summary>
        public List<SyncFileOperateResultModel> CheckFileOperateFailedList { get; set; }
        /// <summary>
        /// 同步文件操作失败列表
        /// </summary>
        public List<SyncFileOperateResultModel> SyncFileOperateFailedList { get; set; }
        #endregion
        /// <summary>
        /// Set by CheckSubProjectSyncList when the sync record is missing, or when it was deleted
        /// because its IDs no longer match.
        /// </summary>
        public bool IsNewSubProject = false; //标记是否是新工程
        public bool IsUnLock = false;
        public bool IsLocked = false;
        public int Total = 0;   //文件个数
        public int Current = 0; //当前传输文件计数

        /// <summary>
        /// Once non-empty, LocalVersion and CloudVersion are parsed with Convert.ToInt32 in the
        /// comparison passes. CloudVersion stays empty for a new sub-project and when the server
        /// reports revision 0.
        /// </summary>
        public bool IsExistLocalVersion = false; //本地同步版本是否存在
        public bool IsCloudVersion = false; //云端版本是否存在
        public string CloudVersion = "";  //云端版本
        public string LocalVersion = "";//本地工程同步版本
        /// <summary>
        /// Guards reads of the upload and download lists while transfers report progress.
        /// GetCurrentLength and CheckOperateFinished take it.
        /// </summary>
        private object _lockObj = new object();
        /// <summary>
        /// 构造函数
        /// </summary>
        public SubProjectSyncObj()
        {
            // Every list starts non-null, so later methods can call Add, Clear and Union without
            // null checks. CheckSubProjectSyncList skips all work while LocalFileList already
            // holds entries.
            LocalFileList = new List<SubProjectFileItem>();
            ServerFileList = new List<SubProjectFileItem>();
            CurrentFileList = new List<SubProjectFileItem>();
            UploadFileList = new List<SubProjectFileItem>();
            DownloadFileList = new List<SubProjectFileItem>();
            MarkDelFileList = new List<SubProjectFileItem>();
            CheckFileOperateFailedList = new List<SyncFileOperateResultModel>();
            SyncFileOperateFailedList = new List<SyncFileOperateResultModel>();
        }
        #region 
        /// <summary>
        /// Makes an upload temp copy only when the incoming code is nonzero. A zero code returns
        /// false at once. The copy overwrites any earlier temp file. If the target then exists, the
        /// code is reset to 0 and true is returned. A failed copy is logged and returns false,
        /// leaving the code unchanged.
        /// </summary>
        private bool IsUploadTmpFileMake(string fileName,ref int operateResult)
        {
            if (operateResult == 0) return false;
            var targetFileName = TorroRelPubfun.GetUploadTmpFileName(fileName);
            try
            {
                System.IO.File.Copy(fileName, targetFileName, true);
                if(System.IO.File.Exists(targetFileName))
                {
                    operateResult = 0;
                    return true;
                }
                else
                {
                    return false;
                }
                
            }catch(Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(SubProjectSyncObj), "Copy File({0}) to {1} Failed in GetCurrentProjectFiles with error msg:{2}", fileName, targetFileName, ex);
                return false;
            }
        }
        /// <summary>
        /// A zero result is ignored. If the chosen list already has an entry whose name matches by
        /// IsSameFileName, only the first match gets the new result. Otherwise a new entry is
        /// appended. Repeated calls for one file therefore keep one entry that holds the latest
        /// code.
        /// </summary>
        private void InnerCheckFileItemOperateFailed(string fileName, int operateResult, bool isUpload, bool isSyncFileOperateFailedList)
        {
            if (operateResult == 0) return;
            var operateFailedList = isSyncFileOperateFailedList ? SyncFileOperateFailedList : CheckFileOperateFailedList;
            if(operateFailedList.Count > 0)
            {
                foreach( var itemFileOperateFailed in operateFailedList)
                {
                    if(fileName.IsSameFileName(itemFileOperateFailed.FileName))
                    {
                        itemFileOperateFailed.OperateResult = operateResult;
                        return;
                    }
                }
            }

            var syncFileOperateResultModel = new SyncFileOperateResultModel { FileName = fileName, OperateResult = operateResult ,IsUpload=isUpload};
            operateFailedList.Add(syncFileOperateResultModel);
        }
        /// <summary>
        /// Check-phase failures go to CheckFileOperateFailedList. CheckSyncFileOperateFailed below
        /// routes post-transfer failures to SyncFileOperateFailedList.
        /// </summary>
        private void CheckFileItemOperateFailed(string fileName, int operateResult, bool isUpload)
        {
            InnerCheckFileItemOperateFailed(fileName, operateResult, isUpload, false);
        }
        private void CheckSyncFileOperateFailed(string fileName, int operateResult, bool isUpload)
        {
            InnerCheckFileItemOperateFailed(fileName, operateResult, isUpload, true);
        }
        /// <summary>
        /// 工程文件同步逻辑
        /// </summary>
        /// <param name="localFileItem"></param>
        /// <param name="cloudFileItem"></param>
        /// <param name="currentFileItem"></param>
        private void ProjectFileSynchroLogic(SubProjectFileItem localFileItem, SubProjectFileItem cloudFileItem, SubProjectFileItem currentFileItem)
        {
            // Decides, for one file found on disk, whether to queue an upload, a download or
            // nothing. It compares three MD5 values: the current file's, the sync record's
            // (localFileItem) and the cloud's (cloudFileItem). Either item may be null, and then
            // its ID and MD5 stay empty.
            string fileNameNoPath = currentFileItem.FileNameNoPath;
            string fileMd5 = currentFileItem.FileMd5;
            string fileName = currentFileItem.FileName;
            
            Guid serverId = Guid.Empty;
            string serverFileMd5 = string.Empty;
            // When the cloud has no such file and upload is allowed and not ignored, the disk item
            // itself is queued and the method returns. When upload is off or ignored, control
            // falls through with an empty server ID and MD5.
            if (cloudFileItem != null)
            {
                serverId = cloudFileItem.NodeId;
                serverFileMd5 = cloudFileItem.FileMd5;
            }
            else
            {
                //云端不存在,是新文件
                if (SyncTaskArgs.IsSyncUpload && !IsIgnoreUploadFile(fileName))
                {
                    //增量上传
                    UploadFileList.Add(currentFileItem);
                    return;
                }
            }

            Guid localId = Guid.Empty;
            string localFileMd5 = string.Empty;
            if (localFileItem != null)
            {
                localId = localFileItem.NodeId;
                localFileMd5 = localFileItem.FileMd5;
            }

            // This assignment writes the shared flag, so once either version is blank, this file
            // and every later one in the same pass take the full-mode branch.
            if (string.IsNullOrWhiteSpace(LocalVersion) || string.IsNullOrWhiteSpace(CloudVersion)) OperateFlag = false;

            // Full mode queues every non-ignored file as an add with an empty NodeId and a
            // FilePath relative to the task base directory, whatever the MD5 values are.
            if (!OperateFlag)//全量上传
            {
                if (SyncTaskArgs.IsSyncUpload && !IsIgnoreUploadFile(fileName))
                {
                    SubProjectFileItem item = new SubProjectFileItem();
                    item.IsZip = currentFileItem.IsZip;
                    item.FileMd5 = fileMd5;
                    item.NodeId = Guid.Empty;
                    item.FileNameNoPath = fileNameNoPath;
                    item.FileName = fileName;
                    int resultCode;
                    // The length call's result code is passed to IsUploadTmpFileMake. When a temp
                    // copy is made, the size is re-read from the copy and that read's code
                    // replaces the earlier one before it is recorded as a failure.
                    item.FileSize = FilePubfun.GetFileLength(fileName, out resultCode);
                    item.IsUploadTmpFileMake = IsUploadTmpFileMake(fileName, ref resultCode);
                    if(item.IsUploadTmpFileMake)
                    {
                        var uploadTmpFileName = TorroRelPubfun.GetUploadTmpFileName(fileName);
                        item.FileSize = FilePubfun.GetFileLength(uploadTmpFileName, out resultCode);
                    }
                    CheckFileItemOperateFailed(fileName, resultCode,true);
                    item.OperateFlag = OperateFlagControl.AddFlag;
                    item.FilePath = FilePubfun.GetRelativePathFileName(currentFileItem.FileName, SyncTaskArgs.OperateTaskBaseDirectory);
                    UploadFileList.Add(item);
                }
            }
            else
            {
                // Both strings are non-blank here because of the check above, but a non-numeric
                // value would throw into the caller's catch.
                int cloudVerId = Convert.ToInt32(CloudVersion); //云端版本
                int localVerId = Convert.ToInt32(LocalVersion); //本地版本

                // With equal versions the cloud has nothing newer, so only local edits matter. For
                // example, with cloud 5 and local 5, a disk MD5 that differs from the recorded MD5
                // queues a modify upload. A file with an empty current MD5 is never queued here.
                if (cloudVerId == localVerId)//工程是非锁定时 或本地升级了云端还没有升级
                {
                    if (!localFileMd5.IsSameFileMd5(fileMd5) && !string.IsNullOrEmpty(fileMd5))
                    {
                        // 版本号相等 本地md5(同步的md5)和文件md5（当前md5）不一致，上传 
                        if (SyncTaskArgs.IsSyncUpload && !IsIgnoreUploadFile(fileName))
                        {
                            SubProjectFileItem item = new SubProjectFileItem();
                            item.IsZip = currentFileItem.IsZip;
                            item.FileMd5 = fileMd5;
                            item.NodeId = serverId;
                            item.FileNameNoPath = fileNameNoPath;
                            item.FileName = fileName;
                            int resultCode;
                            item.FileSize = FilePubfun.GetFileLength(fileName, out resultCode);
                            item.IsUploadTmpFileMake = IsUploadTmpFileMake(fileName, ref resultCode);
                            if (item.IsUploadTmpFileMake)
                            {
                                var uploadTmpFileName = TorroRelPubfun.GetUploadTmpFileName(fileName);
                                item.FileSize = FilePubfun.GetFileLength(uploadTmpFileName, out resultCode);
                            }
                            CheckFileItemOperateFailed(fileName, resultCode, true);
                            item.OperateFlag = OperateFlagControl.ModifyFlag;
                            UploadFileList.Add(item);
                        }

                    }
                }
                else
                {
                    //版本号不等 
                    if (fileMd5.IsSameFileMd5(serverFileMd5)) { return; }//云端和同步后的本地md5文件相同 跳过
                    // Reached when versions differ and the disk MD5 differs from the cloud's. If
                    // the disk still matches the last synced MD5, the local copy is unedited and
                    // the cloud moved ahead, so the cloud version is queued for download. Its
                    // fields come from cloudFileItem, with defaults when that is null.
                    if (fileMd5.IsSameFileMd5(localFileMd5))//本地和同步后的本地md5文件相同
                    {
                        //下载该文件
                        if (SyncTaskArgs.IsSyncDownload && !IsIgnoreDownloadFile(currentFileItem))
                        {
                            SubProjectFileItem item = new SubProjectFileItem();
                            item.IsZip = cloudFileItem?.IsZip ?? false;
                            item.FileMd5 = serverFileMd5;
                            item.NodeId = serverId;
                            item.ParentNodeId = SubProjectParentNodeId;
                            item.FileNameNoPath = fileNameNoPath;
                            item.FileSize = cloudFileItem?.FileSize ?? 0;
                            item.FileName = fileName;
                            item.OperateFlag = OperateFlagControl.DownloadFlag;
                            item.FileBucket = cloudFileItem?.FileBucket ?? string.Empty;
                            item.FileKey = cloudFileItem?.FileKey ?? string.Empty;
                            // An existing file that cannot be replaced is recorded with code 52,
                            // but the download is still queued.
                            if (File.Exists(fileName))
                            {
                                var isCanBeReplaced = FilePubfun.CheckFileCanBeReplaced(fileName);
                                if(!isCanBeReplaced)
                                {
                                    CheckFileItemOperateFailed(fileName, 52, false);
                                }
                            } 
                            DownloadFileList.Add(item);
                        }
                    }
                    else
                    {
                        //增量上传
                        if (SyncTaskArgs.IsSyncUpload && !IsIgnoreUploadFile(fileName))
                        {
                            // The disk differs from both the record and the cloud, so the local
                            // edit is queued as a modify upload against the cloud node ID.
                            SubProjectFileItem item = new SubProjectFileItem();
                            item.IsZip = currentFileItem.IsZip;
                            item.FileMd5 = fileMd5;
                            item.NodeId = serverId;
                            item.FileNameNoPath = fileNameNoPath;
                            item.FileName = fileName;
                            int resultCode;
                            item.FileSize = FilePubfun.GetFileLength(fileName, out resultCode);
                            item.IsUploadTmpFileMake = IsUploadTmpFileMake(fileName, ref resultCode);
                            if (item.IsUploadTmpFileMake)
                            {
                                var uploadTmpFileName = TorroRelPubfun.GetUploadTmpFileName(fileName);
                                item.FileSize = FilePubfun.GetFileLength(uploadTmpFileName, out resultCode);
                            }
                            CheckFileItemOperateFailed(fileName, resultCode, true);
                            item.OperateFlag = OperateFlagControl.ModifyFlag;
                            UploadFileList.Add(item);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取本地工程文件列表
        /// </summary>
        /// <param name="softId">软件号</param>
        /// <param name="projectDirectoryPath">文件目录路径</param>
        /// <returns></returns>
        private int GetCurrentProjectFiles(int softId, string projectDirectoryPath)
        {
            // Recursively fills CurrentFileList with every file that belongs to the sub-project.
            // Each entry carries its MD5, size, zip flag and path relative to the task base
            // directory. It returns 0, or a nonzero code recorded during the scan.
            int result = 0;
            DirectoryInfo dir = new DirectoryInfo(projectDirectoryPath);
            FileInfo[] files = dir.GetFiles("*.*");
            foreach (FileInfo file in files)
            {
                if (file.Name == ProjectSyncXmlFileName)
                {
                    continue;
                }
                bool isIncluded, isZip;
                GlobalClientObject.SubProjectConfig.CheckSubProjectFile(softId, file.Name, out isIncluded, out isZip);
                // The out value is the config's exclude flag, so excluded files are skipped.
                if (isIncluded == true) continue;//如果是不属于工程 则跳过本文件

                // Files named in IgnoreUploadFiles are left out of CurrentFileList entirely, so
                // the later passes treat them as absent from disk.
                if (null != SyncTaskArgs.IgnoreUploadFiles && SyncTaskArgs.IgnoreUploadFiles.Contains(file.FullName)) continue;
                var fileLength = new System.IO.FileInfo(file.FullName).Length;
                string fileMd5 = FileCheckManager.CheckFileMd5(file.FullName, SyncTaskArgs.CancelToken);
                // An empty MD5 stops the whole scan at once with 52. Items already added stay in
                // CurrentFileList.
                if (string.IsNullOrEmpty(fileMd5)) return 52;

                int fileOperateResult = 0;
                var isUploadTmpFileMake = IsUploadTmpFileMake(file.FullName, ref fileOperateResult);
                CheckFileItemOperateFailed(file.FullName, fileOperateResult, true);
                if (fileOperateResult != 0) result = fileOperateResult;
                SubProjectFileItem item = new SubProjectFileItem { FileName = file.FullName, FileNameNoPath = file.Name, FileSize = fileLength, IsZip = isZip, FileMd5 = fileMd5, IsUploadTmpFileMake = isUploadTmpFileMake, FilePath= FilePubfun.GetRelativePathFileName(file.FullName, SyncTaskArgs.OperateTaskBaseDirectory) };
                if(item.IsUploadTmpFileMake)
                {
                    var uploadTmpFileName = TorroRelPubfun.GetUploadTmpFileName(file.FullName);
                    item.FileSize = FilePubfun.GetFileLength(uploadTmpFileName, out result);
                }
                CurrentFileList.Add(item);
            }
            // Subdirectories are scanned depth-first unless the config excludes them relative to
            // SubProjectFileDir. If several report errors, the last nonzero code is returned.
            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo d in dirs)
            {
                if (GlobalClientObject.SubProjectConfig.CheckFileDirExcluded(softId, SubProjectFileDir, d.FullName))
                {
                    VeldeVo.Log.PmLog.Instance.Debug(typeof(SubProjectSyncObj), "FileName({0}) is Excluded in GetCurrentProjectFiles,SubProjectFileDir:{1}", d.FullName, SubProjectFileDir);
                    continue;
                }
                var subDirectoryOperateResult = GetCurrentProjectFiles(softId, d.FullName);
                if (subDirectoryOperateResult != 0) result = subDirectoryOperateResult;
            }
            return result;
        }

        /// <summary>
        /// 更新同步XML文件内容
        /// </summary>
        public void RefreshXmlFile()
        {
            // Writes each planned upload, download and marked item into the sync record under its
            // NodeId. The three lists are merged with Union, so each distinct item is written
            // once.
            SubProjectFileItem[] fileArray = UploadFileList.Union(DownloadFileList).Union(MarkDelFileList).ToArray();
            foreach (SubProjectFileItem file in fileArray)
            {
                SetTextToSynchroXml(file, file.NodeId.ToString());
            }
        }

        /// <summary>
        /// 创建或更新同步XML文件 子子工程ID
        /// </summary>
        /// <param name="subProjectId">子工程ID</param>
        /// <param name="subProjectParentNodeId">子工程父节点ID</param>
        /// <param name="projectId">工程ID</param>
        public void SetSubProjectId(string subProjectId, string subProjectParentNodeId, string projectId)
        {
            // Creates or resets the sync record with the new IDs, then rewrites every planned item
            // into it. Nothing happens if InitSynchronousXml has not run.
            this.SynchronousXml?.NewSynchro(subProjectId, subProjectParentNodeId, projectId);
            RefreshXmlFile();
        }

        /// <summary>
        /// 更新同步XML文件中工程同步版本
        /// </summary>
        /// <param name="revisionId">版本号</param>
        public void SetRevisionId(string revisionId)
        {
            // Stores the synced revision in the record. It is skipped silently when no sync record
            // object exists.
            this.SynchronousXml?.SetVersionToSyncXml(revisionId);
        }
        /// <summary>
        /// 通过本地工程文件列表检查工程文件的差异(除删除文件同步的检查)
        /// </summary>
        private void CheckSyncByCurrentFileList()
        {
            // The record is parsed again here so that LocalVersion reflects the file just
            // validated in CheckSubProjectSyncList.
            SynchronousXml?.ParseXmlFile();
            LocalVersion = this.SynchronousXml?.LocalVersion;

            CurrentFileList.ForEach(currentFileItem =>
            {
                // Lookups use exact string equality on FileName. Cloud names are built from
                // SubProjectFileDir plus FilePath and the disk names are full paths, so both must
                // be in the same form to match.
                SubProjectFileItem cloudFileItem = ServerFileList.FirstOrDefault(x => x.FileName == currentFileItem.FileName);
                SubProjectFileItem localFileItem = LocalFileList.FirstOrDefault(x => x.FileName == currentFileItem.FileName);

                ProjectFileSynchroLogic(localFileItem, cloudFileItem, currentFileItem);
            });
        }

        /// <summary>
        /// 通过云端工程文件列表检查差异(只进行下载、删除文件检查)
        /// </summary>
        /// <param name="isSyncLock">是否是锁定同步</param>
        private void CheckSyncByCloudFileList(bool isSyncLock)
        {
            // Handles cloud files that are missing on disk. Each one is either queued for download
            // or marked as already handled, according to the version gap and the lock mode. Files
            // flagged IsDel in the cloud are never queued here.
            foreach (SubProjectFileItem serverItem in ServerFileList)
            {
                bool isFind = false;
                foreach (SubProjectFileItem currItem in CurrentFileList)
                {
                    if (currItem.FileName == serverItem.FileName)
                    {
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    if (IsIgnoreDownloadFile(serverItem)) continue;
                    int cloudRevisionId = Convert.ToInt32(CloudVersion);
                    int localRevisionId = Convert.ToInt32(LocalVersion);
                    SubProjectFileItem item = new SubProjectFileItem(serverItem);
                    // A locked sync compares the versions directly, while an unlocked one compares
                    // against cloud minus one. For example, unlocked with cloud 7 and local 5
                    // gives 6 > 5, so the file downloads. With cloud 6 and local 5 it gives 5 ==
                    // 5, so the file goes to MarkDelFileList. Locked with cloud 6 and local 5
                    // downloads.
                    if ((cloudRevisionId > localRevisionId && !item.IsDel && isSyncLock) || ((cloudRevisionId - 1) > localRevisionId && !item.IsDel && !isSyncLock))
                    {
                        //下载不存在的文件 增加下载
                        item.OperateFlag = OperateFlagControl.DownloadFlag;
                        DownloadFileList.Add(item);
                    }
                    else if ((cloudRevisionId == localRevisionId && !item.IsDel && isSyncLock) || ((cloudRevisionId - 1) == localRevisionId && !item.IsDel && !isSyncLock))
                    {
                        //将工程文件同步XML中不存在且是最新版本的云端文件 标记为已操作
                        MarkDelFileList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化同步XML对象
        /// </summary>
        public void InitSynchronousXml(string projectFileDir)
        {
            // Creates the folder if needed and binds the sync record object to Synchronous.xml
            // inside it. It must run before any method that reads SubProjectFileDir or
            // SynchronousXml.
            if (!Directory.Exists(projectFileDir)) Directory.CreateDirectory(projectFileDir);
            SubProjectFileDir = projectFileDir;
            SyncXmlFullPathFileName = Path.Combine(SubProjectFileDir, ProjectSyncXmlFileName);
            this.SynchronousXml = new SynchronousXml(SyncXmlFullPathFileName);
        }

        public void ClearFileList()
        {
            // Empties the planned operations and check-phase failures. SyncFileOperateFailedList
            // is kept.
            UploadFileList.Clear();
            DownloadFileList.Clear();
            MarkDelFileList.Clear();
            CheckFileOperateFailedList.Clear();
        }

        /// <summary>
        /// 检查子工程同步文件列表
        /// </summary>
        /// <param name="args">工程同步参数</param>
        /// <returns>文件列表</returns>
        public int CheckSubProjectSyncList(FileOperateTaskArgs args)
        {
            // Returns 0 without rechecking once LocalFileList holds entries, so a second call on
            // the same object keeps the earlier plan.
            if (LocalFileList != null && LocalFileList.Count != 0) return 0;
            SyncTaskArgs = args;
            InitSynchronousXml(Path.GetDirectoryName(args.FileName));
            // A file name whose software number cannot be found yields -1, and the method stops
            // with code 49 before scanning.
            int softId = GlobalClientObject.SubProjectConfig.GetSoftIdByFileName(args.FileName);
            if (softId == -1)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(SubProjectSyncObj), "软件号不合法！");
                return 49;
            }
            args.SoftId = softId;
            try
            {
                // The disk list is rebuilt from scratch, and any scan error aborts before the sync
                // record or the cloud is consulted.
                CurrentFileList.Clear();
                //获取工程文件列表
                var getCurrentProjectFilesResult = GetCurrentProjectFiles(softId, SubProjectFileDir);
                if (getCurrentProjectFilesResult != 0)
                {
                    VeldeVo.Log.PmLog.Instance.Error(typeof(SubProjectSyncObj), "工程检查结果异常！");
                    return getCurrentProjectFilesResult;
                }


                OperateFlag = false;
                // Whether the sub-project is new is decided by the record file's existence before
                // parsing. OperateFlag starts false and is only set true for an existing, valid
                // record.
                IsNewSubProject = !File.Exists(SyncXmlFullPathFileName);
                this.SynchronousXml.ParseXmlFile();
                if (!IsNewSubProject)
                {
                    // If the record names another project, or its sub-project no longer exists on
                    // the server, the record is deleted and the folder is treated as new. Its
                    // stale local list is then never loaded.
                    if (!args.ProjectId.Equals(Guid.Parse(this.SynchronousXml.ProjectId)) || !SubProjectBll.Instance.IsSubProjectExists(Guid.Parse(this.SynchronousXml.SubProjectId)))//文件记录的id与事前指定的id或拿到的Id不一致时,删除记录文件，重新检查
                    {
                        File.Delete(SyncXmlFullPathFileName);
                        IsNewSubProject = true;
                    }
                }
                if (!IsNewSubProject)
                {
                    // For an existing record, the IDs and last synced file list come from the
                    // record, and the cloud revision and files are then fetched for that
                    // sub-project.
                    SubProjectId = Guid.Parse(this.SynchronousXml?.SubProjectId);
                    SubProjectParentNodeId = Guid.Parse(this.SynchronousXml?.SubProjectParentNodeId);
                    LocalFileList = this.SynchronousXml?.GetFileListBySyncXml(SubProjectFileDir);
                    OperateFlag = true;
                    /*获取云端工程最新版本*/
                    CloudVersion = GetCloudProjectRevisionId(SubProjectId);
                    ServerFileList.Clear();
                    /*获取云端文件列表*/
                    args.SubProjectId = SubProjectId;
                    args.ParentNodeId = SubProjectParentNodeId;
                    // An empty cloud version becomes 0, which GetCloudProjectFileList turns into a
                    // null revision.
                    long cloudVersion = string.IsNullOrEmpty(CloudVersion) ? 0 : Convert.ToInt64(CloudVersion);
                    GetCloudProjectFileList(SubProjectId, args.ProjectId, cloudVersion);
                }
                else
                {
                    CloudVersion = string.Empty;
                }

                // The planned lists are cleared before both passes. The disk-driven pass must run
                // first, because the cloud pass reads the CurrentFileList it compares against.
                ClearFileList();
                /*通过本地工程文件列表检查工程文件的差异(除删除文件同步的检查)*/
                CheckSyncByCurrentFileList();

                /*通过云端工程文件列表检查差异(只进行下载、删除文件检查)*/
                if (args.IsSyncDownload) CheckSyncByCloudFileList(args.IsSyncLock);
                 
            }
            catch (Exception ex)
            {
                VeldeVo.Log.PmLog.Instance.Error(typeof(SubProjectSyncObj), "Failed in CheckSubProjectSyncList with error info:{0}", ex);
                // Any exception in scanning, parsing or comparison is logged and reported as
                // 65521.
                return 65521;
            }
            return 0;
        }

        /// <summary>
        /// 获取子工程文件列表
        /// </summary>
        /// <param name="subProjectId">子工程ID</param>
        /// <param name="projectId">工程ID</param>
        /// <param name="revisionId">版本号</param>
        public void GetCloudProjectFileList(Guid subProjectId, Guid projectId, long revisionId)
        {
            // Appends to ServerFileList one entry per cloud node at that node's highest returned
            // revision. Revision 0 is sent as null. A null or empty reply leaves the list
            // untouched.
            var currentRevisionId = revisionId == 0 ? (long?)null : (long?)revisionId;
            var mNodeExtList = NodeBll.Instance.GetSubProjectFiles(subProjectId, projectId, currentRevisionId, string.Empty);
            if (mNodeExtList == null || mNodeExtList.Count == 0) return;

            // Produces one key per node: its NodeID and its maximum NodeRevisionId.
            var selectMNodeExtList = mNodeExtList.GroupBy(x => new { x.NodeID }).Select(x => new mNodeExt
            {
                NodeID = x.Key.NodeID,
                NodeRevisionId = x.Max(m => m.NodeRevisionId)
            });

            // Intersect with the comparer keeps only the original rows whose NodeID and revision
            // equal a key. For example, node A with rows at revisions 3 and 5 keeps just the
            // revision 5 row, with all its fields.
            var findResultList = mNodeExtList.Intersect(selectMNodeExtList, new mNodeExtComparer());
            string fileName = null;
            foreach (var item in findResultList)
            {
                fileName = Path.Combine(SyncTaskArgs.OperateTaskBaseDirectory, item.FilePath ?? string.Empty, item.FileName);
                var localFileName = Path.Combine(SubProjectFileDir, item.FilePath ?? "", item.FileName);
                // Entries whose FilePath would resolve outside the sub-project folder, such as one
                // climbing with "..", are logged and dropped.
                if (!IsPathInsideDirectory(localFileName, SubProjectFileDir))
                {
                    VeldeVo.Log.PmLog.Instance.Error(typeof(SubProjectSyncObj), "FileName({0}) is outside SubProjectFileDir({1}) in GetCloudProjectFileList", localFileName, SubProjectFileDir);
                    continue;
                }
                SubProjectFileItem subProjectFileInfo = new SubProjectFileItem();
                subProjectFileInfo.NodeId = item.NodeID ?? Guid.Empty;
                subProjectFileInfo.FileNameNoPath = item.FileName;
                subProjectFileInfo.FileMd5 = item.FileMd5;
                subProjectFileInfo.ZipFileMd5 = item.ZipFileMd5;
                subProjectFileInfo.FileBucket = item.FileBucket;
                subProjectFileInfo.FileKey = item.FileKey;
                subProjectFileInfo.IsZip = item.IsZip == 1;
                subProjectFileInfo.FilePath = item.FilePath;
                subProjectFileInfo.FileType = (eFileType)item.FileTypeId.Value;
                subProjectFileInfo.FileName = localFileName;
                subProjectFileInfo.FileSize = item.FileSize ?? 0;
                subProjectFileInfo.IsDel = Convert.ToBoolean(item.IsDel ?? 0);
                ServerFileList.Add(subProjectFileInfo);
            }
        }

        #endregion

        private static bool IsPathInsideDirectory(string path, string baseDir)
        {
            // The base is normalised with exactly one trailing separator, so a base of C:\proj
            // does not match C:\project2\a. The prefix test ignores case. An empty base means the
            // current directory.
            var fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private string GetCloudProjectRevisionId(Guid subProjectId)
        {
            // A latest revision of 0 is returned as an empty string, which the comparison code
            // treats as a missing cloud version.
            long projectRevisionId = SubProjectBll.Instance.GetLatestRevision(subProjectId);
            if (projectRevisionId == 0)
            {
                return string.Empty;
            }
            else return projectRevisionId.ToString();
        }

        /// <summary>
        /// 通过ID获取子工程文件项
        /// </summary>
        /// <param name="operateId"></param>
        public SubProjectFileItem GetSubProjectFileItem(string operateId, List<SubProjectFileItem> fileList)
        {
            // Linear search by FileOperateInfo.OperateId using ordinal string equality. Returns
            // the first match, or null.
            foreach (SubProjectFileItem item in fileList)
            {
                if (string.Equals(item.FileOperateInfo.OperateId, operateId))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取文件操作总数量
        /// </summary>
        /// <returns></returns>
        public long GetTotalSize()
        {
            // Sums planned sizes across uploads and downloads, with Union dropping repeated items.
            // For uploads with a temp copy, this is the copy's size.
            return UploadFileList.Union(DownloadFileList).Sum(x => x.FileSize);
        }

        /// <summary>
        /// 获取文件操作当前数量
        /// </summary>
        /// <returns></returns>
        public long GetCurrentLength()
        {
            // Sums the transferred bytes under the lock so that a progress reading does not
            // overlap CheckOperateFinished.
            lock (_lockObj)
            {
                return UploadFileList.Union(DownloadFileList).Sum(x => x.FileOperateInfo.CurrentLength);
            }
        }
        /// <summary>
        /// 检查文件操作是否完成
        /// </summary>
        /// true 操作完成,false 操作未完成,索引
        /// <returns></returns>
        public bool CheckOperateFinished(out int operateResult)
        {
            // Returns false at the first unfinished upload or download. It returns true once all
            // are finished. Nonzero results are recorded in SyncFileOperateFailedList, and
            // operateResult ends up holding the last nonzero code seen, so a call that returns
            // false may already have recorded some failures.
            operateResult = 0;
            lock (_lockObj)
            {
                foreach (var item in UploadFileList)
                {
                    if (!item.FileOperateInfo.IsFinished) return false;
                    if( item.FileOperateInfo.OperateResult != 0)
                    {
                        operateResult = item.FileOperateInfo.OperateResult;
                        CheckSyncFileOperateFailed(item.FileName, item.FileOperateInfo.OperateResult, true);
                    }
                }
                foreach (var item in DownloadFileList)
                {
                    if (!item.FileOperateInfo.IsFinished) return false;
                    if (item.FileOperateInfo.OperateResult != 0)
                    {
                        operateResult = item.FileOperateInfo.OperateResult;
                        CheckSyncFileOperateFailed(item.FileName, item.FileOperateInfo.OperateResult, false);
                    }
                }
                return true;
            }

        }


        public void SetTextToSynchroXml(SubProjectFileItem fileItem,string nodeId)
        {
            this.SynchronousXml?.SetTextToSynchroXml(fileItem, nodeId, SubProjectFileDir);
        }

        private bool IsIgnoreUploadFile(string fileName)
        {
            // A file is skipped if its full path is listed explicitly, or if the config maps it to
            // a listed file type. The type lookup uses the soft ID, the sub-project folder and
            // lowercased sub-model paths.
            if(null != SyncTaskArgs.IgnoreUploadFiles && SyncTaskArgs.IgnoreUploadFiles.Contains(fileName))return true;
            if (null == SyncTaskArgs.IgnoreUploadFileTypes) return false;
            var checkFileType = GlobalClientObject.SubProjectConfig.GetFileType(SyncTaskArgs.SoftId, fileName, this.SubProjectFileDir,SyncTaskArgs.SubModelList?.Select(m=>m.FilePath.ToLower())?.ToArray());
            if (null!=SyncTaskArgs.IgnoreUploadFileTypes && SyncTaskArgs.IgnoreUploadFileTypes.Contains(checkFileType)) return true;
            return false;
        }        

        private bool IsIgnoreDownloadFile(SubProjectFileItem item)
        {
            // A download is skipped by exact FileName match or by the item's FileType. Unlike
            // uploads, no config lookup is needed because the cloud item already carries its type.
            if (null != SyncTaskArgs.IgnoreDownloadFiles && SyncTaskArgs.IgnoreDownloadFiles.Contains(item.FileName)) return true;
            if (null == SyncTaskArgs.IgnoreDownloadFileTypes) return false;
            if (SyncTaskArgs.IgnoreDownloadFileTypes.Exists(x => x == item.FileType)) return true;
            return false;
        }
        /// <summary>
        /// Equality for the latest-revision intersect: two rows are equal when both NodeID and
        /// NodeRevisionId match, and a null is never equal to anything.
        /// </summary>
        private class mNodeExtComparer : IEqualityComparer<mNodeExt>
        {
            /// <summary>
            /// 对象相等比较器
            /// </summary>
            /// <param name="x">对象</param>
            /// <param name="y">对象</param>
            /// <returns>标记</returns>
            public bool Equals(mNodeExt x, mNodeExt y)
            {   //为空的比较
                if (x == null || y == null) return false;
                //节点ID与版本号相同
                return x.NodeID == y.NodeID && y.NodeRevisionId == x.NodeRevisionId;
            }

            /// <summary>
            /// 散列值
            /// </summary>
            /// <param name="obj">对象</param>
            /// <returns>散列码</returns>
            public int GetHashCode(mNodeExt obj)
            {   //为空的比较
                // Hashing on NodeID alone is consistent with Equals, since equal rows always share
                // a NodeID.
                if (obj == null) return 0;
                //实体对象ID的hash
                return obj.NodeID.GetHashCode();
            }
        }
    }

}
