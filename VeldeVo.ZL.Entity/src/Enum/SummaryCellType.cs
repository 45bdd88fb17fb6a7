namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Summary node kinds 0 to 4. Section, Subentry and SubSection alias 1, 3 and 2, while None (0)
    /// and ParSubentrtAuditNode (4) have no alias.
    /// </summary>
    public enum SummaryCellType
    {
        None = 0,
        ParSubentrtAuditNode = 4,
        SectionCollectNode = 1,
        SubentryCollectNode = 3,
        SubSectionCollectNode = 2,
        Section = SectionCollectNode,
        Subentry = SubentryCollectNode,
        SubSection = SubSectionCollectNode
    }
}
