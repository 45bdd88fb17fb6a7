namespace VeldeVo.SoldierCourse.MainFunction.Functions
{
    /// <summary>
    /// 只有这两个类型
    /// </summary>
    public enum MessageContent
    {
        /// <summary>
        /// 大于零
        /// </summary>
        GreaterThanZero,
        /// <summary>
        /// 必须为数字
        /// </summary>
        OnlyNum
    }
}
