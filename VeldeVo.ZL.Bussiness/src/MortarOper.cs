/*
 * Judges mortar test results in a multi-sheet spreadsheet against a strength level read from the
 * sheet itself. Create drives the whole run: it reads the level, resolves configured cell
 * positions from the pre-configuration list, blanks old results on every sheet, pools numeric test
 * values from all sheets into one list, and then writes average, minimum, thresholds, comparison
 * signs and a pass or fail verdict. The CellSign objects in ListJudgePosition are shared state
 * that FillJudgeResult retargets to one sheet before writing. InitPosition must therefore run
 * before CleanResult, GetTestDatas and FillJudgeResult, which is the order Create uses.
 */
using VeldeVo.ZL.Bussiness.CapacityExpression;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Library;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// 砂浆试验检测判定操作类
    /// </summary>
    public class MortarOper : TestJudgeBaseOper
    {
        /// <summary>
        /// 砂浆强度等级的位置
        /// </summary>
        private CellSign _posMortarStrengthLevel;

        /// <summary>
        /// Cell holding the strength level; it is read once in Create and is not in
        /// ListJudgePosition, so it is neither cleared nor retargeted to another sheet.
        /// </summary>
        public CellSign PosMortarStrengthLevel
        {
            get { return _posMortarStrengthLevel; }
            set { _posMortarStrengthLevel = value; }
        }

        /// <summary>
        /// 砂浆强度等级的值
        /// </summary>
        private double _mortarStrengthLevel;

        /// <summary>
        /// Numeric strength level parsed in Create; it stays 0 when the cell text yields no number.
        /// It is the base for the 1.1 and 0.85 thresholds in FillJudgeResult.
        /// </summary>
        public double MortarStrengthLevel
        {
            get { return _mortarStrengthLevel; }
            set { _mortarStrengthLevel = value; }
        }


        #region 判定相关变量


        /// <summary>
        /// 平均值_位置（f2）
        /// </summary>
        private CellSign _posMortarAVGmf2;
        public CellSign PosMortarAVGmf2
        {
            get { return _posMortarAVGmf2; }
            set { _posMortarAVGmf2 = value; }
        }


        /// <summary>
        /// 平均值_值
        /// </summary>
        private double _valMortarAVGmf2;

        public double ValMortarAVGmf2
        {
            get { return _valMortarAVGmf2; }
            set { _valMortarAVGmf2 = value; }
        }

        /// <summary>
        /// 最小值_位置(f2)
        /// </summary>
        private CellSign _posMortarMinf2;
        public CellSign PosMortarMinf2
        {
            get { return _posMortarMinf2; }
            set { _posMortarMinf2 = value; }
        }

        /// <summary>
        /// 最小值_值
        /// </summary>
        private double _valMortarMinf2;
        public double ValMortarMinf2
        {
            get { return _valMortarMinf2; }
            set { _valMortarMinf2 = value; }
        }

        /// <summary>
        /// 最小值对比项
        /// </summary>
        private CellSign _posMortarMinContrast;

        public CellSign PosMortarMinContrast
        {
            get { return _posMortarMinContrast; }
            set { _posMortarMinContrast = value; }
        }

        private string _valMortarMinContrast;

        public string ValMortarMinContrast
        {
            get { return _valMortarMinContrast; }
            set { _valMortarMinContrast = value; }
        }

        /// <summary>
        /// 0.85f位置(f2)
        /// </summary>
        private CellSign _posMortar085F;

        public CellSign PosMortar085F
        {
            get { return _posMortar085F; }
            set { _posMortar085F = value; }
        }

        /// <summary>
        /// 0.85f值
        /// </summary>
        private double _valMortar085F;

        public double ValMortar085F
        {
            get { return _valMortar085F; }
            set { _valMortar085F = value; }
        }

        /// <summary>
        /// 1.1f位置(f2)
        /// </summary>
        private CellSign _posMortar11F;

        public CellSign PosMortar11F
        {
            get { return _posMortar11F; }
            set { _posMortar11F = value; }
        }

        /// <summary>
        /// 1.1f值
        /// </summary>
        private double _valMortar11F;

        public double ValMortar11F
        {
            get { return _valMortar11F; }
            set { _valMortar11F = value; }
        }

        /// <summary>
        /// F2位置
        /// </summary>
        private CellSign _posMortarF2;

        public CellSign PosMortarF2
        {
            get { return _posMortarF2; }
            set { _posMortarF2 = value; }
        }

        /// <summary>
        /// F2值
        /// </summary>
        private double  _valMortarF2;

        public double ValMortarF2
        {
            get { return _valMortarF2; }
            set { _valMortarF2 = value; }
        }

        /// <summary>
        /// 判定结果位置
        /// </summary>
        private CellSign _posMortarJudgeResult;

        public CellSign PosMortarJudgeResult
        {
            get { return _posMortarJudgeResult; }
            set { _posMortarJudgeResult = value; }
        }

        /// <summary>
        /// 判定结果符号1（平均值）
        /// </summary>
        private CellSign _posMortarJudgeSymbol1;

        public CellSign PosMortarJudgeSymbol1
        {
            get { return _posMortarJudgeSymbol1; }
            set { _posMortarJudgeSymbol1 = value; }
        }

        /// <summary>
        /// 判定结果符号2（最小值）
        /// </summary>
        private CellSign _posMortarJudgeSymbol2;

        public CellSign PosMortarJudgeSymbol2
        {
            get { return _posMortarJudgeSymbol2; }
            set { _posMortarJudgeSymbol2 = value; }
        }


        /// <summary>
        /// Optional cell that receives the count of collected test values; it joins
        /// ListJudgePosition only when configured.
        /// </summary>
        private CellSign _posConcreteTestGroupNum;

        public CellSign PosConcreteTestGroupNum
        {
            get { return _posConcreteTestGroupNum; }
            set { _posConcreteTestGroupNum = value; }
        }

        #endregion

        /// <summary>
        /// 所有判定相关数据的位置列表
        /// </summary>
        private List<CellSign> _listJudgePosition;

        /// <summary>
        /// Every judgement cell resolved in InitPosition, possibly including null entries.
        /// CleanResult blanks these cells on each sheet and SetPosSheet rewrites their Sheet in
        /// place, which also moves the matching Pos properties because they hold the same objects.
        /// </summary>
        private List<CellSign> ListJudgePosition
        {
            get { return _listJudgePosition; }
            set { _listJudgePosition = value; }
        }

        /// <summary>
        /// 试验数据（收集所有检测的数据）
        /// </summary>
        private List<double> _listTestDatas;

        /// <summary>
        /// Values from all sheets pooled together, so average, minimum and count describe the whole
        /// workbook rather than one sheet.
        /// </summary>
        public List<double> ListTestDatas
        {
            get { return _listTestDatas; }
            set { _listTestDatas = value; }
        }

        /// <summary>
        /// 砂浆检测数据位置
        /// </summary>
        private List<CellSign> _concreteTestDatasPosition;

        /// <summary>
        /// Individual data cells given by column and row; GetTestDatas reads each one on every
        /// sheet, in addition to the row range.
        /// </summary>
        public List<CellSign> ConcreteTestDatasPosition
        {
            get { return _concreteTestDatasPosition; }
            set { _concreteTestDatasPosition = value; }
        }

        /// <summary>
        /// 创建砂浆试验检测值判定
        /// </summary>
        public void Create(List<DbPreConfig> listPreConifgs)
        {
            // Must exist before InitPosition, which appends to it.
            ListJudgePosition = new List<CellSign>();
            // FirstOrDefault yields null when no config item matches; the value goes straight to
            // GetPosition.
            string tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_STRENGTH_LEVEL)).Select(m => m.CellSigns).FirstOrDefault();
            PosMortarStrengthLevel = GetPosition(tempStr);
            // The first number in the level cell's text is parsed below; if TryParse fails the
            // level stays 0, which makes both thresholds 0.
            string firstStringNum = Functions.GetFirstStringNumber(_cellOper.GetCellString(PosMortarStrengthLevel));
            // Created here because InitPosition adds the configured data cells to it.
            ConcreteTestDatasPosition = new List<CellSign>();
            double mortarStrengthLevel = 0;
            double.TryParse(firstStringNum, out mortarStrengthLevel);
            MortarStrengthLevel = mortarStrengthLevel;
            int totalSheet = _cellOper.GetTotalSheets();
            //初始化位置
            InitPosition(listPreConifgs);
            //清空表格中原有的文本信息
            CleanResult(totalSheet);
            // Order matters: CleanResult has just blanked the verdict cell on every sheet, so the
            // report-page text must be written after it. This happens only with several sheets and
            // when results go to the last sheet only.
            if (totalSheet > 1 && !evaluateSummaryConfig.ResultPageDisplay)
            {
                SetJudgeResultCommonSheet(totalSheet);
            }
            // Reset here rather than in GetTestDatas, which only appends, so values from an
            // earlier run don't carry over.
            ListTestDatas = new List<double>();
            GetTestDatas(totalSheet);
            // With ResultPageDisplay every sheet gets the same pooled results; otherwise only the
            // last sheet (index totalSheet - 1) is filled. For 3 sheets that is sheets 0, 1 and 2
            // versus sheet 2 alone.
            if (evaluateSummaryConfig.ResultPageDisplay)
            {
                //填写检测计算后的结果到单元格 
                //[01]填写数据到表格对应各个sheet中的位置
                for (int i = 0; i < totalSheet; i++)
                {
                    // Each call retargets the shared positions to sheet i before writing.
                    FillJudgeResult(i);
                }
            }
            else
            {
                //填写检测计算后的结果到单元格 
                //[01]填写数据到表格对应各个sheet中的位置
                FillJudgeResult(totalSheet - 1);
            }
        }



        /// <summary>
        /// 初始化数据位置（主要用于验证数据库中配置是否正确）
        /// </summary>
        /// <param name="listPreConifgs"></param>
        public void InitPosition(List<DbPreConfig> listPreConifgs)
        {

            // Each of the nine judgement positions below is added to ListJudgePosition whether or
            // not it was configured, so the list starts with these nine entries in this order.
            string tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_AVERAGEMF2)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarAVGmf2 = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarAVGmf2);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_F)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarF2 = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarF2);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_MINF2)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarMinf2 = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarMinf2);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_MINContrast)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarMinContrast = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarMinContrast);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_085F)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortar085F = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortar085F);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_11F)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortar11F = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortar11F);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_JUDGERESULT)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarJudgeResult = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarJudgeResult);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_JUDGE_SYMBOL1)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarJudgeSymbol1 = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarJudgeSymbol1);

            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_JUDGE_SYMBOL2)).Select(m => m.CellSigns).FirstOrDefault();
            _posMortarJudgeSymbol2 = GetPosition(tempStr);
            ListJudgePosition.Add(_posMortarJudgeSymbol2);
            #region 单位工程检测填写的先决条件
            #region 检测数据行数位置计算


            // Start and end rows are overwritten only when configured; otherwise StartRow and
            // EndRow keep the values they already hold.
            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_START_ROW)).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(tempStr))
            {
                StartRow = GetPosition(tempStr).Row;
            }


            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_END_ROW)).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(tempStr))
            {
                EndRow = GetPosition(tempStr).Row;
            }
            // All matching items are taken, not just the first; each non-empty one can expand into
            // several cells through GetPositions, and they are appended in config order.
            List<string> tempList = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_Datas)).Select(m => m.CellSigns).ToList();
            if (tempList.Count > 0)
            {
                foreach (var item in tempList)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        ConcreteTestDatasPosition.AddRange(GetPositions(item));
                    }

                }
            }



            #endregion
            #region 检测的数据列所在的列数


            // Only the column of this position is used; it is the column read across the StartRow
            // to EndRow range.
            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_TESTDATA_COL)).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(tempStr))
            {
                TestDataCol = GetPosition(tempStr).Col;
            }
            #endregion
            //砂浆检测组数
            tempStr = listPreConifgs.Where(m => m.ItemName.Equals(LibConstant.STR_PRE_SYMBOL_MORTAR_GROUPNUM)).Select(m => m.CellSigns).FirstOrDefault();
            // Unlike the nine positions above, the group-count cell joins ListJudgePosition only
            // when configured, so it is cleared and retargeted only then.
            if (!string.IsNullOrEmpty(tempStr))
            {
                PosConcreteTestGroupNum = GetPosition(tempStr);
                ListJudgePosition.Add(PosConcreteTestGroupNum);
            }
            #endregion
        }

        /// <summary>
        /// 清空表格中原有的文本信息（除强度等级外所有的判定数据）
        /// </summary>
        /// <param name="totalSheet">总表数</param>
        public void CleanResult(int totalSheet)
        {
            //清空表格中原有的文本信息 
            for (int i = 0; i < totalSheet; i++)
            {
                // A fresh CellSign is built per sheet, so the shared position objects keep their
                // own Sheet value here; null entries are skipped. The strength level cell is not
                // in the list and keeps its text.
                foreach (var item in ListJudgePosition)
                {
                    if (item != null)
                    {
                        CellSign cellSign = new CellSign(item.Col, item.Row, i);
                        _cellOper.SetCellString(cellSign, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 设置判定结果的统一sheet页
        /// </summary>
        /// <param name="totalSheet"></param>
        public void SetJudgeResultCommonSheet(int totalSheet)
        {
            //将除最后一页外各页的判定结果都设置为:见报告页
            for (int i = 0; i < totalSheet - 1; i++)//排除最后一个sheet
            {
                // Without a configured verdict cell nothing is written on any sheet.
                if (PosMortarJudgeResult == null)
                {
                    break;
                }
                // Sheets 0 to totalSheet - 2 get the report-page text; with 3 sheets, sheets 0 and
                // 1 do.
                CellSign cellSign = new CellSign(PosMortarJudgeResult.Col, PosMortarJudgeResult.Row, i);
                _cellOper.SetCellString(cellSign, LibConstant.STR_COMM_EVALUATE_REPORTPAGE);
            }
        }

        /// <summary>
        /// 获取所有试验检测项的数据
        /// </summary>
        public void GetTestDatas(int totalSheet)
        {
            for (int i = 0; i < totalSheet; i++)
            {
                // The row range is read only when at least one bound is non-zero. If EndRow is
                // below StartRow the loop runs zero times; with StartRow 5 and EndRow 14, ten
                // cells per sheet are tried.
                if (StartRow != 0 || EndRow != 0)
                {
                    for (int row = StartRow; row <= EndRow; row++)
                    {
                        CellSign testDataCellSign = new CellSign(TestDataCol, row, i);
                        string testDataStr = _cellOper.GetCellString(testDataCellSign);
                        double testData = 0;
                        // Blank or non-numeric cells are skipped, so the count reflects only
                        // parsed values.
                        if (double.TryParse(testDataStr, out testData))
                        {
                            ListTestDatas.Add(testData);
                        }
                    }
                }


                // These cells are read in addition to the row range; a cell that is both in the
                // range and in this list is added twice.
                foreach (var item in ConcreteTestDatasPosition)
                {
                    CellSign testDataCellSign = new CellSign(item.Col, item.Row, i);
                    string testDataStr = _cellOper.GetCellString(testDataCellSign);
                    double testData = 0;
                    if (double.TryParse(testDataStr, out testData))
                    {
                        ListTestDatas.Add(testData);
                    }
                }

            }


        }

        /// <summary>
        /// 判定的工作表指定为最后一页
        /// </summary>
        /// <param name="lastSheet">最后一页（工作表）位置</param>
        private void SetPosSheet(int lastSheet)
        {
            foreach (var item in ListJudgePosition)
            {
                if (item != null)
                {
                    // Mutates the shared objects, so every Pos property in the list now points at
                    // lastSheet until the next call.
                    item.Sheet = lastSheet;
                }

            }
        }

        /// <summary>
        /// 填写试验结果统计
        /// </summary>
        /// <param name="lastSheet">最后一页（工作表）位置</param>
        public void FillJudgeResult(int lastSheet)
        {

            //判定项的工作表的位置指定为最后一页
            SetPosSheet(lastSheet);
            Calculator calculator = new Calculator();
            //符合规范要求
            bool isGg = true;
            //获取平均值并填写
            ValMortarAVGmf2 = calculator.GetDataAvg(ListTestDatas);
            // Average and minimum come from the pooled ListTestDatas, so they are identical on
            // every sheet that is filled.
            _cellOper.SetCellString(PosMortarAVGmf2, ValMortarAVGmf2.ToString(LibConstant.STR_COMM_FORMATSTRING));
            //获取最小值并填写
            ValMortarMinf2 = calculator.GetMinData(ListTestDatas);
            _cellOper.SetCellString(PosMortarMinf2, ValMortarMinf2.ToString(LibConstant.STR_COMM_FORMATSTRING));

            //填写试验批数
            if (PosConcreteTestGroupNum != null)
            {
                // Writes the number of parsed values across all sheets, not a per-sheet count.
                _cellOper.SetCellString(PosConcreteTestGroupNum, ListTestDatas.Count.ToString());
            }
            #region 判定相关

            //砂浆试块强度设计值（f2）
            ValMortarF2 = MortarStrengthLevel;
            //判定结果位置
            if (PosMortarF2 != null)
            {
                _cellOper.SetCellString(PosMortarF2, ValMortarF2.ToString(LibConstant.STR_COMM_FORMATSTRING));
            }
            //砂浆强度等级的1.1倍
            ValMortar11F = 1.1 * MortarStrengthLevel;
            // Worked example: a strength level of 10 gives 1.1f = 11 here and 0.85f = 8.5 below.
            _cellOper.SetCellString(PosMortar11F, ValMortar11F.ToString(LibConstant.STR_COMM_FORMATSTRING));
            //砂浆强度等级的0.85倍
            ValMortar085F = 0.85 * MortarStrengthLevel;
            _cellOper.SetCellString(PosMortar085F, ValMortar085F.ToString(LibConstant.STR_COMM_FORMATSTRING));
            #region 判定平均值是否合格
            //"mf2实测值平均值"与"砂浆试块强度设计值（f2）的1.1倍"比较：大于填写“＞”，等于填写“≥”，否则不符合要求，填写“＜”
            if (ValMortarAVGmf2 > ValMortar11F)
            {
                // An average above 1.1f writes the greater sign (e.g. 11.5 against 11); an exact
                // double match writes the greater-or-equal sign; anything lower writes the less
                // sign and marks the batch as failing.
                _cellOper.SetCellString(PosMortarJudgeSymbol1, LibConstant.STR_COMM_SIGN_GREATER);
            }
            else if (ValMortarAVGmf2 == ValMortar11F)
            {
                _cellOper.SetCellString(PosMortarJudgeSymbol1, LibConstant.STR_COMM_SIGN_GREATEREQUAL);
            }
            else
            {
                isGg = false;
                _cellOper.SetCellString(PosMortarJudgeSymbol1, LibConstant.STR_COMM_SIGN_LESS);
            }
            #endregion

            #region 判定最小值是否合格（如果检测批数小于3，那么最小值的判定标准提高为强度等级的1.1倍）
            // With no collected values the minimum check is skipped entirely: neither the contrast
            // label nor the second sign is written, and the verdict rests on the average check
            // alone.
            if (ListTestDatas.Count > 0)//是砂浆检验
            {
                double compareData = 0;
                // One or two values raise the minimum threshold to 1.1f; three or more use 0.85f.
                // With level 10: values 10 and 13 give minimum 10 < 11, so fail; values 9, 12 and
                // 13 give minimum 9 > 8.5 and average 11.33 > 11, so pass.
                if (ListTestDatas.Count > 0 && ListTestDatas.Count < 3)
                {
                    // The label tells the reader which threshold the second sign was compared
                    // against.
                    _cellOper.SetCellString(PosMortarMinContrast, "1.1f");
                    //最小值的判定标准提高为强度等级的1.1倍
                    compareData = 1.1 * MortarStrengthLevel;
                }
                else
                {
                    _cellOper.SetCellString(PosMortarMinContrast, "0.85f");
                    //砂浆最小值判定数据（f2*0.85）
                    compareData = 0.85 * MortarStrengthLevel;
                }
                //"mf2实测值最小值"与判定数据比较：大于填写“＞”，等于填写“≥”，否则不符合要求，填写“＜”
                if (ValMortarMinf2 > compareData)
                {
                    // Same three-way comparison as for the average, now against compareData.
                    _cellOper.SetCellString(PosMortarJudgeSymbol2, LibConstant.STR_COMM_SIGN_GREATER);
                }
                else if (ValMortarMinf2 == compareData)
                {
                    _cellOper.SetCellString(PosMortarJudgeSymbol2, LibConstant.STR_COMM_SIGN_GREATEREQUAL);
                }
                else
                {
                    isGg = false;
                    _cellOper.SetCellString(PosMortarJudgeSymbol2, LibConstant.STR_COMM_SIGN_LESS);
                }
            }
            #endregion
            #region 判定结果
            //判定结果
            // If no verdict cell is configured, nothing is written.
            if (PosMortarJudgeResult == null)
            {
                // Averages, thresholds and signs have already been written at this point; only the
                // verdict is left out.
                return;
            }
            // Built with lastSheet explicitly, matching the sheet the other positions were
            // retargeted to.
            CellSign cellSign = new CellSign(PosMortarJudgeResult.Col, PosMortarJudgeResult.Row, lastSheet);
            // isGg stays true only when neither comparison wrote the less sign.
            if (isGg)
            {
                _cellOper.SetCellString(cellSign, LibConstant.STR_COMM_EVALUATE_GG);
            }
            else
            {
                _cellOper.SetCellString(cellSign, LibConstant.STR_COMM_EVALUATE_BUGG);
            }
            #endregion
            #endregion
        }

    }
}
