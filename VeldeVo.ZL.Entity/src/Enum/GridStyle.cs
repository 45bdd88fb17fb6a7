/*
 * Grid layouts stored as a short, with exactly one non-alias member for each value from 0 to 28.
 * Every other member aliases a Gs value, so a grid's style compares equal under any of its names
 * and a switch may name each value only once.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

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
        /// <summary>
        /// All is the plain value 13, not a combination of the others, because the numbering is
        /// sequential rather than bitwise.
        /// </summary>
        All = 13,
        Project2020 = 14,
        Project1410 = 15,
        ProjectInstance = 16,
        ScoreLevelChanges = 17,
        CommonGrid = GsCommon,
        MainProjectGrid = GsMainProject,
        ProjectGrid = GsProject,
        ContractingGrid = GsContracting,
        /// <summary>
        /// Contract, ConstractTreeGrid and ContractingGrid all equal GsContracting (4), just as
        /// SelectCompanyStyle and RepCcompanyInfo equal GsSubcontracting (5).
        /// </summary>
        Contract = GsContracting,
        ConstractTreeGrid = GsContracting,
        SubcontractingGrid = GsSubcontracting,
        SelectCompanyStyle = GsSubcontracting,
        RepCcompanyInfo = GsSubcontracting,
        SubcontractingDetail = GsSubcontractingDetail,
        ConstractDetailAdd = GsSubcontractingDetail,
        SelectableSubcontractingGrid = GsSubcontractingSelectable,
        SelectCompanyOrTreeStyle = GsSubcontractingSelectable,
        ProjectTypeStyle = GsProjectType,
        StructTypeStyle = GsStructType,
        ProjectStruct = GsStructType,
        RootTreeGrid = GsMainProjectRoot,
        PrjExplorer = GsMainProjectRoot,
        SubInputForm = GsProjectRoot,
        /// <summary>
        /// From here each member takes the next free number, 18 to 28, so values stay unique only
        /// if a new layout starts at 29.
        /// </summary>
        ProjectSelect = 18,
        OffProjectSelect = 19,
        Supervision = 20,
        partyAAtoAAndpartyBGrid = 21,
        DendsiteGrid = 22,
        AlternationsGrid = 23,
        MapGrid = 24,
        MapGalleryGrid = 25,
        ProjectPrivateGrid = 26,
        ProjectShareGrid = 27,
        TemplateGrid = 28,
    }
}
