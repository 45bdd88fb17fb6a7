/*
 * Wraps the template pack table through the shared operation base, using the queryable and context
 * from the owning database context. It returns all rows and creates or drops one trigger through
 * the base operations.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Implement;
using BlockHelper = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 云工程包 数据操作类
    /// </summary>
    public class ProjectTemplatePacksMge : DbOperationBase<string, DbProjectTemplatePacks>, IProjectTemplatePacksMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="templatePacks"></param>
        /// <param name="context"></param>
        public ProjectTemplatePacksMge(IQueryable<DbProjectTemplatePacks> templatePacks, DbContext context) : base(templatePacks, context)
        {
        }


        public int GetMaxTemplatePackId()
        {
            return 0;
        }

        public DbProjectTemplatePacks[] GetModels()
        {
            // The always-true predicate returns every row, in whatever order the query yields.
            return Get(p => true);
        }

        public void CreateTrigger()
        {
            // Uses a different helper value from the pack info trigger and the same one as
            // DropTrigger below, so the pair targets one trigger.
            CreateTrigger(BlockHelper.ol99ukmDA(63224));
        }

        public void DropTrigger()
        {
            DropTrigger(BlockHelper.ol99ukmDA(63224));
        }
    }
}
