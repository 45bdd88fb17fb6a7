/*
 * Scores a student's submission inside Revit for the linked exam. DoCommand reads exam settings
 * from the ini at ModelExportUI.sProjectIniPath. It saves the active document, copies it next to
 * that ini, and exports the model to newAnswer.pbim by the project or family route, chosen by file
 * extension. It then either records the export unscored or compares it with the teacher answer.
 * Failures write message to the ini's AppInfo section, while completed runs write resultFile,
 * newAnswer, newScore and errInfo. Execute wraps DoCommand with message boxes, and
 * AutoScoreCmpEvent calls DoCommand directly.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.Common.CommonClass;
using ProjectAutoScore.AutoScore;
using ProjectAutoScore.RfaProject;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using Autodesk.Revit.ApplicationServices;
using System.IO;

namespace ProjectAutoScore
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class AutoScoreCmpCommand : IExternalCommand
    {
        #region IExternalCommand 成员
        // 自动评分 按键实体
        public Result Execute(ExternalCommandData commandData,
            ref string message, ElementSet elements)
        {
            UIApplication app = commandData.Application;
            // A failure message is shown first, then the completion notice in every case. Revit
            // always gets Succeeded, so it reports no error of its own.
            if (DoCommand(app, ref message) != Result.Succeeded)
            {
                MessageBox.Show(message, "提示");
            }
            MessageBox.Show("同步模型完成。", "提示");
            return Result.Succeeded;
        }

        // 执行命令
        public Result DoCommand(UIApplication uiApp, ref string message)
        {
            LogClass.GetInstance("").AddLog("执行命令 AutoScoreCmpCommand.DoCommand", false);            
            // An empty path means no exam was linked at startup; OnStartup fills this value from
            // the temporary handoff ini.
            if ("" == ModelExportUI.sProjectIniPath)
            {
                message = "请先关联考试题，再提交答案。";
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                return Result.Failed;
            }

            // 保存文件
            if (null == uiApp.ActiveUIDocument)
            {
                message = "请打开工程或族文件，再提交答案。";
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                return Result.Failed;
            }
            Document curDoc = uiApp.ActiveUIDocument.Document;
            string sSavePath = curDoc.PathName;
            // A never-saved document has an empty PathName and cannot be copied.
            if (0 == sSavePath.Length)
            {
                message = "请先保存Revit文件!";
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                return Result.Failed;
            }

            ModelExportUI.SetCountdownFormShow(false); // 开始提交时，自动关闭倒计时窗口

            // 计算分值
            double dFullScore = 0.0;
            string sScoreInfo = "";
            ModelExportUI.GetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "FullScore", out sScoreInfo);
            // A missing or unparsable FullScore leaves the full score at 0.
            double.TryParse(sScoreInfo, out dFullScore);

            // 计算过程              
            // 先导pbim
            string sAnswerPath = "";
            ModelExportUI.GetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "answerPath", out sAnswerPath);
            // The export goes to newAnswer.pbim in the same folder as the exam ini.
            string sNewAnswer = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ModelExportUI.sProjectIniPath),"newAnswer.pbim");
            string sErrorInfo = "";
            PBimAutoOutPut curOutPut = new PBimAutoOutPut();
            string sPrefix = System.IO.Path.GetFileName(sSavePath);
            // The copy keeps the saved file name with a 1_ prefix, placed in the ini's folder; for
            // example, house.rvt becomes 1_house.rvt.
            string curSavePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ModelExportUI.sProjectIniPath), "1_" + sPrefix);
            string orgSavePath = "";
            try
            {
                orgSavePath = curSavePath;
                // Saving before copying makes the copy hold the current model, and the copy
                // overwrites an earlier one of the same name. Any error here aborts the submission
                // and logs the cause and both paths.
                curDoc.Save();
                System.IO.File.Copy(curDoc.PathName, curSavePath, true);
            }
            catch (Exception ex)
            {
                message = "工程保存出现错误!";
                LogClass.GetInstance("").AddLog("SaveError:" + ex.Message, false);
                LogClass.GetInstance("").AddLog("SavePath:" + orgSavePath, false);
                LogClass.GetInstance("").AddLog("CurPath:" + curDoc.PathName, false);
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                return Result.Failed;
            }
            string sType = "";
            // The type is the text after the last dot, upper-cased below; for example, 1_house.rfa
            // gives rfa, then RFA. Only a path ending in a dot gives an empty type.
            sType = orgSavePath.Substring(orgSavePath.LastIndexOf(".") + 1, orgSavePath.Length - orgSavePath.LastIndexOf(".") - 1);
            if ("" == sType)
            {
                message = "族信息保存出现错误!";
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                return Result.Failed;
            }
            sType = sType.ToUpper();
            bool isRfa = false;
            if ("RFA" == sType)
            {
                isRfa = true;
            }
            // 判断用什么导出来算分
            int iResult = 0;
            // Projects go through the full export and then have project information written into
            // the same pbim. Families go through the family export, whose list output is not used
            // here.
            if (false == isRfa)
            {
                iResult = curOutPut.Execute(uiApp, sNewAnswer, ref sErrorInfo, null);
                // 保存项目信息
                ExportRevitProjectInfo exportRevitProjectInfo = new ExportRevitProjectInfo();
                if (false == exportRevitProjectInfo.DoExport(sNewAnswer, curDoc))
                {
                    message = "项目信息保存失败。";
                    ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                    return Result.Failed;
                }
            }
            else
            {
                List<string> strRFA = null;
                iResult = curOutPut.ExecuteAutoScoreRfa(uiApp, sNewAnswer, ref strRFA);
            }
            // Any nonzero export result stops the command, with sErrorInfo as the message.
            if (0 != iResult)
            {
                message = sErrorInfo;
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "message", message);
                return Result.Failed;
            }
            // 判断是否有答案，没答案，直接返回
            string sHasStandardAnswer = "";
            ModelExportUI.GetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "hasStandardAnswer", out sHasStandardAnswer);
            // Only the exact value 0 skips scoring, in which case the score is written as 0 and
            // errInfo is left empty. A missing key reads as empty and goes on to scoring.
            if ("0" == sHasStandardAnswer)
            {
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "resultFile", curSavePath);
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "newAnswer", sNewAnswer);
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "newScore", "0");
                ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "errInfo", "");
                return Result.Succeeded;
            }

            // 有答案，开始比较
            string sErrInfo = "";
            double dScore = 0;
            try
            {
                AutoScoreRfaCtrl autoScoreRfaCtrl = new AutoScoreRfaCtrl(sAnswerPath, sNewAnswer);
                // The family scorer handles answers it recognises as family exports and receives
                // isRfa. For project answers, a family submission is refused with a zero score and
                // a JSON error result, and a project submission goes to the project scorer.
                if (autoScoreRfaCtrl.IsRfaPBim())
                {
                    autoScoreRfaCtrl.DoCalScore(isRfa,dFullScore, ref dScore, ref sErrInfo);
                }
                else
                {
                    if(true == isRfa)
                    {
                        CampResultInfo campResultInfoExFam = new CampResultInfo();
                        SimCheckPart simCheckPartExFam = new SimCheckPart(ScoreCommonFun.SysJudegment, 100);
                        simCheckPartExFam.score = 0;
                        SimErrInfo simErrInfoExFam = new SimErrInfo();
                        simErrInfoExFam.CampErrorMode = CampErrorMode.eRef_ProjectErr;
                        simErrInfoExFam.ErrInfo = "本题是做工程，不能使用族构件做题。";
                        simCheckPartExFam.errorInfo.Add(simErrInfoExFam);
                        campResultInfoExFam.resultInfo.Add(simCheckPartExFam);
                        sErrInfo = JsonConvert.SerializeObject(campResultInfoExFam);
                        dScore = 0;
                    }
                    else
                    {
                        // 原来的方式，比较项目
                        AutoScoreCtrl AutoScoreCtrl = new AutoScoreCtrl(sAnswerPath, sNewAnswer);
                        AutoScoreCtrl.DoCalScore(dFullScore, ref dScore, ref sErrInfo);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception while scoring becomes a zero score with a one-entry JSON result
                // carrying the exception text, so the results below are still written.
                string sEx = ex.Message;
                LogClass.GetInstance("").AddLog("命令异常 AutoScoreCmpCommand.DoCommand：" + sEx, false);
                CampResultInfo campResultInfo = new CampResultInfo();
                SimCheckPart simCheckPart = new SimCheckPart(ScoreCommonFun.SysJudegment, 100);
                simCheckPart.score = 0;
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eDataBaseErr;
                simErrInfo.ErrInfo = "导出异常：" + sEx;
                simCheckPart.errorInfo.Add(simErrInfo);
                campResultInfo.resultInfo.Add(simCheckPart);
                sErrInfo = JsonConvert.SerializeObject(campResultInfo);
                dScore = 0;
            }
            // These four values are written for every scored run, including refused and failed
            // ones; newScore uses the current culture's default number format.
            ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "resultFile", curSavePath);
            ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "newAnswer", sNewAnswer);
            ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "newScore", dScore.ToString());
            ModelExportUI.SetIniFileValue(ModelExportUI.sProjectIniPath, "AppInfo", "errInfo", sErrInfo);
            LogClass.GetInstance("").AddLog("结束命令 AutoScoreCmpCommand.DoCommand", false);
            return Result.Succeeded;
        }

        #endregion
    }
}
