namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 表格模板下载的步骤
    /// </summary>
    public enum DownLoadStep
    {
        Load = 1,
        Zip = 2,
        CopyFile = 3,
        Install = 4,
        Finish = 5
    }

    public static class EnumModel
    {
        /// <summary>
        /// 模板下载状态
        /// </summary>
        public enum DownloadStateType
        {
            未下载 = 0,
            已下载 = 1,
            部署 = 3
        }
    }

    /// <summary>
    /// 评定方式
    /// </summary>
    public enum EnumAssessType
    {
        Check = 0,
        NoCheck = 1
    }

    /// <summary>
    /// 表格数据项类型
    /// </summary>
    public enum EnumCellDataType
    {
        Value = 0,
        Result = 1
    }

    /// <summary>
    /// 登录用户节点类型（值即类型Id）
    /// </summary>
    public enum CldNodeType
    {
        InspectionLot_33 = 33,
        Subentry_512 = 512
    }

    /// <summary>
    /// 项目树节点类型（TypeId）
    /// </summary>
    public enum NodeTreeType
    {
        MotherbaseTemplate = 1101,
        DocFolder = 1102,
        BindingFolder = 1103,
        ServiceSheetFile = 1104
    }

    /// <summary>
    /// 表单节点类型（TypeId）
    /// </summary>
    public enum FormNodeType
    {
        Base = 1201,
        ModelNode = 1202,
        ModelTypeNode = 1203,
        FloorNode = 1204,
        SystemAlias = 1205,
        Motor = 1206,
        DetailsNode = 1207,
        SelfDefinedNode = 1208,
        ModelLibraryGroupData = 1209,
        ChangeLog = 1210,
        Comm = 1211,
        LevelDefFormula = 1212,
        LevelDefFormulaType = 1213,
        LevelDefFormulaSet = 1214,
        LevelDefGroup = 1215,
        AttachmentType1 = 1216,
        AlterType = 1217
    }

    /// <summary>
    /// 模板包节点类型（TypeId）
    /// </summary>
    public enum EKnoweldgeType
    {
        TemplateRoot = 11,
        ProjectPackRoot = 12,
        CellNode = 34,
        BlockSubentryNode = 33
    }

    /// <summary>
    /// 节点类型（TypeId）
    /// </summary>
    public static class ZLNODETYPE
    {
        public const int ZL_NT_ROOT = 11;
        public const int ZL_NT_PROJECT = 2;
        public const int ZL_NT_VARIANT = 3;
        public const int ZL_NT_CELL = 34;
    }
}
