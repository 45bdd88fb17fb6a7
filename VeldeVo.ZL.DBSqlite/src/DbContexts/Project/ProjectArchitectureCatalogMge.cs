using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程结构目录管理类
    /// </summary>
    public class ProjectArchitectureCatalogMge : DbOperationBase<string, DbProjectArchitectureCatalog>, IProjectArchitectureCatalogMge
    {
        /// <summary>
        /// Holds the same queryable that is passed to the base class, so both query the same set.
        /// </summary>
        private IQueryable<DbProjectArchitectureCatalog> _entity;
        /// <summary>
        /// 工程结构目录管理类
        /// </summary>
        /// <param name="entities">工程结构目录</param>
        /// <param name="context">上下文</param>
        public ProjectArchitectureCatalogMge(IQueryable<DbProjectArchitectureCatalog> entities, global::System.Data.Entity.DbContext context) : base(entities, context) { _entity = entities; }

        /// <summary>
        /// 获取当前数据库中项目目录的所有数据。
        /// </summary>
        /// <returns></returns>
        public List<DbProjectArchitectureCatalog> GetAllArchitectureCatalog()
        {
            // Runs a query over the whole table on every call and returns a fresh list; later
            // changes to the list do not write back.
            return _entity.ToList();
        }

        /// <summary>
        /// 创建触发器
        /// </summary>
        public void CreateTrigger()
        {
            // The trigger is created for the entity's mapped table (TableName).
            base.CreateTrigger(TableName);
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        public void DropTrigger()
        {
            // Must use the same name as CreateTrigger so that the drop finds the trigger that was
            // created.
            base.DropTrigger(TableName);
        }
    }
}
