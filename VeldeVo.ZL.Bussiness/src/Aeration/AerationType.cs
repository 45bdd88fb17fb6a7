namespace VeldeVo.ZL.Bussiness.Aeration
{
    /// <summary>
    /// 曝气池建筑方案指标暴风计算公式类型
    /// </summary>
    public enum AerationType
    {
        /// <summary>
        /// 一级标准
        /// </summary>
        OneCate = 0,
        /// <summary>
        /// 二级标准
        /// </summary>
        TwoCate = 1,
        MODIFIED = 2
    }
           
}
