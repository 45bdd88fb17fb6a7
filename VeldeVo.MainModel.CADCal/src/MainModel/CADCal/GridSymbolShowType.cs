namespace VeldeVo.MainModel.CADCal
{
    /// <summary>
    /// 轴号显示方式：轴线哪一端画轴号
    /// </summary>
    public enum GridSymbolShowType
    {
        None = 0,
        Start = 1,
        End = 2,
        Both = 3
    }
}
