namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 模板选择模式,从0开始
    /// </summary>
    public enum TemplateSelectMode
    {
        /// <summary>
        /// 空
        /// </summary>
        TsmNull = 0,
        /// <summary>
        /// 单选
        /// </summary>
        TsmSingle,
        /// <summary>
        /// 多选
        /// </summary>
        TsmMultiple

    }
}
