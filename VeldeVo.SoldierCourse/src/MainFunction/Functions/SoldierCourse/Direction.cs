/*
 * Three laying direction values with Chinese identifiers; 单向 is the default.
 */
namespace VeldeVo.SoldierCourse.MainFunction.Functions.SoldierCourse
{
    public enum  Direction
    {
        单向,
        外八字,
        内八字
    }
}
