namespace VeldeVo.ZL.Bussiness.CapacityExpression
{
    /// <summary>
    /// C#计算表达式相等参数
    /// </summary>
    class ValueNode
    {
        /// <summary>
        /// 字符串值
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// 字符串比较计算状态
        /// </summary>
        public CompareState State { get; set; }
    }

    /// <summary>
    /// 变量值
    /// </summary>
    class VarDefine

    {
        /// <summary>
        /// 变量名称
        /// </summary>
        public string VarName { get; set; }
        /// <summary>
        /// 变量值
        /// </summary>
        public double VarValue { get; set; }
    }
}
