using System;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.CloudService.Services.TableDal
{
    /// <summary>
    /// Base of the table handlers: the ITableDal members a table does not support. Only tree tables
    /// look records up by id or parent, and the file table keeps no rows of its own.
    /// </summary>
    public abstract class TableDalBehavior
    {
        public string Add(IProjectMge projectMge, EntityBase<string> entity)
        {
            throw new NotSupportedException();
        }

        public bool Update(IProjectMge projectMge, EntityBase<string> entity)
        {
            throw new NotSupportedException();
        }

        public EntityBase<string> Get(IProjectMge projectMge, string id)
        {
            throw new NotSupportedException();
        }

        public string GetParentId(IProjectMge projectMge, string id)
        {
            throw new NotSupportedException();
        }
    }
}
