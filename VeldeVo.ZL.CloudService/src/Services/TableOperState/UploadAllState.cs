/*
 * Pushes the table's rows to the cloud as new records. GetLocalData loads each row GetAllData
 * returns, not just changed ones, marks it Add and queues it, and UpdateRemoteData hands the queue
 * to the base-class upload. Remote data is never read, merged or downloaded, so GetLocalData must
 * run before UpdateRemoteData.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 上传所有数据操作状态
    /// </summary>
    [AopClass]
    public class UploadAllState : SyncStateBase,ISyncState
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public UploadAllState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {
        }
        #endregion

        #region 从云端下载表记录，分页
        /// <summary>
        /// 从云端下载表记录，分页
        /// </summary>
        public void GetRemoteData()
        {
        }
        #endregion

        #region 从本地获取数据
        /// <summary>
        /// 从本地获取数据
        /// </summary>
        [Log]
        public void GetLocalData()
        {
            // The OptType is overwritten on the loaded objects themselves, whatever state they
            // had, e.g. a row last marked Del is still uploaded as Add.
            _tableDal.GetAllData(_projectMge, _operRange.TableName).ForEach(x => { ((ITableEntity)x).OptType = OptType.Add; _needUploadDataList.Add(x); }); 
        }
        #endregion

        #region 本地远程数据整合，本地修改数据优先
        /// <summary>
        /// 本地远程数据整合，本地修改数据优先
        /// </summary>
        public void MergeData()
        {
        }
        #endregion

        #region 从云端获取数据置本地
        /// <summary>
        ///  从云端获取数据置本地，UpdTime > tempProjectVersion作为条件
        /// </summary>
        public void UpdateLocalData()
        {
        }
        #endregion

        #region 上传数据至云端
        /// <summary>
        ///上传数据至云端
        /// </summary>
        [Log]
        public void UpdateRemoteData()
        {
            // Uploads whatever GetLocalData queued; if the table returned no rows, nothing is
            // queued.
            PerformUploadLocalData();
        }
        #endregion
    }
}
