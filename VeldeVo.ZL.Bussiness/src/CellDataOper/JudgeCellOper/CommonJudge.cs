/*
 * Generates random data into a cell sheet and judges the values there against limit expressions
 * from the cell configuration. Both public methods first test whether any pre-config names a
 * safe-score item; if so, FillSafeLearnData derives each real score from its should and deduction
 * cells, and JudgeCell sums should and deduction values into total cells. Otherwise
 * CreateLearnData writes a value drawn from each limit expression to the data cells and passes the
 * widened ranges to SetCellRang, while JudgeCell re-reads those cells, marks out-of-range ones,
 * and writes counts, rates and verdict text. Shared state is _cellPack, which must be set first,
 * plus global generation and evaluation settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.Library.Inequation;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Objects.ProtoObject;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper
{
    /// <summary>
    /// 评判单元格操作类
    /// </summary>
    public class CommonJudge : IJudgeCell
    {
        /// <summary>
        /// 单元格数据包
        /// </summary>
        private CellPack _cellPackValue;
        /// <summary>
        /// 单元格数据包
        /// </summary>
        public CellPack _cellPack
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Every method dereferences this pack for its Container sheet and its CellConfig,
                // so it must be assigned before CreateLearnData or JudgeCell runs.
                return _cellPackValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _cellPackValue = value;
            }
        }

        /// <summary>
        /// 填充安全事故学习记录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillSafeLearnData()
        {
            // The sheet is the only place scores are read from and written to. Configs hold cell
            // variable names as JSON string lists, and only the first name of each list is used
            // here.
            IPMCell pMCell = _cellPack.Container;
            // A missing CellConfig or a null config list gives an empty list, so the method then
            // writes nothing.
            List<DbAssConfig> assConfigs = _cellPack.CellConfig?.GetAssConfigs() ?? new List<DbAssConfig>();
            foreach (DbAssConfig item in assConfigs)
            {

                // Configs are skipped entirely when ShouldScore is not a JSON value or when their
                // should-score cell is not numeric.
                if (!string.IsNullOrEmpty(item.ShouldScore) && item.ShouldScore.IsJson())
                {
                    var shouldList = Converter<List<string>>.JsonDeserialize(item.ShouldScore);
                    var shouldScoreStr = pMCell.GetCellString(pMCell.GetCellPos(shouldList.FirstOrDefault()));
                    if (double.TryParse(shouldScoreStr, out double shouldScoreValue))
                    {
                        // Without a DeductScore list, the real-score cell is left untouched.
                        if (!string.IsNullOrEmpty(item.DeductScore))
                        {
                            var deductScoreList = Converter<List<string>>.JsonDeserialize(item.DeductScore);
                            CellSign DeductScorePos = pMCell.GetCellPos(deductScoreList.FirstOrDefault());
                            var DeductScoreStr = pMCell.GetCellString(DeductScorePos);
                            double deductScoreValue = 0;
                            // An empty deduction cell is written back as "0" so the sheet shows an
                            // explicit zero, and the value then flows into the numeric branch
                            // below. For example, should 10 with an empty deduction gives
                            // deduction "0" and real score "10".
                            if (string.IsNullOrEmpty(DeductScoreStr))
                            {
                                pMCell.SetCellString(DeductScorePos, "0");
                                DeductScoreStr = "0";
                            }

                            // For a numeric deduction, the real score is should minus deduction;
                            // for example, should "10" and deduction "3" give "7". Nothing clamps
                            // the result, so a larger deduction gives a negative number.
                            if (double.TryParse(DeductScoreStr, out deductScoreValue))
                            {
                                var realScoreList = Converter<List<string>>.JsonDeserialize(item.RealScore);
                                pMCell.SetCellString(pMCell.GetCellPos(realScoreList.FirstOrDefault()), (shouldScoreValue - deductScoreValue).ToString());
                            }
                            else if (DeductScoreStr.Equals("——") || DeductScoreStr.Equals("/"))
                            {
                                // The markers "——" and "/" make the real-score cell empty instead
                                // of computed, and the deduction cell keeps its marker.
                                var realScoreList = Converter<List<string>>.JsonDeserialize(item.RealScore);
                                pMCell.SetCellString(pMCell.GetCellPos(realScoreList.FirstOrDefault()), "");
                            }
                            else
                            {
                                // Any other text in the deduction cell is overwritten with "0",
                                // and the real score becomes the should-score text exactly as
                                // read. For example, should "10" and deduction "x" give deduction
                                // "0" and real score "10".
                                pMCell.SetCellString(DeductScorePos, "0");
                                var realScoreList = Converter<List<string>>.JsonDeserialize(item.RealScore);
                                pMCell.SetCellString(pMCell.GetCellPos(realScoreList.FirstOrDefault()), shouldScoreStr);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 是否为安全生产学习记录
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSafeLearnData()
        {
            // The item names come from ItemNameParams. A single pre-config matching any of them is
            // enough to switch both public methods to the safety-score path.
            var safeItems = ItemNameParams.GetSafeScoreItems();
            // The null-conditionals make a missing CellConfig or pre-config list count as not safe
            // data.
            var preItems = _cellPack.CellConfig?.GetPreConfigs()?.Where(m => safeItems.Contains(m.ItemName))?.ToList();
            if (preItems != null && preItems.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 生成学习数据
        /// </summary>
        /// <param name="msg">学习数据生成消息类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateLearnData(JudgeCellMessage msg)
        {
            IPMCell pMCell = _cellPack.Container;
            // Safety-score sheets get no random data. Their real scores are derived from the
            // existing should and deduction cells instead, and the method stops there.
            if (IsSafeLearnData())
            {
                FillSafeLearnData();
                return;
            }
            // The config operator shares this pack, so GetVarExpressParam and SetCellRang work on
            // the same sheet and configuration.
            ICellConfigOper configOper = new CellConfigOper();
            configOper._cellPack = _cellPack;
            int selLeft = 0;
            int selTop = 0;
            int selRigth = 0;
            int selDown = 0;
            // On a right-click, only cells inside the current selection rectangle get new values.
            // Otherwise the four bounds stay 0 and are never consulted.
            if (msg.IsCellRightKey)
            {
                // The values are filled in left, right, top, bottom parameter order. The bounds
                // check further down compares columns with left and right and rows with top and
                // bottom.
                pMCell.GetCellSelectRange(ref selLeft, ref selRigth, ref selTop, ref selDown);
            }
            // One randomizer instance serves every config, both for finding a section and for
            // drawing values.
            InequationRandomize inequationRandomize = new InequationRandomize();
            List<DbAssConfig> cellGbs = new List<DbAssConfig>();
            // DataGenerationRange picks which configs take part: "部分" keeps only AssSort 0, "全部"
            // only AssSort 1, and any other value keeps every config. In all cases, configs with
            // no AssDatas are dropped. JudgeCell applies the same filter, so it judges the configs
            // generated here.
            if (LearnDataConfigService.Current.Config.DataGenerationRange == "部分")
            {
                cellGbs = _cellPack.CellConfig.GetAssConfigs()?.Where(m => m.AssDatas != null && m.AssDatas != "" && m.AssSort == 0)?.ToList();
            }
            else if (LearnDataConfigService.Current.Config.DataGenerationRange == "全部")
            {
                cellGbs = _cellPack.CellConfig.GetAssConfigs()?.Where(m => m.AssDatas != null && m.AssDatas != "" && m.AssSort == 1)?.ToList();
            }
            else
            {
                cellGbs = _cellPack.CellConfig.GetAssConfigs()?.Where(m => m.AssDatas != null && m.AssDatas != "")?.ToList();
            }
            List<OutRangeDto> outRangeDtos = new List<OutRangeDto>();
            // If even one config names AssObject cells, the object check applies to all of them,
            // so a config without AssObject is then skipped as well.
            var hasAssObject = cellGbs.Exists(m => !string.IsNullOrEmpty(m.AssObject));
            foreach (var gb in cellGbs)
            {
                if (hasAssObject)
                {
                    string assObjectValue = string.Empty;
                    if (!string.IsNullOrEmpty(gb.AssObject))
                    {
                        // AssObject cells are tried in order and the first non-empty text wins.
                        // That text is used only to decide whether the config is skipped.
                        var assObjectCellVars = Converter<List<string>>.JsonDeserialize(gb.AssObject);
                        foreach (var itemi in assObjectCellVars)
                        {
                            CellSign cs = pMCell.GetCellPos(itemi);
                            assObjectValue = pMCell.GetCellString(cs);
                            if (!string.IsNullOrEmpty(assObjectValue))
                            {
                                break;
                            }
                        }
                    }
                    // A config whose object cells are all empty gets no data and no range entry.
                    if (string.IsNullOrEmpty(assObjectValue))
                    {
                        continue;
                    }
                }
                // Configs without GBAssSet produce no range entry and leave their data cells as
                // they are.
                if (!string.IsNullOrEmpty(gb.GBAssSet))
                {
                    var outRangeDtoi = new OutRangeDto();
                    // Cells starts empty and collects only the cells written below, so on a
                    // right-click it holds just the selected ones.
                    outRangeDtoi.Cells = new List<CellSign>();
                    // GBAssSet is split on ';': index 0 is the limit expression, index 1 the
                    // over-bias rate and index 2 the widening factor. Index 1 is read without a
                    // length check, so a value with fewer than two parts throws here.
                    var itemArry = gb.GBAssSet.Split(';');
                    // The random argument passed to the randomizer is index 2 read through
                    // Functions.GetStrDouble, and stays 0 when the set has only two parts.
                    double random = 0;
                    if (itemArry.Length > 2)
                    {
                        random = Functions.GetStrDouble(itemArry[2]);
                    }
                    var item = gb.GBAssSet.Split(';')[0];
                    outRangeDtoi.GBExpress = item;
                    // OverbiasRate is stored from index 1 for SetCellRang and is not used for
                    // anything else in this method.
                    outRangeDtoi.OverbiasRate = Functions.GetStrDouble(itemArry[1]);
                    outRangeDtoi.AssConfigId = gb.Id;
                    // The variable parameters are fetched per config from the operator and handed
                    // to both the section lookup and the value draw.
                    var varParams = configOper.GetVarExpressParam();
                    // The section is read below with its first entry as the lower bound and its
                    // second as the upper bound.
                    var doubleList = inequationRandomize.GetSectionByExpression(item, varParams, random);
                    double maxValue = 0;
                    // The limits are set only when index 2 parses as a double; each bound is moved
                    // outward by the factor, dividing or multiplying by its sign. With section
                    // [10, 20] and factor 1.2, UpperLimit is 24 and LowLimit about 8.33. With
                    // [-20, -10], UpperLimit is about -8.33 and LowLimit is -24.
                    if (itemArry.Length > 2 && double.TryParse(itemArry[2], out maxValue))
                    {
                        outRangeDtoi.UpperLimit = doubleList[1] > 0 ? doubleList[1] * maxValue : doubleList[1] / maxValue;
                        outRangeDtoi.LowLimit = doubleList[0] > 0 ? doubleList[0] / maxValue : doubleList[0] * maxValue;
                        // The common limits keep the unwidened section next to the widened pair,
                        // e.g. 10 and 20 in the first example above.
                        outRangeDtoi.CommonLowLimit = doubleList[0];
                        outRangeDtoi.CommonUpperLimit = doubleList[1];
                    }

                    // An empty expression still adds an entry with no cells, so SetCellRang
                    // receives one entry for each kept config that has a GBAssSet.
                    if (!string.IsNullOrEmpty(item))
                    {
                        var list = Converter<List<string>>.JsonDeserialize(gb.AssDatas);
                        foreach (var itemj in list)
                        {
                            // Cell variable names from the AssDatas JSON list are resolved to
                            // positions one at a time.
                            CellSign cs = pMCell.GetCellPos(itemj);
                            if (msg.IsCellRightKey)
                            {
                                // The bounds are inclusive, so cells on the selection edge are
                                // filled.
                                if (cs.Col < selLeft || cs.Col > selRigth || cs.Row < selTop || cs.Row > selDown)
                                {
                                    continue;
                                }
                            }
                            outRangeDtoi.Cells.Add(cs);
                            // Each cell gets its own single-value draw, so cells within one config
                            // can differ. The value is written to the sheet immediately.
                            var doubleValue = inequationRandomize.GetDoubleRandom(item, 1, varParams, random).FirstOrDefault();
                            pMCell.SetCellString(cs, doubleValue);
                        }
                    }
                    outRangeDtos.Add(outRangeDtoi);
                }

            }
            // All range entries are handed over in one call, together with the configured
            // SuperPartialNumber, after every cell has been written.
            configOper.SetCellRang(outRangeDtos, LearnDataConfigService.Current.Config.SuperPartialNumber);
        }
        /// <summary>
        /// 评判单元格
        /// </summary>
        /// <param name="message">评判单元格消息类型</param>
        /// <param name="isJudge">是否评判</param>
        /// <returns>操作结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OperationResult JudgeCell(JudgeCellMessage message, bool isJudge)
        {
            // Safety-score sheets are refreshed first so the real-score and deduction cells are
            // consistent before the totals below read them. For items FillSafeLearnData filled, an
            // empty deduction cell now holds "0".
            if (IsSafeLearnData())
            {
                FillSafeLearnData();
            }
            var dataCreateType = LearnDataConfigService.Current.Config.DataGenerationRange;
            // EvaluateResultRange decides which of the two verdict cells are written when
            // automatic evaluation is on.
            var evaluateResultRange = EvaluateConfigService.Current.Config.EvaluateResultRange;
            IPMCell pMCell = _cellPack.Container;
            // In this method, this operator is used only for GetVarExpressParam in the
            // limit-checking branch.
            ICellConfigOper configOper = new CellConfigOper();
            var listSafeItems = ItemNameParams.GetSafeScoreItems();
            // CellOperFunction wraps the same sheet. It is used below for images and for locating
            // cells from CellSigns text.
            var CellOperFunction = new CellOperFunction(pMCell);
            // This is the same safe-item test as IsSafeLearnData, kept as a list here because its
            // entries name the cells that receive the totals.
            var preItems = _cellPack.CellConfig.GetPreConfigs()?.Where(m => listSafeItems.Contains(m.ItemName))?.ToList();
            if (preItems != null && preItems.Count > 0)
            {

                // With isJudge false, the safety branch computes nothing and just reports success.
                if (isJudge)
                {
                    // A null ass-config list is treated as empty, which leaves every total at
                    // zero.
                    var assConfigs = _cellPack.CellConfig.GetAssConfigs();
                    if (assConfigs == null)
                    {
                        assConfigs = new List<DbAssConfig>();
                    }
                    double shouldScoreTotal = 0;
                    double realScoreTotal = 0;
                    double shouldScoreTotalNoRun = 0;
                    double realScoreTotalNoRun = 0;
                    int FundamentalCount = 0;
                    int safeCountNoRun = 0;
                    int safeCount = 0;
                    bool isScoreOut = false;
                    // Items with ProjectType 3 feed shouldScoreTotal and realScoreTotal, and every
                    // other type feeds the NoRun totals. Items whose should-score cell is not
                    // numeric are ignored entirely.
                    foreach (var item in assConfigs)
                    {
                        if (!string.IsNullOrEmpty(item.ShouldScore))
                        {
                            // Unlike FillSafeLearnData, this loop does no JSON check on
                            // ShouldScore.
                            var shouldList = Converter<List<string>>.JsonDeserialize(item.ShouldScore);
                            var shouldScoreStr = pMCell.GetCellString(pMCell.GetCellPos(shouldList.FirstOrDefault()));
                            double shouldScoreValue = 0;
                            if (double.TryParse(shouldScoreStr, out shouldScoreValue))
                            {
                                if (item.ProjectType == 3)                                 //基本分
                                {
                                    shouldScoreTotal += shouldScoreValue;
                                    safeCount++;
                                }

                                else
                                {
                                    shouldScoreTotalNoRun += shouldScoreValue;
                                    safeCountNoRun++;
                                }


                                // realScoreTotal and realScoreTotalNoRun add up the deduction
                                // values read here, not the real-score cells.
                                if (!string.IsNullOrEmpty(item.DeductScore))
                                {
                                    var deductScoreList = Converter<List<string>>.JsonDeserialize(item.DeductScore);
                                    var DeductScoreStr = pMCell.GetCellString(pMCell.GetCellPos(deductScoreList.FirstOrDefault()));
                                    double deductScoreValue = 0;

                                    // A ProjectType 3 item with an empty or marked deduction
                                    // aborts the whole judgement with an Error result before any
                                    // total cell is written. Any other type is counted in
                                    // FundamentalCount as not applicable.
                                    if (string.IsNullOrEmpty(DeductScoreStr) || DeductScoreStr.Equals("——") || DeductScoreStr.Equals("/"))
                                    {
                                        if (item.ProjectType == 3)
                                        {
                                            return new OperationResult(OperationResultType.Error, "当前文档减分项未填内容或没减分");
                                        }
                                        FundamentalCount++;
                                    }

                                    // The markers fail to parse, so a not-applicable item adds
                                    // nothing to either deduction sum.
                                    if (double.TryParse(DeductScoreStr, out deductScoreValue))
                                    {

                                        if (item.ProjectType == 3)
                                        {
                                            // A type-3 deduction that reaches or exceeds its
                                            // should score sets isScoreOut, which later makes both
                                            // the should-score total cell and the final cell show
                                            // "——".
                                            if (deductScoreValue >= shouldScoreValue)
                                            {
                                                isScoreOut = true;
                                            }
                                            realScoreTotal += deductScoreValue;
                                        }
                                        else
                                        {
                                            realScoreTotalNoRun += deductScoreValue;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // Each summary cell is found through the ItemName of a pre-config whose
                    // CellSigns JSON lists cells. Only the first listed cell is written, and a
                    // missing pre-config just skips that output.
                    var totalScoreConfigInfo = preItems.FirstOrDefault(m => m.ItemName.Equals("合计得分"));
                    if (totalScoreConfigInfo != null && !string.IsNullOrEmpty(totalScoreConfigInfo.CellSigns))
                    {
                        var list = Converter<List<CellSignExt>>.JsonDeserialize(totalScoreConfigInfo.CellSigns);
                        if (list != null && list.Count > 0)
                        {
                            CellSign cs = pMCell.GetCellPos(list.FirstOrDefault().CellVar);
                            // This total is the sum of the type-3 deductions.
                            pMCell.SetCellString(cs, realScoreTotal.ToString());
                        }
                    }

                    var shouldRealTotalSore = preItems.FirstOrDefault(m => m.ItemName.Equals("应得分"));
                    if (shouldRealTotalSore != null && !string.IsNullOrEmpty(shouldRealTotalSore.CellSigns))
                    {
                        var list = Converter<List<CellSignExt>>.JsonDeserialize(shouldRealTotalSore.CellSigns);
                        if (list != null && list.Count > 0)
                        {
                            CellSign cs = pMCell.GetCellPos(list.FirstOrDefault().CellVar);

                            if (isScoreOut)
                            {
                                pMCell.SetCellString(cs, "——");
                            }
                            else
                            {

                                // The remaining type-3 score must be at least 40 to be shown. For
                                // example, should 100 with deductions of 65 leaves 35, so "——" is
                                // written and isScoreOut is set, which also affects the last cell
                                // below.
                                if ((shouldScoreTotal - realScoreTotal) >= 40)
                                {
                                    pMCell.SetCellString(cs, (shouldScoreTotal - realScoreTotal).ToString());
                                }
                                else
                                {
                                    isScoreOut = true;
                                    pMCell.SetCellString(cs, "——");
                                }

                            }
                        }
                    }

                    var deductScoreRatio = 0.0;
                    // Not-applicable items are compensated by scaling the NoRun deductions up to
                    // the full item count. With 10 NoRun items, 2 of them marked, and deductions
                    // summing to 8, the result is 10 / 8 × 8 = 10. Only this figure is rounded to
                    // two places; the other totals use default double formatting.
                    if (FundamentalCount > 0)
                    {
                        deductScoreRatio = Math.Round((safeCountNoRun / ((double)safeCountNoRun - FundamentalCount)) * realScoreTotalNoRun, 2);
                    }
                    else
                    {
                        // With no marked items, the plain NoRun deduction sum is used unchanged.
                        deductScoreRatio = realScoreTotalNoRun;
                    }

                    var fundamentScoreRateConfigInfo = preItems.FirstOrDefault(m => m.ItemName.Equals("扣分系数"));
                    if (fundamentScoreRateConfigInfo != null && !string.IsNullOrEmpty(fundamentScoreRateConfigInfo.CellSigns))
                    {
                        var list = Converter<List<CellSignExt>>.JsonDeserialize(fundamentScoreRateConfigInfo.CellSigns);
                        if (list != null && list.Count > 0)
                        {
                            CellSign cs = pMCell.GetCellPos(list.FirstOrDefault().CellVar);
                            pMCell.SetCellString(cs, deductScoreRatio.ToString());
                        }
                    }

                    var fundamentScoreConfigInfo = preItems.FirstOrDefault(m => m.ItemName.Equals("运营基础安全得分"));
                    if (fundamentScoreConfigInfo != null && !string.IsNullOrEmpty(fundamentScoreConfigInfo.CellSigns))
                    {
                        var list = Converter<List<CellSignExt>>.JsonDeserialize(fundamentScoreConfigInfo.CellSigns);
                        if (list != null && list.Count > 0)
                        {
                            CellSign cs = pMCell.GetCellPos(list.FirstOrDefault().CellVar);
                            // The operating-base score is the NoRun should total minus the scaled
                            // deductions.
                            pMCell.SetCellString(cs, (shouldScoreTotalNoRun - deductScoreRatio).ToString());
                        }
                    }

                    var GrandTotalConfigInfo = preItems.FirstOrDefault(m => m.ItemName.Equals("总计得分"));
                    if (GrandTotalConfigInfo != null && !string.IsNullOrEmpty(GrandTotalConfigInfo.CellSigns))
                    {
                        var list = Converter<List<CellSignExt>>.JsonDeserialize(GrandTotalConfigInfo.CellSigns);
                        if (list != null && list.Count > 0)
                        {
                            CellSign cs = pMCell.GetCellPos(list.FirstOrDefault().CellVar);
                            // The grand total adds the scaled NoRun deductions to the type-3
                            // deductions.
                            pMCell.SetCellString(cs, (deductScoreRatio + realScoreTotal).ToString());
                        }
                    }
                    var isHiddenSureCaseConfigInfo = preItems.FirstOrDefault(m => m.ItemName.Equals("是否隐患排查整改认定"));
                    if (isHiddenSureCaseConfigInfo != null && !string.IsNullOrEmpty(isHiddenSureCaseConfigInfo.CellSigns))
                    {
                        var list = Converter<List<CellSignExt>>.JsonDeserialize(isHiddenSureCaseConfigInfo.CellSigns);
                        if (list != null && list.Count > 0)
                        {
                            CellSign cs = pMCell.GetCellPos(list.FirstOrDefault().CellVar);

                            // If any type-3 item or the 40-point rule set isScoreOut, this cell
                            // shows "——". Otherwise it is 100 minus both deduction figures, e.g.
                            // 100 - 10 - 15 = 75.
                            if (isScoreOut)
                            {
                                pMCell.SetCellString(cs, "——");
                            }
                            else
                            {
                                pMCell.SetCellString(cs, (100 - deductScoreRatio - realScoreTotal).ToString());
                            }
                        }
                    }
                }
                // Success is returned whether or not isJudge was set, unless the Error above
                // fired.
                return new OperationResult(OperationResultType.Successed);
            }
            else
            {
                // This config filter matches CreateLearnData, so judging looks at the same configs
                // that generation filled.
                List<DbAssConfig> gbCellConfigs = new List<DbAssConfig>();
                if (LearnDataConfigService.Current.Config.DataGenerationRange == "部分")
                {
                    gbCellConfigs = _cellPack.CellConfig.GetAssConfigs()?.Where(m => m.AssDatas != null && m.AssDatas != "" && m.AssSort == 0)?.ToList();
                }
                else if (LearnDataConfigService.Current.Config.DataGenerationRange == "全部")
                {
                    gbCellConfigs = _cellPack.CellConfig.GetAssConfigs()?.Where(m => m.AssDatas != null && m.AssDatas != "" && m.AssSort == 1)?.ToList();

                }
                else
                {
                    gbCellConfigs = _cellPack.CellConfig.GetAssConfigs()?.Where(m => m.AssDatas != null && m.AssDatas != "")?.ToList();
                }
                // The helper decides, for each value, whether it lies outside its section.
                JudgeCalculationHelper judgeCalculationHelper = new JudgeCalculationHelper();
                // The variable parameters are fetched once and reused for every value in every
                // config.
                var varParams = configOper.GetVarExpressParam();
                // isDemage collects failures of AssSort 0 configs and isBetter those of AssSort 1
                // configs. Once set, a flag stays set for the rest of the loop and decides the
                // verdict text at the end.
                bool isDemage = false;
                bool isBetter = false;
                // goodRateCount sums the per-config good rates and goodRateCountInt counts them;
                // together they give the average written to the "整改率" cell.
                double goodRateCount = 0;
                int goodRateCountInt = 0;
                var hasAssObject = gbCellConfigs.Exists(m => !string.IsNullOrEmpty(m.AssObject));
                // With no configs left after filtering, nothing is judged and Warning is returned
                // before any cell changes.
                if (gbCellConfigs.Count <= 0)
                {
                    return new OperationResult(OperationResultType.Warning);
                }
                foreach (var gbConfig in gbCellConfigs)
                {
                    // This is the same object check as in CreateLearnData. When any config has
                    // AssObject, configs whose object cells are all empty are skipped and leave
                    // their cells and counts untouched.
                    if (hasAssObject)
                    {
                        string assObjectValue = string.Empty;
                        if (!string.IsNullOrEmpty(gbConfig.AssObject))
                        {
                            var assObjectCellVars = Converter<List<string>>.JsonDeserialize(gbConfig.AssObject);
                            foreach (var itemi in assObjectCellVars)
                            {
                                CellSign cs = pMCell.GetCellPos(itemi);
                                assObjectValue = pMCell.GetCellString(cs);
                                if (!string.IsNullOrEmpty(assObjectValue))
                                {
                                    break;
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(assObjectValue))
                        {
                            continue;
                        }
                    }
                    // dataTypeCount counts non-empty data cells, numeric or not, and unRangeCount
                    // counts the numeric cells found inside the section.
                    int dataTypeCount = 0;
                    int unRangeCount = 0;
                    if (!string.IsNullOrEmpty(gbConfig.GBAssSet))
                    {
                        // Index 0 of GBAssSet is the limit expression. When it is empty, no cells
                        // are read, dataTypeCount stays 0, and the method returns Warning below.
                        var gb = (gbConfig.GBAssSet.Split(';'))[0];
                        var itemArry = gbConfig.GBAssSet.Split(';');
                        double random = 0;
                        if (itemArry.Length > 2)
                        {
                            random = Functions.GetStrDouble(itemArry[2]);
                        }
                        if (!string.IsNullOrEmpty(gb))
                        {
                            var list = Converter<List<string>>.JsonDeserialize(gbConfig.AssDatas);
                            foreach (var item in list)
                            {
                                CellSign cs = pMCell.GetCellPos(item);
                                var value = pMCell.GetCellString(cs);
                                // Empty cells are not counted at all. Non-numeric text is counted
                                // in dataTypeCount but never in unRangeCount, so it lowers the
                                // good rate.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    dataTypeCount++;
                                    double valueDouble = 0;
                                    if (double.TryParse(value, out valueDouble))
                                    {
                                        // CellDelPic runs on every numeric cell before the check,
                                        // and DoInsertImages below adds the out-of-range image
                                        // only for cells that fail it.
                                        CellOperFunction.CellDelPic(cs.Col, cs.Row, cs.Sheet);
                                        bool isOut = false;
                                        bool isRandomSection = false;
                                        var doubleList = judgeCalculationHelper.JudgeExpressOverbias(valueDouble, gb, varParams, out isOut, out isRandomSection);
                                        if (isOut)
                                        {
                                            // The out-of-range image covers just this one cell.
                                            CellOperFunction.DoInsertImages(CellOperFunction.GetOutRangeImage(), cs.Row, cs.Row, cs.Col, cs.Col, cs.Sheet);
                                            double maxValue = 0;
                                            // An out-of-range value sets a flag only when index 2
                                            // parses as a factor and the flag for this config's
                                            // AssSort is not already set. The check then uses the
                                            // section widened by that factor, so values just
                                            // outside the section get the image but no flag.
                                            if (itemArry.Length > 2 && double.TryParse(itemArry[2], out maxValue) && ((gbConfig.AssSort == 0 && !isDemage) || (gbConfig.AssSort == 1 && !isBetter)))
                                            {
                                                if (isRandomSection)
                                                {
                                                    List<double> limitValues = new List<double>();
                                                    limitValues.Add(Convert.ToDouble(doubleList[0]));
                                                    limitValues.Add(Convert.ToDouble(doubleList[1]));
                                                    // Here lowLimit holds the widened upper bound and
                                                    // upperLimit the widened lower bound. For example,
                                                    // section 10 to 20 with factor 1.2 gives 24 and
                                                    // about 8.33, so 25 or 8 sets the flag while 22 does
                                                    // not.
                                                    double lowLimit = limitValues[1] > 0 ? limitValues[1] * maxValue : limitValues[1] / maxValue;
                                                    double upperLimit = limitValues[0] > 0 ? limitValues[0] / maxValue : limitValues[0] * maxValue;
                                                    if (valueDouble > lowLimit || valueDouble < upperLimit)
                                                    {
                                                        if (gbConfig.AssSort == 0)
                                                        {
                                                            isDemage = true;
                                                        }
                                                        else if (gbConfig.AssSort == 1)
                                                        {
                                                            isBetter = true;
                                                        }
                                                    }
                                                }
                                                else if (doubleList[0] == "<；>")
                                                {
                                                    // When the first entry is the "<；>" text, only an
                                                    // upper bound is given, in the second entry, and
                                                    // only values above its widened form count.
                                                    var dou = Convert.ToDouble(doubleList[1]);
                                                    var upperLimit = dou > 0 ? dou * maxValue : dou / maxValue;
                                                    if (valueDouble > upperLimit)
                                                    {
                                                        if (gbConfig.AssSort == 0)
                                                        {
                                                            isDemage = true;
                                                        }
                                                        else if (gbConfig.AssSort == 1)
                                                        {
                                                            isBetter = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Otherwise only a lower bound is given, in the
                                                    // first entry, and only values below its widened
                                                    // form count.
                                                    var dou = Convert.ToDouble(doubleList[0]);
                                                    var lowLimit = dou > 0 ? dou / maxValue : dou * maxValue;
                                                    if (valueDouble < lowLimit)
                                                    {
                                                        if (gbConfig.AssSort == 0)
                                                        {
                                                            isDemage = true;
                                                        }
                                                        else if (gbConfig.AssSort == 1)
                                                        {
                                                            isBetter = true;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // In-range numeric values count towards the good rate.
                                            unRangeCount++;
                                        }
                                    }
                                }
                            }
                        }

                        double upperRate = 0;
                        // Index 1 is the minimum share of in-range cells; for example, 8 in range
                        // out of 10 gives 0.8, which is below a rate of 0.9 and sets the flag.
                        // When no cell was counted, 0 / 0 gives NaN, the comparison is false, and
                        // the return below handles that case.
                        if (double.TryParse(itemArry[1], out upperRate))
                        {
                            if (((double)unRangeCount / (double)dataTypeCount) < upperRate) //低于指定范围
                            {
                                if (gbConfig.AssSort == 0)
                                {
                                    isDemage = true;
                                }
                                else if (gbConfig.AssSort == 1)
                                {
                                    isBetter = true;
                                }
                            }
                        }

                    }

                    // A config with no counted cells, including one with an empty GBAssSet, ends
                    // the whole judgement with Warning. Later configs and the summary and verdict
                    // cells are then not written.
                    if (dataTypeCount == 0)
                    {
                        return new OperationResult(OperationResultType.Warning);
                    }
                    if (!string.IsNullOrEmpty(gbConfig.ShouldTestDot))
                    {
                        var shouldTestStr = Converter<List<string>>.JsonDeserialize(gbConfig.ShouldTestDot);
                        // The tested count, in-range count and in-range rate go to the cells named
                        // by ShouldTestDot, GoodDot and GoodRate, and each of these is optional.
                        pMCell.SetCellString(pMCell.GetCellPos(shouldTestStr.FirstOrDefault()), dataTypeCount.ToString());
                    }
                    if (!string.IsNullOrEmpty(gbConfig.GoodDot))
                    {
                        var goodStr = Converter<List<string>>.JsonDeserialize(gbConfig.GoodDot);
                        pMCell.SetCellString(pMCell.GetCellPos(goodStr.FirstOrDefault()), (unRangeCount).ToString());
                    }
                    if (!string.IsNullOrEmpty(gbConfig.GoodRate))
                    {
                        var goodRateCellVars = Converter<List<string>>.JsonDeserialize(gbConfig.GoodRate);
                        double goodValue = (double)unRangeCount / (double)dataTypeCount;
                        goodRateCount += goodValue;
                        goodRateCountInt++;
                        // The rate is shown as a percentage rounded to two places, e.g. 9 of 12
                        // gives "75%". Only configs with a GoodRate cell enter the average.
                        pMCell.SetCellString(pMCell.GetCellPos(goodRateCellVars.FirstOrDefault()), $"{Math.Round(goodValue * 100, 2)}%");
                    }
                }

                // The "整改率" cell is located with GetPosition on the raw CellSigns text, not
                // through the JSON list used in the safety branch.
                var cellSignValue = _cellPack.CellConfig.GetPreConfigs()?.Where(m => m.ItemName.Equals("整改率"))?.FirstOrDefault();
                if (cellSignValue != null)
                {
                    var cellSign = CellOperFunction.GetPosition(cellSignValue.CellSigns);
                    if (cellSign != null)
                    {
                        // The overall rate is the plain average of the per-config rates, not a
                        // pooled ratio. Rates of 0.75 and 0.9 give "82.5%" whatever the cell
                        // counts behind them.
                        var rateValue = goodRateCount / goodRateCountInt;
                        pMCell.SetCellString(cellSign, $"{Math.Round(rateValue * 100, 2)}%");
                    }
                }
                var preConfigs = _cellPack.CellConfig.GetPreConfigs();
                var isDemageCellConfigInfo = preConfigs?.Where(m => m.ItemName.Equals("隐患项不符合"))?.FirstOrDefault();
                var isBetterCellConfigInfo = preConfigs?.Where(m => m.ItemName.Equals("隐患项符合"))?.FirstOrDefault();
                // With AutoEvaluation on, the verdict cells get text and the result type is
                // Repeat, carrying the verdict texts in Data.
                if (LearnDataConfigService.Current.Config.AutoEvaluation)
                {
                    OperationResult operationResult = new OperationResult(OperationResultType.Repeat);
                    var returnListMsg = new List<string>();
                    // The "隐患项符合" cell reflects isBetter, the AssSort 1 failures, and is written
                    // only when EvaluateResultRange is "全部" or "首次".
                    if (!isBetter)
                    {
                        if (isBetterCellConfigInfo != null && (evaluateResultRange == "全部" || evaluateResultRange == "首次"))
                        {
                            CellSign configCell = CellOperFunction.GetPosition(isBetterCellConfigInfo.CellSigns);
                            pMCell.SetCellString(configCell, "符合要求");
                            if (isJudge)
                            {
                                // Messages are collected only when isJudge is set, in the order of
                                // the two checks, so Data may hold zero, one or two entries.
                                returnListMsg.Add(string.Format("{0}", "符合要求"));
                            }
                        }
                    }
                    else
                    {
                        if (isBetterCellConfigInfo != null && (evaluateResultRange == "全部" || evaluateResultRange == "首次"))
                        {
                            CellSign configCell = CellOperFunction.GetPosition(isBetterCellConfigInfo.CellSigns);
                            pMCell.SetCellString(configCell, "不符合要求");
                            if (isJudge)
                            {
                                returnListMsg.Add(string.Format("{0}", "不符合要求"));
                            }
                        }
                    }

                    // The "隐患项不符合" cell reflects isDemage, the AssSort 0 failures, and is written
                    // only for "全部" or "复现".
                    if (!isDemage)
                    {
                        if (isDemageCellConfigInfo != null && (evaluateResultRange == "全部" || evaluateResultRange == "复现"))
                        {
                            CellSign configCell = CellOperFunction.GetPosition(isDemageCellConfigInfo.CellSigns);
                            pMCell.SetCellString(configCell, "符合要求");
                            if (isJudge)
                            {
                                returnListMsg.Add(string.Format("{0}", "符合要求"));
                            }
                        }
                    }
                    else
                    {
                        if (isDemageCellConfigInfo != null && (evaluateResultRange == "全部" || evaluateResultRange == "复现"))
                        {
                            CellSign configCell = CellOperFunction.GetPosition(isDemageCellConfigInfo.CellSigns);
                            pMCell.SetCellString(configCell, "不符合要求");
                            if (isJudge)
                            {
                                returnListMsg.Add(string.Format("{0}", "不符合要求"));
                            }
                        }
                    }
                    operationResult.Data = returnListMsg;
                    return operationResult;
                }
                else
                {
                    // With AutoEvaluation off, both verdict cells are cleared so no earlier
                    // verdict remains, and the method falls through to the Warning below.
                    if (isDemageCellConfigInfo != null)
                    {
                        CellSign configCell = CellOperFunction.GetPosition(isDemageCellConfigInfo.CellSigns);
                        pMCell.SetCellString(configCell, string.Empty);
                    }
                    if (isBetterCellConfigInfo != null)
                    {
                        CellSign configCell = CellOperFunction.GetPosition(isBetterCellConfigInfo.CellSigns);
                        pMCell.SetCellString(configCell, string.Empty);
                    }
                }
            }

            // Only the limit-checking path with AutoEvaluation off reaches this line.
            return new OperationResult(OperationResultType.Warning);
        }
    }
}
