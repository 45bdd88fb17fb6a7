/*
 * Two bricking modes; the first listed member has value zero.
 */
namespace VeldeVo.SoldierCourse
{
    public enum BrickingMode
    {
        S,
        D
    }
}
