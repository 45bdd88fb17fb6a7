/*
 * Applies cloud-side changes to attachments. GetRemoteData takes the change list from the
 * inherited GetRemoteFileUpdateData, keeps only file entities in _needUpdateDataList, and adds 5
 * to progress. UpdateLocalData first deletes the local rows of entries marked Del and then queues
 * the whole list for URL lookup and download. Unlike FileDownloadAllState, each entry keeps the
 * OptType it came with instead of being forced to Add.
 */
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.TableDal;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Library.Http;
using VeldeVo.ZL.Service.Configuration;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 文件表示只下载
    /// </summary>
    public class FileOnlyDownloadState : FileSyncStateBase, ISyncState
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public FileOnlyDownloadState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }
        /// <summary>
        /// 获取远程数据
        /// </summary>
        public void GetRemoteData()
        {
            List<EntityBase<string>> updateDataList = GetRemoteFileUpdateData();
            updateDataList.ForEach(x =>
            {
                // Entities that are not TableEntityFile are dropped here and are never seen by
                // UpdateLocalData.
                if(x is TableEntityFile tef)
                    _needUpdateDataList.Add(x);
            });

            _currProgress += 5;
            OnPackEvent(_totalProgress, _currProgress);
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
        /// 更换本地数据
        /// </summary>
        public void UpdateLocalData()
        {
            //先删除远程数据变为空的文件绑定信息(如.pm文件的附件都删除了，那么.pm文件要删除附件绑定信息)
            foreach (EntityBase<string> x in _needUpdateDataList)
            {
                if (x is TableEntityFile tef && tef.OptType == OptType.Del)//已删除的文件绑定要删除本地数据
                {
                    // The local row is found by the entry's localFileId, not by its cloud key.
                    _tableDal.Del(_projectMge, tef.localFileId);//删除(避免后面的操作转换和拆包产生错误)
                }
            }

            // The list passed here still contains the Del entries whose rows were removed above.
            // The 5 and 90, plus the 5 from GetRemoteData, add up to 100.
            CreateGetFileUrlQueue(_needUpdateDataList);
            StartGetFileUrlTask(5);
            StartDownloadFileTask(90);
        }

        /// <summary>
        /// 更新远程数据
        /// </summary>
        public void UpdateRemoteData()
        {

        }
    }
}
