using VeldeVo.ZL.Entity.Constant;
using NodeTypes = VeldeVo.ZL.Entity.Constant.Constant.NodeType;

namespace VeldeVo.ZL.GARTEREL
{
    /// <summary>
    /// 工程树中固定的节点类型（TypeId），取 Constant.NodeType 中的值
    /// </summary>
    public enum FixedNodeTypes
    {
        Project = NodeTypes.MainProjectNodeType,
        UnitProject = NodeTypes.ProjectNodeType,
        SubUnitProject = NodeTypes.SubProjectNodeType,
        Modules = NodeTypes.CatalogFolderNode,
        Section = NodeTypes.SectionClassifyNode,
        SubSection = NodeTypes.SubSectionClassifyNode,
        Subentry = NodeTypes.ParSubentryNode,
        InspectionLot = NodeTypes.ParSubentryCellNode,
        BuildCorpProject = NodeTypes.ConstructionManagementNode,
        AuditTemplate = NodeTypes.ParSubentrtAuditNode,
        AuditCell = NodeTypes.ParSubentrtAuditCellNode,
        WordDocument = NodeTypes.WordNode,
        MenuItem = NodeTypes.FolderNode,
        FileAttachment = NodeTypes.OtherFileNode,
        WordCell = 520,
        PPT = 521,
        PPTDocument = 522
    }

    /// <summary>
    /// 工程树节点的工程类型（TypeId）：主工程、工程、子工程
    /// </summary>
    public enum ProjectType
    {
        Desktop = NodeTypes.MainProjectNodeType,
        Parent = NodeTypes.MainProjectNodeType,
        ProjectBook = NodeTypes.ProjectNodeType,
        ClmProject = NodeTypes.ProjectNodeType,
        Project = NodeTypes.SubProjectNodeType,
        CldProject = NodeTypes.SubProjectNodeType
    }

    public enum ProjectTreeNodeEnum
    {
        Project = NodeTypes.ProjectNodeType
    }

    public enum DbProjectTreeConfig
    {
        Pack = NodeTypes.TemplatePackNodeType
    }

    /// <summary>
    /// 工程包中的节点类型：工程、构件结构根节点
    /// </summary>
    public enum DbPackType
    {
        Project = NodeTypes.ProjectNodeType,
        Build = VeldeVo.ZL.Entity.Entities.Project.NodeType.StructRoot,
        TemplateBuild = VeldeVo.ZL.Entity.Entities.Project.NodeType.StructRoot
    }

    /// <summary>
    /// 批量打印中的表格类别（节点 TypeId）
    /// </summary>
    public enum ProjectPrintType
    {
        BaoGao = NodeTypes.ParSubentryCellNode,
        BaoSongBiao = NodeTypes.ParSubentrtAuditCellNode,
        SampleRecord = NodeTypes.YBCellNode
    }

    /// <summary>
    /// 模板中的特定表格类型（节点 TypeId）
    /// </summary>
    public enum FileTypes
    {
        FILE_TYPE_DANWEIESTIMATE = 600,
        FILE_TYPE_CXYGJLSBX = 601
    }

    /// <summary>
    /// 专项模板的文件数据类型
    /// </summary>
    public static class DataTypes
    {
        public const int SpecialTemplateTopicFile = 40;
        public const int SpecialTemplateTemplateTypeFile = 41;
    }

    /// <summary>
    /// 验收部位的生成方式：单个部位一行，或多个部位合并
    /// </summary>
    public enum InspectPartRowCreation
    {
        Signal = 0,
        Multi = 1
    }

    /// <summary>
    /// 工程区评定结果的显示方式
    /// </summary>
    public enum ProjectInspectResultDisplayMode
    {
        IncludePass = 0,
        ExcludePass = 1
    }

    /// <summary>
    /// 验收与评定显示的配置值
    /// </summary>
    public static class QualityInspect
    {
        /// <summary>多个验收部位合并一行</summary>
        public const string Normal = Constant.InspectPartRowType.PorjectPartMutl;
        /// <summary>显示全部评定项目</summary>
        public const string Mark = Constant.ProjectInspectDisplayType.AllProject;
    }

    public enum FileInfoType
    {
        FileName
    }

