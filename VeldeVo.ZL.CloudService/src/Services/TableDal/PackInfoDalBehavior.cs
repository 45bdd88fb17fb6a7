/*
 * Connects the pack-info table's sync-layer TableEntityPackInfo objects with the project
 * database's DbProjectPackInfo records, reached through IProjectMge.PackInfoMge. Add and Update
 * convert an incoming entity into a database record with Copier before storing it. GetAllData
 * converts stored records back the same way. ResolveData turns a raw server JSON reply into a
 * ReqResp whose items are typed as EntityBase<string>, the item type used across ITableDal
 * members. GetParentId and Get throw NotSupportedException for this table.
 */
using DeepCopier;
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
    /// <summary>
    /// 包装信息表操作操作
    /// </summary>
    public class PackInfoDalBehavior : TableDalBehavior, ITableDal
    {
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            // The as-cast yields null instead of throwing when entity belongs to another table's
            // type, so callers must pass a TableEntityPackInfo here.
            var tmpEntity = Copier.Copy<TableEntityPackInfo, DbProjectPackInfo>(entity as TableEntityPackInfo);
            return projectMge.PackInfoMge.Add(tmpEntity);
        }
        /// <summary>
        /// 判断记录是否存在
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.PackInfoMge.RecordExists(id);
        }

        /// <summary>
        /// 获取父实体Id
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetParentId(IProjectMge projectMge, string id)
        {
            // This table offers no parent lookup, so any caller that walks parent ids must not
            // send pack-info rows through this method.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 获取需要更新的数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // The hard cast throws InvalidCastException unless GetUpdateTableData returns exactly
            // a List<object>; the table name and both entity types are passed through to it.
            var tmpList = (List<object>)projectMge.GetUpdateTableData(tableName, typeof(TableEntityPackInfo), typeof(TableEntityDelete));
            // ConvertAll casts every element, so an item that is not an EntityBase<string> throws
            // InvalidCastException.
            return tmpList.ConvertAll<EntityBase<string>>(m => (EntityBase<string>)m);
        }
        /// <summary>
        /// 获取所有表数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            // The always-true predicate selects every record; the tableName argument plays no part
            // in this method.
            var tmpRecordArray = projectMge.PackInfoMge.Get(m => true);
            var tmpList = new List<EntityBase<string>>();
            foreach (var tmpRecord in tmpRecordArray)
                tmpList.Add(Copier.Copy<DbProjectPackInfo, TableEntityPackInfo>(tmpRecord));
            return tmpList;
        }
        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Del(IProjectMge projectMge, string id)
        {
            return projectMge.PackInfoMge.Delete(id);
        }
        /// <summary>
        /// 获取信息
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            // Single-record lookup is not available for this table; callers must use GetAllData or
            // Exist instead.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var resp = Common.JsonHelper.DeserializeObject<ReqResp<TableEntityPackInfo>>(json);

            // Only ret equal to 1 counts as success; a null deserialization result or any other
            // code, for example 0, takes the error branch.
            if (resp == null || resp.ret != 1)
            {
                PmLogFactory.Instance.Error(string.Format("findSyncPackInfo解析返回结果失败：\\n{0}", json));
                // resp?.msg keeps a null resp from raising NullReferenceException here, so the
                // exception then carries a null message.
                throw new Common.SyncException(resp?.msg);
            }
            // The reply is rebuilt with EntityBase<string> items because
            // ReqResp<TableEntityPackInfo> cannot be used where ReqResp<EntityBase<string>> is
            // expected; ret, msg, Pages and Total carry over unchanged.
            var content = new ReqResp<EntityBase<string>>();
            content.ret = resp.ret;
            content.msg = resp.msg;
            content.content = new ReqRespDataList<EntityBase<string>>();
            content.content.Pages = resp.content.Pages;
            content.content.Total = resp.content.Total;
            content.content.DataList = new List<EntityBase<string>>();
            // AddRange takes the typed list through IEnumerable covariance, so the same entity
            // objects go into the new list.
            content.content.DataList.AddRange(resp.content.DataList);

            return content;
        }
        /// <summary>
        /// 更新表数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Same conversion as Add; a non-TableEntityPackInfo argument becomes null through the
            // as-cast before reaching Copier.
            var tmpEntity = Copier.Copy<TableEntityPackInfo, DbProjectPackInfo>(entity as TableEntityPackInfo);
            return projectMge.PackInfoMge.Update(tmpEntity);
        }
        /// <summary>
        /// 创建触发器
        /// </summary>
        /// <param name="projectMge"></param>
        public void CreateTrigger(IProjectMge projectMge)
        {
            projectMge.PackInfoMge.CreateTrigger();
        }
        /// <summary>
        /// 删除触发器
        /// </summary>
        /// <param name="projectMge"></param>
        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.PackInfoMge.DropTrigger();
        }
    }
}
