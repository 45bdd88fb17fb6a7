/*
 * Runs a two-way sync for a file table. Remote file rows are keyed by localFileId and locally
 * updated rows by Id, and MergeData compares the two maps to decide what to upload and what to
 * download. The results feed the download and upload queues inherited from FileSyncStateBase. All
 * methods share the base dictionaries and lists, so GetRemoteData and GetLocalData must both run
 * before MergeData, and MergeData must run before UpdateLocalData and UpdateRemoteData.
 */
using System.Collections.Generic;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 文件双向数据同步状态实体
    /// </summary>
    public class FileTwoWaySyncState : FileSyncStateBase, ISyncState
    {
        public FileTwoWaySyncState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }

        /// <summary>
        /// 获取服务端数据
        /// </summary>
        public void GetRemoteData()
        {
            // Entries that are not TableEntityFile are skipped, and when localFileId values repeat
            // only the first entry is kept.
            base.GetRemoteFileUpdateData().ForEach(x =>
            {
                TableEntityFile RemoteData = x as TableEntityFile;
                if (RemoteData != null && !this._remoteDataList.ContainsKey(RemoteData.localFileId))
                {
                    this._remoteDataList.Add(RemoteData.localFileId, x);
                } 
            });

            // Adds a fixed 5 to the shared progress counter and reports it against _totalProgress
            // to PackEvent subscribers.
            _currProgress += 5;
            OnPackEvent(_totalProgress, _currProgress);
        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        public void GetLocalData()
        {
            List<EntityBase<string>> localData = this._tableDal.GetUpdateData(_projectMge, _operRange.TableName);
            // An empty result is only logged; the method carries on, and the merge then works from
            // the remote map alone.
            if (localData.Count == 0)
            {
                PmLogFactory.Instance.Error(string.Format("表{0}不存在更新的数据", _operRange.TableName));
            }
            // Keyed by Id, which is the key MergeData looks up in the remote map even though that
            // map is keyed by localFileId; when Ids repeat the first row is kept.
            localData.ForEach(x => { if (!this._localDataList.ContainsKey(x.Id)) this._localDataList.Add(x.Id, x); });
        }

        /// <summary>
        /// 合并数据
        /// </summary>
        public void MergeData()
        {
            foreach (var localItem in this._localDataList)
            {
                // Only local Add and Delete are handled. A local row with any other OptType is
                // neither uploaded nor removed from the remote map, so the remote copy for that
                // key gets downloaded.
                switch (((ITableEntity)localItem.Value).OptType)
                {
                    case (int)TableEntityOptType.Add: //本地新增
                        {
                            // When the server also has this key, the local add is not uploaded and
                            // the remote row stays queued for download instead.
                            if (!this._remoteDataList.ContainsKey(localItem.Key))
                            {
                                this._needUploadDataList.Add(localItem.Value);
                            }
                            break;
                        }
                    case (int)TableEntityOptType.Delete: //本地删除
                        {
                            if (this._remoteDataList.ContainsKey(localItem.Key))
                            {
                                // Removing the remote entry keeps a locally deleted file from
                                // being downloaded again; the deletion itself is uploaded either
                                // way.
                                this._remoteDataList.Remove(localItem.Key);
                            }

                            this._needUploadDataList.Add(localItem.Value);
                            break;
                        }
                }
            }

            // Everything still in the remote map after the local pass is queued for local update.
            foreach (var remoteItem in this._remoteDataList)
            {
                this._needUpdateDataList.Add(remoteItem.Value);
            }
        }

		/// <summary>
		/// 更新本地数据
		/// </summary>
		public void UpdateLocalData()
		{
			foreach (var x in this._needUpdateDataList)
			{
				TableEntityFile tf = x as TableEntityFile;
				// Remote deletions are applied to the local table by localFileId before the queues
				// are built; these entries still go into the URL queue below.
				if (tf != null && tf.OptType == (int)TableEntityOptType.Delete)
				{
					_tableDal.Del(_projectMge, tf.localFileId);
				}
			}

			// Steps run in this order: build the URL queue, start the URL task, then start the
			// download task. The integer arguments are passed to FileSyncStateBase unchanged.
			this.CreateGetFileUrlQueue(this._needUpdateDataList);
            this.StartGetFileUrlTask(5);

            this.StartDownloadFileTask(40);
        }

        /// <summary>
        /// 更新服务端数据
        /// </summary>
        public void UpdateRemoteData()
        {
            // Converts the entries MergeData chose for upload. The pre-upload queue is created and
            // its task started before the upload task is started.
            List<ReqEntityUploadFileInfo> reqEntityUploadFileInfoList = DataFileConvertToReqEntityUploadFileInfos(this._needUploadDataList);
            this.CreatePreUploadFileQueue(reqEntityUploadFileInfoList, 4);

            this.StartPreUploadFileTask(1);

            this.StartUploadFileTask(45);
        }
    }
}
