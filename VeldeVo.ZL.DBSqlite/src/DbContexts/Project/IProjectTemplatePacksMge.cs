using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Template packs used by the project, keyed by string.
    /// </summary>
    public interface IProjectTemplatePacksMge : ITableOperationBase<string, DbProjectTemplatePacks>, IProjectTrigger
    {
        /// <summary>
        /// Highest numeric pack id, for allocating the next one.
        /// </summary>
        int GetMaxTemplatePackId();

        /// <summary>
        /// All template packs of the project.
        /// </summary>
        DbProjectTemplatePacks[] GetModels();
    }
}
