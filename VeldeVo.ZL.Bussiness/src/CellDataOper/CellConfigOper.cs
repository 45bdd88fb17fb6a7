/*
 * Reads and writes a sheet's configuration through the CellPack held in _cellPack, whose Container
 * gives the cell operations used everywhere here, so _cellPack must be set before any call.
 * Variables, pre-config items and assessment configs store cell references as JSON string lists,
 * which GetCellPos turns into sheet, row and column positions. GetDictionaryByPositionJson turns
 * pre-config items into sheet-to-column maps. GetSamplingRow finds each assessment config's row,
 * and the two build methods read values from those columns on that row into row DTOs. SetCellRang
 * writes random out-of-range values into randomly picked cells, using variable values from
 * GetVarExpressParam, and marks those cells with an image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.Helper;
using VeldeVo.ZL.Library.Inequation;
using VeldeVo.ZL.Library.StaticModelFactory;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.Bussiness.CellDataOper
{
    /// <summary>
    /// 单元格数据操作类
    /// </summary>
    public class CellConfigOper : ICellConfigOper
    {
        /// <summary>
        /// 试块循环容器
        /// </summary>
        public CellPack _cellPack { get; set; }

        /// <summary>
        /// 单元格操作模块
        /// </summary>
        private VeldeVo.ZL.Cell.WinCell.Base.IPMCell _cellOper => _cellPack.Container;

        /// <summary>
        /// 绑定变量配置
        /// </summary>
        /// <param name="listvars"></param>
        public void UpdateVarConfig(List<VarConfigModel> listvars)
        {
            // Each model's Id selects the stored variable to update. Values that
            // CommonHelper.IsStrDouble rejects are skipped without notice, so this method leaves
            // such a variable unchanged.
            foreach (var m in listvars)
            {
                if (CommonHelper.IsStrDouble(m.VarValue))
                {
                    _cellPack.CellConfig.UpdateVarConfig(m.VarValue, m.Id);
                }
            }
        }

        /// <summary>
        /// 获取变量配置
        /// </summary>
        /// <returns></returns>
        public List<VarConfigModel> GetVarConfigs()
        {
            // Copies each stored variable into a view model with -1 as its sheet, row and column
            // and 0 as its order number. The loop below replaces these with real values.
            var list
                =
                    _cellPack.CellConfig.GetVarConfigs()?.Select(m => new VarConfigModel
                    {
                        Id = m.Id,
                        Coloum = -1,
                        Descript = m.VarExplain,
                        OrderNumber = 0,
                        Row = -1,
                        Sheet = -1,
                        VarName = m.VarName,
                        VarValue = m.VarValue,
                        CellSigns = m.CellSigns
                    }).ToList();

            var i = 1;
            // Order numbers start at 1 and follow the stored order of the variables.
            foreach (var m in list)
            {
                m.OrderNumber = i;
                // CellSigns holds a JSON array of cell names, and only the first name places the
                // variable. When CellSigns is empty the position stays -1.
                if (!string.IsNullOrEmpty(m.CellSigns))
                {
                    try
                    {
                        // An exception anywhere in this block, such as malformed JSON, is caught
                        // below and the loop moves on, leaving this variable's position at -1.
                        var signs = Converter<List<string>>.JsonDeserialize(m.CellSigns);
                        if (signs.Count > 0)
                        {
                            // A name the container cannot resolve gives null, which maps to sheet,
                            // row and column -1, the same as an unplaced variable.
                            var pos = _cellOper.GetCellPos(signs.FirstOrDefault()) ?? new CellSign(-1, -1, -1);
                            m.Coloum = pos.Col;
                            m.Row = pos.Row;
                            m.Sheet = pos.Sheet;
                        }
                    }
                    catch
                    {
                        continue;
                    }
                }

                i++;
            }

            return list;
        }

        /// <summary>
        /// 获取变量集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, double> GetVarExpressParam()
        {
            // Builds the variable-name-to-value map that SetCellRang passes as paramDic to the
            // expression and random-value calls.
            var paramDic = new Dictionary<string, double>();
            // A missing CellConfig gives an empty map rather than an error.
            var vars = _cellPack.CellConfig?.GetVarConfigs() ?? new List<DbVarConfig>();
            foreach (var m in vars)
            {
                var val = 0.0;
                // Values that do not parse as double in the current culture are left out, so
                // VarValue "abc" adds nothing. Dictionary.Add throws ArgumentException if two
                // variables share a VarName.
                if (double.TryParse(m.VarValue, out val))
                {
                    paramDic.Add(m.VarName, val);
                }
            }

            return paramDic;
        }

        public bool CellExistCapacity()
        {
            // True only when the cell-count pre-config item exists and has non-empty CellSigns. A
            // null pack, config or item falls through to an empty string and gives false.
            var cellSigns = _cellPack?.CellConfig?.GetPreConfigByItemName(StaticConst.CommonVar_CellCount)?.CellSigns ??
                            string.Empty;
            if (!string.IsNullOrEmpty(cellSigns))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取超限随机数
        /// </summary>
        /// <param name="count">单元格总数量</param>
        /// <param name="configRang">数据配置要求随机数(不包含尾数零个数)</param>
        /// <returns></returns>
        public List<string> TestGetRange(int count, int configRang)
        {
            // Runs the out-of-range generation from SetCellRang on fixed sample limits and returns
            // the generated strings instead of writing them into cells.
            var rangList = new List<string>();
            var expr = "d/[i]";
            Dictionary<string, double> paramDic = new Dictionary<string, double>();
            // The expression's parameter i is fixed at 0.01 * 1000000, which is 10000.
            paramDic.Add("i", 0.01 * 1000000);
            InequationRandomize inequationRand = new InequationRandomize();
            // Seeding from a new GUID's hash gives each call its own seed instead of one taken
            // from the clock.
            Random rand = new Random(Guid.NewGuid().GetHashCode());
            OutRangeDto rangDto = new OutRangeDto();
            rangDto.CommonLowLimit = 0;
            rangDto.CommonUpperLimit = 0.5;
            rangDto.OverbiasRate = 0.8;
            rangDto.LowLimit = 0;
            rangDto.UpperLimit = 0.75;
            rangDto.GBExpress = expr;

            // The cap is the part of count not covered by OverbiasRate, with the covered part
            // rounded up. With count 10 and rate 0.8 it is 10 - Ceiling(8) = 2.
            var OverbiasCount = count - (int) Math.Ceiling(rangDto.OverbiasRate * count); //超偏总数
            // Each draw picks from 0 to the current value inclusive. With a cap of 2, the first
            // draw gives 0, 1 or 2, and the second draw can only lower it, so small counts are
            // more likely.
            OverbiasCount = rand.Next(0, OverbiasCount + 1); //随机超偏总数=小于Range( count,超偏总数) //随机超偏总数<总数-(超偏倍率*总数) 
            OverbiasCount = rand.Next(0, OverbiasCount + 1);

            var upCount = 0; //高限数量
            var lowerCount = 0; //低限数量
            if (OverbiasCount > 0)
            {
                //上下限存在随机值
                upCount = rand.Next(0, OverbiasCount); //上限随机
                lowerCount = OverbiasCount - upCount; //下限数量
                // With LowLimit 0 every value goes to the high side. LowLimit is fixed at 0 here,
                // so lowerCount always ends as 0 in this method.
                if (rangDto.LowLimit == 0)
                {
                    upCount = OverbiasCount;
                    lowerCount = 0;
                }

                var outList = new List<string>(); //超限数集合
                // flag is whatever GetExpressDoublePoint returns for the expression and
                // parameters. A value of 0 turns on the skip of high values below.
                var flag = inequationRand.GetExpressDoublePoint(rangDto.GBExpress, paramDic);
                // With these fixed limits, UpperLimit 0.75 < 1 and CommonUpperLimit 0.5 > 0, so
                // high values are generated only when flag is not 0.
                if ((rangDto.UpperLimit < 1 && rangDto.CommonUpperLimit > 0) && flag == 0)
                {
                    OverbiasCount -= upCount; //排除0值超限率 根据总个数重新随机
                }
                else //高值个数
                {
                    outList.AddRange(inequationRand.GetRangRandom(rangDto.UpperLimit, rangDto.CommonUpperLimit,
                        upCount, flag, rangDto.GBExpress, paramDic)); //偏差值>配置(假设为3)
                }

                outList.AddRange(inequationRand.GetRangRandom(rangDto.CommonLowLimit, rangDto.LowLimit, lowerCount,
                    flag, rangDto.GBExpress, paramDic)); //偏差值>配置(假设为3)
                // double.Parse uses the current culture and throws on a string that is not a
                // number. Only values strictly above UpperLimit are returned, so 0.75 itself is
                // dropped.
                foreach (var str in outList)
                {
                    if (double.Parse(str) > rangDto.UpperLimit) //过滤掉不超偏的结果
                    {
                        rangList.Add(str);
                    }
                }
            }

            return rangList;
        }

        /// <summary>
        /// 设置随机超界数据
        /// </summary>
        /// <param name="listRangDto"> 类型配置对应属性List（超界类型）</param>
        /// <param name="configRang"> 数据配置要求随机数(不包含尾数零个数)</param>
        public void SetCellRang(List<OutRangeDto> listRangDto, int configRang)
        {
            // Fills random cells of each OutRangeDto with generated out-of-range values and marks
            // them with the out-of-range image. The total written across all DTOs never goes above
            // configRang.
            Dictionary<string, double> paramDic = GetVarExpressParam();
            InequationRandomize inequationRand = new InequationRandomize();

            var outRangCount = 0;
            var oper = new CellOperFunction(_cellOper);
            // DTOs are handled in list order, so earlier ones use up the shared configRang budget
            // first. Once the budget is used up the method returns.
            foreach (var rangDto in listRangDto)
            {
                if (outRangCount >= configRang)
                {
                    return;
                }

                var count = rangDto.Cells.Count;
                // A DTO is skipped when it has no cells, no expression, or a rate of 0 or at least
                // 1. For a rate between 0 and 1, the cap stays below the cell count, which
                // GetRandomIndexs needs in order to finish.
                if (count > 0 && rangDto.OverbiasRate != 0 &&
                    !string.IsNullOrEmpty(rangDto.GBExpress) &&
                    rangDto.OverbiasRate < 1) //比例不能设置为100%
                {
                    Random rand = new Random(Guid.NewGuid().GetHashCode());

                    // Example: 10 cells at rate 0.8 give a cap of 2, and the draw below picks 0, 1
                    // or 2 values.
                    var OverbiasCount = count - (int) Math.Ceiling(rangDto.OverbiasRate * count); //超偏总数
                    OverbiasCount = rand.Next(0, OverbiasCount + 1);
                    //随机超偏总数=小于Range( count,超偏总数) //随机超偏总数<总数-(超偏倍率*总数) 

                    if (OverbiasCount > configRang)
                    {
                        OverbiasCount = configRang;
                    }

                    // The running total is clamped to configRang. With configRang 3, a previous
                    // total of 2 and a draw of 2, the total reaches 4, so this DTO writes 2 - (4 -
                    // 3) = 1 value and the total becomes 3.
                    outRangCount += OverbiasCount;
                    if (outRangCount > configRang)
                    {
                        OverbiasCount -= outRangCount - configRang;
                        outRangCount = configRang;
                    }

                    if (OverbiasCount > 0)
                    {
                        // rand.Next(0, n) excludes n, so unless LowLimit is 0 at least one value
                        // is a low one. With 3 values, upCount is 0, 1 or 2.
                        var upCount = rand.Next(0, OverbiasCount); //高限数量
                        var lowerCount = OverbiasCount - upCount; //低限数量
                        if (rangDto.LowLimit == 0)
                        {
                            upCount = OverbiasCount;
                            lowerCount = 0;
                        }

                        var outList = new List<string>(); //超限数集合
                        var flag = inequationRand.GetExpressDoublePoint(rangDto.GBExpress, paramDic);
                        // When high values are skipped, OverbiasCount drops by upCount so that it
                        // counts only the values actually requested. The write loop below reads
                        // that many entries from outList.
                        if ((rangDto.UpperLimit < 1 && rangDto.CommonUpperLimit > 0) && flag == 0)
                        {
                            OverbiasCount -= upCount; //排除0值超限率 根据总个数重新随机
                        }
                        else //高值个数
                        {
                            outList.AddRange(inequationRand.GetRangRandom(rangDto.UpperLimit, rangDto.CommonUpperLimit,
                                upCount, flag, rangDto.GBExpress, paramDic)); //偏差值>配置(假设为3)
                        }


                        // The low side is skipped the same way when CommonLowLimit is negative,
                        // LowLimit is above -1 and flag is 0, and OverbiasCount drops by
                        // lowerCount.
                        if ((rangDto.CommonLowLimit < 0 && flag == 0 && rangDto.LowLimit > -1))
                        {
                            OverbiasCount -= lowerCount; //排除0值超限率 根据总个数重新随机
                        }
                        else //低值个数
                        {
                            outList.AddRange(inequationRand.GetRangRandom(rangDto.CommonLowLimit, rangDto.LowLimit,
                                lowerCount, flag, rangDto.GBExpress, paramDic)); //偏差值>配置(假设为3)
                        }


                        //获取超限数在随机数集合随机（OverbiasCount）位置数下标
                        var indexs = GetRandomIndexs(OverbiasCount, 0, rangDto.Cells.Count);
                        // CellDelPic runs for every cell of this DTO, not only the picked ones,
                        // and it runs before the new values and images are written.
                        ClearCellImage(rangDto.Cells);
                        // Entry j of outList goes to the cell at the j-th random index, so outList
                        // must hold at least OverbiasCount entries. An empty entry leaves its cell
                        // untouched.
                        for (var j = 0; j < OverbiasCount; j++)
                        {
                            if (!string.IsNullOrEmpty(outList[j]))
                            {
                                _cellOper
                                    .SetCellString(rangDto.Cells[indexs[j]], outList[j]); //超限数赋值到随机产生的单元格位置 indexs[j]集合下标
                                // The image's start and end rows are the same, and so are its
                                // start and end columns, so it spans only the cell that received
                                // the value.
                                oper.DoInsertImages(oper.GetOutRangeImage(), rangDto.Cells[indexs[j]].Row,
                                    rangDto.Cells[indexs[j]].Row, rangDto.Cells[indexs[j]].Col,
                                    rangDto.Cells[indexs[j]].Col, rangDto.Cells[indexs[j]].Sheet);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 清楚图片
        /// </summary>
        /// <param name="cellSigns"></param>
        public void ClearCellImage(List<CellSign> cellSigns)
        {
            // Calls CellDelPic with column, row and sheet for each position in order. An empty
            // list does nothing.
            var oper = new CellOperFunction(_cellOper);
            foreach (var cellSign in cellSigns)
            {
                oper.CellDelPic(cellSign.Col, cellSign.Row, cellSign.Sheet);
            }
        }

        /// <summary>
        /// 获取count个不重复的随机数
        /// </summary>
        /// <param name="count">指定个</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns></returns>
        public List<int> GetRandomIndexs(int count, int min, int max)
        {
            // Draws until count distinct values in [min, max) are collected, discarding repeats,
            // and returns them in draw order. count must not exceed max - min, or the loop never
            // ends. A count of zero or less returns an empty list. Example: count 2, min 0, max 5
            // could give [3, 0].
            List<int> indexs = new List<int>();
            Random rand = new Random(Guid.NewGuid().GetHashCode());
            while (count > 0)
            {
                var index = rand.Next(min, max);
                if (!indexs.Contains(index))
                {
                    indexs.Add(index);
                    count--;
                }
            }

            return indexs;
        }

        /// <summary>
        /// 根据json获取单元格标识
        /// </summary>
        /// <param name="cellSigns"></param>
        /// <returns>返回单元格标识</returns>
        public Dictionary<int, int> GetDictionaryByPositionJson(List<string> cellSigns)
        {
            // Maps each sheet to the column of the first position found on it, across all JSON
            // strings in order, and ignores later positions on the same sheet. Example: (sheet 0,
            // col 4), (sheet 0, col 7) and (sheet 1, col 2) give {0: 4, 1: 2}. The build methods
            // use this map to find an item's column on a row's sheet.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            foreach (var sign in cellSigns)
            {
                if (!string.IsNullOrEmpty(sign))
                {
                    var list = Converter<List<CellSignExt>>.JsonDeserialize(sign);
                    foreach (var m in list)
                    {
                        // GetCellPos resolves the stored CellVar name to a position. Only its
                        // sheet and column are kept here.
                        var pos = _cellOper.GetCellPos(m.CellVar);
                        if (!dic.Keys.Contains(pos.Sheet))
                        {
                            dic.Add(pos.Sheet, pos.Col);
                        }
                    }
                }
            }

            return dic;
        }

        public List<CellSign> GetCellSignsByPositionJson(List<string> cellSigns)
        {
            // Flattens every position from every JSON string into one list in order, keeping
            // duplicates and skipping empty strings.
            List<CellSign> signs = new List<CellSign>();

            foreach (var sign in cellSigns)
            {
                if (!string.IsNullOrEmpty(sign))
                {
                    var list = Converter<List<CellSignExt>>.JsonDeserialize(sign);
                    foreach (var m in list)
                    {
                        var pos = _cellOper.GetCellPos(m.CellVar);
                        signs.Add(pos);
                    }
                }
            }

            return signs;
        }

        public List<AssFormulaDto> GetFormulasByCapacityEXP(string packId, string capacityEXP)
        {
            // Returns one DTO per distinct formula name among the pack's formulas whose Id appears
            // in the semicolon-separated capacityEXP, leaving out the formulas named 总体均值 and 单个值.
            // An empty or null capacityEXP gives an empty list.
            var listResult = new List<AssFormulaDto>();

            var listAllFormulas = GARTEREL.Pack.TreeListOper.TemplateFormulaManager.GetTemplateFormulaByPackId(packId).ToList();
            if (!string.IsNullOrEmpty(capacityEXP))
            {
                var listGids = capacityEXP.Split(';').ToList();
                // Formulas keep the order GetTemplateFormulaByPackId returns, and when two share a
                // name only the first is kept. Example: "a;b" matching formulas a and b, both
                // named X, gives one DTO for a.
                foreach (var tempFormula in listAllFormulas.Where(m => listGids.Contains(m.Id)).ToList())
                {
                    if (!tempFormula.FormulaName.Equals("总体均值") && !tempFormula.FormulaName.Equals("单个值") &&
                        !listResult.Exists(m => m.FormulaName.Equals(tempFormula.FormulaName)))
                    {
                        // new Guid throws FormatException when the formula Id is not a GUID
                        // string.
                        listResult.Add(new AssFormulaDto()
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

            return listResult;
        }

        /// <summary>
        /// 获取评定配置
        /// </summary>
        /// <returns></returns>
        public List<DbAssConfig> GetAssConfigs()
        {
            // This getter and the three below it return an empty list when CellConfig or its
            // result is null, so callers can enumerate the result without a null check.
            return _cellPack.CellConfig?.GetAssConfigs() ?? new List<DbAssConfig>();
        }

        public List<DbItemConfig> GetItemConfigs()
        {
            return _cellPack.CellConfig?.GetItemConfigs() ?? new List<DbItemConfig>();
        }

        public List<DbPreConfig> GetPreConfigs()
        {
            return _cellPack.CellConfig?.GetPreConfigs() ?? new List<DbPreConfig>();
        }

        public List<DbVarConfig> GetDBVarConfigs()
        {
            return _cellPack.CellConfig?.GetVarConfigs() ?? new List<DbVarConfig>();
        }

        /// <summary>
        /// 获取试件编号所在单元格值
        /// </summary>
        /// <returns></returns>
        public string GetPositionCellSign()
        {
            // Reads the sample-number pre-config item, takes the first position from its JSON list
            // and returns that cell's text. A missing item, empty CellSigns or an empty list each
            // give an empty string.
            var number = GetPreConfigs()?.Where(m => m.ItemName.Equals(StaticConst.CommonVar_SampleNumber))
                .Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(number))
            {
                var signs = Converter<List<CellSignExt>>.JsonDeserialize(number);
                if (signs != null && signs.Count > 0)
                {
                    var pos = _cellOper.GetCellPos(signs[0].CellVar);
                    return _cellOper.GetCellString(pos);
                }

                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// 获取属性判定所有内容包含通过率
        /// </summary>
        /// <param name="packId">模板包Id</param>
        public AerationBuildOriginalViewDto GetAerationBuildInfos(string packId, bool isOnlyCountProject = false)
        {
            // Builds one row DTO per assessment config that has a row and sits on a sheet with a
            // project-name column. It adds each row's ActOffset to the main or common total and
            // splits the allowed-deviation positions by which kind of built row they share.
            var AerationInfo = new AerationBuildOriginalViewDto();
            var aerationCount = 0; //通气泡总数
            var aerationCommonCount = 0; //普通泡总数
            var builds = new List<BuildOriginalViewDto>();
            var configs = GetAssConfigs();
            var projectNames = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_ProjectName))
                .Select(m => m.CellSigns).ToList();
            var presignsAllow = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_AllowDeviation))
                .Select(m => m.CellSigns).ToList();
            var recordSigns = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_RecordStat))
                .Select(m => m.CellSigns).ToList();
            // allowSigns is the flat list of allowed-deviation positions that the end of the
            // method splits by row type.
            var allowSigns = GetCellSignsByPositionJson(presignsAllow);
            var list = new List<CellSign>();
            var listCommon = new List<CellSign>();
            var aerotaionDic = new HashSet<Tuple<int, int>>();
            var aerotaionCommonDic = new HashSet<Tuple<int, int>>();
            // Nothing is built unless the project-name item has a non-empty first CellSigns.
            // Otherwise the result has empty lists and zero counts.
            if (!string.IsNullOrEmpty(projectNames.FirstOrDefault()))
            {
                // dicAllow maps each sheet to the project-name column, and resultDic maps each
                // sheet to the record-stat column.
                var dicAllow = GetDictionaryByPositionJson(projectNames);
                var resultDic = GetDictionaryByPositionJson(recordSigns);
                foreach (var assConfog in configs)
                {
                    // GetSamplingRow takes the row from the config's allowed-deviation or accept
                    // cells. A config with no resolvable row (-1) is skipped.
                    var pos = GetSamplingRow(assConfog);
                    if (pos.Row >= 0)
                    {
                        var dto = new BuildOriginalViewDto();
                        if (dicAllow.Keys.Contains(pos.Sheet))
                        {
                            // The text in the project-name column on the config's row is parsed as
                            // an int into ActOffset, and unparsable text gives 0. Non-empty
                            // MinOffset is then rewritten to that number. Example: "3.5" gives
                            // ActOffset 0 and MinOffset "0", while "" stays empty.
                            var onlyrow = dicAllow[pos.Sheet];
                            dto.MinOffset =
                                _cellOper.GetCellString(new CellSign(onlyrow, pos.Row,
                                    pos.Sheet));
                            var actoff = 0;
                            int.TryParse(dto.MinOffset, out actoff);
                            dto.ActOffset = actoff;
                            if (!string.IsNullOrEmpty(dto.MinOffset))
                            {
                                dto.MinOffset = dto.ActOffset.ToString();
                            }
                            // AssDescription must not be null, because Trim is called on it. Text
                            // made only of whitespace counts as empty.
                            var AssDescriptionflag = !string.IsNullOrEmpty(assConfog.AssDescription.Trim());
                            // The three cases set the flags. No CapacityEXP gives a locked,
                            // unselected row. A non-empty description gives a locked, unselected
                            // row that isOnlyCountProject drops entirely. Anything else is
                            // editable, selected and counted as a project.
                            if (string.IsNullOrEmpty(assConfog.CapacityEXP)) //总体均值公式评定容量不存在就不能修改和勾选
                            {
                                dto.IsAllowModify = false;
                                dto.IsSelected = false;
                            }
                            else if (AssDescriptionflag)
                            {
                                if (isOnlyCountProject)
                                {
                                    continue;
                                }

                                dto.IsAllowModify = false;
                                dto.IsSelected = false;
                                // A described row whose non-empty text parsed to 0 counts as 1, so
                                // the "3.5" example above adds 1 to its total.
                                if (dto.ActOffset == 0)
                                {
                                    if (!string.IsNullOrEmpty(dto.MinOffset))
                                    {
                                        dto.ActOffset = 1;
                                    }
                                }
                            }
                            else
                            {
                                dto.IsAllowModify = true;
                                dto.IsSelected = true;
                                dto.IsCountProjecs = true;
                            }

                            // AcceptObject is a JSON array of cell names, and each named cell's
                            // non-empty text is collected for ProjectName. Text containing 【 loses
                            // spaces, colons and 【 as well as outer whitespace; other text is only
                            // trimmed.
                            var projnames = Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject);
                            dto.JudgeModel = new JudgeCellOrignModel();
                            dto.AssConfigId = assConfog.Id;
                            // SingleOrDefault gives null for an unknown ProjectType and throws if
                            // the default list holds the same Id twice.
                            dto.TypeName = StaticModelFactory.SetAssProjectTypeFactory.DefaultList
                                .Where(m => m.Id == assConfog.ProjectType).Select(m => m.Info).SingleOrDefault();
                            dto.Criterion = assConfog.Criterion;
                            dto.GBExpress = assConfog.GBAssSet;
                            var sb = new StringBuilder();
                            dto.AllowOffset = string.Empty;
                            var projectNamelist = new List<string>();
                            for (var j = 0; j < projnames.Count; j++)
                            {
                                var name = _cellOper.GetCellString(_cellOper.GetCellPos(projnames[j]));
                                if (!string.IsNullOrEmpty(name))
                                {
                                    if (name.Contains("【"))
                                    {
                                        projectNamelist.Add(name.Trim().Replace(" ", "").Replace(":", "").Replace("【", ""));
                                    }
                                    else
                                    {
                                        projectNamelist.Add(name.Trim());
                                    }
                                }
                            }

                            dto.ProjectName = Functions.ExpandAndToString(projectNamelist, "");
                            if (!string.IsNullOrEmpty(assConfog.AllowDeviationObject))
                            {
                                // AllowOffset joins the text of every allowed-deviation cell, each
                                // trimmed and stripped of spaces, colons and 【, with no separator.
                                var alllocs = Converter<List<string>>.JsonDeserialize(assConfog.AllowDeviationObject);
                                for (var j = 0; j < alllocs.Count; j++)
                                {
                                    sb.Append(_cellOper.GetCellString(_cellOper.GetCellPos(alllocs[j])).Trim()
                                        .Replace(" ", "").Replace(":", "").Replace("【", ""));
                                }

                                dto.AllowOffset = sb.ToString();
                            }

                            // Type 4 rows add to the main total and all other types add to the
                            // common total. Each set records the row and sheet of the built row.
                            if (assConfog.ProjectType == 4) //通气泡 主
                            {
                                aerationCount += dto.ActOffset;
                                aerotaionDic.Add(Tuple.Create(pos.Row, pos.Sheet));
                            }
                            else
                            {
                                aerationCommonCount += dto.ActOffset;
                                aerotaionCommonDic.Add(Tuple.Create(pos.Row, pos.Sheet));
                            }

                            dto.ProjectType = assConfog.ProjectType;
                            dto.ActCellRow = pos.Row;
                            // dicAllow[pos.Sheet] is known to exist from the check above.
                            // resultDic[pos.Sheet] below throws KeyNotFoundException if the
                            // record-stat item has no column on this sheet.
                            dto.ActCellColoum = dicAllow[pos.Sheet];
                            dto.ActSheet = pos.Sheet;
                            dto.JudgeModel.TotalCount = 0;
                            dto.JudgeModel.Sheet = pos.Sheet;
                            dto.JudgeModel.SuccessCount = 0;
                            dto.JudgeModel.FailCount = 0;
                            dto.JudgeModel.TypeId = assConfog.ProjectType;
                            dto.JudgeModel.GBExpress = dto.GBExpress;
                            dto.JudgeModel.AssConfigId = assConfog.Id;
                            dto.JudgeModel.OutRange = false;
                            // RecordColoumn is -1 here, whereas GetOriginalBuildInfos takes it
                            // from the allowed-deviation column.
                            dto.JudgeModel.RecordColoumn = -1;
                            dto.JudgeModel.RecordRow = pos.Row;
                            dto.JudgeModel.ResultColoumn = resultDic[pos.Sheet];
                            dto.JudgeModel.ResultRow = pos.Row;
                            builds.Add(dto);
                        }
                    }
                }
            }

            AerationInfo.buildOriginalViewDtos = builds;
            AerationInfo.AerationMainCount = aerationCount;
            AerationInfo.AerationCommonCount = aerationCommonCount;
            // Tuple.Create gives value-equal keys, so each allowed-deviation position is matched
            // by row and sheet alone. A position that matches both a main row and a common row
            // lands in both lists.
            foreach (var m in allowSigns)
            {
                if (aerotaionDic.Contains(Tuple.Create(m.Row, m.Sheet)))
                {
                    list.Add(m);
                }

                if (aerotaionCommonDic.Contains(Tuple.Create(m.Row, m.Sheet)))
                {
                    listCommon.Add(m);
                }
            }

            AerationInfo.AerationCommonPosition = listCommon;
            AerationInfo.AerationMainPosition = list;
            return AerationInfo;
        }

        /// <summary>
        /// 获取属性判定所有内容包含通过率
        /// </summary>
        /// <param name="packId">模板包Id</param>
        public List<BuildOriginalViewDto> GetOriginalBuildInfos(string packId, bool isOnlyCountProject = false)
        {
            // Builds one row DTO per assessment config that passes the assessment-object filter
            // and resolves to a sheet. It reads the pass-rate and project-name columns on each row
            // and returns the rows sorted by sheet, then row.
            var builds = new List<BuildOriginalViewDto>();
            var configs = GetAssConfigs();
            var presigns = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_PassRate))
                .Select(m => m.CellSigns).ToList();
            var projectNames = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_ProjectName))
                .Select(m => m.CellSigns).ToList();
            var presignsAllow = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_AllowDeviation))
                .Select(m => m.CellSigns).ToList();
            var recordSigns = GetPreConfigs().Where(m => m.ItemName.Equals(StaticConst.CommonVar_RecordStat))
                .Select(m => m.CellSigns).ToList();
            var presign = presigns.FirstOrDefault();
            // Nothing is built unless the pass-rate item has a non-empty first CellSigns that
            // deserializes to at least one position. The deserialized list is used only for this
            // check.
            if (!string.IsNullOrEmpty(presign))
            {
                // Four sheet-to-column maps: dicAllow for pass rate (MinOffset), dicCount for
                // project name (ActOffset and ActCellColoum), dicAllowList for allowed deviation
                // (RecordColoumn) and resultDic for record stat (ResultColoumn).
                var dicAllow = GetDictionaryByPositionJson(presigns);
                var dicCount = GetDictionaryByPositionJson(projectNames);
                var dicAllowList = GetDictionaryByPositionJson(presignsAllow);
                var resultDic = GetDictionaryByPositionJson(recordSigns);
                var signs = Converter<List<CellSignExt>>.JsonDeserialize(presign);
                if (signs != null && signs.Count > 0)
                {
                    // dicAllowSample holds, for each AllowDeviationObject string, the position of
                    // an assessment-object cell that has text. It drives the filter below.
                    Dictionary<string, CellSign> dicAllowSample = CheckAssObjectCell(configs);

                    foreach (var assConfog in configs)
                    {
                        // Configs without AssObject always go on. A config with AssObject is
                        // skipped when no assessment-object cell has text anywhere, and goes on
                        // when its AllowDeviationObject is a key of dicAllowSample. It is skipped
                        // when that string is a different non-empty one. Otherwise its last
                        // resolvable accept cell must share sheet and column with some sampled
                        // cell.
                        if (!string.IsNullOrEmpty(assConfog.AssObject))
                        {
                            if (dicAllowSample == null || dicAllowSample.Count <= 0)
                            {
                                continue;
                            }

                            var colsign = GetSamplingColoum(assConfog);
                            //是否存在集合里(存在就用当前)
                            if (assConfog.AllowDeviationObject == null || !dicAllowSample.Keys.Contains(assConfog.AllowDeviationObject))
                            {
                                if (!string.IsNullOrEmpty(assConfog.AllowDeviationObject))
                                {
                                    continue;
                                }

                                var listaccept =
                                    Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject); //接受差
                                var sign = new CellSign();
                                // Searches from the last accept cell backwards for one with a
                                // known sheet and column. If none qualifies, the first entry's
                                // position is the one compared.
                                for (int i = listaccept.Count - 1; i >= 0; i--)
                                {
                                    sign = _cellOper.GetCellPos(listaccept[i]);
                                    if (sign.Sheet != -1 && sign.Col != -1)
                                    {
                                        break;
                                    }
                                }

                                var flag = 0;
                                foreach (string key in dicAllowSample.Keys)
                                {
                                    if (dicAllowSample[key].Sheet == sign.Sheet &&
                                        dicAllowSample[key].Col == sign.Col)
                                    {
                                        flag = 1;
                                        break;
                                    }
                                }

                                if (flag == 0)
                                    continue;
                            }
                        }


                        var list =
                            Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject);

                        var dto = new BuildOriginalViewDto();
                        var pos = new CellSign(-1, -1, -1);
                        // Only the sheet is checked, so a config whose row stays -1 on a known
                        // sheet still builds a DTO.
                        pos = GetSamplingRow(assConfog);
                        if (pos.Sheet != -1)
                        {
                            // pos is changed in place. Col is set to the pass-rate column to read
                            // MinOffset, then to the project-name column to read ActOffset, while
                            // Row and Sheet stay at the sampling row.
                            if (dicAllow.Keys.Contains(pos.Sheet))
                            {
                                pos.Col = dicAllow[pos.Sheet];
                                dto.MinOffset = _cellOper.GetCellString(pos);
                                if (string.IsNullOrEmpty(dto.MinOffset))
                                {
                                    if (_cellOper.IsLocked(pos))
                                    {
                                        dto.MinOffset = "";
                                        dto.IsSelected = false;
                                    }
                                }
                            }

                            var actoff = 0;
                            if (dicCount.Keys.Contains(pos.Sheet))
                            {
                                pos.Col = dicCount[pos.Sheet];

                                // Unparsable project-name text leaves ActOffset at 0.
                                int.TryParse(_cellOper.GetCellString(pos), out actoff);
                                dto.ActOffset = actoff;
                            }

                            // Four cases set the flags. No CapacityEXP gives a locked, unselected
                            // row. A non-empty description gives a locked, unselected row, which
                            // isOnlyCountProject drops. CapacityEXP equal to 单个值 gives a locked
                            // but selected row. Anything else is editable, selected and counted as
                            // a project.
                            dto.IsCountProjecs = false;
                            var AssDescriptionflag = !string.IsNullOrEmpty(assConfog.AssDescription.Trim());
                            if (string.IsNullOrEmpty(assConfog.CapacityEXP)) //总体均值公式评定容量不存在就不能修改和勾选
                            {
                                dto.IsAllowModify = false;
                                dto.IsSelected = false;
                            }
                            else if (AssDescriptionflag)
                            {
                                if (isOnlyCountProject) continue;

                                dto.IsAllowModify = false;
                                dto.IsSelected = false;
                                // For the two locked cases, a row with pass-rate text but a
                                // project count of 0 gets ActOffset 1. For example, pass rate "95"
                                // with an empty count cell gives 1.
                                if (dto.ActOffset == 0)
                                {
                                    if (!string.IsNullOrEmpty(dto.MinOffset))
                                    {
                                        dto.ActOffset = 1;
                                    }
                                }
                            }
                            else if (assConfog.CapacityEXP.Equals("单个值"))
                            {
                                dto.IsAllowModify = false;
                                dto.IsSelected = true;
                                if (dto.ActOffset == 0)
                                {
                                    if (!string.IsNullOrEmpty(dto.MinOffset))
                                    {
                                        dto.ActOffset = 1;
                                    }
                                }
                            }
                            else
                            {
                                dto.IsAllowModify = true;
                                dto.IsSelected = true;
                                dto.IsCountProjecs = true;
                            }

                            dto.JudgeModel = new JudgeCellOrignModel();
                            dto.AssConfigId = assConfog.Id;
                            dto.TypeName = StaticModelFactory.SetAssProjectTypeFactory.DefaultList
                                .Where(m => m.Id == assConfog.ProjectType).Select(m => m.Info).SingleOrDefault();
                            dto.Criterion = assConfog.Criterion;
                            dto.GBExpress = assConfog.GBAssSet;
                            var sb = new StringBuilder();
                            dto.AllowOffset = string.Empty;
                            var projectNamelist = new List<string>();
                            for (var j = 0; j < list.Count; j++)
                            {
                                var name = _cellOper.GetCellString(_cellOper.GetCellPos(list[j]));
                                if (!string.IsNullOrEmpty(name))
                                {
                                    if (name.Contains("【"))
                                    {
                                        projectNamelist.Add(name.Trim().Replace(" ", "").Replace(":", "").Replace("【", ""));
                                    }
                                    else
                                    {
                                        projectNamelist.Add(name.Trim());
                                    }
                                }
                            }

                            dto.ProjectName = Functions.ExpandAndToString(projectNamelist, "");

                            if (!string.IsNullOrEmpty(assConfog.AllowDeviationObject))
                            {
                                var allowdeviations =
                                    Converter<List<string>>.JsonDeserialize(assConfog.AllowDeviationObject);
                                for (var j = 0; j < allowdeviations.Count; j++)
                                {
                                    sb.Append(_cellOper.GetCellString(_cellOper.GetCellPos(allowdeviations[j])).Trim()
                                        .Replace(" ", "").Replace(":", "").Replace("【", ""));
                                }

                                dto.AllowOffset = sb.ToString();
                            }

                            dto.ActCellRow = pos.Row;
                            // The allowed-deviation and record-stat items must each have a column
                            // on the sheet of every row that is built, or these indexers throw. A
                            // missing project-name column gives -1.
                            dto.ActCellColoum = dicCount.Keys.Contains(pos.Sheet) ? dicCount[pos.Sheet] : -1;
                            dto.ActSheet = pos.Sheet;
                            dto.JudgeModel.TotalCount = 0;
                            dto.JudgeModel.Sheet = pos.Sheet;
                            dto.JudgeModel.SuccessCount = 0;
                            dto.JudgeModel.FailCount = 0;
                            dto.JudgeModel.TypeId = assConfog.ProjectType;
                            dto.JudgeModel.GBExpress = dto.GBExpress;
                            dto.JudgeModel.AssConfigId = assConfog.Id;
                            dto.JudgeModel.OutRange = false;
                            dto.JudgeModel.RecordColoumn = dicAllowList[pos.Sheet];
                            dto.JudgeModel.RecordRow = pos.Row;
                            dto.JudgeModel.ResultColoumn = resultDic[pos.Sheet];
                            dto.JudgeModel.ResultRow = pos.Row;
                            builds.Add(dto);
                        }
                    }

                    // Rows are sorted by sheet, then by row, regardless of the order of the
                    // configs.
                    return builds.OrderBy(m => m.ActSheet).ThenBy(m => m.ActCellRow).ToList();
                }


                return builds;
            }

            return builds;
        }

        /// <summary>
        /// 获取批量采集数据行列
        /// </summary>
        /// <param name="assConfog"></param>
        /// <returns></returns>
        CellSign GetSamplingColoum(DbAssConfig assConfog)
        {
            //公式评定信息集合
            List<string> list =
                new List<string>();
            // AssObject is a JSON array of cell names. The search runs from the last name
            // backwards and stops at the first name whose sheet, row and column are all known. If
            // none qualifies, the first name's position is returned, or null if it resolved to
            // null; an empty list gives (-1, -1, -1).
            list = Converter<List<string>>.JsonDeserialize(assConfog.AssObject);
            var cellsign = new CellSign(-1, -1, -1);
            for (var i = list.Count - 1; i >= 0; i--)
            {
                cellsign = _cellOper.GetCellPos(list[i]);
                if (cellsign != null)
                {
                    if (cellsign.Sheet != -1 && cellsign.Row != -1 && cellsign.Col != -1)
                    {
                        break;
                    }
                }
            }

            return cellsign;
        }

        /// <summary>
        /// 检查配置评定对象集合单元格是否存在值
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, CellSign> CheckAssObjectCell(List<DbAssConfig> list)
        {
            // Keys are raw AllowDeviationObject strings, and each value is the first
            // assessment-object cell with text found for that string, across configs in list
            // order. Configs with an empty AllowDeviationObject add nothing. Example: two configs
            // sharing one AllowDeviationObject, the first with blank cells and the second with
            // text in its second cell, give one entry pointing to that second cell.
            var dic = new Dictionary<string, CellSign>();
            var templist = list.Where(m => m.AssObject != "" && m.AssObject != null).ToList();

            if (templist != null && templist.Count > 0)
            {
                foreach (var config in templist)
                {
                    var signs = Converter<List<string>>.JsonDeserialize(config.AssObject);
                    foreach (var sign in signs)
                    {
                        var s = _cellOper.GetCellPos(sign);
                        var str = _cellOper.GetCellString(s);
                        if (!string.IsNullOrEmpty(str)
                            && !string.IsNullOrEmpty(config.AllowDeviationObject)
                            && !dic.Keys.Contains(config.AllowDeviationObject))
                        {
                            dic.Add(config.AllowDeviationObject, s);
                        }
                    }
                }
            }

            return dic;
        }

        public bool CheckCellIsAssObject(CellSign pos)
        {
            // Reads the configs again on each call and returns true at the first assessment-object
            // cell whose sheet, row and column all equal pos.
            var configs = GetAssConfigs().Where(m => m.AssObject != null && m.AssObject != "").ToList();
            foreach (var config in configs)
            {
                if (!string.IsNullOrEmpty(config.AssObject))
                {
                    var signs = Converter<List<string>>.JsonDeserialize(config.AssObject);
                    foreach (var sign in signs)
                    {
                        var cellSign = _cellOper.GetCellPos(sign);
                        if (cellSign.Sheet == pos.Sheet &&
                            cellSign.Row == pos.Row &&
                            cellSign.Col == pos.Col)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public CellSign GetSamplingRow(DbAssConfig assConfog, Dictionary<string, CellSign> assdicAllow)
        {
            // The cell list is AllowDeviationObject when it has text, otherwise AcceptObject. When
            // AllowDeviationObject has text, assdicAllow must not be null, because Keys.Contains
            // is called on it.
            var pos = new CellSign(-1, -1, -1);
            List<string> list =
                new List<string>();
            if (!string.IsNullOrEmpty(assConfog.AllowDeviationObject))
            {
                if (assdicAllow.Keys.Contains(assConfog.AllowDeviationObject))
                {
                    list = Converter<List<string>>.JsonDeserialize(assConfog.AllowDeviationObject);
                }
                else
                {
                    list = Converter<List<string>>.JsonDeserialize(assConfog.AllowDeviationObject);
                }
            }
            else
            {
                list = Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject);
            }

            // Searches from the last name back for one with a known row and column; unlike
            // GetSamplingColoum, the sheet is not checked. If none qualifies, the first name's
            // position is returned.
            for (var i = list.Count - 1; i >= 0; i--)
            {
                pos = _cellOper.GetCellPos(list[i]);
                if (pos != null)
                {
                    if (pos.Row != -1 && pos.Col != -1)
                    {
                        break;
                    }
                }
            }

            return pos;
        }

        public CellSign GetSamplingRow(DbAssConfig assConfog)
        {
            // Uses the same rule as the overload above: the last resolvable allowed-deviation
            // cell, or accept cell when AllowDeviationObject is empty. Example: for names A, B, C,
            // where C resolves to row -1 and B to row 5, B's position is returned. If none
            // resolves, A's position is returned and its row may be -1.
            var pos = new CellSign(-1, -1, -1);
            List<string> list =
                new List<string>();
            if (!string.IsNullOrEmpty(assConfog.AllowDeviationObject))
            {
                list = Converter<List<string>>.JsonDeserialize(assConfog.AllowDeviationObject);
            }
            else
            {
                list = Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject);
            }

            for (var i = list.Count - 1; i >= 0; i--)
            {
                pos = _cellOper.GetCellPos(list[i]);
                if (pos != null)
                {
                    if (pos.Row != -1 && pos.Col != -1)
                    {
                        break;
                    }
                }
            }

            return pos;
        }
    }
}
