namespace VeldeVo.ZL.Library
{
    /// <summary>
    /// 表格公共变量的预置项名称（DbPreConfig.ItemName）
    /// </summary>
    public static class StaticConst
    {
        public const string CommonVar_CellCount = "容量";
        public const string CommonVar_SampleNumber = "试件编号";
        public const string CommonVar_ProjectName = "项目名称";
        public const string CommonVar_AllowDeviation = "允许偏差";
        public const string CommonVar_RecordStat = "实测记录";
        public const string CommonVar_PassRate = "合格率";
    }
}
