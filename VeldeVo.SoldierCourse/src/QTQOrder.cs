namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 窗上一下一顺序 上一下二
    /// </summary>
    public enum QTQOrder
    {
        /// <summary>
        /// IsBottomToTop is value 0 and so the default order.
        /// </summary>
        IsBottomToTop,
        IsTopToBottom
    }
}
