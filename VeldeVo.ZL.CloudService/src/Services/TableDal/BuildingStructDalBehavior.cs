/*
 * Adapts the building-structure table of a project database to the ITableDal interface. Each
 * method takes the project manager, uses its BuildingStructMge and forwards the call. Entities are
 * converted with Copier.Copy between TableEntityBuildingStruct, the sync-side type, and
 * DbProjectBuildingStruct, the database type: Add and Update convert inbound, and GetAllData
 * converts outbound. ResolveData turns a paged JSON reply from the network into the base-typed
 * ReqResp shape that callers expect through ITableDal, and throws SyncException when the reply is
 * missing or not successful. Trigger creation and removal go to the manager unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using DeepCopier;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Linq.Expressions;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    /// <summary>
    /// Declares no fields; every method works only through the projectMge argument it is given.
    /// </summary>
    public class BuildingStructDalBehavior : TableDalBehavior, ITableDal
    {
        public BuildingStructDalBehavior() : base()
        {

        }

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="entity">实体</param>
        /// <returns>添加成功返回字符串，否则返回null</returns>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            // The cast throws InvalidCastException if entity is not a TableEntityBuildingStruct;
            // the copied DbProjectBuildingStruct is what reaches the manager, and its string
            // result is returned as is.
            return projectMge.BuildingStructMge.Add(Copier.Copy<TableEntityBuildingStruct, DbProjectBuildingStruct>(
                (TableEntityBuildingStruct) entity));
        }

        /// <summary>
        /// 判断id是否存在
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="id">主键id</param>
        /// <returns>true存在，false不存在</returns>
        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.BuildingStructMge.RecordExists(id);
        }

        /// <summary>
        /// 获取父节点
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="id">主键id</param>
        /// <returns>若有返回父节点id，没有返回null</returns>
        public string GetParentId(IProjectMge projectMge, string id)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// 获取更新数据的集合
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="tableName">表名</param>
        /// <returns>更新数据列表</returns>
        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // Passes the row type and the TableEntityDelete type to the manager, then casts every
            // returned object to EntityBase<string>; an element not deriving from it makes
            // ConvertAll throw InvalidCastException.
            return projectMge.GetUpdateTableData(tableName, typeof(TableEntityBuildingStruct), typeof(TableEntityDelete))
                .ConvertAll(new Converter<object, EntityBase<string>>(m => (EntityBase<string>) m));
        }

        /// <summary>
        /// 获取所有数据的集合
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="tableName">表名</param>
        /// <returns>所有数据列表</returns>
        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            var ret = new List<EntityBase<string>>();
            // The predicate m => true matches every row, so the whole table is read with no
            // filter.
            var delData = projectMge.BuildingStructMge.Get(m => true);
            foreach (var row in delData)
            {
                // Each database row is copied into a new TableEntityBuildingStruct; an empty table
                // yields an empty list rather than null.
                ret.Add(Copier.Copy<DbProjectBuildingStruct, TableEntityBuildingStruct>(row));
            }
            return ret;
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="id">主键id</param>
        /// <returns>删除成功返回true，否则返回false</returns>
        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.BuildingStructMge.Delete(id);
        }

        /// <summary>
        /// 获取记录
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="id">主键id</param>
        /// <returns>成功返回记录实体，否则返回null</returns>
        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// 解析网络传过来分页的json数据
        /// </summary>
        /// <param name="json">json数据</param>
        /// <returns>解析成功返回ReqResp实体，否则抛出SyncException异常</returns>
        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            ReqResp<TableEntityBuildingStruct> data = JsonHelper.DeserializeObject<ReqResp<TableEntityBuildingStruct>>(json);
            // A null result and any ret other than Success are both failures; the raw JSON goes
            // into the log so the rejected reply can be inspected.
            if (data == null || data.ret != (int) ReqResultState.Success)
            {
                PmLogFactory.Instance.Error(string.Format("同步建筑结构类型错误：status !=1 {0}", json));
                // data?.msg avoids dereferencing null, so a null reply still raises SyncException,
                // with a null message.
                throw new SyncException(data?.msg);
            }

            // A new response object is needed because generic classes are not covariant: a
            // ReqResp<TableEntityBuildingStruct> cannot be returned as
            // ReqResp<EntityBase<string>>.
            ReqResp<EntityBase<string>> ret = new ReqResp<EntityBase<string>>();
            ret.ret = data.ret;
            ret.msg = data.msg;
            ret.content = new ReqRespDataList<EntityBase<string>>();
            ret.content.Pages = data.content.Pages;
            ret.content.Total = data.content.Total;
            ret.content.DataList = new List<EntityBase<string>>();
            // AddRange takes the derived-type list through IEnumerable<T> covariance; the same
            // entity objects are referenced, not copied.
            ret.content.DataList.AddRange(data.content.DataList);
            return ret;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        /// <param name="entity">实体</param>
        /// <returns>更新成功返回true，失败返回false</returns>
        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Same cast and copy as Add, so a wrong entity type throws before the manager is
            // called; the manager's bool is returned unchanged.
            return projectMge.BuildingStructMge.Update(Copier.Copy<TableEntityBuildingStruct, DbProjectBuildingStruct>(
                (TableEntityBuildingStruct) entity));
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.BuildingStructMge.CreateTrigger();
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        /// <param name="projectMge">工程数据库管理器</param>
        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.BuildingStructMge.DropTrigger();
        }
    }
}
