/*
 * Returns the first child node under a parent whose TypeId matches the requested type, by
 * filtering the children that GetCldTreeNodes returns.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Linq;
using System.Runtime.CompilerServices;
namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbProjectTreeNode GetFirstTreeNodeByTypeAndParentId(string parentId, int typeId)
        {
            // The result is null when GetCldTreeNodes returns null, and the default value when no
            // child has a matching TypeId.
            return GetCldTreeNodes(parentId)?.FirstOrDefault(a => a.TypeId == typeId);
        }
    }
}
