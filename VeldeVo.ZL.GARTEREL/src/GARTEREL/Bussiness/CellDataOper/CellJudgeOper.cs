/*
 * Runs a cell check chosen by the trait id of the message's current node, then shows its result as
 * message boxes. The constructor keeps the cell pack, and each judge that runs gets it through
 * `_cellPack` before `JudgeCell` is called. An Error result shows the result's message in one
 * error box. A Fail result shows each string in the result's data as its own warning.
 */
using VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Objects.ProtoObject;
using VeldeVo.ZL.GARTEREL.Pack;
using System.Collections.Generic;

namespace VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper
{
    public class CellJudgeOper
    {
        /// <summary>
        /// Handed to each judge below before its `JudgeCell` call.
        /// </summary>
        private CellPack _cellPack;
        private IPMCell cellOper;
        public CellJudgeOper(CellPack cellPack)
        {
            this._cellPack = cellPack;
            // Uses `as`, so `cellOper` is null when the container does not implement `IPMCell`.
            this.cellOper = cellPack.Container as IPMCell;
        }

        public void JudgeCellOper(JudgeCellMessage message, bool isJudge)
        {
            // The trait id is cast to `TraitType`, and any value outside the three listed cases
            // falls to `default`.
            switch ((TraitType)message.CurNode.TraitId)
            {
                case TraitType.Common:
                    IJudgeCell commonJudge = new CommonJudge();
                    commonJudge._cellPack = _cellPack;
                    var commonResult = commonJudge.JudgeCell(message, true);
                    // Only Error and Fail show anything. Fail warnings need non-null data, and
                    // that data must be a `List<string>` or the cast throws
                    // `InvalidCastException`.
                    if (commonResult.ResultType == OperationResultType.Error)
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Error, commonResult.Message);
                    }
                    else if (commonResult.ResultType == OperationResultType.Fail && null != commonResult.Data)
                    {
                        foreach (var item in (List<string>)commonResult.Data)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warn, item);
                        }
                    }
                    break;
                case TraitType.Building_DL_2015:
                    // Same flow as the Common case, using `NewGBJudge`.
                    IJudgeCell newGbJudge = new NewGBJudge();
                    newGbJudge._cellPack = _cellPack;
                    var newGbResult = newGbJudge.JudgeCell(message, true);
                    if (newGbResult.ResultType == OperationResultType.Error)
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Error, newGbResult.Message);
                    }
                    else if (newGbResult.ResultType == OperationResultType.Fail && null != newGbResult.Data)
                    {
                        foreach (var item in (List<string>)newGbResult.Data)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warn, item);
                        }
                    }
                    break;
                case TraitType.Sample_GY_2014:
                    // Same flow as the Common case, using `AerationJudge`.
                    IJudgeCell aerationJudge = new AerationJudge();
                    aerationJudge._cellPack = _cellPack;
                    var aerationResult = aerationJudge.JudgeCell(message, true);
                    if (aerationResult.ResultType == OperationResultType.Error)
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Error, aerationResult.Message);
                    }
                    else if (aerationResult.ResultType == OperationResultType.Fail && null != aerationResult.Data)
                    {
                        foreach (var item in (List<string>)aerationResult.Data)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warn, item);
                        }
                    }
                    break;
                // No `JudgeCell` call is made here, so other traits show no message box.
                default:
                    var defaultJudge = new DefaultJudge();
                    break;
            }
        }
    }
}
