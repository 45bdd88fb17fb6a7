using VeldeVo.ZL.GARTEREL.Pack;

namespace VeldeVo.ZL.Bussiness.Message
{
    /// <summary>
    /// 共享单元格操作消息
    /// </summary>
    public class ShareCellOperMessage
    {
        /// <summary>
        /// 共享单元格操作
        /// </summary>
        public ICellOper ShareCellOper { get; set; }
    }
}
