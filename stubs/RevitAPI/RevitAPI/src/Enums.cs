// Stand-in for Autodesk Revit API (RevitAPI): enumerations the add-ins name (numeric values are this stand-in's own).
namespace Autodesk.Revit.DB
{
    /// <summary>Built-in parameter ids; parameters put into an element under one of these are found by get_Parameter.</summary>
    public enum BuiltInParameter
    {
        INVALID = -1,
        ELEM_TYPE_PARAM = -1100001,
        SYMBOL_ID_PARAM = -1100002,
        FABRICATION_LEVEL_PARAM = -1100003,
        FAMILY_HOST_REFERENCE_LEVEL_PARAM = -1100004,
        FAMILY_LEVEL_PARAM = -1100005,
        HOST_REFERENCE_LEVEL_PARAM = -1100006,
        INSTANCE_REFERENCE_LEVEL_PARAM = -1100007,
        LINE_COLOR = -1100008,
        RBS_REFERENCE_LEVEL_PARAM = -1100009,
        RBS_START_LEVEL_PARAM = -1100010,
        SCHEDULE_LEVEL_PARAM = -1100011,
        WALL_BASE_CONSTRAINT = -1100012,
    }

    /// <summary>Built-in categories; the element's Category.Id holds the member's value.</summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2100001,
        OST_Floors = -2100002,
        OST_StructuralColumns = -2100003,
        OST_StructuralFraming = -2100004,
        OST_Columns = -2100005,
        OST_Doors = -2100006,
        OST_Windows = -2100007,
        OST_Roofs = -2100008,
        OST_Ceilings = -2100009,
        OST_Stairs = -2100010,
        OST_StairsRuns = -2100011,
        OST_GenericModel = -2100012,
        OST_Levels = -2100013,
        OST_Grids = -2100014,
        OST_Rooms = -2100015,
        OST_Dimensions = -2100016,
        OST_Sheets = -2100017,
        OST_Views = -2100018,
        OST_Materials = -2100019,
        OST_PipeCurves = -2100020,
        OST_DuctCurves = -2100021,
        OST_CableTray = -2100022,
        OST_MechanicalEquipment = -2100023,
        OST_PlumbingFixtures = -2100024,
        OST_ElectricalEquipment = -2100025,
        OST_PipingSystem = -2100026,
        OST_DuctSystem = -2100027,
        OST_ProjectInformation = -2100028,
        OST_RvtLinks = -2100029,
        OST_ImportObjectStyles = -2100030,
    }

    /// <summary>Parameter groups, by the names the add-ins map them from.</summary>
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_RELEASES_MEMBER_FORCES = -5000001, PG_SECONDARY_END, PG_PRIMARY_END, PG_MOMENTS, PG_FORCES,
        PG_FABRICATION_PRODUCT_DATA, PG_REFERENCE, PG_GEOMETRY_POSITIONING, PG_DIVISION_GEOMETRY, PG_SEGMENTS_FITTINGS,
        PG_CONTINUOUSRAIL_END_TOP_EXTENSION, PG_CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION, PG_STAIRS_WINDERS, PG_STAIRS_SUPPORTS,
        PG_STAIRS_OPEN_END_CONNECTION, PG_RAILING_SYSTEM_SECONDARY_FAMILY_HANDRAILS, PG_TERMINTATION, PG_STAIRS_TREADS_RISERS,
        PG_STAIRS_CALCULATOR_RULES, PG_SPLIT_PROFILE_DIMENSIONS, PG_LENGTH, PG_NODES, PG_ANALYTICAL_PROPERTIES,
        PG_ANALYTICAL_ALIGNMENT, PG_SYSTEMTYPE_RISEDROP, PG_LINING, PG_INSULATION, PG_OVERALL_LEGEND, PG_VISIBILITY,
        PG_SUPPORT, PG_RAILING_SYSTEM_SEGMENT_V_GRID, PG_RAILING_SYSTEM_SEGMENT_U_GRID, PG_RAILING_SYSTEM_SEGMENT_POSTS,
        PG_RAILING_SYSTEM_SEGMENT_PATTERN_REMAINDER, PG_RAILING_SYSTEM_SEGMENT_PATTERN_REPEAT,
        PG_RAILING_SYSTEM_FAMILY_SEGMENT_PATTERN, PG_RAILING_SYSTEM_FAMILY_HANDRAILS, PG_RAILING_SYSTEM_FAMILY_TOP_RAIL,
        PG_CONCEPTUAL_ENERGY_DATA_BUILDING_SERVICES, PG_DATA, PG_ELECTRICAL_CIRCUITING, PG_GENERAL, PG_FLEXIBLE,
        PG_ENERGY_ANALYSIS_CONCEPTUAL_MODEL, PG_ENERGY_ANALYSIS_DETAILED_MODEL, PG_ENERGY_ANALYSIS_DETAILED_AND_CONCEPTUAL_MODELS,
        PG_FITTING, PG_CONCEPTUAL_ENERGY_DATA, PG_AREA, PG_ADSK_MODEL_PROPERTIES, PG_CURTAIN_GRID_V, PG_CURTAIN_GRID_U,
        PG_DISPLAY, PG_ANALYSIS_RESULTS, PG_SLAB_SHAPE_EDIT, PG_LIGHT_PHOTOMETRICS, PG_PATTERN_APPLICATION,
        PG_GREEN_BUILDING, PG_PROFILE_2, PG_PROFILE_1, PG_PROFILE, PG_TRUSS_FAMILY_BOTTOM_CHORD, PG_TRUSS_FAMILY_TOP_CHORD,
        PG_TRUSS_FAMILY_DIAG_WEB, PG_TRUSS_FAMILY_VERT_WEB, PG_TITLE, PG_FIRE_PROTECTION, PG_ROTATION_ABOUT,
        PG_TRANSLATION_IN, PG_ANALYTICAL_MODEL, PG_REBAR_ARRAY, PG_REBAR_SYSTEM_LAYERS, PG_CURTAIN_GRID,
        PG_CURTAIN_MULLION_2, PG_CURTAIN_MULLION_HORIZ, PG_CURTAIN_MULLION_1, PG_CURTAIN_MULLION_VERT, PG_CURTAIN_GRID_2,
        PG_CURTAIN_GRID_HORIZ, PG_CURTAIN_GRID_1, PG_CURTAIN_GRID_VERT, PG_IFC, PG_AELECTRICAL, PG_ENERGY_ANALYSIS,
        PG_STRUCTURAL_ANALYSIS, PG_MECHANICAL_AIRFLOW, PG_MECHANICAL_LOADS, PG_ELECTRICAL_LOADS, PG_ELECTRICAL_LIGHTING,
        PG_TEXT, PG_VIEW_CAMERA, PG_VIEW_EXTENTS, PG_PATTERN, PG_CONSTRAINTS, PG_PHASING, PG_MECHANICAL, PG_STRUCTURAL,
        PG_PLUMBING, PG_ELECTRICAL, PG_STAIR_STRINGERS, PG_STAIR_RISERS, PG_STAIR_TREADS, PG_MATERIALS, PG_GRAPHICS,
        PG_CONSTRUCTION, PG_GEOMETRY, PG_IDENTITY_DATA,
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    /// <summary>Display units; a Double parameter added with one of these shows its value in that unit.</summary>
    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2,
        DUT_METERS = 0,
        DUT_CENTIMETERS,
        DUT_MILLIMETERS,
        DUT_DECIMAL_FEET,
        DUT_DECIMAL_INCHES,
    }

    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public enum WallKind { Unknown = -1, Basic, Curtain, Stacked }

    public enum ViewType { Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, Schedule, DrawingSheet, Section }

    public enum ViewFamily { Invalid, ThreeDimensional, FloorPlan, CeilingPlan, Elevation, Section, Schedule, Sheet }

    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public enum DisplayStyle { Undefined, Wireframe, HLR, Shading, ShadingWithEdges, Rendering, Realistic, FlatColors, RealisticWithEdges }

    public enum ViewDiscipline { Architectural = 1, Structural = 2, Mechanical = 4, Electrical = 8, Plumbing = 16, Coordination = 4095 }

    public enum SectionType { None = -1, Header, Body, Summary, Footer }

    public enum SetComparisonResult { Disjoint, Overlap, Subset, Superset, Equal, LeftEmpty, RightEmpty, BothEmpty }

    public enum ExportRange { CurrentView, VisibleRegionOfCurrentView, SetOfViews }

    public enum ImageResolution { DPI_72, DPI_150, DPI_300, DPI_600 }

    public enum ImageFileType { BMP, JPEGLossless, JPEGMedium, JPEGSmallest, PNG, TARGA, TIFF }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}
