/*
 * Collect types numbered 0 to 8, with one member per value and no aliases. CollectTypeDefault is
 * 0, the value an unset field holds.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    public enum CollectType
    {
        CollectTypeDefault = 0,
        CollectTypeEight = 8,
        CollectTypeFive = 5,
        CollectTypeFour = 4,
        CollectTypeOne = 1,
        CollectTypeSeven = 7,
        CollectTypeSix = 6,
        CollectTypeThree = 3,
        CollectTypeTwo = 2
    }
}
