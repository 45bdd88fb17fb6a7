using VeldeVo.ZL.Entity.Entities.Template;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// Template pack information.
    /// </summary>
    public interface IPackInfo : ITableOperationBase<int, DbTemplatePackInfo>
    {
    }
}
