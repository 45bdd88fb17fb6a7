namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Summary levels 0 to 8, with None at 0. Each of levels 1 to 6 carries several alias
    /// spellings, and the last two members add the values 7 and 8.
    /// </summary>
    public enum SummaryType
    {
        None = 0,
        SummaryMainProject = 1,
        SummaryProject = 2,
        SummarySection = 4,
        SummarySubentry = 6,
        SummarySubProject = 3,
        SummarySubSection = 5,
        AllSummarize = SummaryMainProject,
        ProjectSummarize = SummaryProject,
        SubProjectSummarize = SummarySubProject,
        SectionSummarize = SummarySection,
        SubSectionSummarize = SummarySubSection,
        SubentrySummarize = SummarySubentry,
        UNIT_Internally = SummaryProject,
        SUBSECTION_Internally = SummarySubSection,
        SUBENTRY_Internally = SummarySubentry,
        Null = None,
        空 = None,
        /// <summary>
        /// The two-letter names follow level order: XM 1, DW 2, ZDW 3, FB 4, ZFB 5, FX 6.
        /// </summary>
        XM = SummaryMainProject,
        DW = SummaryProject,
        ZDW = SummarySubProject,
        FB = SummarySection,
        ZFB = SummarySubSection,
        FX = SummarySubentry,
        地质评价 = 7,
        安全评价 = 8,
    }
}
