/*
 * Tags which of two functions is active, with a fallback member for neither.
 */
using VeldeVo.SoldierCourse.MainFunction.AdjustBrickLength.ViewModels;
using VeldeVo.SoldierCourse.MainFunction.Functions.Export;

namespace VeldeVo.SoldierCourse.MainFunction.AdjustBrickLength.Contexts
{
    /// <summary>
    /// 枚举，装下未知、调整砖长、大砖变小砖
    /// </summary>
    public enum FunctionEnum
    {
        /// <summary>
        /// Value zero, so an unassigned field reads as unknown.
        /// </summary>
        Unknow,
        AdjustBrickLength,
        BigForSmallBrick
    }

}
