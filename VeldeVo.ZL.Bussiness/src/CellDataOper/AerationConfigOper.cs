/*
 * Fills the count columns of a worksheet held in a CellPack from configuration and formula data.
 * FillMainData reads the layout configuration and the auxiliary item list through a CellConfigOper
 * that shares the same pack. For each item row it works out two counts from the FormulaNoteDto
 * counts and the item's matching formula, then writes them into the first, second, third, average
 * and limit columns, located by sheet. It also sums those counts over items of project type 4 and
 * of type 5, and writes the totals into the serial-number and project-name cells on those items'
 * rows. All writes go through the pack's container via cellOper.
 */
using VeldeVo.ZL.Entity.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Bussiness.Aeration;
using VeldeVo.ZL.Cell.WinCell.Base;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Bussiness.CellDataOper
{
    /// <summary>
    /// 充气管量配置类
    /// </summary>
    public class AerationConfigOper
    {
        /// <summary>
        /// Shared with _configOperation, so configuration reads and cell writes act on the same
        /// pack.
        /// </summary>
        private CellPack _cellPack;

        /// <summary>
        /// Reads configuration for the pack. It is set up in the constructor, which must run before
        /// FillMainData can use it.
        /// </summary>
        private ICellConfigOper _configOperation;

        /// <summary>
        /// cell操作对象
        /// </summary>
        private Cell.WinCell.Base.IPMCell cellOper
        {
            // Read from the pack on every access rather than cached, so it follows whatever
            // container the pack holds at call time.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _cellPack.Container; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cellPack"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AerationConfigOper(CellPack cellPack)
        {
            _cellPack = cellPack;
            // The config reader is handed the same pack before any lookup runs, and GetPreConfigs
            // and the other calls below depend on it.
            _configOperation = new CellConfigOper();
            _configOperation._cellPack = _cellPack;
        }

        /// <summary>
        /// 填写数据
        /// </summary>
        /// <param name="dtos"></param>
        /// <param name="isSelect"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillMainData(string packId, List<FormulaNoteDto> dtos, bool isSelect)
        {
            #region  计算并填写数据

            //主键配置
            List<DbPreConfig> preConfigs = _configOperation.GetPreConfigs();

            //辅助数据配置
            List<DbAssConfig> assConfigs = _configOperation.GetAssConfigs()?.Where(m => m.AcceptObject != null && m.AcceptObject != "")?.ToList();

            //第一次数据填写
            List<string> firstTarget = preConfigs?.Where(m => m.ItemName.Equals("FirstTarget"))?.Select(m => m.CellSigns)?.ToList();
            //第二次数据填写
            List<string> secondTarget = preConfigs?.Where(m => m.ItemName.Equals("SecondTarget"))?.Select(m => m.CellSigns)?.ToList();
            //第三次数据填写
            List<string> thirdTarget = preConfigs?.Where(m => m.ItemName.Equals("ThirdTarget"))?.Select(m => m.CellSigns)?.ToList();

            //序号
            List<string> serialNoTarget = preConfigs?.Where(m => m.ItemName.Equals("SerialNo"))?.Select(m => m.CellSigns)?.ToList();
            //项目名称
            List<string> projectNameTarget = preConfigs?.Where(m => m.ItemName.Equals("ProjectName"))?.Select(m => m.CellSigns)?.ToList();

            //检出限
            List<string> absoluteDetectionLimitTarget = preConfigs?.Where(m => m.ItemName.Equals("AbsoluteDetectionLimit"))?.Select(m => m.CellSigns)?.ToList();
            //平均值
            List<string> averageTarget = preConfigs?.Where(m => m.ItemName.Equals("AverageValue"))?.Select(m => m.CellSigns)?.ToList();


            //每一个的冗余量位置标签
            Dictionary<int, int> firstDictionary = _configOperation.GetDictionaryByPositionJson(firstTarget);
            // Each dictionary maps a sheet index to the column holding that item on the sheet, as
            // SetDictionPositionValue uses it. A sheet with no entry gets no write for that
            // column.
            Dictionary<int, int> secondDictionary = _configOperation.GetDictionaryByPositionJson(secondTarget);
            Dictionary<int, int> thirdDictionary = _configOperation.GetDictionaryByPositionJson(thirdTarget);
            ////序号
            List<CellSign> serialNoCellSigns = _configOperation.GetCellSignsByPositionJson(serialNoTarget);
            ////项目名称
            List<CellSign> projectNameCellSigns = _configOperation.GetCellSignsByPositionJson(projectNameTarget);
            ////检出限
            Dictionary<int, int> absoluteDictionary = _configOperation.GetDictionaryByPositionJson(absoluteDetectionLimitTarget);
            ////平均
            Dictionary<int, int> averageDictionary = _configOperation.GetDictionaryByPositionJson(averageTarget);

            //公式
            List<AssFormulaDto> existsFormulas = new List<AssFormulaDto>();

            // Totals per project type: the "Cy" totals add up firstCount and the others add up
            // secondCount, summed over all qualifying items of that type.
            int oneTotalCount = 0;
            int twoTotalCount = 0;
            int oneTotalCyCount = 0;
            int twoTotalCyCount = 0;
            // These hold row and sheet for every type 4 and type 5 item, so the totals are written
            // back only onto those rows.
            HashSet<Tuple<int, int>> oneCellSigns = new HashSet<Tuple<int, int>>();
            HashSet<Tuple<int, int>> twoCellSigns = new HashSet<Tuple<int, int>>();

            // Per-item results, reset for every configuration so that a skipped or unmatched item
            // never carries values from the previous one.
            int firstCount = 0;
            int secondCount = 0;

            foreach (DbAssConfig assConfig in assConfigs)
            {
                firstCount = 0;
                secondCount = 0;

                // Row and sheet of this item on the worksheet. A negative row means the item has
                // no place and is skipped.
                var signRow = _configOperation.GetSamplingRow(assConfig);

                int row = signRow.Row;
                // Items without a row, a CapacityEXP or a GBAssSet write nothing and add nothing
                // to the totals.
                if (row >= 0 && !string.IsNullOrEmpty(assConfig.CapacityEXP) && !string.IsNullOrEmpty(assConfig.GBAssSet))
                {
                    string[] assSet = assConfig.GBAssSet.Split(';');
                    double fkl = 0;
                    // fkl is taken from the second segment only when there are at least three
                    // segments. With "a;0.05;b" it is GetStrDouble("0.05"), while "a;0.05" keeps
                    // fkl at 0, so 1 - fkl below is 1.
                    if (assSet.Length > 2)
                    {
                        fkl = Functions.GetStrDouble(assSet[1]);
                    }

                    //公式
                    existsFormulas = _configOperation.GetFormulasByCapacityEXP(packId, assConfig.CapacityEXP);
                    // The first dto whose name has one of the three recognised formulas decides
                    // both counts and ends the loop. A dto with no formula, or an unrecognised
                    // one, resets firstCount to 0 and the search goes on, so if none match, both
                    // counts stay 0. Each dto's Count must have a value, since .Value throws
                    // otherwise, and the cast to int drops any fraction.
                    foreach (FormulaNoteDto dto in dtos)
                    {
                        firstCount = (int)dto.Count.Value;
                        // Only the first formula with a matching name is used.
                        string formula = existsFormulas.Where(m => m.FormulaName == dto.Name).Select(m => m.Formula).FirstOrDefault();

                        if (formula != null)
                        {
                            // This is an exact string match, and this case copies the count into
                            // both counts: Count 6 gives 6 and 6.
                            if (formula.Equals("{\"VARNAME2\":\"%n1\"}"))
                            {
                                secondCount = (int)dto.Count.Value;
                                break;
                            }
                            else if (formula.Equals("{\"VARNAME2\":\"%n2\"}"))
                            {
                                var N = AerationFormula.Current.GetN((int)dto.Count.Value);
                                // Counts under 3 skip the DQL calculation and use the count for
                                // both values: Count 2 gives 2 and 2.
                                if ((int)dto.Count.Value < 3)
                                {
                                    firstCount = (int)dto.Count.Value;
                                    secondCount = (int)dto.Count.Value;
                                    break;
                                }
                                // The DQL is built from the count and 1 - fkl, then turned into
                                // the second count together with N. This case uses OneCate and the
                                // next uses TwoCate; otherwise the two are the same.
                                var Dql = AerationFormula.Current.GetDQL((int)dto.Count.Value, 1 - fkl, AerationType.OneCate);
                                secondCount = AerationFormula.Current.GetnValue(AerationType.OneCate, N, Dql);
                                break;
                            }
                            else if (formula.Equals("{\"VARNAME2\":\"%n3\"}"))
                            {
                                var N = AerationFormula.Current.GetN((int)dto.Count.Value);
                                if ((int)dto.Count.Value < 3)
                                {
                                    firstCount = (int)dto.Count.Value;
                                    secondCount = (int)dto.Count.Value;
                                    break;
                                }
                                var Dql = AerationFormula.Current.GetDQL((int)dto.Count.Value, 1 - fkl, AerationType.TwoCate);
                                secondCount = AerationFormula.Current.GetnValue(AerationType.TwoCate, N, Dql);
                                break;
                            }
                            // Unrecognised formula text, so this dto yields nothing.
                            firstCount = 0;
                        }
                        else
                        {
                            firstCount = 0;
                        }
                    }

                    // Only types 4 and 5 feed the totals; items of other types still get their row
                    // cells written below.
                    if (assConfig.ProjectType == 4)
                    {
                        //这里1级是指充气法中的大类，平行样充气管量计算的候先大类目前是2类
                        oneTotalCount += secondCount;
                        oneTotalCyCount += firstCount;
                        // Each row and sheet pair is kept once, so the same row on different
                        // sheets can coexist.
                        oneCellSigns.Add(Tuple.Create(row, signRow.Sheet));
                    }
                    else if (assConfig.ProjectType == 5)
                    {
                        // Two type-5 items with counts (5, 3) and (4, 2) give twoTotalCyCount 9
                        // and twoTotalCount 5.
                        twoTotalCount += secondCount;
                        twoTotalCyCount += firstCount;
                        twoCellSigns.Add(Tuple.Create(row, signRow.Sheet));
                    }
                    // With firstCount 5 and secondCount 3, the row gets second "5", first "0",
                    // average "0" and limit "8", and the third column gets "3" below. When
                    // firstCount is 0, the four cells are cleared instead of being written as
                    // zeros.
                    if (firstCount != 0)
                    {
                        //第二次数据
                        SetDictionPositionValue(secondDictionary, signRow.Sheet, row, firstCount.ToString());
                        //第一次数据
                        SetDictionPositionValue(firstDictionary, signRow.Sheet, row, "0");
                        //平均值
                        SetDictionPositionValue(averageDictionary, signRow.Sheet, row, "0");
                        //检出限: the sum of this row's first (0), second and third data
                        SetDictionPositionValue(absoluteDictionary, signRow.Sheet, row, (firstCount + secondCount).ToString());
                    }
                    else
                    {
                        //第二次数据
                        SetDictionPositionValue(secondDictionary, signRow.Sheet, row, string.Empty);
                        //第一次数据
                        SetDictionPositionValue(firstDictionary, signRow.Sheet, row, string.Empty);
                        //平均值
                        SetDictionPositionValue(averageDictionary, signRow.Sheet, row, string.Empty);
                        //检出限
                        SetDictionPositionValue(absoluteDictionary, signRow.Sheet, row, string.Empty);
                    }
                    // The third column is decided on its own, by secondCount alone.
                    if (secondCount != 0)
                    {
                        //第三次数据
                        SetDictionPositionValue(thirdDictionary, signRow.Sheet, row, secondCount.ToString());
                    }
                    else
                    {
                        //第三次数据
                        SetDictionPositionValue(thirdDictionary, signRow.Sheet, row, string.Empty);
                    }
                }
            }

            //清空序号数据
            SetPositionEmpty(serialNoCellSigns);
            //清空项目名称
            SetPositionEmpty(projectNameCellSigns);

            // Both lists were cleared just above, so cells on rows that are in neither set end up
            // blank. A row found in both sets gets the type-5 total, because that write comes
            // last.
            foreach (var cs in serialNoCellSigns)
            {
                // Row and sheet are matched together before writing.
                if (oneCellSigns.Contains(Tuple.Create(cs.Row, cs.Sheet)))
                {
                    // Serial-number cells receive the firstCount total, 9 in the example above.
                    cellOper.SetCellString(cs, oneTotalCyCount.ToString());
                }
                if (twoCellSigns.Contains(Tuple.Create(cs.Row, cs.Sheet)))
                {
                    cellOper.SetCellString(cs, twoTotalCyCount.ToString());
                }
            }

            // Project-name cells receive the secondCount total, 5 in the example above, with the
            // same type-5-last order.
            foreach (var cs in projectNameCellSigns)
            {
                if (oneCellSigns.Contains(Tuple.Create(cs.Row, cs.Sheet)))
                {
                    cellOper.SetCellString(cs, oneTotalCount.ToString());
                }
                if (twoCellSigns.Contains(Tuple.Create(cs.Row, cs.Sheet)))
                {
                    cellOper.SetCellString(cs, twoTotalCount.ToString());
                }
            }

            #endregion  计算并填写数据
        }

        /// <summary>
        /// 设置标签值[位置]
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="sheet"></param>
        /// <param name="row"></param>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDictionPositionValue(Dictionary<int, int> dic, int sheet, int row, string value)
        {
            // Sheets missing from the map are skipped without writing or throwing. The column
            // comes from the map and the row from the caller.
            if (dic.Keys.Contains(sheet))
            {
                var column = dic[sheet];
                cellOper.SetCellString(new CellSign(column, row, sheet), value);
            }
        }

        /// <summary>
        /// 清空标签值[位置]
        /// </summary>
        /// <param name="cellSigns"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPositionEmpty(List<CellSign> cellSigns)
        {
            // Writes an empty string to every given cell; an empty list writes nothing.
            foreach (CellSign cellSign in cellSigns)
            {
                cellOper.SetCellString(cellSign, string.Empty);
            }
        }


    }
}
