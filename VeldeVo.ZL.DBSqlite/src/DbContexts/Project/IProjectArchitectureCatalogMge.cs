using System.Collections.Generic;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Model catalog of the project.
    /// </summary>
    public interface IProjectArchitectureCatalogMge : ITableOperationBase<string, DbProjectArchitectureCatalog>, IProjectTrigger
    {
        /// <summary>
        /// Every catalog row of the project.
        /// </summary>
        List<DbProjectArchitectureCatalog> GetAllArchitectureCatalog();
    }
}
