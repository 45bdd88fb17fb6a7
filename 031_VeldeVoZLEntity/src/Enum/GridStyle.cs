namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Stored as short; values run from 0 to 12 without gaps, but they are not in numeric order, so
    /// check every member before adding one.
    /// </summary>
    public enum GridStyle : short
    {
        GsCommon = 1,
        GsContracting = 4,
        GsDefault = 0,
        GsMainProject = 2,
        GsMainProjectRoot = 9,
        GsProject = 3,
        GsProjectRoot = 10,
        GsProjectType = 7,
        GsStructType = 8,
        GsSubcontracting = 5,
        GsSubcontractingDetail = 6,
        GsSubcontractingSelectable = 12,
        GsSubProjectRoot = 11,
        Project = GsProject,
        All = 13,
        Project2020 = 14,
        Project1410 = 15,
        ProjectInstance = 16,
        ScoreLevelChanges = 17
    }
}
