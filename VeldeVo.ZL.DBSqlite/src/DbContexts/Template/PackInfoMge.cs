/*
 * Serves DbTemplatePackInfo records through DbOperationBase with an int first type argument for
 * IPackInfo; only the constructor is declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using VeldeVo.ZL.Entity.Entities.Template;

    public class PackInfoMge : DbOperationBase<int, DbTemplatePackInfo>, IPackInfo
    {
        public PackInfoMge(IQueryable<DbTemplatePackInfo> packInfo, DbContext context) : base(packInfo, context)
        {
        }
    }
}
