using VeldeVo.ZL.Cell.WinCell.Base;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 汇总表格的数据
    /// </summary>
    public class SummaryCellData
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id;

        /// <summary>
        /// 对应的表格
        /// </summary>
        public IPMCell PMCell;

        /// <summary>
        /// 表格的载体
        /// </summary>
        public VeldeVo.ZL.GARTEREL.Pack.CellPack CellPack;

        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 节点路径
        /// </summary>
        public string Path;

        /// <summary>
        /// 节点Id
        /// </summary>
        public string DataId;

        /// <summary>
        /// 0-创建 1-导入 2-复写 3-业务更新
        /// </summary>
        public int DataUpdateType;

        /// <summary>
        /// 工程Id
        /// </summary>
        public string ProjectId;
    }
}
