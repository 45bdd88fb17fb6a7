/*
 * Adapts the project's datas table to the ITableDal contract by forwarding each call to
 * projectMge.DatasMge. Records move between the TableEntityDatas type used at this layer and the
 * DbProjectDatas type stored by the manager through DeepCopier's Copy extension, in both
 * directions. ResolveData turns a JSON reply into a response typed on EntityBase<string>, and the
 * trigger methods pass straight through to the manager.
 */
using DeepCopier;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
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
    public class DatasDalBehavior : TableDalBehavior, ITableDal
    {
        /// <summary>
        /// 添加记录
        /// </summary>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            // The cast throws InvalidCastException if the entity is any other EntityBase<string>
            // subtype; the converted DbProjectDatas is what DatasMge stores, and its string result
            // is returned unchanged.
            return projectMge.DatasMge.Add(((TableEntityDatas)entity).Copy<TableEntityDatas, DbProjectDatas>());
        }

        /// <summary>
        /// 是否存在记录
        /// </summary>
        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.DatasMge.RecordExists(id);
        }

        /// <summary>
        /// 得到父节点ID
        /// </summary>
        public string GetParentId(IProjectMge projectMge, string id)
        {
            // Parent lookup is not offered for this table, so callers must expect
            // NotSupportedException here.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 获得所有更新数据
        /// </summary>
        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // The manager is given the row type and the delete-record type, and its result is cast
            // to List<object>; ConvertAll then casts each element to EntityBase<string>, which
            // throws InvalidCastException for any element that is not one.
            return ((List<object>)projectMge.GetUpdateTableData(tableName, typeof(TableEntityDatas), typeof(TableEntityDelete))).ConvertAll(m => (EntityBase<string>)m);
        }


        /// <summary>
        /// 获得所有记录数据
        /// </summary>
        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // The always-true predicate selects every row held by DatasMge.
            var rs = projectMge.DatasMge.Get(m => true);
            List<EntityBase<string>> list = new List<EntityBase<string>>();
            foreach (var item in rs)
            {
                // Each row is converted back to TableEntityDatas, the same type that Add and
                // Update cast incoming entities to.
                list.Add(item.Copy<DbProjectDatas, TableEntityDatas>());
            }
            return list;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.DatasMge.Delete(id);

        }

        /// <summary>
        /// 得到一条记录
        /// </summary>
        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            // Single-record retrieval throws NotSupportedException for this table.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var rs = JsonHelper.DeserializeObject<ReqResp<TableEntityDatas>>(json);
            // A null result or any ret other than 1 counts as failure: the raw JSON is logged and
            // SyncException carries the reply's msg, or null when nothing was deserialized.
            if (rs == null || rs.ret != 1)
            {
                PmLogFactory.Instance.Error(string.Format("数据解析失败。源数据='{0}'", json));
                throw new SyncException(rs?.msg);
            }
            // A new response is built because ReqResp<TableEntityDatas> cannot be assigned to
            // ReqResp<EntityBase<string>>. For example, a reply with ret 1 and three records
            // yields a response with the same ret, msg, Pages and Total and a DataList holding
            // those three objects.
            ReqResp<EntityBase<string>> resp = new ReqResp<EntityBase<string>>();
            resp.ret = rs.ret;
            resp.msg = rs.msg;
            resp.content = new ReqRespDataList<EntityBase<string>>();
            resp.content.Pages = rs.content.Pages;
            resp.content.Total = rs.content.Total;
            resp.content.DataList = new List<EntityBase<string>>();
            resp.content.DataList.AddRange(rs.content.DataList);
            return resp;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Uses the same cast and conversion as Add; the manager's bool result is returned as
            // is.
            return projectMge.DatasMge.Update(((TableEntityDatas)entity).Copy<TableEntityDatas, DbProjectDatas>());
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.DatasMge.CreateTrigger();
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.DatasMge.DropTrigger();
        }


    }
}
