using DeepCopier;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    /// <summary>
    /// Table handler for the node tree. It maps between the sync entity TableEntityNodes and the
    /// stored DbProjectNodes; as a tree table it also answers single records and parent ids.
    /// </summary>
    public class NodesDalBehavior : TableDalBehavior, ITableDal
    {
        /// <summary>
        /// 添加记录
        /// </summary>
        public new string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.NodesMge.Add(((TableEntityNodes)entity).Copy<TableEntityNodes, DbProjectNodes>());
        }

        /// <summary>
        /// 是否存在记录
        /// </summary>
        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.NodesMge.RecordExists(id);
        }

        /// <summary>
        /// 得到父节点ID
        /// </summary>
        public new string GetParentId(IProjectMge projectMge, string id)
        {
            return projectMge.NodesMge.GetParentId(id);
        }

        /// <summary>
        /// 获得所有更新数据
        /// </summary>
        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            return projectMge.GetUpdateTableData(tableName, typeof(TableEntityNodes), typeof(TableEntityDelete)).ConvertAll(m => (EntityBase<string>)m);
        }

        /// <summary>
        /// 获得所有记录数据
        /// </summary>
        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            var list = new List<EntityBase<string>>();
            foreach (var item in projectMge.NodesMge.Get(m => true))
            {
                list.Add(item.Copy<DbProjectNodes, TableEntityNodes>());
            }
            return list;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.NodesMge.Delete(id);
        }

        /// <summary>
        /// 得到一条记录
        /// </summary>
        public new EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            var node = projectMge.NodesMge.Get(id);
            return node == null ? null : node.Copy<DbProjectNodes, TableEntityNodes>();
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var rs = JsonHelper.DeserializeObject<ReqResp<TableEntityNodes>>(json);
            if (rs == null || rs.ret != 1)
            {
                PmLogFactory.Instance.Error(string.Format("数据解析失败。源数据='{0}'", json));
                throw new SyncException(rs?.msg);
            }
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
        public new bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            return projectMge.NodesMge.Update(((TableEntityNodes)entity).Copy<TableEntityNodes, DbProjectNodes>());
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.NodesMge.CreateTrigger();
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.NodesMge.DropTrigger();
        }
    }
}
