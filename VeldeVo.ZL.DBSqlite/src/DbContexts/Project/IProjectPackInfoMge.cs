using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Pack info for the project, used to tell cloud projects from local ones.
    /// </summary>
    public interface IProjectPackInfoMge : ITableOperationBase<string, DbProjectPackInfo>, IProjectTrigger
    {
        bool IsCloudProject();

        /// <summary>
        /// Version of the template pack the project was built from.
        /// </summary>
        int GetPackVersion();

        string GetPackGuid();

        string GetPackName();

        /// <summary>
        /// The pack info row, or null when the table is empty.
        /// </summary>
        DbProjectPackInfo GetFirstPackInfo();
    }
}
