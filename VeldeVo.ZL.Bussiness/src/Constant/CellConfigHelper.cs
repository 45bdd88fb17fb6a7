using SummaryConfig = VeldeVo.ZL.Entity.Constant.Constant.SummaryConfig;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 表格配置（DbPreConfig.ItemName）中汇总表使用的项名称
    /// </summary>
    public static class CellConfigHelper
    {
        /// <summary>
        /// 预设配置项
        /// </summary>
        public static class PreConfigName
        {
            public const string inspectionLot_SubentryList = "检验批列表开始";
            public const string inspectionLot_SubentryMiddle = "检验批列表结束";
            public const string num = SummaryConfig.NumCol;
            public const string num_SubentryMiddle = "分项序号列";
            public const string num_SubEntryPartMiddle = "验收部位序号列";
            public const string subSection = SummaryConfig.SubSectionNameCol;
            public const string subsection = "子分部工程名称";
            public const string subSection_SubEntryPartMiddle = "验收部位子分部工程名称列";
            public const string subentry = SummaryConfig.SubentryNameCol;
            public const string checkLot = SummaryConfig.ParSubentryNameCol;
            public const string checkLot_SubEntryPartMiddle = "验收部位检验批名称列";
            public const string resultRes_SubentryMiddle = SummaryConfig.ConstructionResultCol;
            public const string supervisorInspectionResult_SubentryMiddle = SummaryConfig.SupervisorResultCol;
        }

        /// <summary>
        /// 表格数据项
        /// </summary>
        public static class CellDataInfo
        {
            public const string constructionResult = SummaryConfig.ConstructionResult;
            public const string supervisorResult = SummaryConfig.SupervisorResult;
            public const string num = SummaryConfig.ParSubentryCount;
            public const string subentryNode = SummaryConfig.NameItem;
            public const string projectName = SummaryConfig.ProjectNameItem;
        }

        public static class StrSymbol
        {
            /// <summary>
            /// 竖线引号：“|”
            /// </summary>
            public const string shuxianyinhao = "|";
        }
    }
}
