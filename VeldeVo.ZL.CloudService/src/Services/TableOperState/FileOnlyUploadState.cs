/*
 * Uploads the locally changed rows of a file table. GetLocalData reads the table's pending rows
 * through _tableDal.GetUpdateData into _needUploadDataList. UpdateRemoteData converts those rows
 * into upload request entities, queues them for pre-upload, and then runs the pre-upload task
 * followed by the upload task. The other steps are empty, so GetLocalData must run before
 * UpdateRemoteData.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.TableDal;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Library.Http;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 文件表只上传状态
    /// </summary>
    public class FileOnlyUploadState : FileSyncStateBase, ISyncState
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public FileOnlyUploadState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }
        /// <summary>
        /// 获取远程数据
        /// </summary>
        public void GetRemoteData()
        {
            
        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        public void GetLocalData()
        {
            List<EntityBase<string>> list = _tableDal.GetUpdateData(_projectMge, _operRange.TableName);
            // An empty list is only logged as an error and nothing is thrown, so UpdateRemoteData
            // still runs, with nothing to send.
            if (list.Count == 0)
            {
                PmLogFactory.Instance.Error($"表:{_operRange.TableName}无待上传文件，但上传却触发啦，请检查!");
            }
            // AddRange appends to the list rather than replacing it, so calling this twice would
            // queue the same rows twice.
            _needUploadDataList.AddRange(list);
        }

        /// <summary>
        /// 合并数据
        /// </summary>
        public void MergeData()
        {

        }

        /// <summary>
        /// 更换本地数据
        /// </summary>
        public void UpdateLocalData()
        {
            
        }

        /// <summary>
        /// 更新远程数据
        /// </summary>
        public void UpdateRemoteData()
        {
            List<ReqEntityUploadFileInfo> reqList = DataFileConvertToReqEntityUploadFileInfos(_needUploadDataList);
            // The progress shares 15, 1 and 84 add up to 100.
            CreatePreUploadFileQueue(reqList, 15);
            StartPreUploadFileTask(1);
            StartUploadFileTask(84);
        }
    }
}
