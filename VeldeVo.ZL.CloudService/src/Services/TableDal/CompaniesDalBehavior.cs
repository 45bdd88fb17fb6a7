/*
 * Applies the same ITableDal pattern to the companies table through projectMge.CompaniesMge.
 * Writes cast the incoming entity to TableEntityCompanies and copy it into a DbProjectCompanies
 * record, and reads copy database rows back into table entities. JSON replies are checked and
 * rewrapped as a generic ReqResp. The class keeps no fields, so every call depends only on its
 * arguments.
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
    public class CompaniesDalBehavior : TableDalBehavior,ITableDal
    {
        public String Add(IProjectMge projectMge, EntityBase<String> entity)
        {
            // Throws InvalidCastException if the entity is some other table type; the copied
            // DbProjectCompanies is what reaches the manager.
            return projectMge.CompaniesMge.Add(Copier.Copy<TableEntityCompanies, DbProjectCompanies>((TableEntityCompanies)entity));
        }

        public Boolean Exist(IProjectMge projectMge, String id)
        {
            return projectMge.CompaniesMge.RecordExists(id);
        }

        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, String tableName)
        {
            // The two types tell GetUpdateTableData how to build its results; each object is then
            // cast to EntityBase<string>, and a mismatch throws.
            return projectMge.GetUpdateTableData(tableName, typeof(TableEntityCompanies), typeof(TableEntityDelete)).ConvertAll<EntityBase<string>>((m) => (EntityBase<string>)m);
        }

        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // The hand-built lambda m => true has a constant body, so Get receives a filter that
            // accepts every record.
            ParameterExpression pe = Expression.Parameter(typeof(DbProjectCompanies), "m");
            DbProjectCompanies[] items = projectMge.CompaniesMge.Get(Expression.Lambda<Func<DbProjectCompanies, Boolean>>(Expression.Constant(true, typeof(Boolean)), pe));

            List<EntityBase<String>> lt = new List<EntityBase<string>>();
            foreach (DbProjectCompanies item in items)
            {
                lt.Add(Copier.Copy<DbProjectCompanies, TableEntityCompanies>(item));
            }
            return lt;
        }

        public Boolean Del(IProjectMge projectMge, String id)
        {
            return projectMge.CompaniesMge.Delete(id);
        }

        public ReqResp<EntityBase<String>> ResolveData(String json)
        {
            ReqResp<TableEntityCompanies> ret = JsonHelper.DeserializeObject<ReqResp<TableEntityCompanies>>(json);

            // Only ret equal to 1 counts as success; a null parse or any other code logs the JSON
            // and throws SyncException with the server message, or null when parsing failed.
            if (ret == null || ret.ret != 1)
            {
                PmLogFactory.Instance.Error(String.Format("Companies文件数据有误:json={0}",json));
                throw new SyncException(ret?.msg);
            }

            ReqResp<EntityBase<String>> resp = new ReqResp<EntityBase<String>>();
            resp.ret = ret.ret;
            resp.msg = ret.msg;
            resp.content = new ReqRespDataList<EntityBase<string>>();
            resp.content.Pages = ret.content.Pages;
            resp.content.Total = ret.content.Total;
            // List<TableEntityCompanies> is not assignable to List<EntityBase<string>>, so the
            // items are copied into a new list typed on the base class.
            resp.content.DataList = new List<EntityBase<string>>();
            resp.content.DataList.AddRange(ret.content.DataList);

            return resp;
        }

        public Boolean Update(IProjectMge projectMge, EntityBase<String> entity)
        {
            return projectMge.CompaniesMge.Update(Copier.Copy<TableEntityCompanies, DbProjectCompanies>((TableEntityCompanies)entity));
        }

        /// <summary>
        /// Throws InvalidCastException if CompaniesMge does not implement IProjectTrigger;
        /// DropTrigger below relies on the same cast.
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            ((IProjectTrigger)projectMge.CompaniesMge).CreateTrigger();
        }

        public void DropTrigger(IProjectMge projectMge)
        {
            ((IProjectTrigger)projectMge.CompaniesMge).DropTrigger();
        }
    }
}
