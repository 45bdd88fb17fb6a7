/*
 * Checks that every non-empty answer parameter has exactly the same value in the student's
 * parameter map. The score is 1 when all match. Any mismatch sets it to 0 and logs one error per
 * wrong parameter.
 */
using System;
using System.Collections.Generic;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 项目信息的比较类
    /// </summary>
    class AutoScore_ProjectInfo
    {
        public List<SimErrInfo> SimErrInfoArr { get; set; }

        /// <summary>
        /// 项目信息的比较类
        /// </summary>
        public AutoScore_ProjectInfo()
        {
            SimErrInfoArr = new List<SimErrInfo>();
        }

        /// <summary>
        /// 比较项目信息
        /// </summary>
        /// <param name="projectInfoSrc"></param>
        /// <param name="projectInfoMdf"></param>
        /// <param name="dCurScore"></param>
        /// <returns></returns>
        public bool CampProjectInfo(PBIMProjectInfo projectInfoSrc, PBIMProjectInfo projectInfoMdf,ref double dCurScore)
        {
            dCurScore = 1;
            foreach (var item in projectInfoSrc.parmNameMap)
            {
                // Parameters left empty in the answer are not graded.
                if (item.Value.Length == 0)
                {
                    continue;
                }
                string valMdf = "";
                // A key missing on the student side leaves valMdf null, which never equals a
                // non-empty answer value, so it counts as wrong.
                projectInfoMdf.parmNameMap.TryGetValue(item.Key, out valMdf);
                // Case-sensitive ordinal comparison, so "Abc" and "abc" differ.
                if (valMdf != item.Value)
                {
                    SimErrInfo iSimErrInfo = new SimErrInfo();
                    iSimErrInfo.CampErrorMode = CampErrorMode.eProject_ProjectParmErr;
                    iSimErrInfo.ErrInfo = String.Format("工程属性设置错误，正确答案为：{0}", item.Value);
                    SimErrInfoArr.Add(iSimErrInfo);
                    dCurScore = 0;

                }
            }
            return true;
        }
    }
}
