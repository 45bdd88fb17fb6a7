/*
 * Reads and writes cells of the container held by a CellPack, steered by item-name
 * pre-configurations and assignment configurations. GetSafeFullScore reads three configured score
 * cells and rescales the actual score. FillSummarySafeScore merges many such results per item,
 * writes per-item values and an overall percentage, and picks a conclusion text by threshold.
 * FillSampling walks the assignment configs and either writes marker values, writes a description
 * or evaluates formulas against supplied notes, writing into mapped cells of each sampling row.
 * HandelAssObject collects the assist cells for the active cell and calls FillSampling in check
 * mode, using the capacity position that is resolved lazily and cached in capacityPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Bussiness.CapacityExpression;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Bussiness.CellSummary;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 单元格配置化操作项类
    /// </summary>
    public class CellConfigOperation : IDisposable
    {
        /// <summary>
        /// Supplies the cell container that every read and write in this class goes through, plus
        /// the pre-configurations; the constructor hands the same pack to cellConfigOper, so both
        /// objects work on one container.
        /// </summary>
        private CellPack _cellPack;
        /// <summary>
        /// Copied into DataId of every DbProjectDataSampType record that FillSampling creates.
        /// </summary>
        private string _dataId;
        /// <summary>
        /// Source of the assignment configs, pre-configs, sampling rows, sheet-to-column maps and
        /// formulas used by the sampling methods.
        /// </summary>
        private ICellConfigOper cellConfigOper;

        /// <summary>
        /// 产能信息
        /// </summary>
        private CellSign capacityPosition;

        /// <summary>
        /// Returns the pack's Container on every access instead of holding its own reference.
        /// </summary>
        private IPMCell _cellOper
        {
            get { return _cellPack.Container; }
        }

        public CellConfigOperation(CellPack cellPack, string dataId)
        {
            this._cellPack = cellPack;
            this._dataId = dataId;
            // Null means "not resolved yet"; SetCapacityPosition later replaces it with a real
            // position or with the (-1,-1,-1) sentinel, so null and the sentinel mean different
            // things to the capacity accessors.
            capacityPosition = null;
            this.cellConfigOper = new CellConfigOper();
            // Binds the helper to the same pack before any method of this class calls into it.
            this.cellConfigOper._cellPack = cellPack;
        }


        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        public string GetProName()
        {
            // Returns an empty string in every case.
            return string.Empty;
        }

        /// <summary>
        /// Looks up the first pre-config whose ItemName equals itemName, deserializes its CellSigns
        /// JSON and reads the text of the cell named by the first entry's CellVar. It returns -1
        /// when the item is not configured, has no signs, or the cell is empty, and the caller
        /// treats -1 as "not available".
        /// </summary>
        private double SafeFullScoreCellString(List<DbPreConfig> listPreConifgs, string itemName)
        {
            var num = -1d;
            var config = listPreConifgs.Where(m => m.ItemName.Equals(itemName)).FirstOrDefault();
            if (config != null && !string.IsNullOrEmpty(config.CellSigns))
            {
                var listCellSign = Converter<List<CellSignExt>>.JsonDeserialize(config.CellSigns);
                if (listCellSign != null && listCellSign.Count > 0)
                {
                    var posc = _cellOper.GetCellPos(listCellSign.FirstOrDefault().CellVar);
                    var str = _cellOper.GetCellString(posc);
                    if (string.IsNullOrEmpty(str))
                    {
                        return num;
                    }
                    // On text that does not parse, TryParse sets num to 0, so a non-numeric cell
                    // returns 0 rather than -1 and passes the negativity check in
                    // GetSafeFullScore.
                    double.TryParse(str, out num);
                }
            }
            return num;
        }

        /// <summary>
        /// Produces one scored result from three configured cells, or null with isJudged false when
        /// any of them is missing or empty. Example: actual 45, evaluation total 50, item total 20
        /// give ActPoint 45, ItemDueFullPoint 20 and FullPoint 45 / 50 * 20 = 18.
        /// </summary>
        public SummarySafeJudgeDto GetSafeFullScore(out bool isJudged)
        {
            isJudged = true;
            SummarySafeJudgeDto summarySafe = new SummarySafeJudgeDto();

            var itemnames = ItemNameParams.GetSafeScoreItems();
            // A null CellConfig or a null list both become an empty list, so the null test below
            // always passes and an empty list falls through to the isJudged = false return.
            var listPreConigs = _cellPack.CellConfig?.GetPreConfigs() ?? new List<DbPreConfig>();
            if(listPreConigs!= null && listPreConigs.Count > 0)
            {
                var actScore = SafeFullScoreCellString(listPreConigs, "安评实际得分");
                var FullScore = SafeFullScoreCellString(listPreConigs, "安评评价总分");
                var itemScore = SafeFullScoreCellString(listPreConigs, "评价项目总分");
                // Any of the three cells returning the -1 sentinel stops the judgement; an actual
                // score of exactly 0 is still accepted.
                if(actScore < 0 || FullScore < 0 || itemScore < 0)
                {
                    isJudged = false;
                    return null;
                }
                summarySafe.ActPoint = actScore;
                // The cast truncates, so an item total of 20.7 is stored as 20.
                summarySafe.ItemDueFullPoint = (int)itemScore;
                // Rescales the actual score from the evaluation total onto the item total, e.g. 30
                // of 40 on an item worth 10 gives 7.5.
                summarySafe.FullPoint = (actScore / FullScore) * itemScore;
                return summarySafe;
            }
            isJudged = false;
            return null;
        }


        /// <summary>
        /// Each key is a pre-config item name and each list holds results from GetSafeFullScore.
        /// For every configured key with CellSigns, the FullPoint values are combined with
        /// GetDataAvg, written to the item's cell and added to the running totals. The overall
        /// percentage and a conclusion text are then written to the "安评实际得分" and "安评评估结论" cells.
        /// </summary>
        public void FillSummarySafeScore(Dictionary<string, List<SummarySafeJudgeDto>> dicDatas)
        {
            // Unlike GetSafeFullScore, CellConfig is not null-checked here; only a null list from
            // GetPreConfigs is replaced by an empty one.
            var listPreConfigs = _cellPack.CellConfig.GetPreConfigs() ?? new List<DbPreConfig>();
            CapacityExpression.Calculator _calculator = new CapacityExpression.Calculator();
            // Becomes true once any contributing item has a FullPoint of exactly 0, and from then
            // on forces the conclusion to "不满足" whatever the percentage is.
            bool isEmptyScore = false;
            double allGetScore = 0;
            double itemDueFullScore = 0;

            foreach (var key in dicDatas.Keys)
            {
                // Keys with no matching pre-config are ignored entirely and add nothing to either
                // total.
                var preConfig = listPreConfigs.Where(m => m.ItemName.Equals(key)).FirstOrDefault();
                if(preConfig != null)
                {
                    var values = dicDatas[key].Select(m => m.FullPoint).ToList();
                    var avgPoint = _calculator.GetDataAvg(values);
                    if (!string.IsNullOrEmpty(preConfig.CellSigns))
                    {
                        var listSigns = Converter<List<CellSignExt>>.JsonDeserialize(preConfig.CellSigns);
                        if(listSigns != null && listSigns.Count > 0)
                        {
                            var cellSign = _cellOper.GetCellPos(listSigns.FirstOrDefault().CellVar);
                            // The cell is written with the default double formatting of the
                            // combined value, e.g. 18 or 17.5.
                            _cellOper.SetCellString(cellSign, avgPoint.ToString());
                        }
                        if (!isEmptyScore && values.Contains(0))
                        {
                            isEmptyScore = true;
                        }
                        // Totals grow only for items whose CellSigns text is non-empty, even when
                        // that JSON yields no sign and nothing was written to a cell.
                        allGetScore = allGetScore + avgPoint;
                        // Only the ItemDueFullPoint of the first result in the list is added; an
                        // empty list adds 0.
                        itemDueFullScore = itemDueFullScore + dicDatas[key].Select(m => m.ItemDueFullPoint).FirstOrDefault();
                    }
                }
            }
            //总体实际得分
            var summaryScore = (allGetScore / itemDueFullScore) * 100;
            // If the "安评实际得分" item is not configured, no score cell is filled.
            var cellPreConfig = listPreConfigs.Where(m => m.ItemName.Equals("安评实际得分")).FirstOrDefault();
            // Passing a null CellSigns string yields a null position, which skips the write.
            // Example: combined values 18 and 12 with due points 20 and 20 give (30 / 40) * 100 =
            // 75.
            var singScore = GetCellSignByPreSignCell(cellPreConfig?.CellSigns);
            if(singScore != null)
            {
                // Written with default double formatting, so a score such as 2 / 3 * 100 appears
                // with all its decimal digits.
                _cellOper.SetCellString(singScore, summaryScore.ToString());
            }

            // The conclusion is likewise skipped when "安评评估结论" is not configured.
            var cellPreConfigjudge = listPreConfigs.Where(m => m.ItemName.Equals("安评评估结论")).FirstOrDefault();
            // A missing "安评评估结论" item yields a null position and the conclusion cell is left
            // untouched.
            var singStrjudge = GetCellSignByPreSignCell(cellPreConfigjudge?.CellSigns);
            if (singStrjudge != null)
            {
                //满足、不满足、基本满足
                if (summaryScore >= 80 && !isEmptyScore)
                {
                    // Chosen only for a percentage of at least 80 with no zero-scored item.
                    _cellOper.SetCellString(singStrjudge, "满足");
                }
                else if(summaryScore >= 70 && summaryScore < 80 && !isEmptyScore)
                {
                    // Chosen for 70 up to but not including 80, again only with no zero-scored
                    // item; e.g. 75 lands here.
                    _cellOper.SetCellString(singStrjudge, "基本满足");
                }
                else
                {
                    // Covers scores below 70, any zero-scored item, and a NaN percentage (0 / 0
                    // when no item contributed), because NaN fails both comparisons above.
                    _cellOper.SetCellString(singStrjudge, "不满足");
                }
            }
            
        }


        /// <summary>
        /// Resolves the first CellVar in a CellSigns JSON string to a position. It returns null
        /// when the string is empty or the deserialized list is null or empty.
        /// </summary>
        private CellSign GetCellSignByPreSignCell(string cellSign)
        {
            CellSign sign = null;
            if (!string.IsNullOrEmpty(cellSign))
            {
                var listCellSigns = Converter<List<CellSignExt>>.JsonDeserialize(cellSign);
                if (listCellSigns != null && listCellSigns.Count > 0)
                {
                    sign = _cellOper.GetCellPos(listCellSigns.FirstOrDefault().CellVar);
                }
            }
            return sign;
        }



        /// <summary>
        /// 获取当前组可用的评价公式
        /// </summary>
        /// <returns></returns>
        public List<AssFormulaDto> GetCapacityGroupFormulas(string packId)
        {
            // Gathers the formulas referenced by the capacity expressions of all assignment
            // configs, with at most one entry per FormulaName.
            List<AssFormulaDto> listForamauts = new List<AssFormulaDto>();
            // The empty marker and the diminish marker are excluded because FillSampling handles
            // them as special cases rather than as formula id lists.
            var typeGids = cellConfigOper.GetAssConfigs().Where(m =>
            m.CapacityEXP != DefineStorages.DEFAULT_STRING_EMPTY &&
            m.CapacityEXP != ModuleStorages.MODULE_CONST_DIMINISH).Select(m => m.CapacityEXP).ToList();
            // All template formulas for the pack are fetched once and filtered per expression
            // below.
            var templateFormulas = TemplateFormulaManager.GetTemplateFormulaByPackId(packId).ToList();
            foreach (var gid in typeGids)
            {
                if (!string.IsNullOrEmpty(gid))
                {
                    // A capacity expression is a ';'-separated list of formula ids, e.g. "a;b"
                    // becomes ["a","b"], and these ids are matched against each template formula's
                    // Id.
                    var listGids = gid.Split(';').ToList();
                    var groupFormulas = templateFormulas.Where(m => listGids.Contains(m.Id)).ToList();
                    foreach (var tempFormula in groupFormulas.ToList())
                    {
                        // Formulas whose name equals one of the two markers are skipped, and a
                        // name already collected is skipped too, so the first config in order,
                        // then template order, decides which entry is kept.
                        if (!tempFormula.FormulaName.Equals(DefineStorages.DEFAULT_STRING_EMPTY)
                            && !tempFormula.FormulaName.Equals(ModuleStorages.MODULE_CONST_DIMINISH) && !listForamauts.Exists(m => m.FormulaName.Equals(tempFormula.FormulaName)))
                        {
                            listForamauts.Add(new AssFormulaDto()
                            {
                                Criterion = tempFormula.Criterion,
                                Formula = tempFormula.Formula,
                                FormulaId = new Guid(tempFormula.Id),
                                FormulaName = tempFormula.FormulaName,
                                GroupId = tempFormula.GroupId,
                                OrderId = tempFormula.OrderId,
                                Tag = tempFormula.Tag,
                                TypeId = tempFormula.TypeId
                            });
                        }
                    }
                }
            }

            // HandelAssObject uses only the first entry of this list as its fallback formula.
            return listForamauts;
        }

        /// <summary>
        /// 检测是否有样本存在
        /// </summary>
        /// <param name="list"></param>
        /// <param name="diminColoum"></param>
        /// <param name="diactColoum"></param>
        /// <returns></returns>
        public bool IsExistsSampling(List<DbAssConfig> list, Dictionary<int, int> diminColoum, Dictionary<int, int> diactColoum)
        {
            // Returns true as soon as any config's sampling row already has text in its sheet's
            // type column or in its diactColoum column, and false when no config has a row with
            // such text.
            bool isExstisSampling = false;
            foreach (var assconfigs in list)
            {
                // Only Sheet and Row of the returned sign are relied on; Col is overwritten below
                // with the column mapped for that sheet.
                var cellSign = cellConfigOper.GetSamplingRow(assconfigs); ;
                if (diminColoum.Keys.Contains(cellSign.Sheet))
                {
                    // The same sign object is reused, so the second check below overwrites this
                    // Col with the diactColoum column.
                    cellSign.Col = diminColoum[cellSign.Sheet];
                    if (!string.IsNullOrEmpty(_cellOper.GetCellString(cellSign)))
                    {
                        isExstisSampling = true;
                        break;
                    }
                }
                if (diactColoum.Count > 0 && diactColoum.Keys.Contains(cellSign.Sheet))
                {
                    cellSign.Col = diactColoum[cellSign.Sheet];
                    if (!string.IsNullOrEmpty(_cellOper.GetCellString(cellSign)))
                    {
                        isExstisSampling = true;
                        break;
                    }
                }
            }
            return isExstisSampling;
        }



        /// <summary>
        /// 获取样本和允许偏差单元格
        /// </summary>
        /// <param name="assConfog"></param>
        /// <returns></returns>
        private CellSign GetSamplingColoum(DbAssConfig assConfog)
        {
            // Scans the AssObject cell names from last to first and keeps the first that resolves
            // to a position whose sheet, row and column are all set. If none qualifies, the
            // position of the first name is returned, and an empty list returns the (-1,-1,-1)
            // sentinel.
            List<string> listSigns = new List<string>();
            listSigns = Converter<List<string>>.JsonDeserialize(assConfog.AssObject);
            CellSign cellSign = new CellSign(-1, -1, -1);
            for (int i = listSigns.Count - 1; i >= 0; i--)
            {
                cellSign = _cellOper.GetCellPos(listSigns[i]);
                //三个值都不等于-1才是有效单元格
                if (cellSign != null && cellSign.Sheet != -1 && cellSign.Row != -1 && cellSign.Col != -1)
                {
                    break;
                }
            }
            return cellSign;
        }


        /// <summary>
        /// 样本回填
        /// </summary>
        /// <param name="packId"></param>
        /// <param name="dtos"></param>
        /// <param name="isSelect">是否直接选中</param>
        /// <param name="isNotNoteEmpty">备注是否非空</param>
        /// <param name="dicAllow">内部使用参数</param>
        /// <param name="ischeck">内部使用参数</param>
        /// <returns></returns>
        public List<DbProjectDataSampType> FillSampling(string packId, List<FormulaNoteDto> dtos, bool isSelect = true, bool isNotNoteEmpty = true
            ,Dictionary<string, CellSign> dicAllow = null, bool ischeck = false)
        {
            // For every config with a non-empty AcceptObject, locates its sampling row and
            // decides, from the assist selections, whether to clear the row, skip it or fill it.
            // The fill depends on CapacityEXP: the diminish marker writes marker and default
            // values, the empty marker writes the description and locks cells, and any other
            // expression evaluates formulas against dtos. Only configs with a formula expression
            // add a record to the returned list.
            List<DbProjectDataSampType> listHandles = new List<DbProjectDataSampType>();
            // Pre-configs supply the four sheet-to-column maps that locate the cells of a sampling
            // row.
            var ls = cellConfigOper.GetPreConfigs();
            var assconfigs = cellConfigOper.GetAssConfigs()?.Where(m => m.AcceptObject != null && m.AcceptObject != "").ToList();

            // The maps below come from these items: diminColoum from "扰动区类型测定", diactType from
            // "扰动区拐点坐标", diminCoodi from "允许扰动区类型" and diactCoodi from "允许扰动区拐点坐标"; the rest of
            // the method uses them only by variable name.
            var typeDimins = ls?.Where(m => m.ItemName.Equals("扰动区类型测定")).Select(m => m.CellSigns).ToList();
            var coordinatesDimins = ls?.Where(m => m.ItemName.Equals("扰动区拐点坐标")).Select(m => m.CellSigns).ToList();
            var typeDiacts = ls?.Where(m => m.ItemName.Equals("允许扰动区类型")).Select(m => m.CellSigns).ToList();
            var coordinatesDiacts = ls?.Where(m => m.ItemName.Equals("允许扰动区拐点坐标")).Select(m => m.CellSigns).ToList();
            var first = typeDimins.FirstOrDefault();
            var diminColoum = cellConfigOper.GetDictionaryByPositionJson(typeDimins);
            var diactType = cellConfigOper.GetDictionaryByPositionJson(coordinatesDimins);
            var diminCoodi = cellConfigOper.GetDictionaryByPositionJson(typeDiacts);
            var diactCoodi = cellConfigOper.GetDictionaryByPositionJson(coordinatesDiacts);
            // These three values live across loop iterations and are reset per config only when
            // isSelect is true or isNotNoteEmpty is false; otherwise capacity keeps adding up from
            // one config to the next.
            var calcuCapacity = 0.0;
            var strCapacity = string.Empty;
            bool isExstisSampling = false;


            //2017-11-23增加
            if (!ischeck)
            {
                //如果调用的检测有没有样本信息
                isExstisSampling = IsExistsSampling(assconfigs, diminColoum, diactColoum: diactType); 
            }

            //获取有修饰性文本的列选择和输入的色值
            Dictionary<string, CellSign> sheetToNoValueCells = new Dictionary<string, CellSign>();
            // HandelAssObject passes its own map of AllowDeviationObject to cell position, and
            // ischeck true with it; otherwise the map is built from the configs by
            // CheckAssObjectCell.
            if(dicAllow != null) //检查和回填使用
            {
                sheetToNoValueCells = dicAllow;
            }
            else //单元格选取
            {
                sheetToNoValueCells = cellConfigOper.CheckAssObjectCell(assconfigs);
            }
            var maxSheetIndex = 0;
            if (sheetToNoValueCells.Count > 0)
            {
                // Taken from whichever entry the dictionary enumerates first; no comparison across
                // entries is made.
                maxSheetIndex = sheetToNoValueCells.FirstOrDefault().Value.Sheet;
            }
            // Rows kept because of an assist selection; a row in this list is not cleared by a
            // later config that shares it.
            List<int> hasHandRow = new List<int>();

            // Cells blanked during this call are remembered so the fill steps below can write them
            // again even when existing-sample mode demands prior content.
            List<CellSign> listClearValueCellSigns = new List<CellSign>();
            List<CellSign> listClearCoordinateCellSigns = new List<CellSign>();

            List<CellSign> listClearDiactTypeCellSigns = new List<CellSign>();
            List<CellSign> listClearDiactCoordinateCellSigns = new List<CellSign>();
            //评价公式
            List<AssFormulaDto> formulas = new List<AssFormulaDto>();
            //先进行类型判断
            foreach (var assconfig in assconfigs)
            {
                // The sentinel is replaced at once by one of the two GetSamplingRow overloads.
                CellSign cellSignType = new CellSign(-1,-1,-1);
                if (sheetToNoValueCells.Count > 0)
                {
                    // With assist selections present, the overload that also takes the selection
                    // map locates the row.
                    cellSignType = cellConfigOper.GetSamplingRow(assconfig, sheetToNoValueCells);
                }
                else
                {
                    cellSignType = cellConfigOper.GetSamplingRow(assconfig);
                }
                // Holds a row index, used below as the row of every built position; a negative row
                // skips the config.
                int samplingcol = cellSignType.Row;
                if (samplingcol >= 0 )
                {
                    // The assist gate applies only to configs with an AssObject; configs without
                    // one go straight to the fill steps.
                    if (!string.IsNullOrEmpty(assconfig.AssObject))
                    {
                        //检查他是否能写样本
                        if (sheetToNoValueCells == null || sheetToNoValueCells.Count <= 0)
                        {
                            // With no assist selections at all, configs that have an AssObject are
                            // neither cleared nor filled.
                            continue;
                        }
                        var coloumCellSign = GetSamplingColoum(assconfig);
                        //没有色值选择（基础色值）
                        if (assconfig.AllowDeviationObject == null || !sheetToNoValueCells.Keys.Contains(assconfig.AllowDeviationObject))
                        {
                            //判断用户有没有选择色值
                            if (string.IsNullOrEmpty(assconfig.AllowDeviationObject))
                            {
                                // Finds the last AcceptObject cell name with a set sheet and
                                // column (the row is not checked), scanning from the end.
                                var coloumCellSignString = Converter<List<string>>.JsonDeserialize(assconfig.AcceptObject);
                                var lastCellPos = new CellSign();
                                for (int i = coloumCellSignString.Count - 1; i >= 0; i--)
                                {
                                    lastCellPos = _cellOper.GetCellPos(coloumCellSignString[i]);
                                    //单元格为空的样本项或允许偏差项不运行色值检测
                                    if (lastCellPos.Sheet != -1 && lastCellPos.Col != -1)
                                    {
                                        break;
                                    }
                                }


                                // Used as a found flag: 1 when some assist selection shares this
                                // accept cell's sheet and column.
                                var sheetIndex = 0;
                                foreach (var key in sheetToNoValueCells.Keys)
                                {
                                    // A selection on the same sheet and column lets this config
                                    // share the row with the base value, so the row is marked as
                                    // kept.
                                    if (sheetToNoValueCells[key].Sheet == lastCellPos.Sheet
                                        && sheetToNoValueCells[key].Col == lastCellPos.Col)
                                    {
                                        sheetIndex = 1;
                                        //当他上下文，列，和色值选择一致的时候直接可以和基础色值公用一行
                                        hasHandRow.Add(samplingcol);
                                        break;
                                    }
                                }

                                // No matching selection: the row's cells are blanked unless an
                                // earlier config kept this row, and the config is never filled.
                                if (sheetIndex == 0)
                                {
                                    if (!hasHandRow.Contains(samplingcol)) //这一行还没有被处理过
                                    {
                                        //直接清空这一行的 样本项，允许偏差，评价项目
                                        //判断是否存在错位问题
                                        CellSign hasChartTypeCellSign = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                        // Positions are built as (column, row, sheet); e.g. row 5
                                        // on sheet 0 with a mapped column of 3 gives (3, 5, 0),
                                        // and only a cell that has text is blanked and recorded.
                                        var hasChartTypeCellSignString = _cellOper.GetCellString(hasChartTypeCellSign);
                                        if (!string.IsNullOrEmpty(hasChartTypeCellSignString))
                                        {
                                            var cellSignValue = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                            _cellOper.SetCellString(cellSignValue, "");
                                            listClearValueCellSigns.Add(cellSignValue);
                                        }

                                        // Same blank-and-record step for the diminCoodi column of
                                        // this row.
                                        var cellSignDiminCoordinates = new CellSign(diminCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                        var cellSignDiminCoordinatesString = _cellOper.GetCellString(cellSignDiminCoordinates);
                                        if (!string.IsNullOrEmpty(cellSignDiminCoordinatesString))
                                        {
                                            _cellOper.SetCellString(cellSignDiminCoordinates, "");
                                            listClearCoordinateCellSigns.Add(cellSignDiminCoordinates);
                                        }

                                        // Same blank-and-record step for the diactType column; the
                                        // fill below may refill these cells because they are
                                        // recorded.
                                        var cellSignDiactType = new CellSign(diactType[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                        var cellSignDiactTypeString = _cellOper.GetCellString(cellSignDiactType);
                                        if (!string.IsNullOrEmpty(cellSignDiactTypeString))
                                        {
                                            _cellOper.SetCellString(cellSignDiactType, "");
                                            listClearDiactTypeCellSigns.Add(cellSignDiactType);
                                        }

                                        // Same blank-and-record step for the diactCoodi column.
                                        var cellSignDiactCoordinates = new CellSign(diactCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                        var cellSignDiactCoordinatesString = _cellOper.GetCellString(cellSignDiactCoordinates);
                                        if (!string.IsNullOrEmpty(cellSignDiactCoordinatesString))
                                        {
                                            _cellOper.SetCellString(cellSignDiactCoordinates, "");
                                            listClearDiactCoordinateCellSigns.Add(cellSignDiactCoordinates);
                                        }
                                    }
                                    // The config ends here whether or not anything was cleared.
                                    continue;
                                }
                            }
                            else
                            {
                                //判定是否已经处理
                                if (!hasHandRow.Contains(samplingcol) && maxSheetIndex == cellSignType.Sheet) //需要判定最大sheet颜色值！帮助此行样本项不需要进入判定清空！
                                {
                                    //当做成无色值来处理！
                                    var cellSignValue = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                    //判断是否存在错位问题
                                    CellSign hasChartTypeCellSign = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                    // Reached when AllowDeviationObject is set but not among the
                                    // selections; the row is blanked only if it is not yet kept
                                    // and lies on maxSheetIndex's sheet. Both positions built
                                    // above point at the same cell.
                                    var hasChartTypeCellSignString = _cellOper.GetCellString(hasChartTypeCellSign);
                                    if (!string.IsNullOrEmpty(hasChartTypeCellSignString))
                                    {
                                        _cellOper.SetCellString(cellSignValue, "");
                                        listClearValueCellSigns.Add(cellSignValue);
                                    }

                                    // Same blank-and-record step for the diminCoodi column.
                                    var cellSignDiminCoordinates = new CellSign(diminCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                    var cellSignDiminCoordinatesString = _cellOper.GetCellString(cellSignDiminCoordinates);
                                    if (!string.IsNullOrEmpty(cellSignDiminCoordinatesString))
                                    {
                                        _cellOper.SetCellString(cellSignDiminCoordinates, "");
                                        listClearCoordinateCellSigns.Add(cellSignDiminCoordinates);
                                    }

                                    // Same blank-and-record step for the diactType column.
                                    var cellSignDiactType = new CellSign(diactType[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                    var cellSignDiactTypeString = _cellOper.GetCellString(cellSignDiactType);
                                    if (!string.IsNullOrEmpty(cellSignDiactTypeString))
                                    {
                                        _cellOper.SetCellString(cellSignDiactType, "");
                                        listClearDiactTypeCellSigns.Add(cellSignDiactType);
                                    }

                                    // Same blank-and-record step for the diactCoodi column.
                                    var cellSignDiactCoordinates = new CellSign(diactCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                    var cellSignDiactCoordinatesString = _cellOper.GetCellString(cellSignDiactCoordinates);
                                    if (!string.IsNullOrEmpty(cellSignDiactCoordinatesString))
                                    {
                                        _cellOper.SetCellString(cellSignDiactCoordinates, "");
                                        listClearDiactCoordinateCellSigns.Add(cellSignDiactCoordinates);
                                    }
                                }
                                // A config in this branch is never filled, even when nothing was
                                // cleared.
                                continue;
                            }
                        }
                        else
                        {
                            // The config's AllowDeviationObject is among the selections, so the
                            // row is kept and the fill continues.
                            hasHandRow.Add(samplingcol);
                        }
                    }


                    //回填行处理
                    if (isSelect)
                    {
                        // Select mode starts every config from zero capacity and reloads its
                        // formulas.
                        calcuCapacity = 0;
                        strCapacity =  string.Empty;
                        formulas = new List<AssFormulaDto>();
                    }
                    else if (!isNotNoteEmpty)
                    {
                        // An empty-note call resets the same way; only isSelect false with
                        // isNotNoteEmpty true carries totals and formulas over to the next config.
                        calcuCapacity = 0;
                        strCapacity = string.Empty;
                        formulas = new List<AssFormulaDto>();
                    }

                    // A config with no capacity expression writes nothing to its row.
                    if (!string.IsNullOrEmpty(assconfig.CapacityEXP))
                    {
                        // Sums amounts per dto TypeId for this config; keys 0, 1 and 2 feed
                        // PointCount, LineCount and AreaCount of the record.
                        Dictionary<int, double> dicTypeStorage = new Dictionary<int, double>();
                        // The diminish marker writes fixed values and computes no capacity;
                        // nothing happens when the sheet has no type column.
                        if (assconfig.CapacityEXP.Equals(ModuleStorages.MODULE_CONST_DIMINISH))
                        {
                            if (diminColoum.Keys.Contains(cellSignType.Sheet))
                            {
                                var celldimin = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                var celldimincoor = new CellSign(diminCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                var celldimincoorsource = new CellSign(diactCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);


                                // With no notes the type cell is blanked and both coordinate cells
                                // get default numbers; ProjectType 4 selects the _EX default for
                                // the diactCoodi cell.
                                if (dtos == null || dtos.Count <= 0)
                                {
                                    _cellOper.SetCellString(celldimin, "");

                                    _cellOper.SetCellString(celldimincoor, DefineStorages.DEFAULT_STRING_NUMBER);
                                    if (assconfig.ProjectType == 4)
                                    {
                                        _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                    }
                                    else
                                    {
                                        _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER);
                                    }
                                }
                                else
                                {
                                    //执行回填功能
                                    //如果检测有样本存在
                                    if (isExstisSampling)
                                    {
                                        // In existing-sample mode the marker is written only when
                                        // the type cell already holds text other than the empty
                                        // marker.
                                        var diminType = _cellOper.GetCellString(celldimin);
                                        if(!string.IsNullOrEmpty(diminType) && !diminType.Equals(DefineStorages.DEFAULT_STRING_EMPTY))
                                        {
                                            _cellOper.SetCellString(celldimin, ModuleStorages.MODULE_CONST_DIMINISH);
                                            _cellOper.SetCellString(celldimincoor, DefineStorages.DEFAULT_STRING_NUMBER);
                                            if (assconfig.ProjectType == 4)
                                            {
                                                _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER);
                                            }
                                        }

                                    }
                                    else //直接配置回填
                                    {
                                        // Without earlier samples the marker and defaults are
                                        // written unconditionally.
                                        _cellOper.SetCellString(celldimin, ModuleStorages.MODULE_CONST_DIMINISH);
                                        _cellOper.SetCellString(celldimincoor, DefineStorages.DEFAULT_STRING_NUMBER);
                                        if (assconfig.ProjectType == 4)
                                        {
                                            _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                        }
                                        else
                                        {
                                            _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER);
                                            
                                        }
                                    }
                                }
                            }
                        }
                        else if (assconfig.CapacityEXP.Equals(DefineStorages.DEFAULT_STRING_EMPTY))
                        {
                            // The empty marker branch writes the config's description, or empty
                            // markers when there is none, and computes no capacity.
                            var celldimincoor = new CellSign(diminCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                            var celldimincoorsource = new CellSign(diactCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                            //判断是否包含能力计算
                            if (!string.IsNullOrEmpty(assconfig.AssDescription))
                            {
                                _cellOper.SetCellString(celldimincoor, assconfig.AssDescription);
                                _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                            }
                            else
                            {
                                _cellOper.SetCellString(celldimincoor, DefineStorages.DEFAULT_STRING_EMPTY);
                                _cellOper.SetCellString(celldimincoorsource, DefineStorages.DEFAULT_STRING_EMPTY);
                            }
                            if (diminColoum.Keys.Contains(cellSignType.Sheet))
                            {
                                var celldimin = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                if (dtos == null || dtos.Count <= 0)
                                {
                                    // With no notes the type cell is unlocked for manual entry;
                                    // with notes it is locked.
                                    _cellOper.LockCell(celldimin, isLocked: false);
                                }
                                else
                                {
                                    _cellOper.LockCell(celldimin, isLocked: true);
                                }
                            }

                            if(diactType.Count > 0 && diactType.Keys.Contains(cellSignType.Sheet))
                            {
                                // The diactType cell gets the same lock rule as the type cell.
                                var cellDiact = new CellSign(diactType[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                if (dtos == null || dtos.Count <= 0)
                                {
                                    _cellOper.LockCell(cellDiact, isLocked: false);
                                }
                                else
                                {
                                    _cellOper.LockCell(cellDiact, isLocked: true);
                                }
                            }

                        }
                        else
                        {
                            // Formulas are reloaded when the accumulators were reset or none are
                            // cached; otherwise the previous config's formulas are reused.
                            if (isSelect || !isNotNoteEmpty || formulas == null || formulas.Count <= 0)
                            {
                                formulas = cellConfigOper.GetFormulasByCapacityEXP(packId, assconfig.CapacityEXP);
                            }
                            var hasColertype = false;
                            // Each note is matched by Name to the first formula with that
                            // FormulaName; notes without a usable formula are ignored.
                            foreach (var dto in dtos)
                            {
                                var formulaExpStr = formulas.Where(m => m.FormulaName == dto.Name).Select(m => m.Formula).FirstOrDefault();
                                if (!string.IsNullOrEmpty(formulaExpStr) && !formulaExpStr.Equals(DefineStorages.DEFAULT_STRING_EMPTY))
                                {
                                    PiecewiseParser pieceParser = new PiecewiseParser();
                                    // A null Count is evaluated as 0, and the parser also reports
                                    // through hasColertype whether this value is of the marker
                                    // kind.
                                    var val = pieceParser.Calculate(formulaExpStr, dto.Count ?? 0, out hasColertype);
                                    // The marker is kept only when the flagged note is the first
                                    // to add to a still-zero total, and any later note resets it
                                    // to empty. Example: a flagged first note giving 0 sets the
                                    // marker; a second unflagged note giving 5 clears it, leaving
                                    // 5.
                                    if(calcuCapacity == 0 && hasColertype)
                                    {
                                        strCapacity = ModuleStorages.MODULE_CONST_DIMINISH;
                                    }
                                    else
                                    {
                                        strCapacity = string.Empty;
                                    }
                                    calcuCapacity += val;
                                    if (dicTypeStorage.Keys.Contains(dto.TypeId))
                                    {
                                        // For a flagged note the raw Count is stored instead of
                                        // the computed value.
                                        dicTypeStorage[dto.TypeId] = dicTypeStorage[dto.TypeId] + (!hasColertype ? val : dto.Count ?? 0d);
                                    }
                                    else
                                    {
                                        dicTypeStorage.Add(dto.TypeId, !hasColertype ? val : dto.Count ?? 0d);
                                    }
                                    
                                }
                            }
                            // Counts are truncated to int, so 2.9 becomes 2; missing type keys
                            // give 0.
                            var amountSampling = new DbProjectDataSampType
                            {
                                Id = Guid.NewGuid().ToString(),
                                DataId = _dataId,
                                AssConfigId = assconfig.Id,
                                AreaCount = dicTypeStorage.Keys.Contains(2) ? (int)dicTypeStorage[2] : 0,
                                PointCount = dicTypeStorage.Keys.Contains(0) ? (int)dicTypeStorage[0] : 0,
                                LineCount = dicTypeStorage.Keys.Contains(1) ? (int)dicTypeStorage[1] : 0,
                            };
                            // A record is added even when no note matched a formula, with all
                            // three counts 0.
                            listHandles.Add(amountSampling);
                            // A zero total leaves the text empty; otherwise it becomes the total's
                            // default formatting, e.g. 12.5 gives "12.5".
                            if (string.IsNullOrEmpty(strCapacity))
                            {
                                if(calcuCapacity == 0)
                                {
                                    strCapacity = string.Empty;
                                }
                                else
                                {
                                    strCapacity = calcuCapacity.ToString();
                                }
                            }
                            // In existing-sample mode the type cell is written only when it
                            // already has text or was blanked earlier in this call; otherwise it
                            // is always written.
                            if (diminColoum.Keys.Contains(cellSignType.Sheet))
                            {
                                var posDimin = new CellSign(diminColoum[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                if (isExstisSampling)
                                {
                                    //如果回填该单元格存在值
                                    if (!string.IsNullOrEmpty(_cellOper.GetCellString(posDimin)))
                                    {
                                        _cellOper.SetCellString(posDimin, strCapacity);
                                    }
                                    else
                                    {
                                        if (listClearValueCellSigns.Exists(m => ((m.Col == posDimin.Col && m.Row == posDimin.Row && m.Sheet == posDimin.Sheet))))
                                        {
                                            _cellOper.SetCellString(posDimin, strCapacity);
                                        }
                                    }
                                }
                                else
                                {
                                    _cellOper.SetCellString(posDimin, strCapacity);
                                }
                            }

                            if (diactType.Count > 0 && diactType.Keys.Contains(cellSignType.Sheet))
                            {
                                // The diactType cell takes the capacity text, while the diminCoodi
                                // and diactCoodi columns of the same row take the coordinate
                                // formula and its default number.
                                var posDiact = new CellSign(diactType[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                var posDiactCoodi = new CellSign(diminCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                var posDiactCoodiSource = new CellSign(diactCoodi[cellSignType.Sheet], samplingcol, cellSignType.Sheet);
                                // Non-marker text: e.g. "12.5" writes 12.5 to the diactType cell
                                // and "=..diaCore2(12.5)" to the diminCoodi cell.
                                if (!strCapacity.Equals(ModuleStorages.MODULE_CONST_DIMINISH))
                                {
                                    if (isExstisSampling)
                                    {
                                        //如果回填该单元格存在值
                                        var cellDiactValue = _cellOper.GetCellString(posDiact);
                                        // Existing-sample mode requires prior text other than the
                                        // empty marker, or a cell blanked earlier in this call.
                                        if ((!string.IsNullOrEmpty(cellDiactValue) && !cellDiactValue.Equals(DefineStorages.DEFAULT_STRING_EMPTY))
                                            || listClearDiactTypeCellSigns.Exists(m => (((m.Col == posDiact.Col && m.Row == posDiact.Row && m.Sheet == posDiact.Sheet)))))
                                        {
                                            _cellOper.SetCellString(posDiact, strCapacity);
                                            if (!string.IsNullOrEmpty(strCapacity))
                                            {
                                                _cellOper.SetCellString(posDiactCoodi, string.Format(@"=..diaCore2({0})", strCapacity));
                                                if(assconfig.ProjectType == 4)
                                                {
                                                    _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                                }
                                                else
                                                {
                                                    _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER);
                                                }
                                            }
                                            else
                                            {
                                                // An empty capacity sets both coordinate cells to
                                                // the empty marker.
                                                _cellOper.SetCellString(posDiactCoodi, DefineStorages.DEFAULT_STRING_EMPTY);
                                                _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_EMPTY);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without earlier samples the same writes happen
                                        // unconditionally.
                                        _cellOper.SetCellString(posDiact, strCapacity);
                                        if (!string.IsNullOrEmpty(strCapacity))
                                        {
                                            _cellOper.SetCellString(posDiactCoodi, string.Format(@"=..diaCore2({0})", strCapacity));
                                            if (assconfig.ProjectType == 4)
                                            {
                                                _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER);
                                            }
                                        }
                                        else
                                        {
                                            _cellOper.SetCellString(posDiactCoodi, DefineStorages.DEFAULT_STRING_EMPTY);
                                            _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_EMPTY);
                                        }
                                    }
                                }
                                else
                                {
                                    //无样本时直接回填
                                    if (!isExstisSampling)
                                    {
                                        // Uses the flag left by the last evaluated note; e.g. a
                                        // total of 3 writes 3 and "=..diaCore(3,3)", while an
                                        // unflagged last note writes "=..diaCore2(0.0)" and leaves
                                        // the diactType cell untouched.
                                        if (hasColertype)
                                        {
                                            _cellOper.SetCellString(posDiact, calcuCapacity.ToString());
                                            _cellOper.SetCellString(posDiactCoodi, string.Format(@"=..diaCore({0},{1})", calcuCapacity, calcuCapacity));
                                        }
                                        else
                                        {
                                            _cellOper.SetCellString(posDiactCoodi, @"=..diaCore2(0.0)");
                                        }
                                        if (assconfig.ProjectType == 4)
                                        {
                                            _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                        }
                                        else
                                        {
                                            _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER);
                                        }
                                    }
                                    else
                                    {
                                        // Existing-sample mode applies the same marker writes only
                                        // to a cell with prior content or one blanked in this
                                        // call.
                                        var cellDiactValue = _cellOper.GetCellString(posDiact);
                                        if ((!string.IsNullOrEmpty(cellDiactValue) && !cellDiactValue.Equals(DefineStorages.DEFAULT_STRING_EMPTY))
                                            || listClearDiactTypeCellSigns.Exists(m => (((m.Col == posDiact.Col && m.Row == posDiact.Row && m.Sheet == posDiact.Sheet)))))
                                        {
                                            if (hasColertype)
                                            {
                                                _cellOper.SetCellString(posDiact, calcuCapacity.ToString());
                                                _cellOper.SetCellString(posDiactCoodi, string.Format(@"=..diaCore({0},{1})", calcuCapacity, calcuCapacity));
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(posDiactCoodi, @"=..diaCore2(0.0)");
                                            }
                                            if (assconfig.ProjectType == 4)
                                            {
                                                _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER_EX);
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(posDiactCoodiSource, DefineStorages.DEFAULT_STRING_NUMBER);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Only configs that reached the formula branch contributed a record.
            return listHandles;
        }

        /// <summary>
        /// 根据当前选中的单元格处理辅助色值，并按产能回填样本
        /// </summary>
        /// <param name="content">当前单元格内容</param>
        /// <param name="packId"></param>
        public void HandelAssObject(string content, string packId)
        {
            // The active cell is the reference for every assist-cell comparison below.
            var curSign = _cellOper.GetCurActiveCellSign();
            Dictionary<string, CellSign> sheetToNoValueCells = new Dictionary<string, CellSign>();
            //如果没有回填输入框输入的类型色值
            if (!string.IsNullOrEmpty(content))
            {
                //辅助色值
                var assConfigs = cellConfigOper.GetAssConfigs()?.Where(m => m.AssObject != null && m.AssObject != "").ToList();
                /*存储当前选中为色值*/
                foreach (var config in assConfigs)
                {
                    if (!string.IsNullOrEmpty(config.AssObject))
                    {
                        var listSigns = Converter<List<string>>.JsonDeserialize(config.AssObject);
                        foreach (var sign in listSigns)
                        {
                            var cellSign = _cellOper.GetCellPos(sign);
                            //如果一样
                            if (cellSign.Sheet == curSign.Sheet && cellSign.Row == curSign.Row && cellSign.Col == curSign.Col)
                            {
                                if (!string.IsNullOrEmpty(config.AllowDeviationObject))
                                {
                                    // When several configs share an AllowDeviationObject, the
                                    // first registration is kept.
                                    if (!sheetToNoValueCells.Keys.Contains(config.AllowDeviationObject))
                                    {
                                        sheetToNoValueCells.Add(config.AllowDeviationObject, curSign);
                                    }
                                }
                            }
                            else if (cellSign.Sheet == curSign.Sheet && cellSign.Row == curSign.Row)
                            {
                                // Other assist cells on the active cell's sheet and row are
                                // blanked, so at most the active one keeps a value.
                                _cellOper.SetCellString(cellSign, string.Empty);
                            }
                            else
                            {
                                //如果不在一行
                                if (!string.IsNullOrEmpty(_cellOper.GetCellString(cellSign)))
                                {
                                    //辅助色值
                                    if (!string.IsNullOrEmpty(config.AllowDeviationObject))
                                    {
                                        // Assist cells elsewhere that still have text also
                                        // register their key, but mapped to the active position
                                        // rather than their own.
                                        if (!sheetToNoValueCells.Keys.Contains(config.AllowDeviationObject))
                                        {
                                            sheetToNoValueCells.Add(config.AllowDeviationObject, curSign);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //———————容能备注处理
                if (capacityPosition == null)
                {
                    // Resolves the capacity position on first use; a missing "产能部位" item gives the
                    // sentinel.
                    SetCapacityPosition();
                }
                if (capacityPosition != null)
                {
                    var capacityNote = _cellOper.GetCellNote(capacityPosition);
                    if (!string.IsNullOrEmpty(capacityNote))
                    {
                        // The note is deserialized here only to validate it; if that throws, the
                        // active cell's note is cleared and the note is treated as empty.
                        try
                        {
                            var note = Converter<List<VeldeVo.ZL.Entity.Models.FormulaNoteDto>>.JsonDeserialize(capacityNote);
                        }
                        catch
                        {
                            _cellOper.SetCellNote(curSign, string.Empty);
                            capacityNote = string.Empty;
                        }
                    }
                    if (!string.IsNullOrEmpty(capacityNote))
                    {
                        // Only notes with a positive Count are kept; a null Count fails the
                        // comparison and is dropped.
                        var note = Converter<List<VeldeVo.ZL.Entity.Models.FormulaNoteDto>>.JsonDeserialize(capacityNote).Where(m => m.Count > 0).ToList();
                        // Check mode skips the existing-sample test, so every fill writes
                        // directly, and the collected selections replace CheckAssObjectCell.
                        FillSampling(packId, note.ToList(), true, true, sheetToNoValueCells, true);
                    }
                    else
                    {
                        var capacityValue = _cellOper.GetCellString(capacityPosition);
                        double capa = 0;
                        // Falls back to the first number found in the capacity cell's text when
                        // there is no usable note.
                        if (!string.IsNullOrEmpty(capacityValue) && double.TryParse(Functions.GetFirstStringNumber(capacityValue), out capa))
                        {
                            // Only the first collected formula is used; when there is none,
                            // FillSampling still runs with an empty note list.
                            var gas = GetCapacityGroupFormulas(packId).FirstOrDefault();
                            List<VeldeVo.ZL.Entity.Models.FormulaNoteDto> dto = new List<VeldeVo.ZL.Entity.Models.FormulaNoteDto>();
                            if (gas != null)
                            {
                                dto.Add(new FormulaNoteDto()
                                {
                                    Count = capa,
                                    Name = gas.FormulaName,
                                    Tag = gas.Tag,
                                    IsSelect = true,
                                    TypeId = gas.TypeId,
                                });
                            }
                            // isNotNoteEmpty false resets capacity and formulas for every config.
                            FillSampling(packId, dto, true, false, sheetToNoValueCells, true);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 检查产能部分单元格是否存在
        /// </summary>
        /// <returns></returns>
        public bool CellExistCapacity()
        {
            // True when the "产能部位" item has non-empty CellSigns text, even if that JSON holds no
            // sign.
            var cellPre = _cellPack?.CellConfig?.GetPreConfigByItemName("产能部位")?.CellSigns;
            if (!string.IsNullOrEmpty(cellPre))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取容能值
        /// </summary>
        /// <returns></returns>
        public string GetCapacityValue()
        {
            // Returns an empty string when the position resolved to the sentinel.
            if (capacityPosition == null)
            {
                SetCapacityPosition();
            }
            if (capacityPosition != null && capacityPosition.Sheet != -1)
            {
                return _cellOper.GetCellString(capacityPosition);
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取容能备注
        /// </summary>
        /// <returns></returns>
        public string GetCapacityNote()
        {
            // Same lazy resolution and sentinel rule as GetCapacityValue, but returns the cell's
            // note.
            if (capacityPosition == null)
            {
                SetCapacityPosition();
            }
            if (capacityPosition != null && capacityPosition.Sheet != -1)
            {
                return _cellOper.GetCellNote(capacityPosition);
            }
            return string.Empty;
        }


        /// <summary>
        /// 设置容能
        /// </summary>
        public void SetCapacityPosition()
        {
            // Resolves at most once per instance: nothing in this class resets the field to null,
            // so later config changes are not seen.
            if (capacityPosition == null)
            {
                var cellPre = _cellPack?.CellConfig?.GetPreConfigByItemName("产能部位")?.CellSigns;
                if (!string.IsNullOrEmpty(cellPre))
                {
                    var signs = Converter<List<CellSignExt>>.JsonDeserialize(cellPre);
                    if (signs != null && signs.Count > 0)
                    {
                        // Only the first sign of the item is used.
                        var sign = signs[0];
                        this.capacityPosition = _cellOper.GetCellPos(sign.CellVar);
                    }
                    else
                    {
                        // Sentinel for an item whose JSON holds no sign.
                        this.capacityPosition = new CellSign(-1, -1, -1);
                    }

                }
                else
                {
                    // Sentinel for a missing item or empty CellSigns text.
                    this.capacityPosition = new CellSign(-1, -1, -1);
                }
            }
        }
        /// <summary>
        /// 判断单元格是否为容能
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool CheckCellIsCapacity(CellSign pos)
        {
            // Resolves the position lazily, then compares it with pos through ValueEquals.
            if (capacityPosition == null)
            {
                SetCapacityPosition();
            }
            if (capacityPosition.ValueEquals(pos))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取容能位置
        /// </summary>
        /// <returns></returns>
        public CellSign GetCapacityPosition()
        {
            // After resolution this returns the sentinel rather than null when no capacity cell is
            // configured.
            if (capacityPosition == null)
            {
                SetCapacityPosition();
            }
            return capacityPosition;
        }

        #region Dispose
        //是否已经被释放
        private bool disposedValue = false;
        /// <summary>
        /// 重写释放事件
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only records disposal; repeated calls leave the flag set and change nothing else.
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }
        /// <summary>
        /// 自主释放方法，
        /// </summary>
        public void Dispose()
        {
            // Delegates to the virtual overload so a subclass can extend disposal.
            this.Dispose(disposing: true);
        }
        #endregion

    }
}
