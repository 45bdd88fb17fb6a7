/*
 * Connects the project tree table to the ITableDal contract, with every supported operation
 * delegated to projectMge.ProjectTreeMge. Entities arrive as TableEntityProjectTree and are
 * converted with DeepCopier's Copy into DbProjectProjectTree before storage. Stored rows are
 * converted back before being returned as EntityBase<string>. ResolveData validates and re-types a
 * JSON reply, while GetParentId and Get are not supported and throw.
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
    public class ProjectTreeDalBehavior : TableDalBehavior, ITableDal
    {
        /// <summary>
        /// 添加记录
        /// </summary>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Any entity that is not a TableEntityProjectTree makes the cast throw
            // InvalidCastException; the id string from ProjectTreeMge.Add is handed back to the
            // caller.
            return projectMge.ProjectTreeMge.Add(((TableEntityProjectTree)entity).Copy<TableEntityProjectTree, DbProjectProjectTree>());
        }

        /// <summary>
        /// 是否存在记录
        /// </summary>
        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.ProjectTreeMge.RecordExists(id);
        }

        /// <summary>
        /// 得到父节点ID
        /// </summary>
        public string GetParentId(IProjectMge projectMge, string id)
        {
            // Even though this table holds tree nodes, parent lookup is not provided here and
            // always throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 获得所有更新数据
        /// </summary>
        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // The row type and the delete-record type tell GetUpdateTableData what to build; the
            // result must really be a List<object>, and every element must be an
            // EntityBase<string>, or the casts throw.
            return ((List<object>)projectMge.GetUpdateTableData(tableName, typeof(TableEntityProjectTree), typeof(TableEntityDelete))).ConvertAll(m => (EntityBase<string>)m);
        }


        /// <summary>
        /// 获得所有记录数据
        /// </summary>
        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // Reads all tree rows, since the predicate accepts everything.
            var rs = projectMge.ProjectTreeMge.Get(m => true);
            List<EntityBase<string>> list = new List<EntityBase<string>>();
            foreach (var item in rs)
            {
                // Converting each row to TableEntityProjectTree keeps returned data in the form
                // Add and Update expect.
                list.Add(item.Copy<DbProjectProjectTree, TableEntityProjectTree>());
            }
            return list;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public bool Del(IProjectMge projectMge, string id)
        {
            // Returns ProjectTreeMge's bool result for the delete unchanged.
            return projectMge.ProjectTreeMge.Delete(id);

        }

        /// <summary>
        /// 得到一条记录
        /// </summary>
        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            // No single-node fetch exists for this table; the call throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var rs = JsonHelper.DeserializeObject<ReqResp<TableEntityProjectTree>>(json);
            // Rejects a null deserialization or a ret other than 1, for example ret 0, by logging
            // the source JSON and throwing SyncException with msg, which is null if rs itself is
            // null.
            if (rs == null || rs.ret != 1)
            {
                PmLogFactory.Instance.Error(string.Format("数据解析失败。源数据='{0}'", json));
                throw new SyncException(rs?.msg);
            }
            // Re-wraps the reply because a generic class typed on TableEntityProjectTree is not
            // assignable to one typed on EntityBase<string>; paging values are copied and the
            // parsed nodes are added as they are.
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
            // Mirrors Add: cast, convert to DbProjectProjectTree, and pass the manager's bool
            // through.
            return projectMge.ProjectTreeMge.Update(((TableEntityProjectTree)entity).Copy<TableEntityProjectTree,DbProjectProjectTree>());
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            // Trigger handling is left entirely to ProjectTreeMge.
            projectMge.ProjectTreeMge.CreateTrigger();
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.ProjectTreeMge.DropTrigger();
        }


    }
}
