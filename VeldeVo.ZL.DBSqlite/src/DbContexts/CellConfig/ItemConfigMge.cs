/*
 * Reads cell program config rows through the shared operation base, using the queryable and
 * context from the owning database context. Rows are found by item name, and the highest stored
 * key can be read.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Implement;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 单元格程序配置操作类
    /// </summary>
    public class ItemConfigMge : DbOperationBase<int, DbItemConfig>, IItemConfigMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="datas">数据列表</param>
        /// <param name="context">数据操作实例</param>
        public ItemConfigMge(IQueryable<DbItemConfig> datas, DbContext context) : base(datas, context)
        {

        }

        public DbItemConfig GetByItemName(string itemName)
        {
            // Matches the name exactly and returns null if no row has it. If several rows share
            // the name, no order is given, so which one is returned is not fixed.
            return this._Entities.FirstOrDefault(p => p.ItemName == itemName);
        }

        public int GetMaxId()
        {
            // Guards Max against an empty table, where it would throw. An empty table returns 0
            // instead.
            if (this._Entities.Count() > 0)
            {
                return this._Entities.Max(p => p.Id);
            }
            return 0;
        }
    }
}
