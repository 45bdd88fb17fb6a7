/*
 * Loads a standard data set and a new one from two paths, then scores the new set against the
 * standard. Each DoCalScore call builds a fresh IntermediateAutoScore_GJInfo and fills its
 * standard and modified sides. It then runs the score rule, totals the per-type scores and returns
 * the detailed result as JSON.
 */
using ProjectAutoScore.AutoScore;

namespace ProjectAutoScore.RvtProject.IntermediateLevel
{
    class IntermediateAutoScoreCtrl
    {
        protected IntermediateDataInfo standPBIMInfo;
        protected IntermediateDataInfo newPBIMInfo;

        /// <summary>
        /// Both data sets are read here, once, and reused by every DoCalScore call.
        /// </summary>
        public IntermediateAutoScoreCtrl(string sStandPBIMPath, string sNewPBIMPath)
        {
            standPBIMInfo = new IntermediateDataInfo();
            standPBIMInfo.InitDataInfo(sStandPBIMPath);
            newPBIMInfo = new IntermediateDataInfo();
            newPBIMInfo.InitDataInfo(sNewPBIMPath);
        }

        public bool DoCalScore(double dFullScore, ref double dCurScore, ref string sJson)
        {
            dCurScore = 0.0;
            if (standPBIMInfo == null || newPBIMInfo == null)
            {
                return false;
            }
     
            // A new scoring object is made on each call, because DoScoreRule adds to
            // dicNameToScore and would throw on a second run over the same types.
            IntermediateAutoScore_GJInfo m_GJInfo = new IntermediateAutoScore_GJInfo();
            m_GJInfo.BuildScoreDataItem(standPBIMInfo, newPBIMInfo);

            CampResultInfo campResultInfo = new CampResultInfo();

            // The axis transform is null because the intermediate rule does not use it.
            m_GJInfo.DoScoreRule(dFullScore, null, ref campResultInfo);
            double dCurTempScore = 0.0;
            // The running total starts at 0 because GetScore adds to the value passed in.
            m_GJInfo.GetScore(ref dCurTempScore);
            dCurScore = dCurTempScore;
            sJson = Newtonsoft.Json.JsonConvert.SerializeObject(campResultInfo);
            return true;
        }
    }
}
