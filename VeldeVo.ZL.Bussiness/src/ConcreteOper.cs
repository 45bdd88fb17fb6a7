/*
 * Evaluates concrete strength test results held in a cell workbook against a design strength
 * grade, and writes the figures and the verdict back into the sheets. Create drives the work in a
 * fixed order. It reads the design grade from a configured cell, resolves every result cell from
 * the preconfigured item list and blanks those cells on all sheets. It then pools the parseable
 * test values from every sheet and fills the judgement either on the last sheet or, when result
 * pages are shown, on each sheet in turn. The resolved positions are shared objects held both in
 * the Pos properties and in ListJudgePosition, and FillJudgeResult moves them to the target sheet
 * by rewriting their sheet index. Fewer than ten pooled values use the non-statistical criteria;
 * ten or more use the statistical ones.
 */
using VeldeVo.ZL.Bussiness.CapacityExpression;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Bussiness
{
    /// <summary>
    /// The cell accessor, row range, data column and summary config used here are inherited from
    /// TestJudgeBaseOper. Create rebuilds the position lists and the pooled values on each call.
    /// </summary>
    public class ConcreteOper : TestJudgeBaseOper
    {
        #region Concrete模板坐标
        /// <summary>
        /// 混凝土设计强度等级坐标
        /// </summary>
        public CellSign PosConcreteDesFcukLevel { get; set; }

        /// <summary>
        /// 混凝土设计强度等级
        /// </summary>
        public int ConcreteDesFcukLevel { get; set; }

        /// <summary>
        /// 填充一般试验数据至同龄
        /// </summary>
        public int SameTestDataCol { get; set; }

        public Dictionary<CellSign, double> DicTestDatas { get; set; }

        /// <summary>
        /// Values parsed from every sheet, pooled into one list in sheet order: first the data
        /// column's row range, then the individual data cells. FillJudgeResult may replace it with
        /// a new list holding each value divided by 0.88.
        /// </summary>
        public List<double> ListTestDatas { get; set; }

        /// <summary>
        /// 混凝土Sfcu,k标准差
        /// </summary>
        public CellSign PosConcreteSfcuStd { get; set; }

        /// <summary>
        /// 混凝土Sfcu,k标准差值
        /// </summary>
        public double ValConcreteSfcuStd { get; set; }

        /// <summary>
        /// 混凝土fcu,i平均值
        /// </summary>
        public CellSign PosConcreteAvg { get; set; }

        /// <summary>
        /// 混凝土fcu,i平均值
        /// </summary>
        public double ValConcreteAvg { get; set; }

        /// <summary>
        /// 统计法 fcu,k + K1 * Sfcu
        /// </summary>
        public CellSign PosConcreteStatisticalFcuSfcu { get; set; }

        /// <summary>
        /// 统计法 fcu,k + K1 * Sfcu 值
        /// </summary>
        public double ValConcreteStatisticalFcuSfcu { get; set; }

        /// <summary>
        /// 非统计法 判定条件1
        /// </summary>
        public CellSign PosConcreteUnStatisticalJudgeSymbol1 { get; set; }

        /// <summary>
        /// 非统计法 判定条件2
        /// </summary>
        public CellSign PosConcreteUnStatisticalJudgeSymbol2 { get; set; }

        /// <summary>
        /// 统计法 判定条件1
        /// </summary>
        public CellSign PosConcreteStatisticalJudgeSymbol1 { get; set; }

        /// <summary>
        /// 统计法 判定条件2
        /// </summary>
        public CellSign PosConcreteStatisticalJudgeSymbol2 { get; set; }

        /// <summary>
        /// 混凝土结果
        /// </summary>
        public CellSign PosConcreteJudgeResult { get; set; }

        /// <summary>
        /// 共用部分非统计法 0.95fcu,k
        /// </summary>
        public CellSign PosConcreteUnStatisticalFcuk4 { get; set; }

        /// <summary>
        /// Set only in the non-statistical branch to 0.95 × design grade, e.g. 28.5 for grade 30;
        /// the minimum is compared against it.
        /// </summary>
        public double ValConcreteUnStatisticalFcuk4 { get; set; }

        /// <summary>
        /// 共用部分非统计法 1.15fcu,k 或 1.1fcu,k
        /// </summary>
        public CellSign PosConcreteUnStatisticalFcuk3 { get; set; }

        /// <summary>
        /// 1.15 × grade below grade 60, otherwise 1.1 × grade, e.g. 34.5 for grade 30 or 66.0 for
        /// grade 60; the average is compared against it.
        /// </summary>
        public double ValConcreteUnStatisticalFcuk3 { get; set; }

        /// <summary>
        /// 共用部分非统计法 fcu,min
        /// </summary>
        public CellSign PosConcreteUnStatisticalMin { get; set; }

        public double ValConcreteUnStatisticalMin { get; set; }

        /// <summary>
        /// 共用部分非统计法 Avg
        /// </summary>
        public CellSign PosConcreteUnStatisticalAvg { get; set; }

        public double ValConcreteUnStatisticalAvg { get; set; }

        /// <summary>
        /// 共用部分统计法 fcu,min
        /// </summary>
        public CellSign PosConcreteStatisticalMin { get; set; }

        public double ValConcreteStatisticalMin { get; set; }

        /// <summary>
        /// 共用部分统计法 mfcu
        /// </summary>
        public CellSign PosConcreteStatisticalMfcu { get; set; }

        public double ValConcreteStatisticalMfcu { get; set; }

        /// <summary>
        /// 共用部分 判定条件符号4
        /// </summary>
        public CellSign PosConcreteSymbol4 { get; set; }

        /// <summary>
        /// Fixed at 0.95 in the non-statistical branch.
        /// </summary>
        public double ValConcreteSymbol4 { get; set; }

        /// <summary>
        /// 共用部分 判定条件符号3
        /// </summary>
        public CellSign PosConcreteSymbol3 { get; set; }

        /// <summary>
        /// 1.15 when the design grade is below 60, else 1.1; set only when fewer than ten values
        /// are pooled.
        /// </summary>
        public double ValConcreteSymbol3 { get; set; }

        /// <summary>
        /// 共用部分 判定条件符号2
        /// </summary>
        public CellSign PosConcreteSymbol2 { get; set; }

        /// <summary>
        /// Factor on the design grade in the statistical branch: 0.90 for 10–14 values, 0.85 for 15
        /// or more.
        /// </summary>
        public double ValConcreteSymbol2 { get; set; }

        /// <summary>
        /// 共用部分 判定条件符号1
        /// </summary>
        public CellSign PosConcreteSymbol1 { get; set; }

        /// <summary>
        /// Standard-deviation factor in the statistical branch: 1.15 for 10–14 values, 1.05 for
        /// 15–19, 0.95 for 20 or more.
        /// </summary>
        public double ValConcreteSymbol1 { get; set; }

        /// <summary>
        /// 共用部分 混凝土的强度等级类型
        /// </summary>
        public CellSign PosConcreteFcuk { get; set; }

        public double ValConcreteFcuk { get; set; }

        /// <summary>
        /// 共用部分 fcu,min
        /// </summary>
        public CellSign PosConcreteFcuMin { get; set; }

        /// <summary>
        /// Minimum of the pooled values as returned by Calculator; both branches compare it against
        /// their lower bound.
        /// </summary>
        public double ValConcreteFcuMin { get; set; }

        /// <summary>
        /// 共用部分 fcu,k
        /// </summary>
        public CellSign PosConcreteStatisticalFcuk { get; set; }

        /// <summary>
        /// Statistical lower bound for the minimum: Symbol2 × design grade, e.g. 0.90 × 30 = 27.0.
        /// </summary>
        public double ValConcreteStatisticalFcuk { get; set; }

        /// <summary>
        /// Every resolved result position, in the order InitPosition looks them up. The entries are
        /// the same objects as the Pos properties, so changing their Sheet through this list moves
        /// the properties too. CleanResult and SetPosSheet skip null entries.
        /// </summary>
        private List<CellSign> ListJudgePosition { get; set; }

        /// <summary>
        /// 组数
        /// </summary>
        public CellSign PosConcreteTestGroupNum { get; set; }
        #endregion

        /// <summary>
        /// Single data cells from every Concrete.datas entry, read in addition to the row range.
        /// Their own Sheet is not used, because GetTestDatas builds a new position with the loop's
        /// sheet index for each.
        /// </summary>
        public List<CellSign> ConcreteTestDatasPosition { get; set; }

        /// <summary>
        /// Runs the whole evaluation. InitPosition must run before CleanResult because it fills
        /// ListJudgePosition, and values must be pooled before any FillJudgeResult call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Create(List<DbPreConfig> listPreConifgs, string curingWay)
        {
            // Fresh lists on each call, so positions from an earlier run are neither cleaned nor
            // read again.
            ListJudgePosition = new List<CellSign>();
            ConcreteTestDatasPosition = new List<CellSign>();

            string posTitle = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcu_k")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteDesFcukLevel = GetPosition(posTitle);

            string strFcukLevel = _cellOper.GetCellString(PosConcreteDesFcukLevel).GetFirstStringNumber();
            // If the grade text does not parse, fcukLevel stays 0, and every threshold built from
            // the grade then becomes 0.
            int fcukLevel = 0;
            int.TryParse(strFcukLevel, out fcukLevel);

            ConcreteDesFcukLevel = fcukLevel;

            int totalSheet = _cellOper.GetTotalSheets();
            //初始化所有固定坐标
            InitPosition(listPreConifgs, curingWay.Equals("标准养护"));
            //清空所有坐标
            CleanResult(totalSheet);
            // With several sheets and no per-sheet result pages, every sheet but the last gets a
            // dash in the result cell, since only the last sheet receives the verdict.
            if (totalSheet > 1 && !evaluateSummaryConfig.ResultPageDisplay)
            {
                SetJudgeResultCommonSheet(totalSheet);
            }
            
            // Reset after cleaning, so the values of all sheets are collected once into a single
            // list.
            ListTestDatas = new List<double>();
            //获取试验数据
            GetTestDatas(totalSheet);
            // Per-sheet mode gives each sheet its own full judgement from the same pooled list.
            // The 0.88 conversion is requested only for sheet 0. Because SetSameData replaces
            // ListTestDatas, later sheets judge the already converted values rather than the raw
            // ones.
            if (evaluateSummaryConfig.ResultPageDisplay)
            {
                for (int i = 0; i < totalSheet; i++)
                {
                    FillJudgeResult(i, i == 0 && curingWay.Equals("标准养护"));
                }
                // Returning here keeps the last-sheet fill below from running a second time.
                return;
            }
            //最后一张表进行数据填充
            FillJudgeResult(totalSheet-1,curingWay.Equals("标准养护"));

            
        }

        /// <summary>
        /// 初始化所有坐标
        /// </summary>
        /// <param name="listPreConifgs"></param>
        /// <param name="isSame"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitPosition(List<DbPreConfig> listPreConifgs, bool isSame)
        {
            // Each item takes the first config entry whose ItemName matches exactly, and
            // GetPosition turns its CellSigns text into a position. Each judge position is
            // appended to ListJudgePosition as returned, so the list order follows these lookups.
            string posConcreteAvg = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcuAvg")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteAvg = GetPosition(posConcreteAvg);
            ListJudgePosition.Add(PosConcreteAvg);
            string posConcreteSfcuStd = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcuStd")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteSfcuStd = GetPosition(posConcreteSfcuStd);
            ListJudgePosition.Add(PosConcreteSfcuStd);
            string posConcreteStatisticalFcuSfcu = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcuk1")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteStatisticalFcuSfcu = GetPosition(posConcreteStatisticalFcuSfcu);
            ListJudgePosition.Add(PosConcreteStatisticalFcuSfcu);

            string posConcreteUnStatisticalJudgeSymbol1 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.judge_1")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteUnStatisticalJudgeSymbol1 = GetPosition(posConcreteUnStatisticalJudgeSymbol1);
            ListJudgePosition.Add(PosConcreteUnStatisticalJudgeSymbol1);

            string posConcreteUnStatisticalJudgeSymbol2 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.judge_2")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteUnStatisticalJudgeSymbol2 = GetPosition(posConcreteUnStatisticalJudgeSymbol2);
            ListJudgePosition.Add(PosConcreteUnStatisticalJudgeSymbol2);

            string posConcreteStatisticalJudgeSymbol1 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.judge_3")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteStatisticalJudgeSymbol1 = GetPosition(posConcreteStatisticalJudgeSymbol1);
            ListJudgePosition.Add(PosConcreteStatisticalJudgeSymbol1);

            string posConcreteStatisticalJudgeSymbol2 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.judge_4")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteStatisticalJudgeSymbol2 = GetPosition(posConcreteStatisticalJudgeSymbol2);
            ListJudgePosition.Add(PosConcreteStatisticalJudgeSymbol2);

            string posConcreteJudgeResult = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.result")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteJudgeResult = GetPosition(posConcreteJudgeResult);
            ListJudgePosition.Add(PosConcreteJudgeResult);


            string posConcreteUnStatisticalFcuk4 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuk4")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteUnStatisticalFcuk4 = GetPosition(posConcreteUnStatisticalFcuk4);
            ListJudgePosition.Add(PosConcreteUnStatisticalFcuk4);

            string posConcreteUnStatisticalFcuk3 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuk3")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteUnStatisticalFcuk3 = GetPosition(posConcreteUnStatisticalFcuk3);
            ListJudgePosition.Add(PosConcreteUnStatisticalFcuk3);

            string posConcreteUnStatisticalMin = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuMin1")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteUnStatisticalMin = GetPosition(posConcreteUnStatisticalMin);
            ListJudgePosition.Add(PosConcreteUnStatisticalMin);

            string posConcreteUnStatisticalAvg = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuAvg1")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteUnStatisticalAvg = GetPosition(posConcreteUnStatisticalAvg);
            ListJudgePosition.Add(PosConcreteUnStatisticalAvg);

            string posConcreteStatisticalMin = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuMin2")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteStatisticalMin = GetPosition(posConcreteStatisticalMin);
            ListJudgePosition.Add(PosConcreteStatisticalMin);

            // Concrete.fuAvg2 feeds the statistical mean cell, PosConcreteStatisticalMfcu, which
            // receives the same average as the other average cells.
            string posConcreteStatisticm = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuAvg2")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteStatisticalMfcu = GetPosition(posConcreteStatisticm);
            ListJudgePosition.Add(PosConcreteStatisticalMfcu);

            string posConcreteSymbol4 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.S4")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteSymbol4 = GetPosition(posConcreteSymbol4);
            ListJudgePosition.Add(PosConcreteSymbol4);

            string posConcreteSymbol3 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.S3")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteSymbol3 = GetPosition(posConcreteSymbol3);
            ListJudgePosition.Add(PosConcreteSymbol3);

            string posConcreteSymbol2 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.S2")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteSymbol2 = GetPosition(posConcreteSymbol2);
            ListJudgePosition.Add(PosConcreteSymbol2);

            string posConcreteSymbol1 = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.S1")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteSymbol1 = GetPosition(posConcreteSymbol1);
            ListJudgePosition.Add(PosConcreteSymbol1);

            // Concrete.fcuk is the cell that receives the design grade itself. Concrete.fcuk2
            // below is the statistical factor × grade cell.
            string posConcreteFcuk = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcuk")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteFcuk = GetPosition(posConcreteFcuk);
            ListJudgePosition.Add(PosConcreteFcuk);

            string posConcreteFcuMin = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fuMin3")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteFcuMin = GetPosition(posConcreteFcuMin);
            ListJudgePosition.Add(PosConcreteFcuMin);

            string posConcreteStatisticalFcuk = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcuk2")).Select(m => m.CellSigns).FirstOrDefault();
            PosConcreteStatisticalFcuk = GetPosition(posConcreteStatisticalFcuk);
            ListJudgePosition.Add(PosConcreteStatisticalFcuk);

            // The row range and data column keep their inherited values when the entry is absent
            // or empty; only the Row or Col part of the position is used.
            string startRow = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.dataStart")).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(startRow))
            {
                this.StartRow = GetPosition(startRow).Row;
            }
                
            string endRow = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.dataEnd")).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(endRow))
            {
                this.EndRow = GetPosition(endRow).Row;
            }
                

            // Several entries may share this name, and each non-empty one can expand to many cells
            // through GetPositions.
            var listTestDatasPos = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.datas")).Select(m => m.CellSigns).ToList();
            if (listTestDatasPos.Count > 0)
            {
                foreach (var te in listTestDatasPos)
                {
                    if (!string.IsNullOrEmpty(te))
                    {
                        ConcreteTestDatasPosition.AddRange(GetPositions(te));
                    }
                }
            }

            string testColumn = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcust")).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(testColumn))
            {
                this.TestDataCol = GetPosition(testColumn).Col;
            }
                
            // The group-count cell is optional, so it joins ListJudgePosition only when
            // configured; FillJudgeResult checks it for null before writing.
            string testType = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.testType")).Select(m => m.CellSigns).FirstOrDefault();
            if (!string.IsNullOrEmpty(testType))
            {
                PosConcreteTestGroupNum = GetPosition(testType);
                ListJudgePosition.Add(PosConcreteTestGroupNum);
            }
            // Only for the standard curing way, this resolves the column where converted values
            // are written next to each raw value. GetTestDatas treats a column of 0 as no column.
            if (isSame)
            {
                string testCol = listPreConifgs.Where(m => m.ItemName.Equals("Concrete.fcustand")).Select(m => m.CellSigns).FirstOrDefault();
                if(testCol != null)
                {
                    SameTestDataCol = GetPosition(testCol).Col;
                }
            }
        }

        /// <summary>
        /// 清空所有单元格
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CleanResult(int totalSheet)
        {
            // Writes an empty string to every judge position on every sheet. It builds a new
            // position per sheet, so the shared objects' Sheet is not changed here. The design
            // grade cell is not in the list and keeps its text.
            for (int i = 0; i < totalSheet; i++)
            {
                foreach (var p in ListJudgePosition)
                {
                    if (p != null)
                    {
                        CellSign pos = new CellSign(p.Col, p.Row, i);
                        _cellOper.SetCellString(pos,"");
                    }
                }
            }
        }

        /// <summary>
        /// 填充混凝土评定结果
        /// </summary>
        /// <param name="totalSheet"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetJudgeResultCommonSheet(int totalSheet)
        {
            // Stops one short of the last sheet, e.g. 3 sheets mark sheets 0 and 1. Nothing is
            // written when no result cell is configured.
            for (int i = 0; i < totalSheet-1; i++)
            {
                if (PosConcreteJudgeResult == null) break;
                CellSign pos = new CellSign(PosConcreteJudgeResult.Col, PosConcreteJudgeResult.Row, i);
                _cellOper.SetCellString(pos,"——");
            }
        }

        /// <summary>
        /// 访问试验数据
        /// </summary>
        /// <param name="totalSheet"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetTestDatas(int totalSheet)
        {
            // Values from all sheets go into one list. For example, two sheets with 6 parseable
            // cells each yield 12 values and therefore the statistical branch.
            for (int i = 0; i < totalSheet; i++)
            {
                // The range is read only if at least one bound is set. Both bounds are inclusive,
                // and the same rows and column are read on each sheet.
                if (StartRow != 0 || EndRow != 0)
                {
                    for (int j = StartRow; j <= EndRow; j++)
                    {
                        CellSign pos = new CellSign(TestDataCol, j, i);
                        string val = _cellOper.GetCellString(pos);
                        double testNum = 0.0;
                        // Empty or non-numeric cells fail TryParse and are skipped, so they
                        // neither add to the group count nor lower the minimum.
                        bool isSuc = double.TryParse(val, out testNum);
                        if (isSuc)
                        {
                            ListTestDatas.Add(testNum);
                            if(this.SameTestDataCol != 0)
                            {
                                CellSign posSame = new CellSign(SameTestDataCol, j, i);
                                // Writes the value divided by 0.88 to the same row with one
                                // decimal, e.g. 26.4 becomes 30.0. The pooled list keeps the raw
                                // 26.4 until SetSameData converts it.
                                double numSame = testNum / 0.88;
                                _cellOper.SetCellString(posSame,numSame.ToString("f1"));
                            }
                        }
                    }
                }
                // Individual cells are read after the range on every sheet, with the same skip
                // rule for text that does not parse.
                foreach (var p in ConcreteTestDatasPosition)
                {
                    CellSign pos = new CellSign(p.Col, p.Row, i);
                    string val = _cellOper.GetCellString(pos);
                    double testNum = 0.0;
                    bool isSuc = double.TryParse(val, out testNum);
                    if (isSuc)
                    {
                        ListTestDatas.Add(testNum);
                    }
                }
            }
        }

        /// <summary>
        /// Points every shared judge position at the target sheet by changing it in place, so every
        /// later write in FillJudgeResult lands there without new positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPosSheet(int lastSheet)
        {
            foreach (var pos in ListJudgePosition)
            {
                if(pos != null)
                {
                    pos.Sheet = lastSheet;
                }
            }
        }

        /// <summary>
        /// Replaces the pooled list with each value divided by 0.88, e.g. 22.0 becomes 25.0. Each
        /// call divides the current list again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSameData()
        {
            var sameList = new List<double>();
            foreach (var val in ListTestDatas)
            {
                sameList.Add(val / 0.88);
            }
            ListTestDatas = new List<double>();
            ListTestDatas = sameList;
        }

        /// <summary>
        /// 填充评定结果
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillJudgeResult(int lastSheet,bool isSame)
        {
            // Must run first: every Pos property written below targets its own Sheet, which this
            // sets to lastSheet.
            SetPosSheet(lastSheet);
            if (isSame)
            {
                SetSameData();
            }
            //创建计算模式实例
            Calculator calculator = new Calculator();
            // Average, group count, minimum and design grade are written in both branches; the
            // average and the minimum also feed the comparisons.
            ValConcreteAvg = calculator.GetDataAvg(ListTestDatas);
            _cellOper.SetCellString(PosConcreteAvg,ValConcreteAvg.ToString("f1"));
            if(PosConcreteTestGroupNum != null)
            {
                // The group count is the number of pooled values, not the number of sheets or
                // configured cells.
                _cellOper.SetCellString(PosConcreteTestGroupNum,ListTestDatas.Count.ToString());
            }           

            ValConcreteFcuMin = calculator.GetMinData(ListTestDatas);
            _cellOper.SetCellString(PosConcreteFcuMin,ValConcreteFcuMin.ToString("f1"));

            // The design grade is written as a whole number, while the computed values use one
            // decimal.
            _cellOper.SetCellString(PosConcreteFcuk,ConcreteDesFcukLevel.ToString());

            bool judgeRes = true;

            //非统计法
            if (ListTestDatas.Count < 10)
            {
                // Fewer than ten values select the non-statistical criteria. The factor on the
                // average is 1.15 below grade 60 and 1.1 from 60 up; the factor on the minimum is
                // 0.95.
                if(ConcreteDesFcukLevel < 60)
                {
                    ValConcreteSymbol3 = 1.15;
                }
                else
                {
                    ValConcreteSymbol3 = 1.1;
                }
                ValConcreteSymbol4 = 0.95;
                _cellOper.SetCellString(PosConcreteSymbol3,ValConcreteSymbol3.ToString("f1"));
                _cellOper.SetCellString(PosConcreteSymbol4,ValConcreteSymbol4.ToString());

                _cellOper.SetCellString(PosConcreteUnStatisticalAvg,ValConcreteAvg.ToString("f1"));
                _cellOper.SetCellString(PosConcreteUnStatisticalMin,ValConcreteFcuMin.ToString("f1"));

                // Worked case: grade 30 with six values averaging 36.0 and a minimum of 29.0 gives
                // bounds of 34.5 and 28.5. Both symbols are then '>' and the result stays a pass.
                ValConcreteUnStatisticalFcuk3 = ValConcreteSymbol3 * ConcreteDesFcukLevel;
                _cellOper.SetCellString(PosConcreteUnStatisticalFcuk3,ValConcreteUnStatisticalFcuk3.ToString("f1"));
                ValConcreteUnStatisticalFcuk4 = ValConcreteSymbol4 * ConcreteDesFcukLevel;
                _cellOper.SetCellString(PosConcreteUnStatisticalFcuk4,ValConcreteUnStatisticalFcuk4.ToString("f1"));

                // Only a strict '<' fails the batch; an equal value writes '=' and still passes.
                if (ValConcreteAvg > ValConcreteUnStatisticalFcuk3)
                {
                    _cellOper.SetCellString(PosConcreteUnStatisticalJudgeSymbol1, ">");
                }
                else if (ValConcreteAvg < ValConcreteUnStatisticalFcuk3)
                {
                    judgeRes = false;
                    _cellOper.SetCellString(PosConcreteUnStatisticalJudgeSymbol1, "<");
                }
                else
                {
                    _cellOper.SetCellString(PosConcreteUnStatisticalJudgeSymbol1, "=");
                }

                if (ValConcreteFcuMin > ValConcreteUnStatisticalFcuk4)
                {
                    _cellOper.SetCellString(PosConcreteUnStatisticalJudgeSymbol2, ">");
                }
                else if (ValConcreteFcuMin < ValConcreteUnStatisticalFcuk4)
                {
                    judgeRes = false;
                    _cellOper.SetCellString(PosConcreteUnStatisticalJudgeSymbol2, "<");
                }
                else
                {
                    _cellOper.SetCellString(PosConcreteUnStatisticalJudgeSymbol2, "=");
                }
                
            }
            else //统计法
            {
                // Ten or more values select the statistical criteria, with the standard deviation
                // computed by Calculator around the average found above.
                ValConcreteSfcuStd = calculator.GetSD(ListTestDatas,ValConcreteAvg);
                _cellOper.SetCellString(PosConcreteSfcuStd, ValConcreteSfcuStd.ToString("f1"));
                _cellOper.SetCellString(PosConcreteStatisticalMin, ValConcreteFcuMin.ToString("f1"));
                _cellOper.SetCellString(PosConcreteStatisticalMfcu, ValConcreteAvg.ToString("f1"));

                ///样本容量
                if (ListTestDatas.Count >= 10 && ListTestDatas.Count < 15)
                {
                    // Count boundaries: 10–14 values take 1.15 and 0.90, 15–19 take 1.05 and 0.85,
                    // and 20 or more take 0.95 and 0.85. Counts below 10 never reach this branch.
                    ValConcreteSymbol1 = 1.15;
                    ValConcreteSymbol2 = 0.90;
                }
                else if (ListTestDatas.Count >= 15 && ListTestDatas.Count < 20)
                {
                    ValConcreteSymbol1 = 1.05;
                    ValConcreteSymbol2 = 0.85;
                }
                else
                {
                    ValConcreteSymbol1 = 0.95;
                    ValConcreteSymbol2 = 0.85;
                }
                _cellOper.SetCellString(PosConcreteSymbol1,ValConcreteSymbol1.ToString("f1"));
                _cellOper.SetCellString(PosConcreteSymbol2,ValConcreteSymbol2.ToString("f1"));

                // The bound for the average is factor × SD + grade. For example, 12 values with SD
                // 3.0 at grade 30 give 1.15 × 3.0 + 30 = 33.45, so an average of 35.0 writes '>'.
                ValConcreteStatisticalFcuSfcu = ValConcreteSymbol1 * ValConcreteSfcuStd + ConcreteDesFcukLevel;
                _cellOper.SetCellString(PosConcreteStatisticalFcuSfcu,ValConcreteStatisticalFcuSfcu.ToString("f1"));
                if (ValConcreteAvg > ValConcreteStatisticalFcuSfcu)
                {
                    _cellOper.SetCellString(PosConcreteStatisticalJudgeSymbol1, ">");
                }
                else if (ValConcreteAvg < ValConcreteStatisticalFcuSfcu)
                {
                    judgeRes = false;
                    _cellOper.SetCellString(PosConcreteStatisticalJudgeSymbol1, "<");
                }
                else
                {
                    _cellOper.SetCellString(PosConcreteStatisticalJudgeSymbol1, "=");
                }

                // The bound for the minimum is 0.90 × 30 = 27.0 in that example, so a minimum of
                // 28.0 passes and 26.5 fails.
                ValConcreteStatisticalFcuk = ValConcreteSymbol2 * ConcreteDesFcukLevel;
                _cellOper.SetCellString(PosConcreteStatisticalFcuk, ValConcreteStatisticalFcuk.ToString("f1"));
                if (ValConcreteFcuMin > ValConcreteStatisticalFcuk)
                {
                    _cellOper.SetCellString(PosConcreteStatisticalJudgeSymbol2, ">");
                }
                else if (ValConcreteFcuMin < ValConcreteStatisticalFcuk)
                {
                    judgeRes = false;
                    _cellOper.SetCellString(PosConcreteStatisticalJudgeSymbol2, "<");
                }
                else
                {
                    _cellOper.SetCellString(PosConcreteStatisticalJudgeSymbol2, "=");
                }
            }

            // Without a result cell the method stops here, after every other cell is written. The
            // verdict goes to lastSheet: '合格' when no comparison came out '<', '不合格' otherwise.
            if (PosConcreteJudgeResult == null) return;
            CellSign pos1 = new CellSign(PosConcreteJudgeResult.Col, PosConcreteJudgeResult.Row, lastSheet);
            if (judgeRes)
            {
                _cellOper.SetCellString(pos1, "合格");
            }
            else
            {
                _cellOper.SetCellString(pos1, "不合格");
            }
        }
    }
}
