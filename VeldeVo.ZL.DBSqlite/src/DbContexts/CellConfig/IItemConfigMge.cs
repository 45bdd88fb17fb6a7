/*
 * Declares the int-keyed operations on DbItemConfig rows: the shared base set plus lookup by item
 * name and the largest id.
 */
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.DBSqlite.DbContexts.CellConfig
{
    /// <summary>
    /// 检测项配置
    /// </summary>
    public interface IItemConfigMge : ITableOperationBase<int, DbItemConfig>
    {

        DbItemConfig GetByItemName(string itemName);

        /// <summary>
        /// 获取最大的id
        /// </summary>
        /// <returns></returns>
        int GetMaxId();
    }
}
