/*
 * Takes the remote attachment list and keeps only TableEntityFile entries. It deletes local
 * records the cloud marks deleted, then queues all kept entries for URL lookup and download. Local
 * data is never read or merged, so GetRemoteData must fill _needUpdateDataList before
 * UpdateLocalData runs.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState.DataAttach
{
    /// <summary>
    /// 单向下载 + 云端下载文件
    /// </summary>
    public class FileAttachOnlyDownloadState : FileSyncStateBase, ISyncState
    {
        public FileAttachOnlyDownloadState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }

        public void GetRemoteData()
        {
            CloudProjectOper.RemoteDataAttachFileList.ForEach(x => { AddNeedUpdateData(x); });
        }

        public void GetLocalData()
        {
            //不需要工作
        }

        public void MergeData()
        {
            //不需要工作
        }

        public void UpdateLocalData()
        {
            foreach (var entity in _needUpdateDataList)
            {
                var dataFile = entity as TableEntityFile;
                if (dataFile != null)
                {
                    // A remote entry marked Del removes the local record keyed by its localFileId;
                    // the entry still stays in _needUpdateDataList for the queue below.
                    if (dataFile.OptType == OptType.Del)
                    {
                        _tableDal.Del(_projectMge, dataFile.localFileId);
                    }
                }
            }
            CreateGetFileUrlQueue(_needUpdateDataList);
            // The 5 and 95 passed here add up to 100.
            StartGetFileUrlTask(5);
            StartDownloadFileTask(95);
        }

        public void UpdateRemoteData()
        {
            //不需要工作
        }

        private void AddNeedUpdateData(EntityBase<string> entity)
        {
            // Entries of any other entity type are dropped here, so they never reach the deletion
            // loop or the download queue.
            if (entity is TableEntityFile)
            {
                _needUpdateDataList.Add(entity);
            }
        }
    }
}
