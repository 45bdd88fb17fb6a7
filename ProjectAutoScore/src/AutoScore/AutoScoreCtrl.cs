/*
 * Loads the answer and student PBIM data from two paths and scores them in two parts. The project
 * part runs only when the answer's ratio rules give it a weight. It sums the raw sub-scores of
 * project info, floors, other items, reports and axes. The component part is scored by
 * AutoScore_GJInfo using the remaining full score and the axis translation. Results from both
 * parts are collected in a CampResultInfo and returned as JSON.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 自动评分控制类
    /// </summary>
    class AutoScoreCtrl
    {
        /// <summary>
        /// Answer-side data; every comparison treats it as the reference.
        /// </summary>
        protected PBIMDataInfo standPBIMInfo=null;
        /// <summary>
        /// Student-side data being graded.
        /// </summary>
        protected PBIMDataInfo newPBIMInfo = null;

        /// <summary>
        /// 自动评分控制类的初始化
        /// </summary>
        /// <param name="sStandPBIMPath"></param>
        /// <param name="sNewPBIMPath"></param>
        public AutoScoreCtrl(String sStandPBIMPath, String sNewPBIMPath)
        {
            standPBIMInfo = new PBIMDataInfo();
            standPBIMInfo.InitDataInfo(sStandPBIMPath);

            newPBIMInfo = new PBIMDataInfo();
            newPBIMInfo.InitDataInfo(sNewPBIMPath);
        }

        /// <summary>
        /// 处理项目的自动评分
        /// </summary>
        /// <param name="dCurScore"></param>
        /// <param name="errInfoList"></param>
        /// <returns></returns>
        protected bool DoCalProjectInfo(ref double dCurScore, ref List<SimErrInfo> errInfoList)
        {
            double dProjectScore = 0;
            AutoScore_ProjectInfo projectInfoScorer = new AutoScore_ProjectInfo();
            projectInfoScorer.CampProjectInfo(standPBIMInfo.ProjectInfo, newPBIMInfo.ProjectInfo, ref dProjectScore);
            errInfoList.AddRange(projectInfoScorer.SimErrInfoArr);

            double dFloorScore = 0;
            AutoScore_Floor floorScorer = new AutoScore_Floor();
            floorScorer.CampFloor(standPBIMInfo.SimFloorInfoArr, newPBIMInfo.SimFloorInfoArr, ref dFloorScore);
            errInfoList.AddRange(floorScorer.SimErrInfoArr);

            double dOtherScore = 0;
            AutoScore_OtherInfo otherInfoScorer = new AutoScore_OtherInfo();
            otherInfoScorer.CampOtherInfo(standPBIMInfo.OtherInfo, newPBIMInfo.OtherInfo, ref dOtherScore);
            errInfoList.AddRange(otherInfoScorer.SimErrInfoArr);

            double dReportScore = 0;
            AutoScore_ReportInfo reportScorer = new AutoScore_ReportInfo();
            reportScorer.CampReport(standPBIMInfo.ReportInfo, newPBIMInfo.ReportInfo, ref dReportScore);
            errInfoList.AddRange(reportScorer.SimErrInfoArr);

            // Each sub-score comes from its scorer: project info 0 or 1, floors 0 or 1, other
            // items 0 to 3, reports 0 or 2. The sum therefore ranges from 0 to 7.
            dCurScore = dProjectScore+ dFloorScore + dOtherScore + dReportScore;
            return true;
        }

        /// <summary>
        /// 处理自动评分
        /// </summary>
        /// <param name="dFullScore"></param>
        /// <param name="dCurScore"></param>
        /// <param name="sJson"></param>
        /// <returns></returns>
        public bool DoCalScore(double dFullScore, ref double dCurScore, ref String sJson)
        {
            dCurScore = 0;
            if (standPBIMInfo == null || newPBIMInfo == null)
            {
                return false;
            }
            // Created outside the branch so that its AxisTransXYZ reaches component scoring even
            // when CampAxisInfo is not run.
            AutoScore_AxisInfo axisCtrl = new AutoScore_AxisInfo();
            double axisScore = 0;
            double dCurProgectScore = 0;
            //获取的参评的判分集合
            standPBIMInfo.DicRatioRule.TryGetValue(ScoreCommonFun.ProjectInfoKeyName, out dCurProgectScore);
            CampResultInfo resultInfo = new CampResultInfo();
            if (dCurProgectScore > 0.0001)
            {
                // Project data is prepared only here, so it is never built when the project part
                // is skipped.
                standPBIMInfo.InitProjectInfo();
                newPBIMInfo.InitProjectInfo();

                List<SimErrInfo> errInfoList = new List<SimErrInfo>();
                //判断其他模块内容
                double dNewScore = 0;
                DoCalProjectInfo(ref dNewScore, ref errInfoList);

                double dAxisScore = 0;
                axisCtrl.CampAxisInfo(standPBIMInfo.axisInfo, newPBIMInfo.axisInfo, ref dAxisScore);
                errInfoList.AddRange(axisCtrl.SimErrInfoArr);
                axisScore = dNewScore + dAxisScore;

                // The part's full mark is the weight times 100, for example 0.1 gives 10. The
                // stored score is the raw sum from above, not scaled.
                SimCheckPart tempCheckPart = new SimCheckPart(ScoreCommonFun.ProjectInfoKeyName, dCurProgectScore * 100);
                tempCheckPart.score = axisScore;
                tempCheckPart.errorInfo.AddRange(errInfoList);
                resultInfo.resultInfo.Add(tempCheckPart);
            }

            AutoScore_GJInfo gjCtrl = new AutoScore_GJInfo();
            gjCtrl.BuildScoreDataItem(standPBIMInfo, newPBIMInfo);
            // Components get what is left of the full score: with dFullScore 100 and weight 0.1,
            // that is 90.
            gjCtrl.DoScoreRule(dFullScore - dCurProgectScore*100.0, axisCtrl.AxisTransXYZ,ref resultInfo);

            double dGJProgect = 0;
            gjCtrl.GetScore(ref dGJProgect);
            // The total is the project raw sum plus the component score reported by gjCtrl.
            dCurScore = axisScore + dGJProgect;
            sJson = JsonConvert.SerializeObject(resultInfo);
            return true;
        }

        
    }
}
