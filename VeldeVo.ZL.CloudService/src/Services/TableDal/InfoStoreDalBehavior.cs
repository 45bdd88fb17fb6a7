/*
 * Bridges the info-store table between sync payloads and the project's SQLite store. Writes copy a
 * TableEntityInfoStore into a DbProjectInfoStore before handing it to projectMge.InfoStoreMge, and
 * reads copy each stored row back the other way. ResolveData turns a JSON response into the shared
 * base-typed envelope, so callers can treat this table like any other through ITableDal.
 */
using System.Collections.Generic;
using DeepCopier;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    public class InfoStoreDalBehavior : TableDalBehavior, ITableDal
    {
        /// <summary>
        /// The entity is expected to be a TableEntityInfoStore. The as-cast and Copier produce the
        /// database entity, and the string the store returns is passed straight back.
        /// </summary>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.InfoStoreMge.Add(Copier.Copy<TableEntityInfoStore,DbProjectInfoStore>(entity as TableEntityInfoStore));
        }

        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.InfoStoreMge.RecordExists(id);
        }


        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            return projectMge.GetUpdateTableData(tableName, typeof(TableEntityInfoStore), typeof(TableEntityDelete)).ConvertAll(m => (EntityBase<string>)m);
        }

        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            var mge = projectMge.InfoStoreMge;
            // The always-true predicate selects every stored row, so the result is the whole
            // table, converted one row at a time below.
            var lstDbEntities = mge.Get(m=>true);

            var lstEntities = new List<EntityBase<string>>();

            foreach (var dbEntity in lstDbEntities)
            {
                lstEntities.Add(Copier.Copy<DbProjectInfoStore, TableEntityInfoStore>(dbEntity));
            }

            return lstEntities;
        }

        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.InfoStoreMge.Delete( id);
        }

        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            ReqResp<TableEntityInfoStore> reqEntity;
            reqEntity = JsonHelper.DeserializeObject<ReqResp<TableEntityInfoStore>>(json);
            // A null result (unparseable or empty JSON) or any ret other than 1, such as ret 0,
            // logs the raw JSON and throws. The exception message is null when nothing was
            // deserialized.
            if (reqEntity==null||reqEntity.ret!=1)
            {
                PmLogFactory.Instance.Error(string.Format("解析数据失败【{0}】",json));
                throw new SyncException(reqEntity?.msg);
            }

            var entity = new ReqResp<EntityBase<string>>();
            entity.ret = reqEntity.ret;
            entity.msg = reqEntity.msg;
            entity.content=new ReqRespDataList<EntityBase<string>>();
            entity.content.Pages = reqEntity.content.Pages;
            entity.content.Total = reqEntity.content.Total;
            entity.content.DataList=new List<EntityBase<string>>();
            // List<T> is invariant, so the typed list cannot be assigned directly. Copying through
            // AddRange upcasts each item to EntityBase<string>.
            entity.content.DataList.AddRange(reqEntity.content.DataList);

            return entity;
        }

        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.InfoStoreMge.Update(Copier.Copy<TableEntityInfoStore, DbProjectInfoStore>(entity as TableEntityInfoStore));
        }

        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.InfoStoreMge.CreateTrigger();
        }

        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.InfoStoreMge.DropTrigger();
        }
    }
}
