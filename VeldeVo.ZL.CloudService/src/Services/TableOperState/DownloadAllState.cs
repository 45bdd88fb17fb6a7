/*
 * Downloads every row of one table from the cloud, page by page, and writes each page into local
 * storage as soon as it arrives. GetRemoteData builds a list request for the project and table and
 * posts it through WebReqBehavior. It parses the reply with the inherited table DAL, marks every
 * returned row as an add, and hands the batch to the inherited PerformUpdateLocalData before it
 * asks for the next page. The other ISyncState steps are empty, so all the work of this state
 * happens inside GetRemoteData.
 */
using System;
using System.Linq;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.CloudService.Services.TableDal;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Core.Log;


namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    /// <summary>
    /// 低层表示表全部下载
    /// </summary>
    public class DownloadAllState : SyncStateBase, ISyncState
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="operRange"></param>
        /// <param name="projectMge"></param>
        /// <param name="projectId"></param>
        /// <param name="tempProjectVersion"></param>
        public DownloadAllState(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion)
            : base(operRange, projectMge, projectId, tempProjectVersion)
        {

        }
        /// <summary>
        /// 获取远程数据
        /// </summary>
        public void GetRemoteData()
        {
            ReqEntityGetTableList req = new ReqEntityGetTableList();
            req.pjId = _projectId;
            req.tableId = _operRange.TableId;
            // Paging starts at 1, and the loop below ends only when a page comes back shorter than
            // GET_DATA_RECORD_NUM. For example, with a page size of 500 and 1200 rows, pages 1 and
            // 2 return 500 each and page 3 returns 200, which ends the loop.
            req.pageNum = 1;//获取第1页
            req.pageSize = GET_DATA_RECORD_NUM;

            WebReqBehavior webObj = new WebReqBehavior();
            while (true)
            {
                string postRet = webObj.Post<ReqEntityGetTableList>("pj.tb.list", req);
                // Only the raw reply for this one table name is written to the debug log.
                if (_operRange.TableName == "TB_HOST_PARAM_DIET")
                {
                    PmLogFactory.Instance.Debug(postRet);
                }
                ReqResp<EntityBase<string>> resp = _tableDal.ResolveData(postRet);
                // A null parse result or a ret other than 1 logs the raw reply and aborts the
                // download. Rows from earlier pages have already been written locally and stay
                // there.
                if (resp == null || resp.ret != 1)
                {
                    PmLogFactory.Instance.Error($"webapi返回数据:{postRet}");
                    throw new SyncException($"同步包解析失败,[{resp?.msg}]");
                }

                if (resp.content.DataList.Count > 0)
                {
                    // The shared list is cleared for each page, so PerformUpdateLocalData only
                    // sees the rows of the current page.
                    _needUpdateDataList.Clear();
                    resp.content.DataList.ForEach(x =>
                    {
                        ((ITableEntity)x).OptType = OptType.Add;
                        _needUpdateDataList.Add(x);
                    });

                    PerformUpdateLocalData();//取出一部分数据后，直接更新，提高性能。
                }

                // When the row total is an exact multiple of the page size, one extra request
                // returns zero rows. The Count > 0 check above skips the local update for that
                // empty page, and this check then ends the loop.
                if (resp.content.DataList.Count < GET_DATA_RECORD_NUM)
                {
                    break;//不足一个分页的数据量，说明已经全部返回了。
                }

                req.pageNum++;
            }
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

        }

        /// <summary>
        /// 更新远程数据
        /// </summary>
        public void UpdateRemoteData()
        {

        }
    }
}
