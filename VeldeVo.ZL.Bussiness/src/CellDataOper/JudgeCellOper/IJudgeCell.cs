/*
 * Defines cell judging: JudgeCell takes a JudgeCellMessage and an isJudge flag and returns an
 * OperationResult, while CreateLearnData builds learning data from such a message; implementations
 * hold a CellPack.
 */
namespace VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper
{
    public interface IJudgeCell
    {
        /// <summary>
        /// 单元格包
        /// </summary>
        VeldeVo.ZL.GARTEREL.Pack.CellPack _cellPack { get; set; }

        Objects.ProtoObject.OperationResult JudgeCell(Message.JudgeCellMessage message, bool isJudge);

        /// <summary>
        /// 评审学习
        /// </summary>
        /// <param name="msg"></param>
        void CreateLearnData(Message.JudgeCellMessage msg);
    }
}
