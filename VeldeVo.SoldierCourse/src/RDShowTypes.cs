/*
 * Two display types; Purchased is zero, so it is the default.
 */
namespace VeldeVo.SoldierCourse
{
    public enum RDShowTypes
    {
        Purchased,
        MasonryQuantity
    }
}
