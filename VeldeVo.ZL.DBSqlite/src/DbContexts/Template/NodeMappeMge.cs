/*
 * Serves DbTemplateNodeMappe records through DbOperationBase with an int first type argument for
 * INodeMappe; only the constructor is declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using VeldeVo.ZL.Entity.Entities.Template;

    public class NodeMappeMge : DbOperationBase<int, DbTemplateNodeMappe>, INodeMappe
    {
        public NodeMappeMge(IQueryable<DbTemplateNodeMappe> nodeMappe, DbContext context) : base(nodeMappe, context)
        {
        }
    }
}
