/*
 * Adapts the architecture parts table to the ITableDal contract in the same way as the catalog
 * table. Writes copy TableEntityArchitectureParts into DbProjectArchitectureParts and pass them to
 * projectMge.ArchitecturePartsMge, while reads copy stored rows back into the wire type.
 * ResolveData checks the server reply and rewraps its rows as EntityBase<string>. Get and
 * GetParentId throw NotSupportedException.
 */
using DeepCopier;
using Newtonsoft.Json;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.DBOperater.StorageInfos.Table;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    public class ArchitecturePartsDalBehavior : TableDalBehavior, VeldeVo.ZL.CloudService.Intf.ITableDal
    {
        /// <summary>
        /// The entity is copied into a DbProjectArchitectureParts, and the manager's Add supplies
        /// the returned string.
        /// </summary>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.ArchitecturePartsMge.Add(entity.Copy<TableEntityArchitectureParts, DbProjectArchitectureParts>());
        }

        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.ArchitecturePartsMge.RecordExists(id);
        }

        /// <summary>
        /// There are no parent lookups for this table, so every call throws.
        /// </summary>
        public string GetParentId(IProjectMge projectMge, string id)
        {
            throw new NotSupportedException();
        }

        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // Rows are typed as TableEntityArchitectureParts, or as TableEntityDelete, and come
            // back as plain objects.
            List<object> tableDatas = projectMge.GetUpdateTableData(tableName, typeof(TableEntityArchitectureParts), typeof(TableEntityDelete));
            // The cast to EntityBase<string> throws InvalidCastException if any element has
            // another type.
            return tableDatas.ConvertAll(m => (EntityBase<string>)m);
        }

        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // tableName is ignored. m => true loads every stored row, and each row is copied into
            // a new TableEntityArchitectureParts.
            var list = new List<EntityBase<string>>();
            var dbEntities = projectMge.ArchitecturePartsMge.Get(m => true);
            foreach (var dbEntity in dbEntities)
            {
                list.Add(dbEntity.Copy<DbProjectArchitectureParts, TableEntityArchitectureParts>());
            }

            return list;
        }

        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.ArchitecturePartsMge.Delete(id);
        }

        /// <summary>
        /// Single-record reads are not supported here.
        /// </summary>
        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            throw new NotSupportedException();
        }

        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var serverData = JsonHelper.DeserializeObject<ReqResp<TableEntityArchitectureParts>>(json);

            // A null result or any ret other than 1 is logged with the raw JSON and thrown as
            // SyncException, whose message is the server msg, or null when parsing gave nothing.
            if (serverData == null || serverData.ret != 1)
            {
                // 如果格式不正确时
                PmLogFactory.Instance.Error(string.Format("服务端返回数据格式不对：{0}", json));
                throw new SyncException(serverData?.msg);
            }
            var serverRespModel = new ReqResp<EntityBase<string>>();//列表数据体
            serverRespModel.ret = serverData.ret;
            serverRespModel.msg = serverData.msg;
            serverRespModel.content = new ReqRespDataList<EntityBase<string>>();
            serverRespModel.content.Pages = serverData.content.Pages;
            serverRespModel.content.Total = serverData.content.Total;
            serverRespModel.content.DataList = new List<EntityBase<string>>();
            // The typed rows are added by reference through IEnumerable covariance, so the page
            // counts and rows match the server reply.
            serverRespModel.content.DataList.AddRange(serverData.content.DataList);

            return serverRespModel;
        }

        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Converts as Add does, then returns the manager's Update result.
            return projectMge.ArchitecturePartsMge.Update(entity.Copy<TableEntityArchitectureParts, DbProjectArchitectureParts>());
        }

        /// <summary>
        /// Trigger creation and removal are delegated unchanged to the parts manager.
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.ArchitecturePartsMge.CreateTrigger();
        }

        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.ArchitecturePartsMge.DropTrigger();
        }
    }
}
