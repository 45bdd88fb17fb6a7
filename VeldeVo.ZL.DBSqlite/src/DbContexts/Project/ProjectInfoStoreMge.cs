/*
 * Manages string-keyed DbProjectInfoStore rows through DbOperationBase and adds a lookup of the
 * highest OrderId among the children of one parent; the trigger methods forward fixed SQL to the
 * one-argument overloads.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public class ProjectInfoStoreMge : DbOperationBase<string, DbProjectInfoStore>, IProjectInfoStoreMge, ITableOperationBase<string, DbProjectInfoStore>, IProjectTrigger
    {
        public ProjectInfoStoreMge(IQueryable<DbProjectInfoStore> infoStores, DbContext context) : base(infoStores, context)
        {
        }

        public int GetMaxOrderId(string parentId)
        {
            // The count runs first because Max over no rows yields a null that cannot become a
            // non-nullable result and throws; a parent with no children gives 0, while children
            // with OrderId 2 and 5 give 5.
            if (_Entities.Count(m => m.ParentId == parentId) > 0)
            {
                return _Entities.Where(m => m.ParentId == parentId).Max(m => m.OrderId);
            }
            else
            {
                return 0;
            }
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
