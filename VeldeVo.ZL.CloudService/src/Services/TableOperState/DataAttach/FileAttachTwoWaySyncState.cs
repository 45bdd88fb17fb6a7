/*
 * Two-way attachment sync: remote file entries are keyed by localFileId, locally changed rows by
 * Id, and MergeData splits them into uploads and downloads. Local Add and Del rows win over a
 * remote entry with the same key, which is then not downloaded. Remote entries left unmatched are
 * queued for URL lookup and download after local records the cloud marks deleted are removed.
 * GetRemoteData and GetLocalData must both run before MergeData, and MergeData before the two
 * update steps.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState.DataAttach
{
    /// <summary>
    /// 双向同步 + 云端下载文件
    /// </summary>
    public class FileAttachTwoWaySyncState : FileSyncStateBase, ISyncState
    {
        public FileAttachTwoWaySyncState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }

        public void GetRemoteData()
        {
            CloudProjectOper.RemoteDataAttachFileList.ForEach(x => { AddAllRemoteData(x); });
            // This 5, with the 5 and 40 in UpdateLocalData and the 4, 1 and 45 in
            // UpdateRemoteData, adds up to 100.
            _currProgress += 5;
            OnPackEvent(_totalProgress, _currProgress);
        }

        public void GetLocalData()
        {
            var result = _tableDal.GetUpdateData(_projectMge, _operRange.TableName);
            if (result.Count == 0)
            {
                PmLogFactory.Instance.Error(string.Format("{0}表无本地数据", _operRange.TableName));
            }
            result.ForEach(x => { AddAllLocalData(x); });
        }

        public void MergeData()
        {
            foreach (var item in _localDataList)
            {
                ITableEntity entityBase = item.Value as ITableEntity;
                switch (entityBase.OptType)
                {
                    case OptType.Add:
                    case OptType.Del:
                        // The match uses the local Id against remote keys, which are localFileId
                        // values, so a remote entry is dropped only when the two coincide.
                        if (_remoteDataList.ContainsKey(item.Key))
                        {
                            _remoteDataList.Remove(item.Key);
                        }
                        _needUploadDataList.Add(item.Value);
                        break;
                    // Local rows with any other OptType, such as Upd, are not uploaded and do not
                    // keep a matching remote entry from download.
                    default:
                        break;
                }
            }
            foreach (var item in _remoteDataList)
            {
                _needUpdateDataList.Add(item.Value);
            }
        }

        public void UpdateLocalData()
        {
            foreach (var entity in _needUpdateDataList)
            {
                var dataFile = entity as TableEntityFile;
                if (dataFile != null)
                {
                    if (dataFile.OptType == OptType.Del)
                    {
                        // Removes the local row keyed by the remote entry's localFileId before
                        // files are fetched.
                        _tableDal.Del(_projectMge, dataFile.localFileId);
                    }
                }
            }
            CreateGetFileUrlQueue(_needUpdateDataList);
            StartGetFileUrlTask(5);
            StartDownloadFileTask(40);
        }

        public void UpdateRemoteData()
        {
            var reqDec = DataFileConvertToReqEntityUploadFileInfos(_needUploadDataList);
            CreatePreUploadFileQueue(reqDec, 4);
            StartPreUploadFileTask(1);
            StartUploadFileTask(45);
        }

        private void AddAllRemoteData(EntityBase<string> entity)
        {
            var dataFile = entity as TableEntityFile;
            // Non-file entries are skipped, and for a repeated localFileId the first entry is
            // kept.
            if (dataFile != null && !_remoteDataList.ContainsKey(dataFile.localFileId))
            {
                _remoteDataList.Add(dataFile.localFileId, entity);
            }
        }

        private void AddAllLocalData(EntityBase<string> entity)
        {
            if (!_localDataList.ContainsKey(entity.Id))
            {
                _localDataList.Add(entity.Id, entity);
            }
        }
    }
}
