/*
 * Records the horizontal direction of a drag, with Unknow as zero.
 */
namespace VeldeVo.SoldierCourse.MainFunction.AdjustBrickLength.View.Module
{
    /// <summary>
    /// 用于记录拖动操作的方向
    /// 左右拖动
    /// </summary>
    public enum MoveDirection
    {
        Unknow,
        left,
        right 
    }
}
