namespace VeldeVo.ZL.Architecture.Common
{
    /// <summary>
    /// 界面文字：架构表格的列名（即 Part 的属性名）与搜索提示
    /// </summary>
    public static class UIString
    {
        public const string U1283_ProjectNameColumn = "ProjectName";
        public const string U1284_SectionNameColumn = "SectionName";
        public const string U1285_ModuleNameColumn = "CldProName";
        public const string U1286_SubSectionNameColumn = "SubSectionName";
        public const string U1287_SubentryNameColumn = "SubentryName";
        public const string U1288_SubentryPartNameColumn = "SubentryPartName";
        public const string U1289_PartNameColumn = "PartName";
        public const string U1599_SearchNotResult = "未找到搜索内容";
        public const string U1600_SearchAllCatlogComplete = "已搜索完全部目录";
    }
}
