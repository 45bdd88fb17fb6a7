using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Attachments of project data.
    /// </summary>
    public interface IProjectDataAttachMge : ITableOperationBase<string, DbProjectDataAttach>, IProjectTrigger
    {
    }
}
