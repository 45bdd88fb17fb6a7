/*
 * Declares per-table data access for entities keyed by string ids. It covers create, read, update,
 * delete and existence checks, a parent-id lookup and bulk reads by table name. It also covers
 * parsing JSON into a response wrapper and creating and dropping triggers.
 */
namespace VeldeVo.ZL.CloudService.Intf
{
    using global::VeldeVo.ZL.CloudService.Model.RespEntity;
    using global::VeldeVo.ZL.CloudService.Model.TableEntity;
    using global::VeldeVo.ZL.DBSqlite.DbContexts.Project;
    using global::VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
    using System.Collections.Generic;

    public interface ITableDal
    {
        string Add(IProjectMge projectMge, EntityBase<string> entity);

        bool Update(IProjectMge projectMge, EntityBase<string> entity);

        bool Del(IProjectMge projectMge, string id);

        EntityBase<string> Get(IProjectMge projectMge, string id);

        bool Exist(IProjectMge projectMge, string id);

        string GetParentId(IProjectMge projectMge, string id);

        List<EntityBase<string>> GetUpdateData(IProjectMge projectMge, string tableName);

        List<EntityBase<string>> GetAllData(IProjectMge projectMge, string tableName);

        /// <summary>
        /// ResolveData alone takes no project manager, so it works only from the JSON text it is
        /// given.
        /// </summary>
        ReqResp<EntityBase<string>> ResolveData(string json);

        void CreateTrigger(IProjectMge projectMge);

        void DropTrigger(IProjectMge projectMge);
    }
    
}
