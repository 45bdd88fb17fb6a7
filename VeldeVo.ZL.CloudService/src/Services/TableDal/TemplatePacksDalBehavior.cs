/*
 * Does the same bridging for template packs. Each write copies a TableEntityTemplatePacks into a
 * DbProjectTemplatePacks for projectMge.TemplatePacksMge, and reads map stored rows back into
 * table entities. Trigger calls go straight to that manager. With ResolveData producing a
 * base-typed response envelope, sync code can drive this table through the common ITableDal
 * interface.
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
    public class TemplatePacksDalBehavior : TableDalBehavior, ITableDal
    {
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.TemplatePacksMge.Add(Copier.Copy<TableEntityTemplatePacks, DbProjectTemplatePacks>(entity as TableEntityTemplatePacks));
        }

        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.TemplatePacksMge.RecordExists(id);
        }


        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // Both the template-pack entity type and TableEntityDelete are handed to the manager.
            // Every item it returns is cast to EntityBase<string>, and that cast throws for any
            // item not derived from it.
            return projectMge.GetUpdateTableData(tableName,
                typeof(TableEntityTemplatePacks),typeof(TableEntityDelete)).ConvertAll(m=>(EntityBase<string>)m);
        }

        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            var mge = projectMge.TemplatePacksMge;
            var lstDbEntities = mge.Get(m=>true);

            var lstEntities = new List<EntityBase<string>>();

            foreach (var dbEntity in lstDbEntities)
            {
                // Each row is deep-copied rather than cast, because the database and table entity
                // types are distinct classes. An empty table yields an empty list.
                lstEntities.Add(Copier.Copy<DbProjectTemplatePacks, TableEntityTemplatePacks>(dbEntity));
            }

            return lstEntities;
        }

        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.TemplatePacksMge.Delete(id);
        }

        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            ReqResp<TableEntityTemplatePacks> reqEntity;
            reqEntity = JsonHelper.DeserializeObject<ReqResp<TableEntityTemplatePacks>>(json);
            // Only ret equal to 1 counts as success. A null deserialization or any other code is
            // logged with the full JSON and raised as a SyncException carrying the server message,
            // if any.
            if (reqEntity == null || reqEntity.ret != 1)
            {
                PmLogFactory.Instance.Error( string.Format("解析数据失败【{0}】", json));
                throw new SyncException(reqEntity?.msg);
            }

            var entity = new ReqResp<EntityBase<string>>();
            entity.ret = reqEntity.ret;
            entity.msg = reqEntity.msg;
            entity.content = new ReqRespDataList<EntityBase<string>>();
            entity.content.Pages = reqEntity.content.Pages;
            entity.content.Total = reqEntity.content.Total;
            entity.content.DataList = new List<EntityBase<string>>();
            // Pages and Total carry over unchanged. Items are re-added into a base-typed list
            // because the typed list cannot be reassigned across generic types.
            entity.content.DataList.AddRange(reqEntity.content.DataList);

            return entity;
        }

        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // The as-cast yields null for any entity that is not a template pack. The copied
            // database entity goes to the manager, whose bool result is returned.
            return projectMge.TemplatePacksMge.Update(Copier.Copy<TableEntityTemplatePacks, DbProjectTemplatePacks>(entity as TableEntityTemplatePacks));
        }

        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.TemplatePacksMge.CreateTrigger();
        }

        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.TemplatePacksMge.DropTrigger();
        }
    }
}
