using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Objects.ProtoObject;
using VeldeVo.ZL.GARTEREL.Pack;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper
{
    /// <summary>
    /// Marks and fills the inlet and outlet pipe temperature cells, as allowed by the configured
    /// evaluation range.
    /// </summary>
    public class AerationJudge : IJudgeCell
    {
        public CellPack _cellPack { get; set; }

        private IPMCell _cellOper => _cellPack.Container;

        public void CreateLearnData(JudgeCellMessage msg)
        {
        }

        /// <summary>
        /// A missing cell config, preset or sign leaves its block out, so nothing is reported for it.
        /// Messages are collected only when isJudge is true.
        /// </summary>
        public OperationResult JudgeCell(JudgeCellMessage message, bool isJudge)
        {
            ICellConfigOper iCellConfigOper = new CellConfigOper();
            iCellConfigOper._cellPack = _cellPack;
            List<DbPreConfig> dbPreConfigs = _cellPack.CellConfig?.GetPreConfigs();
            DbPreConfig dbPreConfig = dbPreConfigs?.Where(m => m.ItemName.Equals("4号曝气进气管温度")).FirstOrDefault();

            DbPreConfig dbPreConfigOut = dbPreConfigs?.Where(m => m.ItemName.Equals("4号曝气出气管温度")).FirstOrDefault();

            string InPipeTemperatureMsg = string.Empty;
            string OutPipeTemperatureMsg = string.Empty;
            // The inlet block marks and fills this inlet-config cell from the inlet config's data;
            // the outlet block does the same for the outlet-config cell.
            var cellSignExts = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig?.CellSigns ?? string.Empty)?.FirstOrDefault();
            var outletCellSigns = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfigOut?.CellSigns ?? string.Empty);
            string checkRange= EvaluateConfigService.Current.Config.EvaluateResultRange;
            OperationResult result = new OperationResult(OperationResultType.Query);
            List<string> msgs = new List<string>();
            // Only the two ranges named here run the inlet block; the outlet check below accepts the
            // first one plus a third, so the first range fills both cells.
            if (checkRange == "打点+判定" || checkRange == "抽检+判定")
            {
                if (cellSignExts != null)
                {
                    // The cell is marked "1" first, so the message still reports "1" when no
                    // temperature data is found.
                    _cellOper.SetCellString(_cellOper.GetCellPos(cellSignExts.CellVar), "1");
                    InPipeTemperatureMsg = string.Format("设置进气管单元格值成功,温度值:{0}", "1");
                    if (!string.IsNullOrEmpty(dbPreConfig.CellDatas))
                    {
                        var cellData = Converter<List<CellDataExt>>.JsonDeserialize(dbPreConfig.CellDatas);
                        if (cellData != null)
                        {
                            // Only the data entry with TypeId 0 supplies the temperature, and only
                            // the first part of its split value is written.
                            var cellDataExt = cellData.FirstOrDefault(m => m.TypeId == 0);
                            if (cellDataExt != null)
                            {
                                var tem = cellDataExt.Value.SplitString().FirstOrDefault();
                                _cellOper.SetCellString(_cellOper.GetCellPos(cellSignExts.CellVar), tem);
                                InPipeTemperatureMsg = string.Format("设置进气管单元格值成功,温度值:{0}", tem);
                            }
                        }
                    }
                    // Non-short-circuit & still evaluates isJudge, which has no side effects here.
                    if (!string.IsNullOrEmpty(InPipeTemperatureMsg) & isJudge)
                    {
                        msgs.Add(InPipeTemperatureMsg);
                    }
                }
            }

            if (checkRange == "打点+判定" || checkRange == "巡检+判定")
            {
                if (outletCellSigns != null && outletCellSigns.Count > 0)
                {
                    // Marks the outlet-config cell, which the inlet block leaves alone.
                    _cellOper.SetCellString(_cellOper.GetCellPos(outletCellSigns.FirstOrDefault().CellVar), "1");
                    OutPipeTemperatureMsg = string.Format("设置出气管单元格值成功,温度值:{0}", "1");
                    if (!string.IsNullOrEmpty(dbPreConfigOut.CellDatas))
                    {
                        var outletCellData = Converter<List<CellDataExt>>.JsonDeserialize(dbPreConfigOut.CellDatas);
                        if (outletCellData != null)
                        {
                            var outletCellDataExt = outletCellData.FirstOrDefault(m => m.TypeId == 0);
                            if (outletCellDataExt != null)
                            {
                                // The outlet message takes its temperature from the outlet config's
                                // data, written to the outlet-config cell.
                                var tem = outletCellDataExt.Value.SplitString().FirstOrDefault();
                                _cellOper.SetCellString(_cellOper.GetCellPos(outletCellSigns.FirstOrDefault().CellVar), tem);
                                OutPipeTemperatureMsg = string.Format("设置出气管单元格值成功,温度值:{0}", tem);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(OutPipeTemperatureMsg) & isJudge)
                    {
                        msgs.Add(OutPipeTemperatureMsg);
                    }
                }
            }

            // The result is always a Query result; an empty list means nothing was reported.
            result.Data = msgs;
            return result;
        }
    }
}
