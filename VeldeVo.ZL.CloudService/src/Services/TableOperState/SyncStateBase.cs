/*
 * Holds the shared state and helpers for every sync state of one table. The constructor captures
 * the operation range, project manager, ids and versions. It also resolves the table's ITableDal
 * by name and creates the empty remote and local maps and the update and upload lists that
 * subclasses fill. PerformUpdateLocalData writes _needUpdateDataList to the local database in one
 * transaction, while PerformUploadLocalData posts _needUploadDataList to the server in batches.
 * JudgeOptType relabels a remote row against local data before it is applied, and OnPackEvent
 * forwards progress to subscribers.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.TableDal;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Utilities;
using VeldeVo.ZL.Core.Utilities;
using VeldeVo.ZL.CloudService.Model.CloudObj;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 同步状态基类
    /// </summary>
    public abstract class SyncStateBase
    {
        /// <summary>
        /// 进度事件
        /// </summary>
        public event PackProgressEvent PackEvent;

        /// <summary>
        /// Used both as the page size for paged downloads and as the batch size in
        /// PerformUploadLocalData.
        /// </summary>
        protected const int REQ_DATA_RECORD_NUM = 400;
        protected const int GET_DATA_RECORD_NUM = 500;
        protected const int PREUPLOAD_REQ_DATA_RECORD_NUM = 100;
        protected const int GETFILEURL_REQ_DATA_RECORD_NUM = 1000;
        protected const int REQ_DATA_TASK_NUM = 3;

        protected PackDataOperRange _operRange;
        protected IProjectMge _projectMge;
        protected int _projectId;
        /// <summary>
        /// Sent as the version in paged download requests; uploads send _tempProjectVersion
        /// instead.
        /// </summary>
        protected int _projectVersion;
        protected double _tempProjectVersion;
        protected double _sourceProjectVersion;

        /// <summary>
        /// Keyed by entity id. Subclasses use these maps to pair remote and local rows while
        /// merging.
        /// </summary>
        protected Dictionary<string, EntityBase<string>> _remoteDataList;
        protected Dictionary<string, EntityBase<string>> _localDataList;

        /// <summary>
        /// _needUpdateDataList holds the rows that PerformUpdateLocalData writes locally;
        /// _needUploadDataList holds the rows that PerformUploadLocalData posts to the server.
        /// </summary>
        protected List<EntityBase<string>> _needUpdateDataList;
        protected List<EntityBase<string>> _needUploadDataList;

        protected ITableDal _tableDal;

        protected double _currProgress;
        protected double _totalProgress;

        public SyncStateBase(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
        {
            this._operRange = operRange;
            this._projectMge = projectMge;
            this._projectId = projectId;
            this._tempProjectVersion = tempProjectVersion;
            // Both this and _projectVersion are read from GetPackVersion at construction, so later
            // pack version changes are not seen by this instance.
            this._sourceProjectVersion = projectMge.PackInfoMge.GetPackVersion();

            this._needUpdateDataList = new List<EntityBase<string>>();
            this._needUploadDataList = new List<EntityBase<string>>();
            this._localDataList = new Dictionary<string, EntityBase<string>>();
            this._remoteDataList = new Dictionary<string, EntityBase<string>>();

            // The DAL instance is chosen by _operRange.TableName from TableDalServiceManager, so
            // every later read and write goes to that table.
            this._tableDal = TableDalServiceManager.GetInstance().ResolveNamed<ITableDal>(this._operRange.TableName);
            this._projectVersion = this._projectMge.PackInfoMge.GetPackVersion();

            this._currProgress = 0;
            // Progress runs on a 0 to 100 scale, and subclasses advance _currProgress.
            this._totalProgress = 100;
        }

        /// <summary>
        /// 执行更新本地数据
        /// </summary>
        protected void PerformUpdateLocalData()
        {
            // The whole list is applied inside one transaction. Any exception from a DAL call
            // rolls everything back and is rethrown to the caller.
            this._projectMge.BeginTransation();
            try
            {
                this._needUpdateDataList.ForEach(x =>
                {
                    // OptType values other than Add, Delete and Update are skipped without error.
                    switch (((ITableEntity)x).OptType)
                    {
                        case (int)TableEntityOptType.Add:
                            {
                                this._tableDal.Add(this._projectMge, x);
                                break;
                            }
                        case (int)TableEntityOptType.Delete:
                            {
                                // Deletes pass only the Id; Add and Update pass the whole entity.
                                this._tableDal.Del(this._projectMge, x.Id);
                                break;
                            }
                        case (int)TableEntityOptType.Update:
                            {
                                this._tableDal.Update(this._projectMge, x);
                                break;
                            }
                    }
                });

                this._projectMge.Commit();
            }
            catch
            {
                this._projectMge.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 执行上传本地数据
        /// </summary>
        protected void PerformUploadLocalData()
        {
            // An empty list sends no request.
            if (this._needUploadDataList.Count == 0) return;

            WebReqBehavior webReqBehavior = new WebReqBehavior();

            int recordNum = REQ_DATA_RECORD_NUM;
            // Ceiling division. For example, 850 rows at 400 per batch gives 850/400 = 2 with
            // remainder 50, so 3 batches.
            int batchNum = (this._needUploadDataList.Count % recordNum == 0) ? (this._needUploadDataList.Count / recordNum) : (this._needUploadDataList.Count / recordNum + 1);
            int batchIndex = 1;
            do
            {
                // For 850 rows the batches cover indexes 0-399, 400-799 and 800-849.
                int startIndex = (batchIndex - 1) * recordNum;
                int endIndex = Math.Min(startIndex + recordNum, this._needUploadDataList.Count);
                if (endIndex > startIndex)
                {
                    ReqEntityUploadTableData<EntityBase<string>> reqEntityUploadTableData = new ReqEntityUploadTableData<EntityBase<string>>();
                    reqEntityUploadTableData.pjId = this._projectId;
                    reqEntityUploadTableData.tableId = this._operRange.TableId;
                    // Uploads carry the temporary project version passed to the constructor, not
                    // the pack version.
                    reqEntityUploadTableData.version = this._tempProjectVersion;
                    reqEntityUploadTableData.dataList = new List<ReqEntityUploadTableDataInfo<EntityBase<string>>>();
                    for (int i = startIndex; i < endIndex; i++)
                    {
                        var item = new ReqEntityUploadTableDataInfo<EntityBase<string>>();
                        // The row's own OptType is sent unchanged, and syschroId is taken from the
                        // entity Id.
                        item.optType = ((ITableEntity)_needUploadDataList[i]).OptType;
                        item.syschroId = _needUploadDataList[i].Id;
                        item.data = _needUploadDataList[i];
                        reqEntityUploadTableData.dataList.Add(item);
                    }

                    PmLogFactory.Instance.Debug(string.Format("UploadData：{0}-{1}", startIndex, endIndex - 1));
                    var stringData = webReqBehavior.Post(ReqUrlConstant.UploadDataReqUrl, reqEntityUploadTableData);
                    var returnVal = JsonHelper.DeserializeObject<ReqRespRet>(stringData);
                    // A null reply or any ret other than 1 stops the loop by throwing. Earlier
                    // batches have already been posted and are not reverted.
                    if (returnVal == null || returnVal.ret != 1)
                    {
                        PmLogFactory.Instance.Error(string.Format("上传数据失败：{0}", stringData));
                        throw new SyncException(string.Format("上传数据失败：{0}", returnVal?.msg));
                    }
                    PmLogFactory.Instance.Debug($"同步状态基类-上传数据完成");
                }

                batchIndex++;
            } while (batchIndex <= batchNum);
        }

		/// <summary>
		/// 判断OptType类型
		/// </summary>
		protected void JudgeOptType(ITableEntity iRemoteData)
		{
			// Delete is left as it is. Any other value is replaced, so the server's own OptType
			// for that row is discarded.
			if (iRemoteData.OptType != (int)TableEntityOptType.Delete)
			{
				// Does one Exist lookup per row: an existing Id becomes Update and a missing Id
				// becomes Add.
				if (this._tableDal.Exist(this._projectMge, iRemoteData.Id))
				{
					iRemoteData.OptType = (int)TableEntityOptType.Update;
				}
				else
				{
					iRemoteData.OptType = (int)TableEntityOptType.Add;
				}
			}
		}

		/// <summary>
		/// 打包事件代理
		/// </summary>
		/// <param name="totalprogress"></param>
		/// <param name="currprogress"></param>
		protected virtual void OnPackEvent(double totalprogress, double currprogress)
        {
            // Uses a null-conditional invoke, so raising progress with no subscribers does
            // nothing.
            PackEvent?.Invoke(totalprogress, currprogress);
        }
    }
}
