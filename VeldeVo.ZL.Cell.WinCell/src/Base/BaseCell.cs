namespace VeldeVo.ZL.CellLib.BaseCell
{
    /// <summary>
    /// 单元格标记图片的图片序号（与 InsertImage 的顺序相同）
    /// </summary>
    public enum SignType
    {
        Triangle = 0,
        Circle = 1,
        Rectangle = 2,
        HLine = 3
    }

    /// <summary>
    /// 打印纸张名称
    /// </summary>
    public enum PrintPaper
    {
        A3,
        A4,
        A5
    }
}
