namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// Holds point totals for a safety judgement; the per-item due points are whole numbers, the
    /// others fractional.
    /// </summary>
    public class SummarySafeJudgeDto
    {
        /// <summary>
        /// 分项计算应得分
        /// </summary>
        public int ItemDueFullPoint { get; set; }
        /// <summary>
        /// 实际得分
        /// </summary>
        public double ActPoint { get; set; }
        /// <summary>
        /// 应得分
        /// </summary>
        public double FullPoint {get;set;}
    }
}
