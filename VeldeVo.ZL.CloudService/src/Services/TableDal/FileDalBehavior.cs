/*
 * Handles the file table, whose delete and existence checks look only at data files on disk. Those
 * files are found through the path that ProjectOper.GetDataPath builds from the project database
 * file, the id and type 1. GetAllData and GetUpdateData read rows from DatasMge and from the file
 * update query. ResolveData unpacks JSON pages of file entities the same way as the attachment
 * table. The trigger methods are empty, so nothing is set up or removed in the database for this
 * table.
 */
using Newtonsoft.Json;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Intf;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.Service;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    /// <summary>
    /// 附件表
    /// </summary>
    public class FileDalBehavior : TableDalBehavior, ITableDal
    {
        #region 定义成员

        /// <summary>
        /// 删除表数据
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Del(IProjectMge projectMge, string id)
        {
            // Type 1 is the fileType that DataAttachDalBehavior.Add skips. Files of that type are
            // deleted here by id alone, without reading any record.
            string path = ProjectOper.GetDataPath(projectMge.DbFile, id, 1);
            if(File.Exists(path))
            {
                File.Delete(path);
            }
            // The result is true whether or not a file was present, so deleting twice also
            // succeeds.
            return true;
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
            string path = ProjectOper.GetDataPath(projectMge.DbFile, id, 1);
            // Here "exists" means a type 1 file is present at that path; no table is queried.
            return File.Exists(path);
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
            // tableName is not used. GetUpdateFileData takes only the entity types for changed
            // rows and deletions, and each result is upcast to the shared entity type.
            return projectMge.GetUpdateFileData(typeof(TableEntityDatas), typeof(TableEntityDelete)).ConvertAll(m => (EntityBase<string>)m);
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
            var dev = projectMge.DatasMge;
            // Every DatasMge row is loaded and copied into a new TableEntityDatas, so the returned
            // entities are separate objects from the stored records.
            var items = dev.Get(m => true);
            List<EntityBase<string>> ents = new List<EntityBase<string>>();
            foreach (var item in items)
            {
                ents.Add(DeepCopier.Copier.Copy<DbProjectDatas, TableEntityDatas>(item));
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
            // The same rule as the attachment table applies. A null parse, or a ret other than 1,
            // logs the raw JSON and throws SyncException with the server message, which is null if
            // nothing parsed.
            if (temp == null || temp.ret != 1)
            {
                PmLogFactory.Instance.Error(string.Format("接收到的数据：{0}", json));
                throw new SyncException(temp?.msg);
            }
            // The page is copied field by field into a generic response. The list entries remain
            // TableEntityFile objects and are only typed as EntityBase<string>.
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
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        /// <param name="projectMge"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DropTrigger(IProjectMge projectMge)
        {
        }

        #endregion

    }
}
