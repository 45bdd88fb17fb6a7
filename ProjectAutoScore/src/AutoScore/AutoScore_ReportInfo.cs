/*
 * Checks that each answer report is matched by some student report whose columns include all of
 * the answer report's columns. The score is 2 when every answer report is matched and 0 otherwise,
 * with one error logged per unmatched answer report.
 */
using System;
using System.Collections.Generic;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 报表自动评分
    /// </summary>
    class AutoScore_ReportInfo
    {
        public List<SimErrInfo> SimErrInfoArr { get; set; }
        /// <summary>
        /// 报表自动评分
        /// </summary>
        public AutoScore_ReportInfo()
        {
            SimErrInfoArr = new List<SimErrInfo>();
        }

        /// <summary>
        /// 比较单独的报表
        /// </summary>
        /// <param name="simReportInfoSrc"></param>
        /// <param name="simReportInfoMdf"></param>
        /// <returns></returns>
        protected bool CampSimReport(PBIMRevitReportInfo.SimReportInfo simReportInfoSrc, 
            PBIMRevitReportInfo.SimReportInfo simReportInfoMdf)
        {
            // A subset test: column order and extra student columns are ignored. Answer [A,B]
            // matches student [B,C,A].
            foreach(var sRepName in simReportInfoSrc.ReportColArr)
            {
                bool bIsFind = false;
                foreach (var sRepNameMr in simReportInfoMdf.ReportColArr)
                {
                    if(sRepName == sRepNameMr)
                    {
                        bIsFind = true;
                        break;
                    }
                }
                if(!bIsFind)
                {
                    // Stops at the first answer column the student report lacks.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 比较报表的设置
        /// </summary>
        /// <param name="reportInfoSrc"></param>
        /// <param name="reportInfoMdf"></param>
        /// <param name="dCurScore"></param>
        /// <returns></returns>
        public bool CampReport(PBIMRevitReportInfo reportInfoSrc, 
            PBIMRevitReportInfo reportInfoMdf, ref double dCurScore)
        {
            // Stays 2 if all answer reports are matched; any miss drops it to 0 regardless of how
            // many others match.
            dCurScore = 2;
            // An answer with no reports gives full marks.
            foreach (var iSimReportInfoSrc in reportInfoSrc.simReportInfoList)
            {
                bool bIsSame = false;
                // An answer report must match at least one student report. If the student
                // has no reports, it fails.
                foreach (var iSimReportInfoMdf in reportInfoMdf.simReportInfoList)
                {
                    if (CampSimReport(iSimReportInfoSrc,iSimReportInfoMdf))
                    {
                        bIsSame = true;
                        break;
                    }
                }
                if(!bIsSame)
                {
                    SimErrInfo iSimErrInfo = new SimErrInfo();
                    iSimErrInfo.CampErrorMode = CampErrorMode.eProject_ReportInfoErr;
                    iSimErrInfo.ErrInfo = String.Format("报表设置不一致，正确答案为：{0},", iSimReportInfoSrc.ToString());
                    SimErrInfoArr.Add(iSimErrInfo);
                    dCurScore = 0;
                }
            }
            return true;
        }
    }
}
