/*
 * Finds DbPreConfig rows by item name and reports the highest Id. Both lookups query the entity
 * set that the base class holds over the given queryable and context.
 */
using System;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    public class PreConfigMge : DbOperationBase<int, DbPreConfig>, IPreConfigMge
    {
        public PreConfigMge(IQueryable<DbPreConfig> datas, global::System.Data.Entity.DbContext context) : base(datas, context) { }

        public DbPreConfig GetByItemName(string itemName)
        {
            return this._Entities.FirstOrDefault(a => a.ItemName == itemName);
        }

        public int GetMaxId()
        {
            // With no rows, this returns 0 without calling Max. A missing name in GetByItemName
            // likewise yields null.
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
