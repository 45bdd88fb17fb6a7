using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;
using VeldeVo.TorroRel;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 文件操作任务队列管理：登记任务、在后台线程执行（上传、下载各按配置的任务数并行），并维护传输列表
    /// </summary>
    public class FileOperateTaskMan
    {
        private readonly SemaphoreSlim _uploadSlots;
        private readonly SemaphoreSlim _downloadSlots;

        public FileOperateTaskMan()
        {
            _uploadSlots = new SemaphoreSlim(Math.Max(1, GlobalClientObject.CloudClientConfig?.UploadTaskNum ?? 3));
            _downloadSlots = new SemaphoreSlim(Math.Max(1, GlobalClientObject.CloudClientConfig?.DownloadTaskNum ?? 3));
        }

        /// <summary>
        /// 登记中的任务（按OperateId）
        /// </summary>
        public ConcurrentDictionary<string, GeneralFileOperate> TaskManOperates { get; } = new ConcurrentDictionary<string, GeneralFileOperate>();

        public FileActivityCollection UploadFileActivityList { get; } = new FileActivityCollection();
        public FileActivityCollection DownloadFileActivityList { get; } = new FileActivityCollection();
        public FileActivityCollection OtherFileActivityList { get; } = new FileActivityCollection();
        public FileActivityCollection ResultFileActivityList { get; } = new FileActivityCollection();
        public FileActivityCollection FinishedFileActivityList { get; } = new FileActivityCollection();

        #region 提交任务
        /// <summary>
        /// 上传：NormalFS只存文件，其余还登记文件节点
        /// </summary>
        public void UploadFileToServer(FileOperateTaskArgs args)
        {
            FileActivity activity = NewActivity(args, true, TaskCacheType.Upload);
            GeneralFileOperate operate = args.BussinessType == TaskOperateType.NormalFS
                ? new GeneralFileOperate(args, activity)
                : new ProjectFileOperate(args, activity);
            operate.TaskCacheType = TaskCacheType.Upload;
            AddToUploadFileActivity(activity);
            AddTaskMainOperates(operate);
        }

        public void DownloadFileFromServer(FileOperateTaskArgs args)
        {
            FileActivity activity = NewActivity(args, false, TaskCacheType.Download);
            GeneralFileOperate operate = new GeneralFileOperate(args, activity) { TaskCacheType = TaskCacheType.Download };
            AddToDownloadFileActivity(activity);
            AddTaskMainOperates(operate);
        }

        /// <summary>
        /// 删除文件节点（及其文件）
        /// </summary>
        public void DeleteFileFromServer(FileOperateTaskArgs args)
        {
            AddTaskMainOperates(new ProjectFileOperate(args) { TaskCacheType = TaskCacheType.NoCache });
        }

        /// <summary>
        /// 同步子项目：上传本地修改、下载云端更新
        /// </summary>
        public void SyncSubProject(FileOperateTaskArgs args)
        {
            FileActivity activity = NewActivity(args, true, TaskCacheType.Upload);
            SubProjectOperate operate = new SubProjectOperate(args, activity) { TaskCacheType = TaskCacheType.Upload };
            AddToUploadFileActivity(activity);
            AddTaskMainOperates(operate);
        }

        /// <summary>
        /// 下载整个子项目到args.FileName文件夹
        /// </summary>
        public void DownloadSubProject(FileOperateTaskArgs args)
        {
            FileActivity activity = NewActivity(args, false, TaskCacheType.Download);
            SubProjectOperate operate = new SubProjectOperate(args, activity)
            {
                TaskCacheType = TaskCacheType.Download,
                FileOperateType = FileOperateType.Download
            };
            AddToDownloadFileActivity(activity);
            AddTaskMainOperates(operate);
        }

        /// <summary>
        /// 隐藏进度的任务不进传输列表
        /// </summary>
        private static FileActivity NewActivity(FileOperateTaskArgs args, bool isUpload, TaskCacheType cacheType)
        {
            if (args.IsHide) return null;
            return new FileActivity
            {
                OperateId = args.OperateId,
                IsUpload = isUpload,
                FileName = Path.GetFileName(args.FileName ?? string.Empty),
                FullPathFileName = args.FileName,
                FileSize = isUpload && File.Exists(args.FileName) ? new FileInfo(args.FileName).Length : 0,
                NodeId = args.NodeId,
                SubProjectId = args.SubProjectId,
                CacheType = cacheType,
                OpreateTime = DateTime.Now,
                Statues = FileActivityStatus.NotStart
            };
        }
        #endregion

        #region 任务执行
        /// <summary>
        /// 登记任务并在后台执行
        /// </summary>
        public void AddTaskMainOperates(GeneralFileOperate operate)
        {
            TaskManOperates[operate.OperateId] = operate;
            RunOperate(operate);
        }

        private void RunOperate(GeneralFileOperate operate)
        {
            SemaphoreSlim slots = operate is SubProjectOperate ? null
                : operate.FileOperateType == FileOperateType.Upload ? _uploadSlots
                : operate.FileOperateType == FileOperateType.Download ? _downloadSlots : null;
            Task.Factory.StartNew(() =>
            {
                slots?.Wait();
                try
                {
                    if (operate.OperateState != FileTaskOperateState.Canceled && operate.OperateState != FileTaskOperateState.Stopped)
                        operate.Work();
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(typeof(FileOperateTaskMan), "Exception in RunOperate,OperateId:{0},Message:{1}", operate.OperateId, ex);
                }
                finally
                {
                    slots?.Release();
                }
            }, TaskCreationOptions.LongRunning);
        }

        public void RemoveTaskOperate(GeneralFileOperate operate)
        {
            if (operate?.OperateId != null) RemoveTaskOperate(operate.OperateId);
        }

        public void RemoveTaskOperate(string operateId)
        {
            GeneralFileOperate operate;
            TaskManOperates.TryRemove(operateId, out operate);
        }

        public List<GeneralFileOperate> GetTaskOperateBySubprject(Guid subProjectId)
        {
            return TaskManOperates.Values.Where(x => x.TaskArgs != null && x.TaskArgs.SubProjectId == subProjectId).ToList();
        }

        public void StopTaskByOperateId(string operateId)
        {
            GeneralFileOperate operate;
            if (TaskManOperates.TryGetValue(operateId ?? string.Empty, out operate)) operate.StopOperate();
        }

        /// <summary>
        /// 暂停后继续：重置状态后重新执行
        /// </summary>
        public void StartTaskByOperateId(string operateId)
        {
            GeneralFileOperate operate;
            if (!TaskManOperates.TryGetValue(operateId ?? string.Empty, out operate)) return;
            operate.StartOperate();
            RunOperate(operate);
        }

        public void CancelTaskByOperateId(string operateId)
        {
            GeneralFileOperate operate;
            if (TaskManOperates.TryGetValue(operateId ?? string.Empty, out operate)) operate.Cancel();
        }

        /// <summary>
        /// 暂停所有未完成的任务（保存任务列表前）
        /// </summary>
        public void StopTaskManWork()
        {
            foreach (GeneralFileOperate operate in TaskManOperates.Values)
            {
                if (operate.OperateState != FileTaskOperateState.Completed && operate.OperateState != FileTaskOperateState.Stopped)
                    operate.StopOperate();
            }
        }
        #endregion

        #region 传输列表
        private static void AddTo(FileActivityCollection list, FileActivity activity)
        {
            if (activity == null) return;
            lock (list)
            {
                if (!list.Contains(activity)) list.Add(activity);
            }
        }

        public void AddToUploadFileActivity(FileActivity activity) { AddTo(UploadFileActivityList, activity); }
        public void AddToDownloadFileActivity(FileActivity activity) { AddTo(DownloadFileActivityList, activity); }
        public void AddToOtherFileActivity(FileActivity activity) { AddTo(OtherFileActivityList, activity); }
        public void AddToResultFileActivity(FileActivity activity) { AddTo(ResultFileActivityList, activity); }
        public void AddToFinishedFileActivity(FileActivity activity) { AddTo(FinishedFileActivityList, activity); }

        /// <summary>
        /// 从未完成的各传输列表中移除
        /// </summary>
        public void RemoveFileActivityWithoutFinished(FileActivity activity)
        {
            foreach (FileActivityCollection list in new[] { UploadFileActivityList, DownloadFileActivityList, OtherFileActivityList, ResultFileActivityList })
            {
                lock (list) { list.Remove(activity); }
            }
        }
        #endregion
    }
}
