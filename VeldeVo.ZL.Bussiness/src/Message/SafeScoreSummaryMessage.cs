using System.Collections.Generic;





namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 安全评分汇总

    /// </summary>

    public class SafeScoreSummaryMessage

    {

        /// <summary>

        /// 安全评分汇总 主键为层级索引

        /// </summary>

        public Dictionary<string, List<CellSummary.SummarySafeJudgeDto>> DicScoresInfo { get; set; }



        /// <summary>

        /// 所选的树节点

        /// </summary>

        public Service.TreeListOper.ProjectTreeNode node { get; set; }

    }
}
