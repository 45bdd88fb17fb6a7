/*
 * Adapts the companies table to the ITableDal contract. Incoming TableEntityComanyItem objects are
 * cast and copied into DbProjectComanyItem records for projectMge.CompanyItemMge, and reads copy
 * records back the other way. ResolveData turns a JSON reply into a generic ReqResp whose list can
 * feed Add or Update. The class keeps no state and works only through the IProjectMge it is given.
 */
using System;
using System.Collections.Generic;

using DeepCopier;

using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using System.Linq.Expressions;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    public class ComanyItemDalBehavior : TableDalBehavior,ITableDal
    {
        public String Add(IProjectMge projectMge, EntityBase<String> entity)
        {
            // The cast throws InvalidCastException unless the entity is a TableEntityComanyItem;
            // the manager's string result is returned unchanged.
            return projectMge.CompanyItemMge.Add(Copier.Copy<TableEntityComanyItem, DbProjectComanyItem>((TableEntityComanyItem)entity));
        }

        public Boolean Exist(IProjectMge projectMge, String id)
        {
            return projectMge.CompanyItemMge.RecordExists(id);
        }

        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, String tableName)
        {
            // Passes the row type and TableEntityDelete to the manager, then casts each returned
            // object; ConvertAll throws if any element is not an EntityBase<string>.
            return projectMge.GetUpdateTableData(tableName, typeof(TableEntityComanyItem), typeof(TableEntityDelete)).ConvertAll<EntityBase<string>>((m) => (EntityBase<string>)m);
        }

        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // Builds the predicate m => true by hand so that Get matches every row.
            ParameterExpression pe = Expression.Parameter(typeof(DbProjectComanyItem), "m");
            DbProjectComanyItem[] items = projectMge.CompanyItemMge.Get(Expression.Lambda<Func<DbProjectComanyItem, Boolean>>(Expression.Constant(true, typeof(Boolean)), pe));

            List<EntityBase<String>> lt = new List<EntityBase<string>>();
            foreach (DbProjectComanyItem item in items)
            {
                lt.Add(Copier.Copy<DbProjectComanyItem, TableEntityComanyItem>(item));
            }
            return lt;
        }

        public Boolean Del(IProjectMge projectMge, String id)
        {
            return projectMge.CompanyItemMge.Delete(id);
        }

        public ReqResp<EntityBase<String>> ResolveData(String json)
        {
            ReqResp<TableEntityComanyItem> ret = JsonHelper.DeserializeObject<ReqResp<TableEntityComanyItem>>(json);

            // A null parse or any ret other than 1 counts as failure: the raw JSON is logged and
            // SyncException gets the server message, or null if nothing parsed.
            if (ret == null || ret.ret != 1)
            {
                PmLogFactory.Instance.Error(String.Format("ComanyItem文件数据有误:json={0}",json));
                throw new SyncException(ret?.msg);
            }

            ReqResp<EntityBase<String>> resp = new ReqResp<EntityBase<String>>();
            resp.ret = ret.ret;
            resp.msg = ret.msg;
            resp.content = new ReqRespDataList<EntityBase<string>>();
            resp.content.Pages = ret.content.Pages;
            resp.content.Total = ret.content.Total;
            // A new list is needed because List<TableEntityComanyItem> cannot be assigned to
            // List<EntityBase<string>>; AddRange upcasts each item.
            resp.content.DataList = new List<EntityBase<string>>();
            resp.content.DataList.AddRange(ret.content.DataList);

            return resp;
        }

        public Boolean Update(IProjectMge projectMge, EntityBase<String> entity)
        {
            return projectMge.CompanyItemMge.Update(Copier.Copy<TableEntityComanyItem, DbProjectComanyItem>((TableEntityComanyItem)entity));
        }

        /// <summary>
        /// Throws InvalidCastException if the manager does not implement IProjectTrigger.
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            ((IProjectTrigger)projectMge.CompanyItemMge).CreateTrigger();
        }

        public void DropTrigger(IProjectMge projectMge)
        {
            ((IProjectTrigger)projectMge.CompanyItemMge).DropTrigger();
        }
    }
}
