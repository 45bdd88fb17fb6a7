/*
 * Exposes the string-keyed DbProjectExample set through DbOperationBase, which does the data
 * access; the IProjectTrigger methods pass fixed SQL text to the one-argument CreateTrigger and
 * DropTrigger overloads.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public class ProjectExampleMge : DbOperationBase<string, DbProjectExample>, IProjectExampleMge, ITableOperationBase<string, DbProjectExample>, IProjectTrigger
    {
        public ProjectExampleMge(IQueryable<DbProjectExample> example, DbContext context) : base(example, context)
        {
        }

        public void CreateTrigger()
        {
            CreateTrigger("");
        }

        public void DropTrigger()
        {
            DropTrigger("");
        }
    }
}