    /// <summary>
    /// 模板包授权检查结果（PackAuthorityMan.CheckPackAuthority 的返回值）
    /// </summary>
    public static class HasAuthorityFlag
    {
        public const int Unknown = -1;
        public const int No = 0;
        public const int Yes = 1;
    }

    /// <summary>
    /// 移除模板包的处理结果（RemoveTemplatePackMessage.Result）
    /// </summary>
    public static class W_DataOrderType
    {
        public const int ExceptionInfo = -1;
        public const int False = 0;
        public const int Succeed = 1;
    }

    public static class AuthorityConstant
    {
        public static class AuthorityGroup
        {
            public const string OpenProject = "OpenProject";
        }
    }

    /// <summary>
    /// 单位信息项的键
    /// </summary>
    public static class CompanyItemKey
    {
        public const string Name = "单位名称";
    }

    /// <summary>
    /// 工程概况中固定的信息项名称
    /// </summary>
    public static class RelationPointer
    {
        public const string ConstructionCompanyName = "施工单位";
        public const string GeneralEditorName = "工程概况";
    }

    /// <summary>
    /// 工程概况中随工程生成的信息项的引用层级
    /// </summary>
    public static class GeneralCache
    {
        public const string NotSubProjectInfoStoreLevel = "NotSubProject";
        public const string TempSubProjectInfoStoreLevel = "TempSubProject";
    }

    /// <summary>
    /// 信息项的表格类型（InfoStoreModel.ModelTypeId）
    /// </summary>
    public static class InfoStoreModelType
    {
        public const int DataRadioTableType = 1;
        public const int DataGridTableType = 2;
    }

    public enum InfoStoreActionType
    {
        None = 0
    }

    public enum StructType
    {
        None = 0
    }

    /// <summary>
    /// 范例文件旁的目录名
    /// </summary>
    public static class PathConst
    {
        public const string Example = "Example";
    }

    /// <summary>
    /// 说明/范例栏的默认宽度
    /// </summary>
    public enum DefaultViewSetConst
    {
        SCRIPT_VIEW_NORMAL_WIDTH = 0,
        SCRIPT_VIEW_EXAMPLE_WIDTH = 450
    }

    /// <summary>
    /// 表格数据配置项名称
    /// </summary>
    public static class SyncElementType
    {
        public const string 渣土场坝3地方 = "渣土场坝3地方";
        public const string 渣土场坝8地方 = "渣土场坝8地方";
        public const string 渣土场前端汇质汇 = "渣土场前端汇质汇";
        public const string 渣土场坝后端汇质雨量 = "渣土场坝后端汇质雨量";
    }

    /// <summary>
    /// 云工程同步记录：数据文件的键前缀与表名，与 DelayedLoad 中的写法相同
    /// </summary>
    public static class ZLConstant
    {
        public static class SyncData_Suffix
        {
            public const string WEB_BOOK = "DataInfo-";
        }
    }

    public static class SyncDataConstant
    {
        public static class CldElementType
        {
            public const string UPDATE_ELEMENT = "A-1";
        }
    }
}

namespace VeldeVo.ZL.GARTEREL
{
    /// <summary>
    /// 权限菜单的分组与键（值即名称）
    /// </summary>
    public static class CommandConst
    {
        public const string Setting_Cell_Double_SheetOperator = "Setting_Cell_Double_SheetOperator";
        public const string Setting_Cell_Double_SheetOperator_InsertAheadSheet = "Setting_Cell_Double_SheetOperator_InsertAheadSheet";
        public const string Setting_Cell_Double_SheetOperator_InsertAfterSheet = "Setting_Cell_Double_SheetOperator_InsertAfterSheet";
        public const string Setting_Cell_Double_SheetOperator_InsertAheadCopySheet = "Setting_Cell_Double_SheetOperator_InsertAheadCopySheet";
        public const string Setting_Cell_Double_SheetOperator_DeleteCurrentSheet = "Setting_Cell_Double_SheetOperator_DeleteCurrentSheet";
        public const string Setting_Cell_Double_SheetOperator_SheetRename = "Setting_Cell_Double_SheetOperator_SheetRename";
    }
}

namespace VeldeVo.ZL.GARTEREL
{
    /// <summary>
    /// 打印纸张名称
    /// </summary>
    public static class PrintPapers
    {
        public const string A3 = "A3";
        public const string A4 = "A4";
        public const string A5 = "A5";
    }
}
