namespace VeldeVo.ZL.Library
{
    /// <summary>
    /// 试验检测判定用到的预置项名称和填写文本
    /// </summary>
    public static class LibConstant
    {
        /// <summary>
        /// 数值填写格式（两位小数）
        /// </summary>
        public const string STR_COMM_FORMATSTRING = "0.00";

        public const string STR_COMM_SIGN_GREATER = "＞";
        public const string STR_COMM_SIGN_GREATEREQUAL = "≥";
        public const string STR_COMM_SIGN_LESS = "＜";

        /// <summary>
        /// 判定结果：合格
        /// </summary>
        public const string STR_COMM_EVALUATE_GG = "合格";

        /// <summary>
        /// 判定结果：不合格
        /// </summary>
        public const string STR_COMM_EVALUATE_BUGG = "不合格";

        /// <summary>
        /// 除最后一页外各页的判定结果
        /// </summary>
        public const string STR_COMM_EVALUATE_REPORTPAGE = "见报告页";

        // 砂浆试块强度判定的预置项名称（DbPreConfig.ItemName）
        public const string STR_PRE_SYMBOL_MORTAR_STRENGTH_LEVEL = "砂浆强度等级";
        public const string STR_PRE_SYMBOL_MORTAR_AVERAGEMF2 = "砂浆平均值";
        public const string STR_PRE_SYMBOL_MORTAR_F = "砂浆F2";
        public const string STR_PRE_SYMBOL_MORTAR_MINF2 = "砂浆最小值";
        public const string STR_PRE_SYMBOL_MORTAR_MINContrast = "砂浆最小值对比项";
        public const string STR_PRE_SYMBOL_MORTAR_085F = "砂浆0.85f";
        public const string STR_PRE_SYMBOL_MORTAR_11F = "砂浆1.1f";
        public const string STR_PRE_SYMBOL_MORTAR_JUDGERESULT = "砂浆判定结果";
        public const string STR_PRE_SYMBOL_MORTAR_JUDGE_SYMBOL1 = "砂浆判定符号1";
        public const string STR_PRE_SYMBOL_MORTAR_JUDGE_SYMBOL2 = "砂浆判定符号2";
        public const string STR_PRE_SYMBOL_MORTAR_START_ROW = "砂浆数据开始行";
        public const string STR_PRE_SYMBOL_MORTAR_END_ROW = "砂浆数据结束行";
        public const string STR_PRE_SYMBOL_MORTAR_Datas = "砂浆检测数据";
        public const string STR_PRE_SYMBOL_MORTAR_GROUPNUM = "砂浆检测组数";
        public const string STR_PRE_SYMBOL_TESTDATA_COL = "检测数据列";
    }
}
