/*
 * Two laying modes with Chinese identifiers; 自动 is the zero default.
 */
namespace VeldeVo.SoldierCourse.MainFunction.Functions.SoldierCourse
{
    public enum Modes
    {
        自动,
        平铺
    }
}
