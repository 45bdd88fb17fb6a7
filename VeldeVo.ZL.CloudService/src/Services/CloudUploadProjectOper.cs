/*
 * Uploads a local project to the cloud by syncing a temporary copy of its database, not the live
 * file. Init copies the database, opens a context on the copy, and registers a cloud project when
 * the id is 0. It then drops triggers, takes the project lock and starts the lock-check task.
 * GetPackTable marks every table for a full upload, and CheckDiskSpace stops the run when free
 * space is below twice the project size. Finish commits the sync data and stops the lock-check
 * task. It then writes the returned version, clears sync marks and recreates triggers in one
 * transaction on the copy.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using Log = VeldeVo.ZL.Core.Log;

namespace VeldeVo.ZL.CloudService.Services
{
    /// <summary>
    ///     上传项目
    /// </summary>
    internal class CloudUploadProjectOper : CloudProjectOper
    {
        /// <summary>
        ///     完成同步
        /// </summary>
        protected override void Finish()
        {
            // 计数
            _currProgress++;
            //执行完成
            OnSyncEvent(Resources.CloudUploadProjectOper_Finish_正在完成项目同步_, _totalProgress, _currProgress);
            // 提交同步数据
            var projectVersion = CommitData();
            //停止检查任务
            TaskStatus.Instance.Cancel();

            // 开启事务
            _projectMge.BeginTransation();
            // Cancelling the check task before this block stops lock checks while the final local
            // writes run.
            try
            {
                Log.PmLogFactory.Instance.Debug("更新项目包信息");
                // The predicate r => true updates every pack info row, so they all carry the
                // version returned by CommitData.
                _projectMge.PackInfoMge.Update(
                    r => true,
                    r => new DbProjectPackInfo
                    {
                        PackVersion = projectVersion
                    });
                Log.PmLogFactory.Instance.Debug("清除标记数据");
                _projectMge.SyncDataMge.ClearData();

                // Recreates the triggers that Init dropped on the copy before syncing.
                Log.PmLogFactory.Instance.Debug("添加触发器");
                CreateTrigger();
                _projectMge.Commit();

            }
            catch (Exception)
            {
                // Undoes the version update, the clearing of marks and the trigger creation
                // together, then rethrows. Close below is therefore reached only after a
                // successful commit.
                _projectMge.RollBack();
                throw;
            }

            _projectMge.Close();

        }

        /// <summary>
        ///     构造同步项目
        /// </summary>
        public CloudUploadProjectOper(string tmpProjectPath, IProjectMge projectMge, int projectId) : base(tmpProjectPath)
        {
            _projectId = projectId;
            // Kept as the source, and only its DbFile path is read here. All sync work runs on the
            // copy opened in Init.
            _sourceProjectMge = projectMge;
        }

        /// <summary>
        ///     获取包数据表
        /// </summary>
        protected override List<PackDataOperRange> GetPackTable()
        {
            var packDataOpers = new List<PackDataOperRange>();

            foreach (var tItem in _packTables)
            {
                // Tables with a negative id are left out of the upload.
                if (tItem.TableId < 0) continue;
                // Both update flags are false and the type is UploadAll, so each table is uploaded
                // in full whatever its change state.
                var tPackDataRange = new PackDataOperRange
                {
                    TableId = tItem.TableId,
                    TableName = tItem.TableName,
                    TableType = tItem.TableType,
                    LocalHasUpdate = false,
                    OperType = PackDataOperType.UploadAll,
                    RemoteHasUpdate = false
                };
                packDataOpers.Add(tPackDataRange);
            }

            return packDataOpers;
        }

        /// <summary>
        ///     检查磁盘空间
        /// </summary>
        protected override void CheckDiskSpace()
        {
            //获取可用磁盘空间
            var freeDiskSpace = GetFreeSpace();
            //计算项目大小
            var fileCount = 0;
            // Only the returned size is used here; the file count passed out is discarded.
            var projectSize = FileHelper.CalcProjectSizeAndFileCount(_sourceProjectMge.DbFile, out fileCount);
            //当可用空间小于两倍项目大小，停止上传
            if (freeDiskSpace >= 2 * projectSize) return;
            // Example: a 300 MB project needs at least 600 MB free, so 599 MB free ends here.
            throw new SyncException(Resources.CloudUploadProjectOper_CheckDiskSpace_磁盘空间不足);
        }

        /// <summary>
        ///     初始化
        /// </summary>
        protected override void Init()
        {
            // Starts at half a step so the copy stage shows some progress before the first full
            // step.
            _currProgress = 0.5;
            OnSyncEvent(Resources.CloudUploadProjectOper_Init_正在创建项目副本, _totalProgress, _currProgress);
            // Copies the source database into the temp path, and _projectMge then works on that
            // copy.
            _tempDbPath = CreateProjectCopy(_sourceProjectMge.DbFile, _tmpProjectPath);
            _projectMge = new ProjectDbContext(_tempDbPath);

            _projectMge.Open();
            var projectName = _projectMge.PackInfoMge.GetPackName();
            var localProjectIdentify = _projectMge.PackInfoMge.GetPackGuid();
            // An id of 0 means the project has no cloud counterpart yet. It must have both a name
            // and a pack GUID before one can be created.
            if (_projectId == 0)
            {
                if (string.IsNullOrEmpty(localProjectIdentify) || string.IsNullOrEmpty(projectName))
                {
                    Log.PmLogFactory.Instance.Error("上传项目时，项目Id为0，项目标识或项目名为空");
                    throw new SyncException("未取到项目名或者项目标识");
                }
                CreateCloudProject(localProjectIdentify, projectName);
            }
            DropTrigger();
            // The value returned with the lock becomes _tempProjectVersion, which later per-table
            // steps can take as input.
            _tempProjectVersion = GetProjectLock();
            //定时检查锁
            StartHeartMonitor();
        }


        /// <summary>
        /// 创建云端项目（创建项目文件夹）
        /// </summary>
        /// <param name="localPjId">本地项目标识</param>
        /// <param name="projectName">项目名</param>
        private void CreateCloudProject(string localPjId, string projectName)
        {
            var httpHelper = new WebReqBehavior();
            //构建参数
            var param = new ReqEntityAddProject() 
            {
                projectName = projectName,
                localPjId = localPjId
            };
            // Posts the project name and local GUID to the add-project endpoint.
            var respString = httpHelper.Post(ApiConst.HttpPostAddProject, param);
            var resp = JsonHelper.DeserializeObject<ReqRespData<RespEntityAddProject>>(respString);
            // A parsed response with ret == 1 counts as success. In that case the cloud id
            // replaces the 0 id for the rest of this sync.
            if (resp != null && resp.ret == 1)
            {
                _projectId = resp.Content.pjId;
                Log.PmLogFactory.Instance.Info($"上传项目时，添加云端项目，项目Id为{_projectId}");
            }
            else
            {
                Log.PmLogFactory.Instance.Error($"创建云端项目出错，请求返回数据异常：{respString}");
                // Uses the server's msg when the response parsed, and a generic message when
                // deserialization gave null.
                throw new SyncException(resp == null ? "创建云端项目出错" : resp.msg);
            }
        }
    }
}
