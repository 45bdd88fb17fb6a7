namespace VeldeVo.SoldierCourse.MainFunction.Functions.SCForManyWall.Layout
{
    /// <summary>
    /// 维度 长 宽 高度
    /// 有可能要对角线排布
    /// </summary>
    public enum Dimensionality
    {
        /// <summary>
        /// Members carry values 0, 1 and 2 in this order, so reordering changes any stored or cast
        /// value.
        /// </summary>
        Length,
        Width,
        Hetght
    }
}
