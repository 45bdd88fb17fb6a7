/*
 * Syncs the data of one table in an incremental package. The constructor asks
 * TableOperStateFactory for a sync state chosen from the operation range, project and temporary
 * version. Execute then runs that state's five steps in a fixed order: fetch remote, fetch local,
 * merge, write local, write remote. Progress raised by the state is passed on through PackEvent.
 */
using System.Collections.Generic;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.TableOperState;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using Log = VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    ///     增量包同步数据处理
    /// </summary>
    public class PackDataOper
    {
        /// <summary>
        ///     增量包同步事件
        /// </summary>
        public event PackProgressEvent PackEvent;

        /// <summary>
        ///     操作范围
        /// </summary>
        protected PackDataOperRange _operRange;

        /// <summary>
        ///     项目管理器
        /// </summary>
        protected IProjectMge _projectMge;

        /// <summary>
        ///     项目Id
        /// </summary>
        protected int _projectId;

        /// <summary>
        ///     表同步对象
        /// </summary>
        protected ISyncState _syncState;

        /// <summary>
        ///     云端同步数据
        /// </summary>
        protected Dictionary<string, TableEntityBase> _remoteDataList;

        /// <summary>
        ///     本地数据列表
        /// </summary>
        protected Dictionary<string, EntityBase<string>> _localDataList;

        /// <summary>
        ///     需要上传的数据
        /// </summary>
        protected List<TableEntityBase> _needUpdateDataList;

        /// <summary>
        ///     本地需要更新的数据
        /// </summary>
        protected List<EntityBase<string>> _needUploadDataList;
        #region Public 方法

        /// <summary>
        ///     实例化
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public PackDataOper(PackDataOperRange operRange, IProjectMge projectMge, int projectId,
            double tempProjectVersion)
        {
            _operRange = operRange;
            _projectMge = projectMge;
            _projectId = projectId;
            // Logs the table name, sync type and both update flags before a state is picked for
            // them.
            Log.PmLogFactory.Instance.Debug(string.Format(Resources.PackDataOper_PackDataOper___0__同步类型为__1__本地是否有更新_2___云端是否有更新_3__,
                operRange.TableName, operRange.OperType, operRange.LocalHasUpdate, operRange.RemoteHasUpdate));
            // The factory picks the concrete state from operRange, so the behaviour of Execute
            // depends on the range's OperType and update flags.
            _syncState = TableOperStateFactory.CreateState(operRange, projectMge, projectId, tempProjectVersion);
            // Subscribes so that the state's progress reaches this object's listeners through
            // OnPackEvent.
            _syncState.PackEvent += OnPackEvent;
            _needUpdateDataList = new List<TableEntityBase>();
            _needUploadDataList = new List<EntityBase<string>>();
        }

        /// <summary>
        ///     执行同步
        /// </summary>
        public void Execute()
        {
            // 获取云端数据
            _syncState.GetRemoteData();
            // 获取本地数据
            _syncState.GetLocalData();
            // 逻辑数据合并(上传，更新云端；上传更新本地数据)
            _syncState.MergeData();
            // 数据更新本地
            _syncState.UpdateLocalData();
            // 数据更新云端
            _syncState.UpdateRemoteData();
        }
        #endregion

        #region Private 方法
        /// <summary>
        ///     处理增量事件
        /// </summary>
        private void OnPackEvent(double progress, double currProgress)
        {
            // If nothing is subscribed to PackEvent, the progress is dropped without error.
            PackEvent?.Invoke(progress, currProgress);
        }
        #endregion
    }
}
