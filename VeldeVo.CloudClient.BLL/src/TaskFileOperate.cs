/*
 * Expands a batch download into one child download per node. InnerDownload takes the mNodeExt
 * array from TaskArgs.Data. For each non-null node it builds a FileActivity and a copied
 * FileOperateTaskArgs that share a fresh GUID as OperateId, and wraps them in a GeneralFileOperate
 * whose parent is this task. It then registers both with GlobalClientObject.FileOperateTaskMan and
 * records the node in DownloadList. Child paths are the parent's FileName combined with the node
 * name.
 */
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 任务子操作类
    /// </summary>
    internal class TaskFileOperate : GeneralFileOperate
    {
        private List<mNodeExt> DownloadList { get; set; } = new List<mNodeExt>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public TaskFileOperate(FileOperateTaskArgs args) : base(args)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public TaskFileOperate(FileOperateTaskArgs args, FileActivity activity) : base(args, activity)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public TaskFileOperate(FileOperateTaskArgs args, FileActivity activity, GeneralFileOperate parent) : base(args, activity, parent)
        {
        }

        /// <summary>
        /// 重写父类下载函数
        /// </summary>
        protected override void InnerDownload()
        {
            
            // Any other Data, including null, ends the call before FileOperateResult is set.
            if (!(TaskArgs.Data is mNodeExt[])) return;
            var source = TaskArgs.Data as mNodeExt[];
            GetDownloadTaskFiles(source);
            // 65530 is set once the loop ends, including when cancellation stopped it early.
            FileOperateResult = 65530;
        }

        /// <summary>
        /// 解析获取所有的下载文件
        /// </summary>
        private void GetDownloadTaskFiles(mNodeExt[] source)
        {
            foreach (var item in source)
            {
                // Cancellation is checked before each node, so nodes already queued stay queued.
                if (TaskArgs.CancelToken.IsCancellationRequested) return;
                if (item == null) continue;
                GetDownloadTaskOperate(item);
            }
        }

        private void GetDownloadTaskOperate(mNodeExt item)
        {
            var uuid = Guid.NewGuid().ToString();
            var activity = GetFileAcitivity(item);
            var args = GetTaskArgs(item);
            // The fresh GUID replaces the parent OperateId copied into the activity and ties the
            // child's activity to its args.
            activity.OperateId = uuid;
            args.OperateId = uuid;
            // GetTaskArgs sets Data to this task; it is overwritten here so the child operate
            // carries its own node.
            args.Data = item;
            var subtask=new GeneralFileOperate(args, activity, this)
            {
                FileOperateType = FileOperateType.Download
            };
            GlobalClientObject.FileOperateTaskMan.AddTaskMainOperates(subtask);
            GlobalClientObject.FileOperateTaskMan.AddToDownloadFileActivity(activity);
            DownloadList.Add(item);
        }

        private FileActivity GetFileAcitivity(mNodeExt item)
        {
            var activity =new FileActivity()
            {
                IsUpload = false,
                FullPathFileName = Path.Combine(TaskArgs.FileName,item.NodeName),
                OperateId = TaskArgs.OperateId,
                CacheType = TaskCacheType,
                FileSize = item.FileSize ?? 0
            };
            // Debug.Assert acts only in debug builds; in a release build a null NodeID makes
            // .Value throw InvalidOperationException.
            Debug.Assert(item.NodeID != null, "item.NodeID != null");
            activity.NodeId = item.NodeID.Value;
            activity.OpreateTime = DateTime.Now;
            activity.OpreateTime = DateTime.Now;
            activity.FileSize = item.FileSize ?? 0;
            return activity;
        }

        private FileOperateTaskArgs GetTaskArgs(mNodeExt item)
        {
            Debug.Assert(item.FileTypeId != null, "item.FileTypeId != null");
            Debug.Assert(item.NodeID != null, "item.NodeID != null");
            return new FileOperateTaskArgs(TaskArgs)
            {
                IsHide = false,
                IsZip = false,
                IsCheckMd5 = false,
                RevisionId = 0,
                Direction = FileOperateType.Download,
                BussinessType = TaskOperateType.DownLoad_Task,
                FileType = (eFileType) item.FileTypeId.Value,
                NodeType = eNodeType.ProjectNode,
                NodeId = item.NodeID.Value,
                FileName = Path.Combine(TaskArgs.FileName, item.NodeName),
                FileBucket = item.FileBucket,
                FileKey = item.FileKey,
                ResultHandle = null,
                Data = this
            };
        }
    }
}
