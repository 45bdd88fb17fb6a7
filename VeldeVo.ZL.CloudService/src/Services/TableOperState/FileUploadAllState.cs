/*
 * Uploads every row of the file table as a new record. GetLocalData reads all rows, forces each
 * one to Add and queues it. UpdateRemoteData converts that list into upload requests and runs the
 * inherited pre-upload and upload tasks. The remote, merge and local-update phases do nothing
 * here, so GetLocalData must run before UpdateRemoteData or the upload list stays empty.
 */
using System.Collections.Generic;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.CloudService.Model.TableEntity;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 文件全部上传同步状态实体
    /// </summary>
    public class FileUploadAllState : FileSyncStateBase, ISyncState
    {
        public FileUploadAllState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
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
            // Reads from the fixed table name FileTable rather than _operRange.TableName, and
            // takes all rows, not only the changed ones.
            List<EntityBase<string>> localData = this._tableDal.GetAllData(_projectMge, "FileTable");
            // Each row's OptType is overwritten with Add on the entity itself before it is queued,
            // whatever its stored state.
            localData.ForEach(x => 
            {
                ((ITableEntity)x).OptType = (int)TableEntityOptType.Add;
                this._needUploadDataList.Add(x); 
            });

            // Assigns rather than adds, so any earlier progress value is replaced by 2.
            _currProgress = 2;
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
            // Uses the same sequence as the two-way file state: convert, create the pre-upload
            // queue, start the pre-upload task, then start the upload task, each with its own
            // integer argument.
            List<ReqEntityUploadFileInfo> reqEntityUploadFileInfoList = DataFileConvertToReqEntityUploadFileInfos(this._needUploadDataList);
            this.CreatePreUploadFileQueue(reqEntityUploadFileInfoList, 10);

            this.StartPreUploadFileTask(5);

            this.StartUploadFileTask(85);
        }
    }
}
