/*
 * Adapts the architecture catalog table to the ITableDal contract, so sync code can handle it like
 * other tables. Local calls convert between the wire type TableEntityArchitectureCatalog and the
 * stored DbProjectArchitectureCatalog with DeepCopier's Copy, then hand the result to
 * projectMge.ArchitectureCatalogMge. Server JSON goes through ResolveData, which rebuilds the
 * reply as a list of EntityBase<string>. Single-record and parent lookups are not supported and
 * throw.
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
using VeldeVo.ZL.Entity.Servers;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    public class ArchitectureCatalogDalBehavior : TableDalBehavior, VeldeVo.ZL.CloudService.Intf.ITableDal
    {

        /// <summary>
        /// Copies the incoming entity into a DbProjectArchitectureCatalog before storing it, and
        /// returns whatever string the manager's Add yields.
        /// </summary>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.ArchitectureCatalogMge.Add(entity.Copy<TableEntityArchitectureCatalog, DbProjectArchitectureCatalog>());
        }

        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.ArchitectureCatalogMge.RecordExists(id);
        }

        /// <summary>
        /// This table does not support parent lookups, so any call here throws
        /// NotSupportedException.
        /// </summary>
        public string GetParentId(IProjectMge projectMge, string id)
        {
            throw new NotSupportedException();
        }

        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // Changed rows are read as TableEntityArchitectureCatalog, or as TableEntityDelete,
            // and come back as plain objects.
            List<object> tableDatas = projectMge.GetUpdateTableData(tableName, typeof(TableEntityArchitectureCatalog), typeof(TableEntityDelete));
            // Each object is cast to EntityBase<string>; an element of any other type would throw
            // InvalidCastException here.
            return tableDatas.ConvertAll(m => (EntityBase<string>)m );
        }

        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // tableName is not used; the predicate m => true selects every row, and an empty table
            // yields an empty list.
            var list = new List<EntityBase<string>>();
            var dbEntities = projectMge.ArchitectureCatalogMge.Get(m => true);
            foreach (var dbEntity in dbEntities)
            {
                list.Add(dbEntity.Copy<DbProjectArchitectureCatalog, TableEntityArchitectureCatalog>());
            }

            return list;
        }

        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.ArchitectureCatalogMge.Delete(id);
        }

        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            throw new NotSupportedException();
        }

        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var serverData = JsonHelper.DeserializeObject<ReqResp<TableEntityArchitectureCatalog>>(json);

            // Only ret == 1 counts as success. Any other value, or JSON that deserializes to null,
            // is logged with the raw text and raised as SyncException carrying the server msg,
            // which is null when nothing was parsed.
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
            // AddRange takes the typed list through IEnumerable covariance, so the same row
            // objects are added by reference.
            serverRespModel.content.DataList.AddRange(serverData.content.DataList);

            return serverRespModel;
        }

        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Uses the same conversion as Add, then reports the manager's Update result.
            return projectMge.ArchitectureCatalogMge.Update(entity.Copy<TableEntityArchitectureCatalog, DbProjectArchitectureCatalog>());
        }

        /// <summary>
        /// Trigger creation and removal are passed straight through to the catalog manager.
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.ArchitectureCatalogMge.CreateTrigger();
        }

        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.ArchitectureCatalogMge.DropTrigger();
        }
    }
}
