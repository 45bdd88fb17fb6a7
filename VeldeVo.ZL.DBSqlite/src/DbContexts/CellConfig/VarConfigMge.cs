/*
 * Finds DbVarConfig rows by Id and reports the highest Id. Both lookups query the entity set that
 * the base class builds from the given queryable and context.
 */
using System;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    public class VarConfigMge : DbOperationBase<int, DbVarConfig>, IVarConfigMge
    {
        public VarConfigMge(IQueryable<DbVarConfig> datas, global::System.Data.Entity.DbContext context) : base(datas, context) { }

        public DbVarConfig GetById(int Id)
        {
            return this._Entities.FirstOrDefault(a => a.Id == Id);
        }

        public int GetMaxId()
        {
            // An empty set returns 0 here, so Max is only called over one or more rows.
            if (this._Entities.Count() > 0)
            {
                return this._Entities.Max(a => a.Id);
            }
            else
            {
                return 0;
            }
        }
    }
}
