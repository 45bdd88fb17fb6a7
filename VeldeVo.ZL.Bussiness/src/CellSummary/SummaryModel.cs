namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// 汇总表格数据——单个节点
    /// </summary>
    public class SummaryModel
    {
    }
}
