/*
 * Queues each attachment entry from CloudProjectOper.RemoteDataAttachFileList for download,
 * without reading or merging local data; only GetRemoteData and UpdateLocalData do work, and
 * UpdateLocalData relies on GetRemoteData having filled _needUpdateDataList first.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState.DataAttach
{
    /// <summary>
    /// 云端全部下载 + 云端下载文件
    /// </summary>
    public class FileAttachDownloadAllState : FileSyncStateBase, ISyncState
    {
        public void GetLocalData()
        {
            //不需要工作
        }

        public void GetRemoteData()
        {
            CloudProjectOper.RemoteDataAttachFileList.ForEach(x => { _needUpdateDataList.Add(x); });
        }

        public void MergeData()
        {
            //不需要工作
        }

        public void UpdateLocalData()
        {
            // Base-class record update runs before the file steps; the 5 added to _currProgress
            // and the 5 and 90 passed below add up to 100.
            PerformUpdateLocalData();
            _currProgress += 5;
            OnPackEvent(_totalProgress, _currProgress);
            CreateGetFileUrlQueue(_needUpdateDataList);
            StartGetFileUrlTask(5);
            StartDownloadFileTask(90);
        }

        public void UpdateRemoteData()
        {
            //不需要工作
        }

        public FileAttachDownloadAllState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }
    }
}
