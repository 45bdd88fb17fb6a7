/*
 * Handles the upload finish, download and delete steps for project tree nodes, on top of the
 * general file operation. When an upload finishes, it builds a node, a revision and a project-file
 * record from TaskArgs and the upload result, then saves them through NodeBll as a new node or a
 * new revision. A download takes an array of nodes from TaskArgs.Data. Each file node gets its own
 * queued child download, and each directory node is expanded into its descendant files, whose
 * local paths are rebuilt from the names of their ancestor directories. Every queued node is
 * recorded in DownloadList. The child success and cancel handlers null out their entry, and once
 * every entry is null they raise this operation's final result and remove it from the task
 * manager.
 */
namespace VeldeVo.CloudClient.BLL {
  using System;
  using VeldeVo.CloudCommon;
  using VeldeVo.CloudCommon.Model;
  using VeldeVo.CloudClient.Model;
  using VeldeVo.Common;
  using VeldeVo.Common.Extension;
  using System.Collections.Generic;
  using System.Data;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Runtime.Serialization;
  using System.Runtime.CompilerServices;
  using System.Threading.Tasks;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Linq;
  using ICSharpCode.SharpZipLib.Zip;
  using ICSharpCode.SharpZipLib;
  using VeldeVo.Log;
  using System.Collections.Concurrent;
  using VeldeVo.TorroRel;
 


  [Serializable]
  public class ProjectFileOperate : GeneralFileOperate {

    /// <summary>
    /// Passed as the result code, in place of FileOperateResult, when the child that completes the
    /// download set finishes by cancelling.
    /// </summary>
    private const int DownloadCanceledResult = 25;

         #region DownloadList

    /// <summary>
    /// Entries are set to null rather than removed as children finish. Count therefore stays equal
    /// to the number of tasks queued, and the number of nulls measures progress.
    /// </summary>
    private List<mNodeExt> DownloadList {
      get;
      set;
    } = new List<mNodeExt>();

    #endregion // DownloadList

    #region Constructors

    public ProjectFileOperate(FileOperateTaskArgs args)
      : base(args) {
    }

    public ProjectFileOperate(FileOperateTaskArgs args, FileActivity activity)
      : base(args, activity) {
    }

    /// <summary>
    /// The parent is cast so that the base constructor taking IGeneralFileOperate is the one
    /// chosen.
    /// </summary>
    public ProjectFileOperate(FileOperateTaskArgs args, FileActivity activity, GeneralFileOperate parent)
      : base(args, activity, (IGeneralFileOperate)parent) {    
    }
    #endregion // Constructors

