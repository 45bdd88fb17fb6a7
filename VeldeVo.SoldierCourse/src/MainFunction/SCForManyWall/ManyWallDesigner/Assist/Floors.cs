/*
 * Tags a floor as odd or even, with Unknow as the default.
 */
namespace VeldeVo.SoldierCourse.MainFunction.SCForManyWall.ManyWallDesigner.Assist
{
    /// <summary>
    /// 区分层数的奇偶state
    /// </summary>
    public enum Floors
    {
        Unknow,
        Odd,
        Even
    }
}
