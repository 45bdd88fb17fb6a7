/*
 * Two-way sync for a tree-shaped table. GetRemoteData pages cloud records into _remoteDataList,
 * and GetLocalData loads locally changed rows into _localDataList. MergeData resolves each record
 * present on both sides by its local and remote OptType, moving it to _needUploadDataList or
 * _needUpdateDataList. Parent and sort order are read and written by property name, and moves are
 * settled through the local MoveOper bits. After that, an ancestor of an uploaded record that the
 * cloud deleted and that has no local change is uploaded as Stopped, and the update steps hand
 * over to the base class.
 */
using System.Collections.Generic;
using CloudServiceCore.Config;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 树形结构双向表
    /// </summary>
    public class TreeTwoWaySyncSate : SyncStateBase,ISyncState
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public TreeTwoWaySyncSate(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }
        #endregion

        #region  动态属性赋值
        /// <summary>
        /// 获取动态属性值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        private object GetProp(object obj, string propName)
        {
            // Reads a public property by name through reflection; obj's runtime type must have
            // that property, otherwise GetProperty yields null and the call throws, and the value
            // comes back boxed, so callers compare with Equals.
            return obj.GetType().GetProperty(propName).GetValue(obj);
        }

        /// <summary>
        /// 动态属性赋值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propName"></param>
        /// <param name="parentId"></param>
        private void SetProp(object obj, string propName, object parentId)
        {
            // Writes the property by name the same way; the value must be assignable to the
            // property's type, since SetValue does not convert it.
            obj.GetType().GetProperty(propName).SetValue(obj, parentId);    
        }
        #endregion

        #region 从云端下载表记录，分页加载 
        /// <summary>
        /// 分页加载云端数据,条件ProjectId=版本号的都加载
        /// </summary>
        public void GetRemoteData()
        {
            // Paging starts at page 1 with REQ_DATA_RECORD_NUM rows per page; the same request
            // object is posted again with pageNum raised by one after each non-empty page.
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
                // The first page with no records ends the loop, e.g. if pages 1 to 3 carry data,
                // page 4 comes back empty and stops it.
                if (resp.content.DataList.Count <= 0)
                {
                    break;
                }
                // Each record passes through JudgeOptType before being stored under its Id, so
                // MergeData sees remote OptType values as left by that call.
                resp.content.DataList.ForEach(x => { JudgeOptType(x as ITableEntity); _remoteDataList.Add(x.Id, x); }); 
                reqEntity.pageNum++;
            }
        }
        #endregion

        #region 从本地获取数据,条件ModifyTime>history_project_version
        /// <summary>
        /// 从本地获取修改过的数据表记录
        /// </summary>
        public void GetLocalData()
        {
            var result = _tableDal.GetUpdateData(_projectMge, _operRange.TableName);
            if (result.Count == 0)
            {
                PmLogFactory.Instance.Error(string.Format("{0}表无本地数据",  _operRange.TableName));
            }
            // Local rows are keyed by Id, the same key as remote records, which is what lets
            // MergeData pair them.
            result.ForEach(x => { _localDataList.Add(x.Id, x); });
        }
        #endregion

        #region 数据对比，合并
        /// <summary>
        /// 数据整合
        /// </summary>
        public void MergeData()
        {
            // The id returned for an empty id marks where the ancestor walk further down stops.
            var uuid = _tableDal.GetParentId(_projectMge, "");

            foreach (var item in _localDataList)
            {
               ITableEntity localItem = item.Value as ITableEntity;
                // A record changed only locally is uploaded unchanged.
                if (!_remoteDataList.ContainsKey(localItem.Id))
                {
                    _needUploadDataList.Add(item.Value);
                }
                else
                {
                    EntityBase<string> remoteEntityBase = _remoteDataList[localItem.Id];
                    ITableEntity remoteItem = remoteEntityBase as ITableEntity;
                    // Removing the matched remote record here means it is not downloaded at the
                    // end; anything sent to _needUpdateDataList from this point is added
                    // explicitly.
                    _remoteDataList.Remove(localItem.Id);

                    switch (localItem.OptType)
                    {
                        // Local Add meeting remote Add or Upd is sent as Upd; against remote Del
                        // it is sent as Stopped. A remote OptType with no case here, such as
                        // Stopped, leaves the record out of both lists.
                        case OptType.Add:
                            switch (remoteItem.OptType)
                            {
                                case OptType.Add:
                                case OptType.Upd:
                                    localItem.OptType = OptType.Upd;
                                    _needUploadDataList.Add(item.Value);
                                    break;
                                case OptType.Del:
                                    localItem.OptType = OptType.Stopped;
                                    _needUploadDataList.Add(item.Value);
                                    break;
                            }
                            break;
                        case OptType.Upd:
                            switch (remoteItem.OptType)
                            {
                                case OptType.Add:
                                    localItem.OptType = OptType.Upd;
                                    _needUploadDataList.Add(item.Value);
                                    break;
                                case OptType.Upd:
                                    // Both move bits set, e.g. MoveOper 3 (3 & 2 = 2, 3 & 1 = 1),
                                    // sends the local record as it is.
                                    if ((localItem.MoveOper & 2) == 2 && (localItem.MoveOper & 1) == 1)
                                    {
                                        _needUploadDataList.Add(item.Value);
                                    }
                                    else
                                    {
                                        // MoveOper exactly 2: when parent or sort order differ,
                                        // the remote record takes the local ParentId and the local
                                        // SortOrder and is uploaded; in every case it is also
                                        // queued for local update.
                                        if (localItem.MoveOper == 2)
                                        {
                                            var localPid = GetProp(localItem, "ParentId");
                                            var remotePid = GetProp(remoteItem, "ParentId");
                                            if (!localPid.Equals(remotePid) || !object.Equals(GetProp(localItem, "SortOrder"), GetProp(remoteItem, "SortOrder")))
                                            {
                                                var remoteOrder = GetProp(localItem, "SortOrder");
                                                SetProp(remoteItem, "ParentId", localPid);
                                                SetProp(remoteItem, "SortOrder", remoteOrder);
                                                _needUploadDataList.Add(remoteEntityBase);
                                            }
                                            _needUpdateDataList.Add(remoteEntityBase);
                                        }
                                        else
                                        {
                                            // Any other MoveOper, e.g. 0 or 1: when parents
                                            // differ, the local record adopts the remote ParentId
                                            // and SortOrder and is also queued for local update;
                                            // it is uploaded either way.
                                            var localPid = GetProp(localItem, "ParentId");
                                            var remotePid = GetProp(remoteItem, "ParentId");
                                            if (!localPid.Equals(remotePid))
                                            {
                                                var remoteOrder = GetProp(remoteItem, "SortOrder");
                                                SetProp(localItem, "ParentId", remotePid);
                                                SetProp(localItem, "SortOrder", remoteOrder);
                                                //双向同行，远端发生移动的情况下需要更新本地数据
                                                _needUpdateDataList.Add(item.Value);
                                            }
                                            //本地更新通知
                                            _needUploadDataList.Add(item.Value);
                                        }
                                    }
                                    break;
                                // A remote deletion turns a locally updated record into Stopped,
                                // which is uploaded.
                                case OptType.Del:
                                    localItem.OptType = OptType.Stopped;
                                    _needUploadDataList.Add(item.Value);
                                    break;
                            }
                            break;
                        case OptType.Del:
                            switch (remoteItem.OptType)
                            {
                                // A local deletion is uploaded only when the cloud still has the
                                // record added or updated; if the cloud has it Del or Stopped,
                                // nothing is sent either way.
                                case OptType.Add:
                                case OptType.Upd:
                                    _needUploadDataList.Add(item.Value);
                                    break;
                                case OptType.Del:
                                case OptType.Stopped:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Collects each ancestor id of every uploaded Add, Upd or Stopped record by walking
            // local parent links until the id is empty or equals uuid, e.g. a record under A, with
            // A under B and B directly under uuid, adds A and B.
            HashSet<string> diffId = new HashSet<string>();
            foreach (var item in _needUploadDataList)
            {
                ITableEntity entityBase = item as ITableEntity;
                if (entityBase.OptType == OptType.Add || entityBase.OptType == OptType.Upd || entityBase.OptType == OptType.Stopped)
                {
                    var parentId = (string)GetProp(item, "ParentId");
                    while (!string.IsNullOrEmpty(parentId) && parentId != uuid)
                    {
                        if (!diffId.Contains(parentId))
                            diffId.Add(parentId);
                        parentId = _tableDal.GetParentId(_projectMge, parentId);
                    }
                }
            }
            foreach (var item in diffId)
            {
                // An ancestor the cloud marks Del and that has no local change is taken out of the
                // download set, reloaded from the local table and uploaded as Stopped instead;
                // this pass depends on the matrix above having set the final OptType values.
                if(_remoteDataList.ContainsKey(item) && ((ITableEntity)_remoteDataList[item]).OptType == OptType.Del && !_localDataList.ContainsKey(item))
                {
                    _remoteDataList.Remove(item);
                    var temp = _tableDal.Get(_projectMge, item);
                    (temp as ITableEntity).OptType = OptType.Stopped;
                    _needUploadDataList.Add(temp);
                }
            }
            // Remote records never matched locally, and not turned into Stopped uploads as
            // ancestors, are queued for local update.
            foreach (var item in _remoteDataList)
            {
                _needUpdateDataList.Add(item.Value);
            }
        }
        #endregion

        #region 从远端获取置本地
        /// <summary>
        ///  从远端获取数据置本地，UpdTime > tempProjectVersion作为条件
        /// </summary>
        public void UpdateLocalData()
        {
            PerformUpdateLocalData();
        }
        #endregion

        #region 从本地上传数据置远端
        /// <summary>
        /// 从本地上传数据置远端
        /// </summary>
        public void UpdateRemoteData()
        {
            PerformUploadLocalData();
        }
        #endregion
    }
}
