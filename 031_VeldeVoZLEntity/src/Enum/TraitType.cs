namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Member names spell out their numbers, running from 0 to 13; a new member needs a value that
    /// is not already in use.
    /// </summary>
    public enum TraitType
    {
        TraitTypeDefault = 0,
        TraitTypeEight = 8,
        TraitTypeEleven = 11,
        TraitTypeFive = 5,
        TraitTypeFour = 4,
        TraitTypeNine = 9,
        TraitTypeOne = 1,
        TraitTypeSeven = 7,
        TraitTypeSix = 6,
        TraitTypeTen = 10,
        TraitTypeThirteen = 13,
        TraitTypeThree = 3,
        TraitTypeTwelve = 12,
        TraitTypeTwo = 2
    }
}
