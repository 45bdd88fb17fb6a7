/*
 * Sends a table's locally changed rows to the server without reading anything from it.
 * GetLocalData queues the rows that the table's ITableDal reports as updated, and UpdateRemoteData
 * hands that list to the base batch upload. The remote, merge and local-update phases are empty.
 */
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 只有上传同步状态实体
    /// </summary>
    public class OnlyUploadState : SyncStateBase, ISyncState
    {
        public OnlyUploadState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }

        /// <summary>
        /// 获取服务端数据
        /// </summary>
        public void GetRemoteData()
        {

        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        public void GetLocalData()
        {
            var localData = this._tableDal.GetUpdateData(this._projectMge, this._operRange.TableName);  //获取本地更新的数据
            // Having no changes is only logged; the upload later returns at once on the empty
            // list.
            if (localData.Count == 0)
            {
                PmLogFactory.Instance.Error(string.Format("表{0}不存在更新的数据", this._operRange.TableName));
            }
            // Rows keep the OptType they carry locally, and the upload sends that value for each
            // row.
            this._needUploadDataList.AddRange(localData);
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
			// Throws SyncException if any batch is rejected; batches sent before it are not
			// undone.
			PerformUploadLocalData();
		}
	}
}
