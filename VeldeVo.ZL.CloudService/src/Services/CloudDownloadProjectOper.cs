/*
 * Downloads a cloud project into a temporary folder by filling in the steps of the
 * CloudProjectOper base. Init creates the folder tree and opens a new project database there.
 * GetPackTable marks every table with a non-negative id for full download. CheckDiskSpace throws
 * unless free space is at least twice the project size. Finish stamps the cloud version into the
 * pack info and rebuilds the sync triggers. The context opened in Init is held in _projectMge and
 * closed in Finish's finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.IModule.Model;

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    /// 下载项目而已
    /// </summary>
    internal class CloudDownloadProjectOper : CloudProjectOper
    {
        private ProjectInfo _projectInfo;
        public CloudDownloadProjectOper(string tmpProjectPath, ProjectInfo projectInfo) : base(tmpProjectPath)
        {
            _projectInfo = projectInfo;
            _projectId = projectInfo.PjId;
        }

        protected override void Finish()
        {
            //事物开始
            (_projectMge as ISqliteOperation).BeginTransation();

            try
            {
                //更新当前状态
                PmLogFactory.Instance.Debug("更新云状态");
                // The x => true filter updates every pack info row, recording the downloaded
                // version as the local pack version; for example, a ProjectInfo with Version 7
                // leaves every row with PackVersion 7.
                _projectMge.PackInfoMge.Update(x => true, x => new DbProjectPackInfo()
                {
                    PackVersion = (int)_projectInfo.Version
                });
                PmLogFactory.Instance.Debug("创建数据同步触发器");
                //重新创建数据同步信息
                CreateTrigger();

                //事物提交
                (_projectMge as ISqliteOperation).Commit();
            }
            catch
            {
                //回滚事物
                (_projectMge as ISqliteOperation).RollBack();
                // After the rollback the exception is rethrown, so the caller still sees the
                // failure; the finally block closes the database either way.
                throw;
            }
            finally
            {
                (_projectMge as ISqliteOperation).Close();
            }
        }

        protected override void CheckDiskSpace()
        {
            // The doubling is done in 64-bit arithmetic; with ProjectSize 300 the check needs at
            // least 600 free, in the unit that GetFreeSpace and ProjectSize share.
            if (GetFreeSpace() < _projectInfo.ProjectSize * 2L)
            {
                throw new SyncException("空间不足");
            }
        }


        /// <summary>
        /// The temporary database is named after the project with the project database extension,
        /// the name the download's caller opens, and opened here; Finish closes it.
        /// </summary>
        protected override void Init()
        {
            // This preparation counts as one progress step and is reported before any folder or
            // database work.
            _currProgress++;
            OnSyncEvent("准备下载...", _totalProgress, _currProgress);
            Directory.CreateDirectory(_tmpProjectPath);
            _tempDbPath = Path.Combine(_tmpProjectPath, _projectInfo.ProjectName + Constant.Exts.ProjectDataBase);
            _projectMge = new ProjectDbContext(_tempDbPath);
            (_projectMge as ISqliteOperation).Open();
            Directory.CreateDirectory(Path.Combine(_tmpProjectPath, "Template"));
            Directory.CreateDirectory(Path.Combine(_tmpProjectPath, "Template_Picture"));
            Directory.CreateDirectory(Path.Combine(_tmpProjectPath, "Tag", "Picture"));
            Directory.CreateDirectory(Path.Combine(_tmpProjectPath, "RecordTag", "Picture"));
            // The data files (File table) are downloaded into the project's data folder.
            Directory.CreateDirectory(Path.Combine(_tmpProjectPath, VeldeVo.ZL.Library.IO.PathConst.DataResource));
        }

        protected override List<PackDataOperRange> GetPackTable()
        {
            List<PackDataOperRange> list = new List<PackDataOperRange>();
            foreach (var item in _packTables)
            {
                // Tables with a negative id are left out; for ids -1 and 4, only table 4 gets a
                // range.
                if (item.TableId >= 0)
                {
                    // Each kept table gets DownloadAll with both update flags false, whatever its
                    // table type.
                    PackDataOperRange d = new PackDataOperRange()
                    {
                        TableId = item.TableId,
                        TableName = item.TableName,
                        TableType = item.TableType,
                        LocalHasUpdate = false,
                        OperType = PackDataOperType.DownloadAll,
                        RemoteHasUpdate = false
                    };
                    list.Add(d);
                }
            }
            return list;
        }
    }
}
