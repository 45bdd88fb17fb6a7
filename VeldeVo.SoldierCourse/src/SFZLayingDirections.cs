namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 顺砖摆放的方向 单向 外八字 内八字
    /// </summary>
    public enum SFZLayingDirections
    {
        /// <summary>
        /// Members mirror Direction in the same order, values 0, 1 and 2.
        /// </summary>
        OneWay,
        ToeOut,
        ToeIn
    }
}
