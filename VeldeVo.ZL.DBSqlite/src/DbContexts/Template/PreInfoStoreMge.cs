/*
 * Gives DbTemplatePreInfoStore records, with a String first type argument, the DbOperationBase
 * operations behind IPreInfoStore; only a pass-through constructor is declared.
 */
namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    using global::System.Data.Entity;
    using global::System.Linq;
    using VeldeVo.ZL.Entity.Entities.Template;
    using global::System;
    public class PreInfoStoreMge : DbOperationBase<String, DbTemplatePreInfoStore>, IPreInfoStore
    {
        public PreInfoStoreMge(IQueryable<DbTemplatePreInfoStore> preInfoStore, DbContext context) : base(preInfoStore, context)
        {
        }
    }
}
