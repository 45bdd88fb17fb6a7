/*
 * Builds a sync package for a cloud project whose tables changed locally, on the server, or both.
 * It first checks that free disk space is at least twice the source project's size. It then copies
 * the source database to a temporary path, opens the copy with its triggers dropped, and picks the
 * pack tables flagged as changed on either side. Finish commits the package data and, in one
 * transaction on the copy, stores the returned version in the pack info, clears pending sync data
 * and recreates the triggers.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Services.NotDegree;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    /// 云端变化项目同步打包实现类
    /// </summary>
    internal class CloudSyncProjectOper : CloudProjectOper
    {
        /// <summary>
        /// Table ids the server reports as changed; GetPackTable matches them against each pack
        /// table's TableId.
        /// </summary>
        private readonly List<int> _updateTables;

        public CloudSyncProjectOper(string tmpProjectPath, IProjectMge projectMge, int projectId, List<int> updateTables)
            : base(tmpProjectPath)
        {
            _projectId = projectId;
            _sourceProjectMge = projectMge;
            _updateTables = updateTables;
        }

        protected override void CheckDiskSpace()
        {
            var freeSpace = GetFreeSpace();
            var fileCount = 0;
            var projectSize = FileHelper.CalcProjectSizeAndFileCount(_sourceProjectMge.DbFile, out fileCount);
            // Free space must be at least double the size computed from the source database; for a
            // project size of 300, anything below 600 free throws.
            if (freeSpace < 2 * projectSize)
            {
                throw new SyncException("磁盘空间不足，项目变化集创建无法进行但变化集已经生成，请先进行电脑磁盘空间整理后，通过“工具”-》“云招投标文件打包”后再进行项目同步");
            }
        }

        protected override void Init()
        {
            _currProgress = 0.5;
            OnSyncEvent("创建临时项目库...", _totalProgress, _currProgress);
            //创建临时项目库
            _tempDbPath = CreateProjectCopy(_sourceProjectMge.DbFile, _tmpProjectPath);
            _projectMge = new ProjectDbContext(_tempDbPath);
            _projectMge.Open();

            // Triggers stay dropped on the copy until Finish recreates them inside its
            // transaction.
            DropTrigger();

            _tempProjectVersion = this.GetProjectLock();

            //开启心跳进程
            StartHeartMonitor();
        }

        /// <summary>
        /// 获取包括的表
        /// </summary>
        /// <returns></returns>
        protected override List<PackDataOperRange> GetPackTable()
        {
            var returnData = new List<PackDataOperRange>();
            var localUpdateTables = _projectMge.GetUpdateTable();
            foreach (var packTable in _packTables)
            {
                // Pack tables with a negative id are never included.
                if (packTable.TableId < 0) continue;

                //本地变化集中有信息
                var localUpdateInfo = localUpdateTables.Exists(
                                           x => x.Equals(packTable.TableName, StringComparison.OrdinalIgnoreCase)) ||
                                       (packTable.TableName == "PmProjectProperty" &&
                                        localUpdateTables.Exists(x => x.Equals("PmProjectObjectProp")));

                //服务器端有变化记录
                var remoteUpdateInfo = _updateTables.Exists(x => x == packTable.TableId);

                // A table is packed when either side changed; e.g. id 5 present in _updateTables
                // with no local entry gives LocalHasUpdate false and RemoteHasUpdate true.
                // PmProjectProperty also counts as locally changed when PmProjectObjectProp
                // appears, matched case-sensitively unlike the other names.
                if (localUpdateInfo || remoteUpdateInfo)
                {
                    var operRange = new PackDataOperRange
                        {
                            TableId = packTable.TableId,
                            TableName = packTable.TableName,
                            TableType = packTable.TableType,
                            LocalHasUpdate = localUpdateInfo,
                            OperType = PackDataOperType.Sync,
                            RemoteHasUpdate = remoteUpdateInfo
                        };
                    returnData.Add(operRange);
                }
            }

            return returnData;
        }

        protected override void Finish()
        {
            _currProgress++;
            OnSyncEvent("项目打包完成...", _totalProgress, _currProgress);

            // The version CommitData returns is written to every pack info row below.
            var projectVersion = CommitData();
            TaskStatus.Instance.Cancel();

            // Version update, sync-data clearing and trigger recreation commit together or are
            // rolled back together, and the exception is rethrown.
            _projectMge.BeginTransation();
            try
            {
                PmLogFactory.Instance.Debug("开始修改数据版本...");
                _projectMge.PackInfoMge.Update(x => true, x => new DbProjectPackInfo { PackVersion = projectVersion });

                PmLogFactory.Instance.Debug("开始清空未同步数据...");
                _projectMge.SyncDataMge.ClearData();

                PmLogFactory.Instance.Debug("恢复触发器...");
                CreateTrigger();
                _projectMge.Commit();
            }
            catch
            {
                _projectMge.RollBack();
                throw;
            }

            // The copy is closed only after a successful commit; on failure the exception leaves
            // before this line.
            _projectMge.Close();
        }
    }
}
