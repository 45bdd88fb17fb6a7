/*
 * Wraps the int-keyed DbProjectExampleMappe set on top of DbOperationBase, which does the data
 * access; the parameterless trigger methods required by IProjectTrigger pass fixed SQL text to the
 * one-argument CreateTrigger and DropTrigger overloads.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public class ProjectExampleMappeMge : DbOperationBase<int, DbProjectExampleMappe>, IProjectExampleMappeMge, ITableOperationBase<int, DbProjectExampleMappe>, IProjectTrigger
    {
        public ProjectExampleMappeMge(IQueryable<DbProjectExampleMappe> exampleMappe, DbContext context) : base(exampleMappe, context)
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
