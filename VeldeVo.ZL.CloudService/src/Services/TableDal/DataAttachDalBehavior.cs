/*
 * Maps the sync interface onto attachment records held in DataAttachMge, each paired with a data
 * file on disk. Add accepts only file entities whose fileType is not 1 and turns them into
 * records. Del removes the disk file located from the record before removing the record itself.
 * GetAllData and GetUpdateData return records as generic entities, and ResolveData unpacks a JSON
 * page of file entities. Update reports success without doing anything, and the trigger methods
 * hand off to DataAttachMge.
 */
using Aliyun.OSS;
using Newtonsoft.Json;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    /// <summary>
    /// 采样表
    /// </summary>
    public class DataAttachDalBehavior : TableDalBehavior, ITableDal
    {
        #region 成员

        /// <summary>
        /// 添加表数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            TableEntityFile file = entity as TableEntityFile;
            // Entities of other types, and files with fileType 1, are skipped and yield an empty
            // string, so the caller gets no id back for them.
            if (file != null && file.fileType != 1)
            {
                DbProjectDataAttach model = new DbProjectDataAttach();
                model.AttachType = file.fileType;
                model.Id = file.localFileId;
                // The local id must contain at least one underscore, because the segment after the
                // first underscore becomes DataId: "p_d42_x" gives "d42". With no underscore,
                // arrays[1] throws IndexOutOfRangeException.
                var arrays = file.localFileId.Split(new[] { "_" }, StringSplitOptions.None);
                model.DataId = arrays[1];
                // The timestamp is local time, written as sortable 24-hour text.
                model.UpdateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Whatever DataAttachMge.Add returns is passed straight back to the caller.
                return projectMge.DataAttachMge.Add(model);
            }
            return string.Empty;
        }

        /// <summary>
        /// 采样不需要修改
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            // Storage is never touched, so callers see every update to this table as applied.
            return true;
        }

        /// <summary>
        /// 删除表数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Del(IProjectMge projectMge, string id)
        {
            // The record is read first because its DataId and AttachType are needed to locate the
            // file. Once the record is deleted, the path can no longer be built.
            var attach = projectMge.DataAttachMge.Get(id);
            if (attach != null)
            {
                string path = ProjectOper.GetDataPath(projectMge.DbFile, attach.DataId, attach.AttachType);
                // A missing file is not an error, and the record is still deleted.
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                return projectMge.DataAttachMge.Delete(id);

            }
            // For an unknown id, nothing on disk or in the table is touched.
            return false;
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Exist(IProjectMge projectMge, string id)
        {
            return projectMge.DataAttachMge.RecordExists(id);
        }

        /// <summary>
        /// 获取修改的数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName)
        {
            // Changed rows for tableName are fetched with TableEntityDataAttach and
            // TableEntityDelete as the entity types. Each result is then upcast so every table
            // hands back the same list type.
            return projectMge.GetUpdateTableData(tableName, typeof(TableEntityDataAttach), typeof(TableEntityDelete)).ConvertAll(m => (EntityBase<string>)m);
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName)
        {
            var dev = projectMge.DataAttachMge;
            // A predicate that is always true loads every attachment record. Each record is copied
            // into a new TableEntityDataAttach, so the returned entities are separate objects from
            // the stored records.
            var items = dev.Get(m => true);
            List<EntityBase<string>> ents = new List<EntityBase<string>>();
            foreach (var item in items)
            {
                ents.Add(DeepCopier.Copier.Copy<DbProjectDataAttach, TableEntityDataAttach>(item));
            }
            return ents;
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReqResp<EntityBase<string>> ResolveData(string json)
        {
            var temp = JsonHelper.DeserializeObject<ReqResp<TableEntityFile>>(json);
            // A null parse, or any ret other than 1, counts as failure. In that case the raw JSON
            // is logged, and SyncException carries the server message, or null when nothing
            // parsed.
            if (temp == null || temp.ret != 1)
            {
                PmLogFactory.Instance.Error(string.Format("接收到的数据：{0}", json));
                throw new SyncException(temp?.msg);
            }
            // The typed page is rebuilt as a generic one with the same ret, msg, Pages and Total.
            // The file entities are added as they are, so DataList still holds TableEntityFile
            // objects.
            var ret = new ReqResp<EntityBase<string>>();
            ret.ret = temp.ret;
            ret.msg = temp.msg;
            ret.content = new ReqRespDataList<EntityBase<string>>();
            ret.content.Pages = temp.content.Pages;
            ret.content.Total = temp.content.Total;
            ret.content.DataList = new List<EntityBase<string>>();
            ret.content.DataList.AddRange(temp.content.DataList);
            return ret;
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        /// <param name="projectMge"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateTrigger(IProjectMge projectMge)
        {
            // Trigger creation and removal are left entirely to DataAttachMge.
            projectMge.DataAttachMge.CreateTrigger();
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        /// <param name="projectMge"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DropTrigger(IProjectMge projectMge)
        {
            projectMge.DataAttachMge.DropTrigger();
        }

        #endregion
    }
}
