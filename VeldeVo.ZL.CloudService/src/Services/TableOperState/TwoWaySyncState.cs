/*
 * Two-way sync for a flat table where local changes win. GetRemoteData pages cloud records into
 * _remoteDataList, and GetLocalData loads locally changed rows into _localDataList, both keyed by
 * Id. MergeData then uploads each local Add, Upd and Del, removes a matching remote record so it
 * is not downloaded, and queues the remaining remote records for local update. Both loads must run
 * before MergeData, and MergeData before the two update steps, which delegate to the base class.
 */
using CloudServiceCore.Config;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    ///表双向同步
    /// </summary>
    public class TwoWaySyncState : SyncStateBase,ISyncState
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public TwoWaySyncState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }
        #endregion

        #region 从云端下载表记录，分页加载
        /// <summary>
        ///加载云端数据
        /// </summary>
        public void GetRemoteData()
        {
            // Paging starts at page 1 with REQ_DATA_RECORD_NUM rows per page; pageNum rises after
            // each non-empty page and the first empty page ends the loop, e.g. data on pages 1 and
            // 2 means a third request that stops it.
            ReqEntityUpdTableList reqEntity = new ReqEntityUpdTableList();
            reqEntity.pjId = _projectId;
            reqEntity.tableId = _operRange.TableId;
            reqEntity.pageNum = 1;
            reqEntity.pageSize = REQ_DATA_RECORD_NUM;
            reqEntity.version = _projectVersion;
            WebReqBehavior webReq = new WebReqBehavior();
            string json = null;
            while (true)
            {
                json = webReq.Post(JsonURLConfig.UpdTableRecord,reqEntity);
                var resp = _tableDal.ResolveData(json);
                if (resp.content.DataList.Count <= 0)
                {
                    break;
                }
                // JudgeOptType runs on each record before it is stored under its Id.
                resp.content.DataList.ForEach(x => { JudgeOptType(x as ITableEntity); _remoteDataList.Add(x.Id, x); }); 
                reqEntity.pageNum++;
            }
        }
        #endregion

        #region 获取本地数据
        /// <summary>
        /// 获取本地数据
        /// </summary>
        public void GetLocalData()
        {
            var result = _tableDal.GetUpdateData(_projectMge, _operRange.TableName);
            // An empty result is only logged; merging then just downloads every remote record.
            if (result.Count == 0)
            {
                PmLogFactory.Instance.Error(string.Format("{0}表无本地数据", _operRange.TableName));
            }
            result.ForEach(x => { _localDataList.Add(x.Id, x); });
        }
        #endregion

        #region 数据整合
        /// <summary>
        /// 数据整合
        /// </summary>
        public virtual void MergeData()
        {
            foreach (var item in _localDataList)
            {
                ITableEntity entityBase = item.Value as ITableEntity;
                switch (entityBase.OptType)
                {
                    // A local Add whose Id the cloud already has is sent as Upd instead, e.g.
                    // local Add X with remote X drops remote X from download and uploads X as Upd.
                    case OptType.Add:
                        if (_remoteDataList.ContainsKey(item.Key))
                        {
                            _remoteDataList.Remove(item.Key);
                            (item.Value as ITableEntity).OptType = OptType.Upd;
                        }
                        _needUploadDataList.Add(item.Value);
                        break;
                    case OptType.Upd:
                    case OptType.Del:
                        if (_remoteDataList.ContainsKey(item.Key))
                        {
                            _remoteDataList.Remove(item.Key);
                        }
                        _needUploadDataList.Add(item.Value);
                        break;
                    // Rows with any other OptType are not uploaded, and a remote record with the
                    // same Id stays queued for download.
                    default:
                        break;
                }
            }
            // What is left are remote records with no local counterpart marked Add, Upd or Del.
            foreach (var item in _remoteDataList)
            {
                _needUpdateDataList.Add(item.Value);
            }
        }
        #endregion

        #region 从云端获取数据置本地
        /// <summary>
        ///  从云端获取数据置本地，UpdTime > tempProjectVersion作为条件
        /// </summary>
        public void UpdateLocalData()
        {
            PerformUpdateLocalData();
        }
        #endregion

        #region 上传数据至云端
        /// <summary>
        /// 本地数据更新至云端
        /// </summary>
        public void UpdateRemoteData()
        {
            PerformUploadLocalData();
        }
        #endregion
    }
}
