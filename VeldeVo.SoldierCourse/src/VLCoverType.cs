/*
 * Three cover relations: disjoint, intersect and contain; Disjoint is the zero default.
 */
namespace VeldeVo.SoldierCourse
{
    /// <summary>
    /// 覆盖类型
    /// </summary>
    public enum VLCoverType
    {
        Disjoint,
        Intersect,
        Contain
    }
}
