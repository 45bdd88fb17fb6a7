namespace VeldeVo.SoldierCourse.MainFunction.SCForManyWall.ManyWallDesigner.Model
{
    /// <summary>
    /// 砖是在上层？ 是下层？
    /// </summary>
    public enum UpOrDown
    {
        /// <summary>
        /// Unknow is value 0, so an unset brick is neither up nor down.
        /// </summary>
        Unknow,
        Up,
        Down
    }
}
