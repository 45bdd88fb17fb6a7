/*
 * Gives DbTemplateInfoStore records, with a String first type argument, the DbOperationBase
 * operations behind IInfoStore; only a pass-through constructor is declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System;
    using global::System.Data.Entity;
    using global::System.Linq;
    using VeldeVo.ZL.Entity.Entities.Template;

    public class InfoStoreMge : DbOperationBase<String, DbTemplateInfoStore>, IInfoStore
    {
        public InfoStoreMge(IQueryable<DbTemplateInfoStore> infoStore, DbContext context) : base(infoStore, context)
        {
        }
    }
}
