/*
 * Grades a learning record kept in a sheet. Each entry cell in the original-record region carries
 * a JSON note; the code groups those numeric entries per assessment configuration, marks
 * out-of-range values with an image, and writes summary texts and pass or fail marks back into
 * configured cells. CreateLearnData refills the region with values produced from each note's
 * expression and hands the per-assessment ranges to the configuration layer. JudgeCell scans the
 * same region through JudgeOrignPage and passes the collected models to the list overload, which
 * writes the texts and the final result cells. All work goes through the shared _cellPack, whose
 * Container is the cell editor, and both public entry points restore the sheet that was selected
 * when they started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Library.Inequation;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Objects.ProtoObject;

namespace VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper
{
    /// <summary>
    /// The pack is the only state, and every helper builds its own CellConfigOper bound to it.
    /// _cellPack must therefore be assigned before JudgeCell or a non-right-key CreateLearnData
    /// call, since both dereference it through _cellOper.
    /// </summary>
    public class NewGBJudge : IJudgeCell
    {
        VeldeVo.ZL.GARTEREL.Pack.CellPack _celPack;

        /// <summary>
        /// 统一加载配置
        /// </summary>
        public VeldeVo.ZL.GARTEREL.Pack.CellPack _cellPack
        {
            get
            {
                return _celPack;
            }
            set {
                _celPack = value;
            }
        }

        /// <summary>
        /// Read from the pack on every access, so assigning a new _cellPack switches every later
        /// call to that pack's container.
        /// </summary>
        private VeldeVo.ZL.Cell.WinCell.Base.IPMCell _cellOper
        {
            get
            {
                return _cellPack.Container;
            }
        }

        /// <summary>
        /// 创建学习数据
        /// </summary>
        /// <param name="msg"></param>
        public void CreateLearnData(JudgeCellMessage msg)
        {
            // Right-key messages do nothing. Otherwise the selected sheet index is captured first
            // so it can be selected again after the refresh.
            if (!msg.IsCellRightKey)
            {
                int index = _cellOper.GetCurSheet();

                // Without an original-record sheet there is nothing to refill, and the method
                // returns before changing the sheet selection.
                if (!_cellPack.Container.CheckOriginalSheet())
                {
                    return;
                }
                // SuperPartialNumber arrives as configRange and is handed on unchanged to
                // SetCellRang together with the collected ranges.
                ReflashOriginalColRecord(msg, LearnDataConfigService.Current.Config.AutoEvaluation, LearnDataConfigService.Current.Config.SuperPartialNumber);

                int total = _cellOper.GetTotalSheets();

                // When the saved index is no longer below the sheet count, sheet 0 is selected
                // instead; for example, index 4 with 3 sheets selects sheet 0.
                if (index >= total)
                {
                    _cellOper.SetCurSheet(0);
                }
                else {
                    _cellOper.SetCurSheet(index);
                }
            }
        }
        /// <summary>
        /// 判定评价
        /// </summary>
        /// <param name="message"></param>
        /// <returns>是否显示</returns>
        public OperationResult JudgeCell(JudgeCellMessage message, bool isJudge)
        {
            string name = string.Empty;

            // The name comes from the first cell variable of the pre-config item "前置（姓名）". Any
            // absent link in the chain (no config, no item, empty signs, or an empty deserialized
            // list) leaves name empty.
            string preVarString = _cellPack.CellConfig?.GetPreConfigByItemName("前置（姓名）")?.CellSigns;
            if (!string.IsNullOrEmpty(preVarString))
            {
                var vars = Converter<List<CellSignExt>>.JsonDeserialize(preVarString);
                if (vars != null && vars.Count > 0)
                {
                    var pos = _cellOper.GetCellPos(vars[0].CellVar);
                    // GetCellPos reports Sheet -1 for a variable it cannot place, and the name
                    // then stays empty.
                    if (pos.Sheet != -1)
                    {
                        name = _cellOper.GetCellString(pos);
                    }
                }
            }

            // Captured before scanning so the same sheet can be selected again at the end.
            int curSheet = _cellOper.GetCurSheet();

            // Whether an original-record sheet exists decides the path. With one, the region is
            // scanned and graded; without one, the list overload runs only when judging was
            // requested or a name was found.
            bool isXLSX = _cellOper.CheckOriginalSheet();

            bool qualified = false;
            string result = string.Empty;
            // Cancel is returned unchanged when neither branch calls the overload.
            OperationResult oper = new OperationResult(OperationResultType.Cancel);
            // In both branches the overload gets isJudge or AutoEvaluation as its isJudge, which
            // decides whether result cells are filled or cleared. It gets the caller's own isJudge
            // as isShow, which decides whether the texts are also returned in Data.
            if (isXLSX)
            {

                // Scanning also removes and redraws the out-of-range images in the region, so it
                // changes the sheet even before the overload writes texts.
                List<JudgeCellOrignModel> data = JudgeOrignPage(message, out qualified);

                // The out value of JudgeOrignPage is true when something failed, so it is inverted
                // before being passed on as isResult, which the overload treats as passed.
                oper = JudgeCell(data, !qualified, isJudge || LearnDataConfigService.Current.Config.AutoEvaluation, isJudge);
            }
            else
            {
                // Here the list is empty and qualified is still false, so the overload receives
                // isResult false and writes the failing texts when it judges.
                if (isJudge || !string.IsNullOrEmpty(name))
                {
                    oper = JudgeCell(new List<JudgeCellOrignModel>(), qualified, isJudge || LearnDataConfigService.Current.Config.AutoEvaluation, isJudge);
                }
            }

            // The saved sheet is selected again after all writes, with the same fallback to 0 as
            // in CreateLearnData.
            int total = _cellOper.GetTotalSheets();

            if (curSheet >= total)
            {
                _cellOper.SetCurSheet(0);
            }
            else
            {
                _cellOper.SetCurSheet(curSheet);
            }

            return oper;
        }

        /// <summary>
        /// 计算情况
        /// </summary>
        /// <param name="list">原始数据对象</param>
        /// <returns>是否显示</returns>
        public OperationResult JudgeCell(List<JudgeCellOrignModel> list, bool isResult, bool isJudge,bool isShow)
        {
            // Works in two phases. First, when a name pre-config exists, texts are written for
            // every assessment configuration, either from a scanned model or from a sampling row.
            // Then the overall and final result cells are filled or cleared depending on isJudge.
            ICellConfigOper configOper = new CellConfigOper();
            configOper._cellPack = _cellPack;
            List<DbPreConfig> preList = _cellPack.CellConfig?.GetPreConfigs();

            // Each lookup matches ItemName exactly. The three ignore items supply per-sheet
            // columns; res_pre names the cells labelled [总体等级存储] and degree_pre the cell labelled
            // [最终分数存储].
            List<string> man_pre = preList?.Where(m => m.ItemName.Equals("前置（姓名）")).Select(m => m.CellSigns).ToList();
            DbPreConfig res_pre = preList?.Where(m => m.ItemName.Equals("前置（成绩）")).FirstOrDefault();
            DbPreConfig degree_pre = preList?.Where(m => m.ItemName.Equals("前置（等级）")).FirstOrDefault();
            List<string> numRight_ignor = preList?.Where(m => m.ItemName.Equals("前置（语法数量）忽略")).Select(m => m.CellSigns).ToList();
            List<string> numRecord_ignor = preList?.Where(m => m.ItemName.Equals("前置（数量记录）忽略")).Select(m => m.CellSigns).ToList();
            List<string> resRecord_ignor = preList?.Where(m => m.ItemName.Equals("前置（成绩记录）忽略")).Select(m => m.CellSigns).ToList();

            // With no configuration the assessment list is empty, so the per-assessment phase
            // writes nothing.
            List<DbAssConfig> assList = _cellPack.CellConfig?.GetAssConfigs() ?? new List<DbAssConfig>();

            string manPre = man_pre?.FirstOrDefault();
            if (!string.IsNullOrEmpty(manPre))
            {
                // Each map goes from sheet index to column. The indexers below throw
                // KeyNotFoundException when a row's sheet has no entry, so every sheet holding
                // assessment rows needs an entry in each map that its branch reads.
                Dictionary<int, int> man_pos = configOper.GetDictionaryByPositionJson(man_pre);
                Dictionary<int, int> ignor_numRight_pos = configOper.GetDictionaryByPositionJson(numRight_ignor);
                Dictionary<int, int> ignor_numRecord_pos = configOper.GetDictionaryByPositionJson(numRecord_ignor);
                Dictionary<int, int> ignor_resRecord_pos = configOper.GetDictionaryByPositionJson(resRecord_ignor);
                var vars = Converter<List<CellSignExt>>.JsonDeserialize(manPre);
                if (vars != null && vars.Count > 0)
                {
                    foreach (DbAssConfig assConfog in assList)
                    {
                        // A scanned model is matched by AssConfigId, and Find returns the first
                        // match, so a model listed twice counts once. When there is no match, the
                        // row comes from GetSamplingRow instead.
                        JudgeCellOrignModel judge = list.Find(m => m.AssConfigId == assConfog.Id);

                        if (judge == null)
                        {
                            List<string> resObjects = Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject);
                            int ignor_row = -1;
                            var ignor_resRecord = configOper.GetSamplingRow(assConfog);
                            ignor_row = ignor_resRecord.Row;
                            if (ignor_row != -1)
                            {
                                // The cell in the name column on the sampling row acts as a
                                // switch: "是" selects the first branch and any other text selects
                                // the second.
                                CellSign resprePos = new CellSign(man_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                string verdicatString = _cellOper.GetCellString(resprePos);
                                if (verdicatString.Equals("是"))
                                {
                                    // In the "是" branch the numRight-column cell supplies the
                                    // rate, and its text is inserted as it stands; for example,
                                    // "95" gives both rates as “95%”.
                                    CellSign degreepre = new CellSign(ignor_numRight_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                    string degreeResult = _cellOper.GetCellString(degreepre);
                                    if (!string.IsNullOrEmpty(degreeResult))
                                    {
                                        // judge is a fresh model here, so the condition depends
                                        // only on the counts the model starts with. The text goes
                                        // to the numRecord column on the sampling row.
                                        judge = new JudgeCellOrignModel();
                                        CellSign resultPos = new CellSign(ignor_numRecord_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                        if (judge.TotalCount - judge.FailCount == 0)
                                        {
                                            _cellOper.SetCellString(resultPos, string.Format("语法数量记录合格率“{0}%”，语法内容记录合格率“{0}%”。", degreeResult, degreeResult));
                                        }
                                        else
                                        {
                                            _cellOper.SetCellString(resultPos, string.Format("语法数量记录合格率“{0}%”，语法内容记录合格率“{1}%”, 记录错误率“{2}%”。", degreeResult, degreeResult, judge.TotalCount - judge.FailCount));
                                        }
                                    }
                                    else
                                    {
                                        // When the numRight cell is empty, the sentence
                                        // 该学员未达到该任务学习目标。 is written instead of rates.
                                        CellSign resultPos = new CellSign(ignor_numRecord_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                        _cellOper.SetCellString(resultPos, "该学员未达到该任务学习目标。");
                                    }
                                }
                                else
                                {
                                    // Outside the "是" case, the record and verdict cells get that
                                    // sentence only when they are empty, so existing texts
                                    // survive. If the assessment has no description and the
                                    // numRight cell has text, both cells are then overwritten with
                                    // the not-found sentence and a verdict chosen by ProjectType.
                                    CellSign resultPos = new CellSign(ignor_numRecord_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                    if (string.IsNullOrEmpty(_cellOper.GetCellString(resultPos)))
                                    {
                                        _cellOper.SetCellString(resultPos, "该学员未达到该任务学习目标。");
                                    }

                                    CellSign verdictPos = new CellSign(ignor_resRecord_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                    if (string.IsNullOrEmpty(_cellOper.GetCellString(verdictPos)))
                                    {
                                        _cellOper.SetCellString(verdictPos, "该学员未达到该任务学习目标。");
                                    }

                                    if (string.IsNullOrEmpty(assConfog.AssDescription))
                                    {
                                        CellSign dicriptpre = new CellSign(ignor_numRight_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);
                                        string descriptResult = _cellOper.GetCellString(dicriptpre);
                                        if (!string.IsNullOrEmpty(descriptResult))
                                        {
                                            _cellOper.SetCellString(resultPos, string.Format("该学员上交的“{0}”记录表中未发现语法树记录。", descriptResult));

                                            if (assConfog.ProjectType == (int)EnumAssessType.NoCheck)
                                            {
                                                _cellOper.SetCellString(verdictPos, "无语法检查");
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(verdictPos, "符合学习任务要求");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            List<string> resObjects = Converter<List<string>>.JsonDeserialize(assConfog.AcceptObject);
                            int ignor_row = -1;
                            CellSign ignor_resRecord = new CellSign(-1, -1, -1);
                            // The accepted objects are tried from last to first, and the first one
                            // that resolves to a real row and column supplies the row. If none
                            // resolves, this assessment gets no texts.
                            for (int i = resObjects.Count - 1; i >= 0; i--)
                            {
                                ignor_resRecord = _cellOper.GetCellPos(resObjects[i]);

                                if (ignor_resRecord != null && ignor_resRecord.Row != -1 && ignor_resRecord.Col != -1)
                                {
                                    ignor_row = ignor_resRecord.Row;
                                    break;
                                }
                            }
                            if (ignor_row != -1)
                            {
                                // The name-column cell on that row is read as the switch again.
                                // The record and result cells, however, come from the model's own
                                // coordinates rather than from the pre-config columns.
                                CellSign resignore = new CellSign(man_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);

                                string ignore = _cellOper.GetCellString(resignore);

                                CellSign recordPos = new CellSign(judge.RecordColoumn, judge.RecordRow, judge.Sheet);

                                CellSign resultPos = new CellSign(judge.ResultColoumn, judge.ResultRow, judge.Sheet);

                                // When the switch reads "是", the record text uses TotalCount for
                                // both rates. With failures, the third figure is TotalCount minus
                                // FailCount; for example, 10 entries and 3 failures give 7.
                                if (ignore.Equals("是"))
                                {
                                    if (judge.FailCount == 0)
                                    {
                                        _cellOper.SetCellString(recordPos, string.Format("语法数量记录合格率“{0}%”，语法内容记录合格率“{0}%”。", judge.TotalCount, judge.TotalCount));

                                        // NoCheck assessments get a fixed verdict instead of a
                                        // rate.
                                        if (judge.TypeId == (int)EnumAssessType.NoCheck)
                                        {
                                            _cellOper.SetCellString(resultPos, "无语法检查");
                                        }
                                        else
                                        {
                                            _cellOper.SetCellString(resultPos, "符合学习任务要求");
                                        }
                                    }
                                    else
                                    {
                                        _cellOper.SetCellString(recordPos, string.Format("语法数量记录合格率“{0}%”，语法内容记录合格率“{1}%”, 记录错误率“{2}%”。", judge.TotalCount, judge.TotalCount, judge.TotalCount - judge.FailCount));

                                        if (judge.TypeId == (int)EnumAssessType.NoCheck)
                                        {
                                            // For NoCheck, only a model marked OutRange is
                                            // reported as not meeting the requirement; otherwise
                                            // the no-check verdict is written.
                                            if (judge.OutRange)
                                            {
                                                _cellOper.SetCellString(resultPos, "不符合学习任务要求");
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(resultPos, "无语法检查");
                                            }
                                        }
                                        else
                                        {
                                            // The correct rate is (TotalCount − FailCount) /
                                            // TotalCount × 100, rounded to one decimal. For
                                            // example, 8 entries with 2 failures give 75, and 3
                                            // entries with 1 failure give 66.7.
                                            _cellOper.SetCellString(resultPos, string.Format("你对该段“语法记录”的正确记录率为{0}%。", Math.Round(((double)judge.TotalCount - (double)judge.FailCount) / judge.TotalCount * 100, 1)));
                                        }
                                    }
                                }
                                else
                                {
                                    if (judge.FailCount == 0)
                                    {
                                        // With no failures and a switch that already holds
                                        // 该学员未达到该任务学习目标。, the numRight cell on that row names the
                                        // record table in the not-found sentence. Nothing is
                                        // written when that cell is empty.
                                        if (ignore.Equals("该学员未达到该任务学习目标。"))
                                        {
                                            CellSign preResultPos = new CellSign(ignor_numRight_pos[ignor_resRecord.Sheet], ignor_row, ignor_resRecord.Sheet);

                                            string ignroXml = _cellOper.GetCellString(preResultPos);

                                            if (!string.IsNullOrEmpty(ignroXml))
                                            {
                                                _cellOper.SetCellString(recordPos, string.Format("该学员上交的“{0}”记录表中未发现语法树记录。", ignroXml));

                                                if (judge.TypeId == (int)EnumAssessType.NoCheck)
                                                {
                                                    _cellOper.SetCellString(resultPos, "无语法检查");
                                                }
                                                else
                                                {
                                                    _cellOper.SetCellString(resultPos, "符合学习任务要求");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the model's TotalCount is inserted where
                                            // the record-table name would go.
                                            _cellOper.SetCellString(recordPos, string.Format("该学员上交的“{0}”记录表中未发现语法树记录。", judge.TotalCount));

                                            if (judge.TypeId == (int)EnumAssessType.NoCheck)
                                            {
                                                _cellOper.SetCellString(resultPos, "无语法检查");
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(resultPos, "符合学习任务要求");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With failures, OutRange changes the verdict only for
                                        // NoCheck. Other types get the rounded correct rate either
                                        // way.
                                        _cellOper.SetCellString(recordPos, string.Format("该学员上交的“{0}”记录表中，语法数量记录合格率“0”，语法内容记录合格率“{1}%”, 记录错误率“0”。", judge.TotalCount, judge.TotalCount - judge.FailCount));

                                        if (judge.OutRange)
                                        {
                                            if (judge.TypeId == (int)EnumAssessType.NoCheck)
                                            {
                                                _cellOper.SetCellString(resultPos, "不符合学习任务要求");
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(resultPos, string.Format("你对该段“语法记录”的正确记录率为{0}%。", Math.Round(((double)judge.TotalCount - (double)judge.FailCount) / judge.TotalCount * 100, 1)));
                                            }
                                        }
                                        else
                                        {
                                            if (judge.TypeId == (int)EnumAssessType.NoCheck)
                                            {
                                                _cellOper.SetCellString(resultPos, "无语法检查");
                                            }
                                            else
                                            {
                                                _cellOper.SetCellString(resultPos, string.Format("你对该段“语法记录”的正确记录率为{0}%。", Math.Round(((double)judge.TotalCount - (double)judge.FailCount) / judge.TotalCount * 100, 1)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // res_pre and degree_pre are dereferenced without a null check, so both pre-config
            // items must exist even when isJudge is false.
            List<CellSignExt> resVars = Converter<List<CellSignExt>>.JsonDeserialize(res_pre.CellSigns);

            CellSignExt resFinalVar = Converter<List<CellSignExt>>.JsonDeserialize(degree_pre.CellSigns).FirstOrDefault();

            string resCells = string.Empty, resDatas = string.Empty;

            // EvaluateResultRange selects which cells are written: last10 writes both, last3 only
            // the final cell, and grade only the overall cell.
            string judgeType = EvaluateConfigService.Current.Config.EvaluateResultRange;

            // When not judging, the first overall cell and the final cell are emptied and None is
            // returned, so earlier results are cleared.
            if (!isJudge)
            {
                if (resVars != null && resVars.Count > 0)
                {
                    _cellOper.SetCellString(_cellOper.GetCellPos(resVars.FirstOrDefault().CellVar), string.Empty);
                }

                if (resFinalVar != null)
                {
                    _cellOper.SetCellString(_cellOper.GetCellPos(resFinalVar.CellVar), string.Empty);
                }

                return new OperationResult(OperationResultType.None);
            }
            else
            {
                // When judging, Cancel is returned with the collected messages in Data. The list
                // stays empty when isShow is false, although the cells are still written.
                OperationResult operResult = new OperationResult(OperationResultType.Cancel);
                List<string> datas = new List<string>();
                if (judgeType == ScoreConfigService.last10 || judgeType == ScoreConfigService.last3)
                {
                    if (resFinalVar != null)
                    {
                        if (!isResult)
                        {
                            // The final pass text is written first. A grade split from CellDatas
                            // may then overwrite the final cell and resDatas.
                            _cellOper.SetCellString(_cellOper.GetCellPos(resFinalVar.CellVar), "不合格");

                            resDatas = string.Format("[最终分数存储]:{0}", "不合格");
                        }
                        else
                        {
                            _cellOper.SetCellString(_cellOper.GetCellPos(resFinalVar.CellVar), "合格");

                            resDatas = string.Format("[最终分数存储]:{0}", "合格");
                        }

                        // A Result entry in degree_pre's CellDatas refines the text just written.
                        // Without CellDatas or such an entry, the plain pass or fail text remains.
                        if (!string.IsNullOrEmpty(degree_pre.CellDatas))
                        {
                            List<CellDataExt> datasExt = Converter<List<CellDataExt>>.JsonDeserialize(degree_pre.CellDatas);
                            if (datasExt != null)
                            {
                                CellDataExt dataExt = datasExt.Where(m => m.TypeId == (int)EnumCellDataType.Result).FirstOrDefault();
                                if (dataExt != null)
                                {
                                    // For a failing result, the first part of the split is
                                    // written. For a passing result, the second part is written
                                    // only when the split yields more than one part; otherwise the
                                    // pass text stays.
                                    List<string> degreeSplit = Functions.SplitString(dataExt.Value, "（最高∣较高∣一般∣较低∣低）");
                                    if (!isResult)
                                    {
                                        string finalDegree = degreeSplit.FirstOrDefault();

                                        // This writes the grade into the final cell.
                                        _cellOper.SetCellString(_cellOper.GetCellPos(resFinalVar.CellVar), finalDegree);

                                        resDatas = string.Format("[最终分数存储]:{0}", finalDegree);
                                    }
                                    else
                                    {
                                        if (degreeSplit.Count > 1)
                                        {
                                            string finalDegree = degreeSplit[1];

                                            _cellOper.SetCellString(_cellOper.GetCellPos(resFinalVar.CellVar), finalDegree);

                                            resDatas = string.Format("[最终分数存储]:{0}", finalDegree);
                                        }
                                    }
                                }
                            }
                        }

                        // The message is added only when isShow is set. Both sides of & are
                        // evaluated, which gives the same outcome as && for these bools.
                        if (!string.IsNullOrEmpty(resDatas) & isShow)
                        {
                            datas.Add(resDatas);
                        }
                    }
                }

                // This block is independent of the one above, so last10 runs both blocks and Data
                // lists the final message before the overall one.
                if (judgeType == ScoreConfigService.last10 || judgeType == ScoreConfigService.grade)
                {
                    if (resVars != null && resVars.Count > 0)
                    {
                        if (!isResult)
                        {
                            _cellOper.SetCellString(_cellOper.GetCellPos(resVars.FirstOrDefault().CellVar), "不合格");

                            resCells = string.Format("[总体等级存储]:{0}", "不合格");
                        }
                        else
                        {
                            _cellOper.SetCellString(_cellOper.GetCellPos(resVars.FirstOrDefault().CellVar), "合格");

                            resCells = string.Format("[总体等级存储]:{0}", "合格");
                        }

                        if (!string.IsNullOrEmpty(res_pre.CellDatas))
                        {
                            List<CellDataExt> datasExt = Converter<List<CellDataExt>>.JsonDeserialize(res_pre.CellDatas);
                            if (datasExt != null)
                            {
                                CellDataExt dataExt = datasExt.Where(m => m.TypeId == (int)EnumCellDataType.Result).FirstOrDefault();
                                if (dataExt != null)
                                {
                                    // Same split rule as for the final cell, applied to res_pre's
                                    // Result entry and written to the first overall cell.
                                    List<string> degreeSplit = Functions.SplitString(dataExt.Value, "（最高∣较高∣一般∣较低∣低）");
                                    if (!isResult)
                                    {
                                        string finalDegree = degreeSplit.FirstOrDefault();

                                        _cellOper.SetCellString(_cellOper.GetCellPos(resVars.FirstOrDefault().CellVar), finalDegree);

                                        resCells = string.Format("[总体等级存储]:{0}", finalDegree);
                                    }
                                    else
                                    {
                                        if (degreeSplit.Count > 1)
                                        {
                                            string finalDegree = degreeSplit[1];

                                            _cellOper.SetCellString(_cellOper.GetCellPos(resVars.FirstOrDefault().CellVar), finalDegree);

                                            resCells = string.Format("[总体等级存储]:{0}", finalDegree);
                                        }
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(resCells) & isShow)
                        {
                            datas.Add(resCells);
                        }
                    }

                }

                // Data may be empty when no configured cells were found or isShow is false.
                operResult.Data = datas;

                return operResult;
            }
        }

        /// <summary>
        /// 原始数据检验（尝试）
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private List<JudgeCellOrignModel> JudgeOrignPage(JudgeCellMessage message, out bool isUnqualified)
        {
            // Builds one model per group of numeric cells in the original-record region. A group
            // starts at a numeric cell whose note is deserialized into the model, and it covers
            // the next TotalCount numeric cells. isUnqualified is set when a closed group's pass
            // ratio falls below its threshold or when an out-of-range check reports unqualified.
            ICellConfigOper configOper = new CellConfigOper();
            configOper._cellPack = _cellPack;

            List<JudgeCellOrignModel> list = new List<JudgeCellOrignModel>();
            isUnqualified = false;
            #region 数据准备
            int startRow = -1;
            int endRow = -1;
            int column = -1;

            // Both bounds from the message are used when set. If either is -1, the region is read
            // from the template's pack: the start row from the last sign of "前置（Plus原始记录表）", the
            // end row from the last sign of "前置（成绩）", and the column from the last sign of
            // "部分（原始记录表）". If any of these is absent, the empty list is returned with
            // isUnqualified false.
            if (message.OriginStartCell == -1 || message.OriginEndCell == -1)
            {
                if (message.TempNode == null)
                {
                    return list;
                }
                List<DbPreConfig> configsT = new List<DbPreConfig>();

                VeldeVo.ZL.GARTEREL.Pack.ICellOper cellOper = VeldeVo.ZL.GARTEREL.Pack.CellOperFactory.GetCellOper(message.TempNode.TemplateMge.DbFile, message.TempNode.CellPath);

                ICellConfigOper configOperT = new CellConfigOper();
                configOperT._cellPack = cellOper.PmPack;
                configsT = configOperT.GetPreConfigs();
                string xmlStr = configsT.Where(m => m.ItemName.Equals("前置（Plus原始记录表）")).Select(m => m.CellSigns).FirstOrDefault();
                string xmlRes = configsT.Where(m => m.ItemName.Equals("前置（成绩）")).Select(m => m.CellSigns).FirstOrDefault();
                if (string.IsNullOrEmpty(xmlStr) || string.IsNullOrEmpty(xmlRes))
                {
                    return list;
                }
                List<CellSignExt> totalSigns = Converter<List<CellSignExt>>.JsonDeserialize(xmlStr);
                List<CellSignExt> totalSigns_res = Converter<List<CellSignExt>>.JsonDeserialize(xmlRes);
                startRow = cellOper.GetCellPos(totalSigns.LastOrDefault().CellVar)?.Row ?? -1;
                endRow = cellOper.GetCellPos(totalSigns_res.LastOrDefault().CellVar)?.Row ?? -1;
                DbPreConfig pre = configsT.Where(m => m.ItemName.Equals("部分（原始记录表）")).FirstOrDefault();
                if (pre == null)
                {
                    return list;
                }
                CellSign sign = cellOper.GetCellPos(Converter<List<CellSignExt>>.JsonDeserialize(pre.CellSigns).LastOrDefault().CellVar);
                if (sign != null)
                {
                    column = sign.Col;
                }
                else
                {
                    return list;
                }
            }
            else
            {
                startRow = message.OriginStartCell;
                endRow = message.OriginEndCell;
                column = message.OriginalColRecord;
            }
            #endregion

            // Every sheet from GetStartOriginIndex to the last one is scanned over the same row
            // range and starting column.
            int sheetStart = _cellOper.GetStartOriginIndex();

            int totalSheets = _cellOper.GetTotalSheets();

            Dictionary<string, double> dicVarExpressParam = configOper.GetVarExpressParam();

            JudgeCellOrignModel judeTotal = null;

            int judyCount = 0;

            CellOperFunction _cellFunction = new CellOperFunction(_cellOper);

            //标识规则
            JudgeCalculationHelper _calculationHelper = new JudgeCalculationHelper();

            // Number of columns to visit on the current row, taken from the note on that row's
            // first region cell.
            int curRowCount = 1;

            for (int i = sheetStart; i < totalSheets; i++)
            {
                for (int j = startRow; j <= endRow; j++)
                {
                    CellSign pos = new CellSign(column, j, i);

                    string note = _cellOper.GetCellNote(pos);

                    // Only rows whose first region cell has a note are scanned. That note supplies
                    // only CurRowCount; group models come from the notes on the individual numeric
                    // cells.
                    if (!string.IsNullOrEmpty(note))
                    {
                        JudgeCellOrignModel judge = Converter<JudgeCellOrignModel>.JsonDeserialize(note);
                        curRowCount = judge.CurRowCount;
                        for (int p = 0; p < curRowCount; p++)
                        {
                            CellSign cur = new CellSign(column + p, j, i);
                            // Any earlier marker image is removed before the cell is checked, so
                            // the markers reflect only this scan.
                            _cellFunction.CellDelPic(cur.Col, j, i);
                            string orignValue = _cellOper.GetCellString(cur);

                            string orignNote = _cellOper.GetCellNote(cur);
                            //结果计算
                            double judgeValue = 0;
                            // Each visited cell falls into one of three cases. A note with a
                            // numeric value counts toward the current group. A cell without a note
                            // appends the current model. A note with a non-numeric value uses up a
                            // slot without a value.
                            if (!string.IsNullOrEmpty(orignNote) && double.TryParse(orignValue, out judgeValue))
                            {
                                // The first numeric cell opens the first group. Later cells
                                // increment judyCount, and once it exceeds TotalCount the group is
                                // added, its ratio checked, and a new group opened from this cell.
                                // For example, with TotalCount 3, cells 1–3 belong to the first
                                // model and the fourth opens the next.
                                if (judyCount == 0)
                                {
                                    judyCount++;
                                    judeTotal = Converter<JudgeCellOrignModel>.JsonDeserialize(orignNote);
                                }
                                else
                                {
                                    judyCount++;
                                    if (judyCount > judeTotal.TotalCount)
                                    {
                                        if (judeTotal != null)
                                        {
                                            list.Add(judeTotal);
                                        }
                                        // The pass ratio (TotalCount − FailCount) / TotalCount is
                                        // compared with the second ';' field of GBExpress. For
                                        // example, 4 entries with 1 failure give 0.75, which is
                                        // unqualified against 0.8.
                                        if (((double)judeTotal.TotalCount - (double)judeTotal.FailCount) / judeTotal.TotalCount < double.Parse(judeTotal.GBExpress.Split(Convert.ToChar(";"))[1]))
                                        {
                                            isUnqualified = true;
                                        }
                                        judyCount = 1;
                                        judeTotal = Converter<JudgeCellOrignModel>.JsonDeserialize(orignNote);
                                    }
                                }

                                //计算表达式超偏差
                                string varExpress = judeTotal.GBExpress.Split(Convert.ToChar(";"))[0];

                                if (!string.IsNullOrEmpty(varExpress))
                                {
                                    double overbiasRate = 0;

                                    double.TryParse(judeTotal.GBExpress.Split(Convert.ToChar(";"))[2], out overbiasRate);

                                    bool isOutOfRange = false;
                                    bool isUnqualitied = false;
                                    _calculationHelper.JudgeExpressOverbias(judgeValue, varExpress, overbiasRate, dicVarExpressParam, out isOutOfRange, out isUnqualitied);

                                    // An out-of-range value counts as a failure for the group,
                                    // marks it OutRange and draws the out-range image over that
                                    // cell. The whole page becomes unqualified only when the
                                    // helper also reports unqualified.
                                    if (isOutOfRange)
                                    {
                                        judeTotal.FailCount++;
                                        //给单元格添加超范围标记
                                        judeTotal.OutRange = true;
                                        _cellFunction.DoInsertImages(_cellFunction.GetOutRangeImage(), j, j, column + p, column + p, i);
                                        if (isUnqualitied)
                                        {
                                            isUnqualified = true;
                                        }
                                    }
                                }
                            }
                            else if (string.IsNullOrEmpty(orignNote))
                            {
                                // The same model object can enter the list more than once, here
                                // and again when its group closes or the last sheet ends.
                                if (judeTotal != null)
                                {
                                    list.Add(judeTotal);
                                }
                            }
                            else
                            {
                                if (judeTotal != null)
                                {
                                    // A noted cell with a non-numeric value still advances
                                    // judyCount. If that closes the group, a new one is opened
                                    // from its note and the rest of the row is skipped. Otherwise
                                    // the group's TotalCount drops by one, lowering the
                                    // denominator of its later pass ratio.
                                    judyCount++;
                                    if (judyCount > judeTotal.TotalCount)
                                    {
                                        if (judeTotal != null)
                                        {
                                            list.Add(judeTotal);
                                        }
                                        if (((double)judeTotal.TotalCount - (double)judeTotal.FailCount) / judeTotal.TotalCount < double.Parse(judeTotal.GBExpress.Split(Convert.ToChar(";"))[1]))
                                        {
                                            isUnqualified = true;
                                        }
                                        judyCount = 1;
                                        judeTotal = Converter<JudgeCellOrignModel>.JsonDeserialize(orignNote);
                                        break;
                                    }
                                    else
                                    {
                                        judeTotal.TotalCount -= 1;
                                    }
                                }
                            }
                        }
                    }
                }

                //最后一行判定
                if (i == totalSheets - 1)
                {
                    // After the last sheet the still-open group is added, without the threshold
                    // comparison made when groups close.
                    if (judeTotal != null)
                    {
                        list.Add(judeTotal);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 更新原始数据超范围范围
        /// </summary>
        private void ReflashOriginalColRecord(JudgeCellMessage msg, bool isJudge, int configRange)
        {
            // Rewrites the noted, non-empty cells of the original-record region with values
            // produced from each cell's expression. It also collects, per run of cells sharing an
            // assessment, the cells and their limits as OutRangeDto items for SetCellRang. The
            // rows and column come from a second pack opened from the template's data file, while
            // values are read and written in the current _cellOper.
            ICellConfigOper configOper = new CellConfigOper();

            configOper._cellPack = _cellPack;

            List<DbPreConfig> configs = new List<DbPreConfig>();

            VeldeVo.ZL.GARTEREL.Pack.CellPack _pack = new VeldeVo.ZL.GARTEREL.Pack.CellPack();

            // The engine for the second pack is resolved by the name configured in CellBaseOper.
            // msg.TempNode must be set, since its template and cell path build the data file path.
            VeldeVo.ZL.Cell.WinCell.Base.IPMCell _oper = VeldeVo.ZL.Core.AOP.AopClassBuilder.GetInstance().ResolveNamed<IPMCell>(VeldeVo.ZL.Service.Configuration.CellConfigService.Config.CellBaseOper);

            string dbFile = ProjectOper.GetDataPath(msg.TempNode.TemplateMge.DbFile, msg.TempNode.CellPath);
            // Only an existing data file is opened into the second pack.
            if (System.IO.File.Exists(dbFile))
            {
                _pack.Open(dbFile, _oper, true, true);
            }

            CellOperFunction _cellFunction = new CellOperFunction(_pack.Container);

            // A null CellConfig or a null pre-config list gives an empty list, which leaves
            // columnRecord at -1 and ends the method at the bound check.
            configs = _pack.CellConfig?.GetPreConfigs()?.ToList() ?? new List<DbPreConfig>();
            int startRow = -1;
            int endRow = -1;
            _cellFunction.GetOriginalStartEndRow(configs, out startRow, out endRow);//不用考虑所有表格都相同的情况，所有表格都相同的项目一般不会开原始数据界面
            int columnRecord = -1;

            DbPreConfig item = configs.Where(m => m.ItemName.Equals("部分（原始记录表）")).FirstOrDefault();
            if (item != null)
            {
                CellSignExt uu = Converter<List<CellSignExt>>.JsonDeserialize(item.CellSigns).LastOrDefault();
                if (uu != null)
                {
                    // The record column is the column of the last sign of "部分（原始记录表）".
                    columnRecord = _pack.Container.GetCellPos(uu.CellVar).Col;
                }
            }

            // Any unresolved bound skips the refresh entirely, and SetCellRang is not called.
            if (startRow == -1 || endRow == -1 || columnRecord == -1)
            {
                return;
            }

            int sheetStart = _cellOper.GetStartOriginIndex();

            int totalSheets = _cellOper.GetTotalSheets();
            //所有表格遍历：值是否为空，为空跳过
            Dictionary<string, double> dicVarExpressParam = configOper.GetVarExpressParam();
            List<OutRangeDto> ranges = new List<OutRangeDto>();
            // lastDto gathers consecutive cells of one assessment. An AssConfigId of 0 marks a dto
            // that has not yet taken an assessment, so the first cell never starts a new one.
            OutRangeDto lastDto = new OutRangeDto();
            lastDto.Cells = new List<CellSign>();
            int curRowCount = 1;
            for (int i = sheetStart; i < totalSheets; i++)
            {
                for (int j = startRow; j <= endRow; j++)
                {
                    CellSign pos = new CellSign(columnRecord, j, i);
                    string note = _cellOper.GetCellNote(pos);
                    if (!string.IsNullOrEmpty(note))
                    {
                        JudgeCellOrignModel judge = Converter<JudgeCellOrignModel>.JsonDeserialize(note);
                        curRowCount = judge.CurRowCount;
                        for (int p = 0; p < curRowCount; p++)
                        {
                            CellSign cur = new CellSign(columnRecord + p, j, i);
                            string curNote = _cellOper.GetCellNote(cur);
                            string curRecord = _cellOper.GetCellString(cur);
                            // Only cells with both a note and non-empty text are refilled; the old
                            // text itself is not parsed.
                            if (!string.IsNullOrEmpty(curNote) && !string.IsNullOrEmpty(curRecord))
                            {
                                JudgeCellOrignModel judgeCur = Converter<JudgeCellOrignModel>.JsonDeserialize(curNote);
                                string express = judgeCur.GBExpress;
                                string result = string.Empty;

                                // A change of AssConfigId between consecutive filled cells starts
                                // a new dto, so an assessment that reappears after another one
                                // gets a second dto.
                                if (lastDto.AssConfigId != 0 && lastDto.AssConfigId != judgeCur.AssConfigId)
                                {
                                    lastDto = new OutRangeDto();
                                    lastDto.Cells = new List<CellSign>();
                                }
                                // The cell joins the dto even when its expression is empty. Cells
                                // is one shared list, so cells added after the dto entered ranges
                                // are still seen through that entry.
                                lastDto.Cells.Add(cur);

                                if (!string.IsNullOrEmpty(express))
                                {
                                    // Fields: 0 is the expression, 1 the overbias rate, and 2 the
                                    // factor passed as supper. supper stays 0 when there are only
                                    // two fields.
                                    string[] expressSplit = express.Split(Convert.ToChar(";"));
                                    double supper = 0;
                                    if (expressSplit.Length > 2)
                                    {
                                        supper = Functions.GetStrDouble(expressSplit[2]);
                                    }
                                    string varExpress = expressSplit[0];
                                    if (!string.IsNullOrEmpty(varExpress))
                                    {
                                        lastDto.GBExpress = varExpress;
                                        // One value is requested from the expression with supper
                                        // and the shared parameters, and it replaces the cell text
                                        // only when non-empty.
                                        result = new List<string> { new InequationRandomize().GetDoubleRandom(varExpress, 1, dicVarExpressParam, supper).FirstOrDefault() }.FirstOrDefault();
                                        if (!string.IsNullOrEmpty(result))
                                        {
                                            _cellOper.SetCellString(cur, result);
                                        }
                                        // Limits are set once, from the first cell with an
                                        // expression in each dto; later cells of the same
                                        // assessment only add themselves.
                                        if (lastDto.AssConfigId != judgeCur.AssConfigId)
                                        {
                                            lastDto.AssConfigId = judgeCur.AssConfigId;
                                            double overbiasRate = 0;
                                            double.TryParse(expressSplit[1], out overbiasRate);
                                            lastDto.OverbiasRate = overbiasRate;
                                            List<double> section = new InequationRandomize().GetSectionByExpression(varExpress, dicVarExpressParam, supper);
                                            double doParam = 0;
                                            // expressSplit[2] is read again here without the
                                            // length check above, so entries reaching this point
                                            // need three fields.
                                            if (double.TryParse(expressSplit[2], out doParam))
                                            {
                                                // For a factor above 1, the limits widen the section
                                                // on both sides whatever the sign. For example, [2,
                                                // 10] with factor 1.25 gives 1.6 to 12.5, and [-8,
                                                // -2] with factor 2 gives -16 to -1; the Common
                                                // limits keep the raw section.
                                                lastDto.UpperLimit = section[1] > 0 ? section[1] * doParam : section[1] / doParam;
                                                lastDto.LowLimit = section[0] > 0 ? section[0] / doParam : section[0] * doParam;
                                                lastDto.CommonLowLimit = section[0];
                                                lastDto.CommonUpperLimit = section[1];
                                            }
                                            // A dto is added only here, so one whose expressions
                                            // are all empty never reaches SetCellRang.
                                            ranges.Add(lastDto);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every collected dto is passed together with configRange, unchanged.
            configOper.SetCellRang(ranges,configRange);
        }
    }
}
