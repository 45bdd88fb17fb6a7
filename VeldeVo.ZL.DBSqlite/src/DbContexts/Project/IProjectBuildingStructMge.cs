/*
 * Declares the string-keyed DbProjectBuildingStruct operations with trigger calls, plus one lookup
 * by template id and pack guid.
 */
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public interface IProjectBuildingStructMge : ITableOperationBase<string, DbProjectBuildingStruct>, IProjectTrigger
    {
        DbProjectBuildingStruct GetProjectBuildingStruct(string templateId, string packGuid);
    }
}
