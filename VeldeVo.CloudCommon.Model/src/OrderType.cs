/*
 * Ranks order sizes from Large at 0 down to Small at 3.
 */
namespace VeldeVo.CloudCommon.Model
{
    public enum OrderType
    {
        Large = 0,
        Big = 1,
        Middle = 2,
        Small = 3,
    }
}
