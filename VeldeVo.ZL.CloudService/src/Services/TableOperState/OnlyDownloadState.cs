/*
 * Downloads a table's server-side changes and writes them straight into the local database, page
 * by page. All the work happens in GetRemoteData. It posts a paged request and resolves the rows
 * through the table's ITableDal. It then relabels each row as an add, update or delete against
 * local data and applies each page in its own transaction through the base class. The local, merge
 * and update phases are empty, so the local writes have already happened by the time
 * UpdateLocalData is called.
 */
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 只有下载同步状态实体
    /// </summary>
    public class OnlyDownloadState : SyncStateBase, ISyncState
    {
        public OnlyDownloadState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }

        /// <summary>
        /// 获取服务端数据
        /// </summary>
        public void GetRemoteData()
        {
            ReqEntityUpdTableList reqEntityUpdTableList = new ReqEntityUpdTableList();
            reqEntityUpdTableList.pjId = this._projectId;
            reqEntityUpdTableList.tableId = this._operRange.TableId;
            reqEntityUpdTableList.pageNum = 1;
            // Each page holds REQ_DATA_RECORD_NUM (400) rows. The version sent is the int pack
            // version read in the base constructor.
            reqEntityUpdTableList.pageSize = REQ_DATA_RECORD_NUM;
            reqEntityUpdTableList.version = this._projectVersion;

            WebReqBehavior webReqBehavior = new WebReqBehavior();
            while (true)
            {
                string reqResult = webReqBehavior.Post(ReqUrlConstant.GetTableUpdateListReqUrl, reqEntityUpdTableList);
                ReqResp<EntityBase<string>> reqResp = this._tableDal.ResolveData(reqResult);
                // The loop ends only on the first empty page; no page limit is set.
                if (reqResp.content.DataList.Count <= 0) break;

                // Cleared for each page so that each PerformUpdateLocalData call applies only the
                // current page's rows.
                this._needUpdateDataList.Clear();
				reqResp.content.DataList.ForEach(x => 
				{ 
					// A remote row that is not a Delete is relabelled Update or Add depending on
					// whether its Id exists locally; Delete is kept.
					this.JudgeOptType(x as ITableEntity);
					this._needUpdateDataList.Add(x); 
				});
                // Each page commits separately. An exception on page 3 rolls back only page 3 and
                // leaves pages 1 and 2 written.
                this.PerformUpdateLocalData();
                reqEntityUpdTableList.pageNum++;
            }
        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        public void GetLocalData()
        {

        }

        /// <summary>
        /// 合并数据
        /// </summary>
        public void MergeData()
        {

        }

		/// <summary>
		/// 更新本地数据
		/// </summary>
		public void UpdateLocalData()
		{
		}
		
        /// <summary>
        /// 更新服务端数据
        /// </summary>
        public void UpdateRemoteData()
        {

        }
    }
}
