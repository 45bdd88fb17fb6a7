/*
 * Fetches the project's full attachment list from the cloud and then downloads the files.
 * GetRemoteData first clears the shared CloudProjectOper.RemoteDataAttachFileList and then pages
 * through "pj.attach.list" with the inherited RepeatWebReq. The callback returns true on the last
 * page and returns false after advancing the page number. Each file entity is marked as an add.
 * Entities with fileType 1 go into _needUpdateDataList, and all other types go only into the
 * shared list. UpdateLocalData then builds the URL queue from _needUpdateDataList and runs the URL
 * lookup and download tasks. GetRemoteData must therefore run before UpdateLocalData.
 */
using Newtonsoft.Json;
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
using VeldeVo.ZL.Service.Configuration;
using System;
using System.Linq;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 文件表示下载全部状态
    /// </summary>
    public class FileDownloadAllState : FileSyncStateBase, ISyncState
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public FileDownloadAllState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }

        /// <summary>
        /// 获取远程数据
        /// </summary>
        public void GetRemoteData()
        {
            // The list is cleared first so that entries gathered by an earlier run do not carry
            // over into this one.
            CloudProjectOper.RemoteDataAttachFileList.Clear();
            ReqEntityGetFileList req = new ReqEntityGetFileList();
            req.pjId = _projectId;
            req.pageNum = 1;//获取第1页
            req.pageSize = REQ_DATA_RECORD_NUM;

            RepeatWebReq<ReqEntityGetFileList>("pj.attach.list", req, (postRet, req1) =>
               {
                   ReqResp<EntityBase<string>> resp = _tableDal.ResolveData(postRet);
                   if (resp == null || resp.ret != 1)//出错啦
                   {
                       PmLogFactory.Instance.Error($"webapi返回数据:{postRet}");
                       throw new SyncException($"同步包解析失败,[{resp?.msg}]");
                   }

                   resp.content.DataList.ForEach(x =>
                   {
                       // Entries that are not TableEntityFile are skipped without any message.
                       if (x is TableEntityFile tef)
                       {
                           // A single file entry without a fileUuid aborts the whole download with
                           // a SyncException, even if earlier pages were already gathered.
                           if (string.IsNullOrEmpty(tef.fileUuid))//文件在云端不存在
                           {
                               PmLogFactory.Instance.Debug($"文件不存在fileKey={tef.fileKey}, fileId={tef.localFileId}");
                               throw new SyncException($"同步包解析失败,[{"附件与实际不符!"}]");
                           }

                           ((ITableEntity)tef).OptType = OptType.Add;
                           if (tef.fileType == 1)//图片直接存储，其它类型的待会获得地址后再下载.
                           {
                               _needUpdateDataList.Add(tef);//此处下载到的一定是新增的数据
                           }
                           else
                           {
                               // Files that are not images never reach this state's download
                               // queue; they are kept only in the shared list.
                               CloudProjectOper.RemoteDataAttachFileList.Add(tef);
                           }
                       }
                   });

                   if (resp.content.DataList.Count < REQ_DATA_RECORD_NUM)//不足一个分页的数据量，说明已经全部返回了。
                   {
                       return true;
                   }

                   // Advances the page on the request object handed to the callback, then returns
                   // false so another round is requested.
                   req1.pageNum++;
                   return false;
               });

            // Listing the files counts for 5 progress units once all pages have been read.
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
            // The queue must be built before the URL task starts. The 5 and 90 passed below,
            // together with the 5 added in GetRemoteData, add up to 100.
            CreateGetFileUrlQueue(_needUpdateDataList);
            StartGetFileUrlTask(5);
            StartDownloadFileTask(90);//附件可能多一些，故不分阶段了。
        }

        /// <summary>
        /// 更新远程数据
        /// </summary>
        public void UpdateRemoteData()
        {

        }

    }
}
