namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Summary calculation kinds 1 to 4. Subentry and SubSection alias values 1 and 2, and no
    /// member is 0.
    /// </summary>
    public enum SummaryCalculateType
    {
        SectionCalculate = 3,
        SubentryCalculate = 1,
        SubSectionCalculate = 2,
        Subentry = SubentryCalculate,
        SubSection = SubSectionCalculate,
        Other = 4
    }
}
