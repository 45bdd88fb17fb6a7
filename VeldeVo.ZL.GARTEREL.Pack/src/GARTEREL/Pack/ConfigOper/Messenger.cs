/*
 * Declares classes that only hold settable properties and have no logic of their own, so every
 * value is filled in and read by other code. CreateLearningDataMessage groups a cell pack with a
 * learning-library node id and a delayed-load flag.
 */
using VeldeVo.ZL.DBSqlite.DbContexts.Project;

namespace VeldeVo.ZL.GARTEREL.Pack.ConfigOper
{
    /// <summary>
    /// Groups the capacity content text with the cell pack, data id, trait id and project manager
    /// it refers to.
    /// </summary>
    public class CapacitySamplingOperMessage
    {
        public string CapacityContent { get; set; }
        public CellPack cellPack { get; set; }
        public string DataId { get; set; }
        public int TraitId { get; set; }
        public IProjectMge ProjectMge { get; set; }
    }


    /// <summary>
    /// Pairs a configuration name with its content string.
    /// </summary>
    public class CellDataConfig
    {
        public string ConfigName { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// Wraps a single CellSign position value.
    /// </summary>
    public class CellPosition
    {
        public Cell.WinCell.Base.CellSign Pos { get; set; }
    }


    /// <summary>
    /// 生成学习库消息实体
    /// </summary>
    public class CreateLearningDataMessage
    {
        /// <summary>
        /// 创建学习库时是否是载入学习库事件
        /// </summary>
        public bool IsDelayedLoad { get; set; }

        /// <summary>
        /// 电芯箱数据
        /// </summary>
        public CellPack PMCellPack { get; set; }

        /// <summary>
        /// 学习库节点Id
        /// </summary>
        public string NodeId { get; set; }
    }
}
