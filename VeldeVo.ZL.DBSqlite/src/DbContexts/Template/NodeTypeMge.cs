/*
 * Serves DbTemplateNodeType records through DbOperationBase with an int first type argument for
 * INodeType; only the constructor is declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using VeldeVo.ZL.Entity.Entities.Template;

    public class NodeTypeMge : DbOperationBase<int, DbTemplateNodeType>, INodeType
    {
        public NodeTypeMge(IQueryable<DbTemplateNodeType> nodeType, DbContext context) : base(nodeType, context)
        {
        }
    }
}
