namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Trait types 0 to 13, one member per value, with named aliases on values 1 to 4.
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
        TraitTypeTwo = 2,
        Common = TraitTypeOne,
        Building_DL_2015 = TraitTypeTwo,
        Sample_GY_2014 = TraitTypeThree,
        /// <summary>
        /// These aliases chain through other aliases: 普通资产负债表 reaches 1 via Common and 国标资产负债表
        /// reaches 2 via Building_DL_2015, while 国标资产负债表2 points straight to 4.
        /// </summary>
        普通资产负债表 = Common,
        国标资产负债表 = Building_DL_2015,
        国标资产负债表2 = TraitTypeFour,
    }
}