    #region Other Functions
    /// <summary>
    /// Runs after the bytes are uploaded. On failure, FileOperateResult gets the server's code; on
    /// success it gets 0; on an exception it gets FailedToUpload, or FileOprtCanceled when the
    /// inner exception is a TaskCanceledException.
    /// </summary>
    protected override void OnOperateUploadFinished() {
      // An empty NodeId becomes null on the node, while the nested revision keeps the raw value.
      var newNode = new mNodeExt {
        ParentID = TaskArgs.ParentNodeId,
        ProjectID = TaskArgs.ProjectId,
        NodeID = TaskArgs.NodeId == Guid.Empty ? (Guid?)null : TaskArgs.NodeId,
        NodeType = TaskArgs.NodeType == null ? (int?)null : (int?)TaskArgs.NodeType,
        NodeName = Path.GetFileName(this.FileName),
        SubProjectID = TaskArgs.SubProjectId,
        NodeRevision = new mNodeRevisionExt {
          NodeRevisionId = TaskArgs.RevisionId,
          RevisionId = Guid.NewGuid(),
          NodeId = TaskArgs.NodeId,
          NodeName = Path.GetFileName(this.FileName)
        }
      };
      var newNodeRevision = newNode.NodeRevision;
      // Combines the storage key, bucket and size from the upload result with the path relative to
      // OperateTaskBaseDirectory. RevisionId links the record to the revision built above.
      var newProjectFile = new mProjectFileExt {
        FileID = Guid.NewGuid(),
        LinkFileID = this.FileOperate.UploadResult.LinkFileId,
        FileKey = this.FileOperate.UploadResult.FileKey,
        FileBucket = this.FileOperate.UploadResult.FileBucket,
        FileName = newNode.NodeName,
        FilePath = FilePubfun.GetFileRelativePath(this.FileName, TaskArgs.OperateTaskBaseDirectory),
        FileSize = this.FileOperate.UploadResult.FileSize,
        RevisionId = newNode.NodeRevision.RevisionId,
        AddTime = DateTime.Now,
        AddUser = GlobalClientObject.Session.CurrentLoginUser.UserGuid
      };
      newNodeRevision.ProjectFile = newProjectFile;
      // Non-zip uploads store 0; zip uploads also store ZipFileMd5.
      newNode.NodeRevision.ProjectFile.IsZip = TaskArgs.IsZip ? (int?)1 : 0;
      newNode.NodeRevision.ProjectFile.FileMd5 = this.FileMd5;
      if (TaskArgs.IsZip) {
        newNode.NodeRevision.ProjectFile.ZipFileMd5 = this.ZipFileMd5;
        newNode.NodeRevision.ProjectFile.IsZip = 1;
      }
      var fileExtName = Path.GetExtension(this.FileName);

      eFileType fileType;
      eNodeType nodeType;
      // Types are first worked out from the extension. An explicit FileType or NodeType in
      // TaskArgs then overrides them.
      GlobalClientObject.SubProjectConfig.GetNodeTypeAndFileType(fileExtName, out fileType, out nodeType);

      if (TaskArgs.FileType.HasValue) fileType = TaskArgs.FileType.Value;
      if (TaskArgs.NodeType != null) nodeType = (eNodeType)TaskArgs.NodeType;      

      //存储子模型信息
      if (TaskArgs.NodeType != null && TaskArgs.NodeType == eNodeType.ProjectFile && TaskArgs.SubModelList != null) {
        // The alias comes from the entry whose path matches the uploaded file, ignoring case. It
        // is null when no entry matches.
        newNode.NodeAlias = TaskArgs.SubModelList.FirstOrDefault(m => m.FilePath.ToLower() == this.FileName.ToLower())?.ModelName;
        TaskArgs.SubModelList.ForEach(x => {
          if (!string.IsNullOrWhiteSpace(x.FilePath)) {
            // The text after the last backslash of the file's directory is the name passed to
            // RenameAliasFor5D. Entries with no backslash yield an empty directory and are skipped.
            var filePath = x.FilePath.LastIndexOf("\\") >= 0 ? x.FilePath.Substring(0, x.FilePath.LastIndexOf("\\")) : string.Empty;
            if (!string.IsNullOrWhiteSpace(filePath)) {
              // The last directory segment is used, so for "C:\a\model\x.rvt" the path cut is
              // "C:\a\model" and the name passed is "model".
              NodeBll.Instance.RenameAliasFor5D(TaskArgs.SubProjectId, x.ModelName, filePath.Substring(filePath.LastIndexOf("\\") + 1));
            }
          }
        });
      }

      // For an editor XML update and for the default case, the resolved types are used. The
      // link-file branch applies only to a top-level operation (Parent is null) with an explicit
      // NodeType; it takes the alias from TaskArgs.NodeName and may replace FilePath with the text
      // of TaskArgs.Data.
      if (TaskArgs.BussinessType == TaskOperateType.EditorXmlUpdate) {
        newNode.NodeType = (int)nodeType;
        newNode.NodeRevision.ProjectFile.FileTypeId = (int)fileType;
      } else if (TaskArgs.NodeType != null && nodeType == eNodeType.LinkFile && Parent == null) {
        newNode.NodeType = (int)eNodeType.LinkFile;
        newNode.NodeAlias = TaskArgs.NodeName;
        newNode.NodeRevision.ProjectFile.FileTypeId = (int)fileType;
        if (TaskArgs.Data != null) {
          //对于链接文件，保存链接路径
          newNode.NodeRevision.ProjectFile.FilePath = TaskArgs.Data.ToString();
        }
      } else {
        newNode.NodeType = (int)nodeType;
        newNode.NodeRevision.ProjectFile.FileTypeId = (int)fileType;
      }

      try {
        var result = new mResult<mNodeExt>();
        newNode.OperateId = TaskArgs.OperateId;
        // IsNewRevision decides whether the node goes to DocRevision or to AddNodeEntity.
        if (TaskArgs.IsNewRevision) {
          //新增版本信息          
          result = NodeBll.Instance.DocRevision(newNode);
        } else {
          result = NodeBll.Instance.AddNodeEntity(newNode);
        }
        // Returns before IsSuccess is set and before the temporary file is deleted, so a failed
        // save leaves that file in place.
        if (!result.Success) {
          this.FileOperateResult = (int)result.Code;
          VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), "Failed to add node in InnerUploadFileToServer,nodeId:{0},fileName:{1}", TaskArgs.NodeId, TaskArgs.FileName);
          return;
        }
        // NodeId and Data come from the node the server returned, not the one built here, and
        // NodeID must have a value.
        this.NodeId = result.Item.NodeID.Value;
        this.ParentNodeId = TaskArgs.ParentNodeId;
        this.Data = result.Item;
        this.IsNewRevision = TaskArgs.IsNewRevision;
        if (TaskArgs.IsUploadTmpFileMake) {
          //上传成功后删除临时文件
          File.Delete(TorroRelPubfun.GetUploadTmpFileName(TaskArgs.FileName));
        }
        this.IsSuccess = true;
        this.FileOperateResult = 0;
      } catch (Exception ex) {
        this.FileOperateResult = (int)PmFileOperateResultsEnum.FailedToUpload;
        VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), "Exception in InnerUploadFileToServer,nodeId:{0},fileName:{1},exception:{2}", TaskArgs.NodeId, TaskArgs.FileName, ex);
        // The generic failure code is written first and replaced only when the inner exception is
        // exactly TaskCanceledException.
        if (ex.InnerException != null && ex.InnerException.GetType() == typeof(System.Threading.Tasks.TaskCanceledException)) {
          this.FileOperateResult = (int)PmFileOperateResultsEnum.FileOprtCanceled;
        }
      }
    }

    protected override void InnerDownload() {
      // Any other Data leaves FileOperateResult as it was and queues nothing.
      if (!(TaskArgs.Data is mNodeExt[]))
        return;

      mNodeExt[] nodeExts = TaskArgs.Data as mNodeExt[];

      GetDownloadProjectFiles(nodeExts);
      // FileOperateGoOn marks this operation as still running; the final result comes later from
      // the child handlers.
      FileOperateResult = (int)PmFileOperateResultsEnum.FileOperateGoOn;

    }

    private void GetDownloadTaskOperate(mNodeExt item) {
      // Rejects file names that resolve outside the target folder, such as "..\x". A rejected item
      // is never added to DownloadList, so it cannot hold up completion.
      if (!IsPathInsideFolder(TaskArgs.FileName, Path.Combine(TaskArgs.FileName, item.FileName))) {
        VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), "Download path is outside the target folder,nodeId:{0},fileName:{1}", item.NodeID, item.FileName);
        return;
      }
      var operateId = Guid.NewGuid().ToString();
      var fileActivity = GetFileAcitivity(item);
      var taskArgs = GetTaskArgs(item);
      fileActivity.OperateId = operateId;
      taskArgs.OperateId = operateId;
      taskArgs.Data = item;

      // Passing this as the parent, and subscribing the handlers before the task is queued, makes
      // sure every child reports back here.
      var downloadFile = new GeneralFileOperate(taskArgs, fileActivity, this) {
        TaskCacheType = TaskCacheType.AlwaysCached,
        FileOperateType = FileOperateType.Download
      };
      downloadFile.OnSuccess += new FileOperateResultHandle(Operates_OnSuccess);
      downloadFile.OnCancel += new FileOperateResultHandle(Operates_OnCancel);

      // The item is added before its task is queued. A check failure above returns without
      // adding it.
      DownloadList.Add(item);
      GlobalClientObject.FileOperateTaskMan.AddTaskMainOperates(downloadFile);
      GlobalClientObject.FileOperateTaskMan.AddToDownloadFileActivity(fileActivity);
    }

    private void DownloadFileDir(mNodeExt item) {
      // Cancellation is checked before and after the descendant fetch and before each file. This
      // stops further queueing, but children that are already queued stay queued.
      if (TaskArgs.CancelToken.IsCancellationRequested) return;
      var descendants = NodeBll.Instance.GetNodeDesendents(item, TaskArgs.SubProjectId);
      if (TaskArgs.CancelToken.IsCancellationRequested) return;
      var fileNodes = descendants.Where(x => x.NodeType == (int)eNodeType.ProjectFile ||
          x.NodeType == (int)eNodeType.FileModel ||
          x.NodeType == (int)eNodeType.LinkFile).ToList<mNodeExt>();

      // Ordering by NodeIDPath puts an ancestor's path, which is a prefix, before its descendants'
      // paths. The directory names picked per file therefore run from root to leaf.
      var directoryNodes = descendants.Where(x => x.NodeType == (int)eNodeType.ProjectDirectory ||
          x.NodeType == (int)eNodeType.SubProject ||
          x.NodeType == (int)eNodeType.VirtualDir).OrderBy(x => x.NodeIDPath).ToList<mNodeExt>();

      foreach (var file in fileNodes) {
        if (TaskArgs.CancelToken.IsCancellationRequested) return;
        // Any directory whose ID appears in the comma-separated path is an ancestor, and its name
        // becomes a path segment.
        var pathNodeIds = file.NodeIDPath.Split(new char[] { ',' }).ToList<string>();
        //计算保存全路径
        var parentPath = directoryNodes.Where(x => pathNodeIds.Contains(x.NodeID.ToString())).Select(x => x.NodeName).ToList().ToString("\\", false);
        parentPath += file.NodeName;
        //转换到本地路径
        parentPath = Path.Combine(TaskArgs.FileName, parentPath);
        // A file outside the folder is skipped before it reaches DownloadList, so the completion
        // count never waits for it.
        if (!IsPathInsideFolder(TaskArgs.FileName, parentPath)) {
          VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), "Download path is outside the target folder,nodeId:{0},fileName:{1}", file.NodeID, file.NodeName);
          continue;
        }
        DownloadList.Add(file);
        var operateId = Guid.NewGuid().ToString();
        var fileActivity = GetFileAcitivity(file);
        var taskArgs = GetTaskArgs(file);
        fileActivity.FileName = file.NodeName;
        fileActivity.FullPathFileName = parentPath;
        fileActivity.OperateId = operateId;
        taskArgs.OperateId = operateId;
        taskArgs.Data = file;
        taskArgs.NodeName = file.NodeName;
        taskArgs.FileName = parentPath;
        // The child keeps the download root as its base directory, while its FileName is the full
        // rebuilt path.
        taskArgs.OperateTaskBaseDirectory = TaskArgs.FileName;
        var downloadFile = new GeneralFileOperate(taskArgs, fileActivity, this) {
          TaskCacheType = TaskCacheType.AlwaysCached,
          FileOperateType = FileOperateType.Download
        };
        downloadFile.OnSuccess += new FileOperateResultHandle(Operates_OnSuccess);
        downloadFile.OnCancel += new FileOperateResultHandle(Operates_OnCancel);
        GlobalClientObject.FileOperateTaskMan.AddTaskMainOperates(downloadFile);
        GlobalClientObject.FileOperateTaskMan.AddToDownloadFileActivity(fileActivity);
      }
    }

    /// <summary>
    /// Sends each top-level node by type to directory expansion or to a single-file download. Null
    /// entries and other types are skipped, and the loop returns at the first cancellation it sees.
    /// </summary>
    private void GetDownloadProjectFiles(mNodeExt[] source) {
      foreach (var item in source) {
        if (TaskArgs.CancelToken.IsCancellationRequested) return;
        if (item == null) {
          continue;
        }
        if (item.NodeType == (int)eNodeType.ProjectDirectory ||
            item.NodeType == (int)eNodeType.SubProject ||
            item.NodeType == (int)eNodeType.VirtualDir) DownloadFileDir(item);
        else if (item.NodeType == (int)eNodeType.ProjectFile ||
            item.NodeType == (int)eNodeType.FileModel ||
            item.NodeType == (int)eNodeType.LinkFile) GetDownloadTaskOperate(item);
      }

    }

    protected override void InnerDelete() {
      // The base delete always runs first. Nodes with an empty NodeId stop there.
      base.InnerDelete();
      if (TaskArgs.NodeId == Guid.Empty)
        return;

      try {
        var delResult = GlobalApiAgency.mFileApi.DelFile(TaskArgs.NodeId);

        // A false result raises FailedToDelete. The debug log below is still written, with the
        // false result included.
        if (!delResult) {
          VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), "Failed to Delete node in InnerDelete,nodeId:{0}", TaskArgs.NodeId);
          FileOperateResult = (int)PmFileOperateResultsEnum.FailedToDelete;
          RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), true, false, false, false, false, true);
        }

        VeldeVo.Log.PmLog.Instance.Debug(typeof(GeneralFileOperate), "Delete node in InnerDelete,nodeId:{0},fileBucket:{1},fileKey:{2},result:{3}", TaskArgs.NodeId, TaskArgs.FileBucket, TaskArgs.FileKey, delResult);
      } catch (Exception ex) {
        VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), ex);
        VeldeVo.Log.PmLog.Instance.Error(typeof(GeneralFileOperate), "Failed to Delete node in InnerDelete,nodeId:{0}", TaskArgs.NodeId);
        FileOperateResult = (int)PmFileOperateResultsEnum.FailedToDelete;
        RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), true, false, false, false, false, true);
      }

    }

    /// <summary>
    /// Nulls the entry with the cancelled node's ID and counts nulls in the same pass. When the
    /// last outstanding entry ends here, the cancel code is raised even if earlier children
    /// succeeded.
    /// </summary>
    private void Operates_OnCancel(object sender, PmFileOperateResultArgs e) {
      var node = e.Data as mNodeExt;
      var finishedCount = 0;
      for (var i = 0; i < DownloadList.Count; i++) {
        if (DownloadList[i] != null && DownloadList[i].NodeID == node?.NodeID) {
          DownloadList[i] = null;
        }
        if (DownloadList[i] == null) finishedCount++;
      }
      if (finishedCount == DownloadList.Count) {
        RaiseResultEvent(new PmFileOperateResultArgs(OperateId, DownloadCanceledResult, TaskArgs.Data), false, true, false, false, false, true);
        GlobalClientObject.FileOperateTaskMan.RemoveTaskOperate(this);
      }
    }

    private void Operates_OnSuccess(object sender, PmFileOperateResultArgs e) {
      var node = e.Data as mNodeExt;
      // Any single child success sets IsSuccess, before the whole set is done.
      IsSuccess = true;
      var finishedCount = 0;
      // For example, with three nodes queued and two already nulled, the third success makes
      // finishedCount 3, which equals Count. The result is then raised and this operation is
      // removed.
      for (var i = 0; i < DownloadList.Count; i++) {
        if (DownloadList[i] != null && DownloadList[i].NodeID == node?.NodeID) {
          DownloadList[i] = null;
        }
        if (DownloadList[i] == null) finishedCount++;
      }
      if (finishedCount == DownloadList.Count) {
        FileOperateResult = 0;
        RaiseResultEvent(new PmFileOperateResultArgs(OperateId, FileOperateResult, TaskArgs.Data), false, false, false, false, true, true);
        GlobalClientObject.FileOperateTaskMan.RemoveTaskOperate(this);
      }
    }

    /// <summary>
    /// Both paths are resolved to full form and compared as a prefix, ignoring case. An empty
    /// folder means the current directory.
    /// </summary>
    private static bool IsPathInsideFolder(string folder, string path) {
      var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
      // The trailing separator keeps "C:\data" from accepting "C:\database\x".
      if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
        baseFull += Path.DirectorySeparatorChar;
      }
      var full = Path.GetFullPath(path);
      return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// SubProjectID and NodeID must have values; a missing FileSize counts as 0.
    /// </summary>
    private FileActivity GetFileAcitivity(mNodeExt item) {
      return new FileActivity {
        IsUpload = false,
        FullPathFileName = Path.Combine(this.TaskArgs.FileName, item.FileName),
        OperateId = TaskArgs.OperateId,
        CacheType = this.TaskCacheType,
        SubProjectId = item.SubProjectID.Value,
        FileSize = item.FileSize ?? 0,
        NodeId = item.NodeID.Value,
        OpreateTime = DateTime.Now
      };
    }

    /// <summary>
    /// Copies this operation's args and then overrides them. NodeType is forced to ProjectFile for
    /// every item type. FileTypeId must have a value, and Data is set to this until the caller
    /// replaces it with the node.
    /// </summary>
    private FileOperateTaskArgs GetTaskArgs(mNodeExt item) {
      return new FileOperateTaskArgs(this.TaskArgs) {
        IsHide = false,
        IsZip = false,
        IsCheckMd5 = false,
        SubProjectId = TaskArgs.SubProjectId,
        RevisionId = 0,
        Direction = FileOperateType.Download,
        BussinessType = TaskOperateType.None,
        FileType = (eFileType)item.FileTypeId.Value,
        NodeType = eNodeType.ProjectFile,
        NodeId = item.NodeID.Value,
        FileName = Path.Combine(TaskArgs.FileName, item.FileName),
        FileMd5 = item.FileMd5,
        ZipFileMd5 = item.ZipFileMd5,
        FileBucket = item.FileBucket,
        FileKey = item.FileKey,
        ResultHandle = null,
        Data = this
      };
    }
    #endregion Other Functions

    #region ISerializable Members

    /// <summary>
    /// Adds nothing beyond the base class, so DownloadList is not written here.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);
    }

    protected ProjectFileOperate(SerializationInfo info, StreamingContext context)
      : base(info, context) {

    }
    #endregion ISerializable Members
  }
}
