/*
 * Turn direction for the angle; ToRight is zero, so it is the default.
 */
namespace VeldeVo.SoldierCourse.MainFunction.Functions.SoldierCourse.SCForManyWall.Layout.SFZLayoutFunc.Layout.TriangleBrick
{
    /// <summary>
    /// 鸭脚的转向有两种
    /// </summary>
    public enum SFZAngleDirection
    {
        ToRight,
        ToLeft
    }
}
