/*
 * Size mode choice, default or custom; IsDefault has value zero.
 */
namespace VeldeVo.SoldierCourse
{
    public enum SFZSizeModes
    {
        IsDefault,
        Custom
    }
}
