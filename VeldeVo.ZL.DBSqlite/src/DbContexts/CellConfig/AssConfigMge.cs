/*
 * Reads auxiliary judgement config rows through the shared operation base, using the queryable and
 * context that the owning database context passes in. Rows are found by integer key, and the
 * highest stored key can be read.
 */
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Implement;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 辅助判断配置操作类
    /// </summary>
    public class AssConfigMge : DbOperationBase<int, DbAssConfig>, IAssConfigMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="datas">数据列表</param>
        /// <param name="context">数据操作实例</param>
        public AssConfigMge(IQueryable<DbAssConfig> datas, DbContext context) : base(datas, context)
        {

        }

        public DbAssConfig GetById(int Id)
        {
            // Returns null when no row has this Id.
            return this._Entities.FirstOrDefault(p => p.Id == Id);
        }

        public int GetMaxId()
        {
            // The Count guard keeps Max away from an empty table, where Max over a non-nullable
            // int would throw. An empty table therefore yields 0.
            if (this._Entities.Count() > 0)
            {

                return this._Entities.Max(p => p.Id);
            }
            return 0;
        }
    }
}
