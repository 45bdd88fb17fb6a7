/*
 * Scores at the intermediate level by splitting component types into two categories: steel bar
 * types, weighted by the "钢筋构件" rule, and all other types, weighted by "结构模型". For each standard
 * item, the modified side works out a score fraction, which is scaled by the category ratio and
 * the full score. It also totals the structural volume and the steel length of the standard items.
 * Either BuildScoreDataItem or GetStandardPBimData must run first so the side objects hold items.
 */
using ProjectAutoScore.AutoScore;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ProjectAutoScore.RvtProject.IntermediateLevel
{
    class IntermediateAutoScore_GJInfo : AutoScore_GJInfoBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public IntermediateAutoScore_GJInfo()
        {
            // Both sides use the intermediate type, so the casts in DoScoreRule succeed.
            simPBIMInfoSrc = new IntermediateAutoScore_SimPBIMInfo();
            simPBIMInfoMdf = new IntermediateAutoScore_SimPBIMInfo();
        }

        /// <summary>
        /// Example: a fraction of 0.8 with ratio 0.2 and a full score of 100 records 16 out of a
        /// maximum of 20. A missing rule key leaves the ratio at 0, so that type scores 0 and is
        /// left out of the result parts. Running this twice on one object throws, because
        /// dicNameToScore.Add finds the keys already present.
        /// </summary>
        public override bool DoScoreRule(double dFullScore, XYZ axisTransXYZ, ref CampResultInfo campResultInfo)
        {
            IntermediateAutoScore_SimPBIMInfo simPBIMInfoCur = simPBIMInfoMdf as IntermediateAutoScore_SimPBIMInfo;
            IntermediateAutoScore_SimPBIMInfo simPBIMInfo = simPBIMInfoSrc as IntermediateAutoScore_SimPBIMInfo;

            // Standard items drive the loop, and each one is passed to the modified side, which
            // scores it.
            for (int k = 0; k < simPBIMInfoSrc.ScoreDataItemListSrc.Count; k++)
            {
                ScoreDataItem dataItem = simPBIMInfoSrc.ScoreDataItemListSrc[k];
                List<SimErrInfo> simErrInfoList = new List<SimErrInfo>();
                double dCurScore = 0.0;
                double dRatio = 0.0;
                ScoreCommonFun.AutoScoreGJType type = ScoreCommonFun.GetAutoScoreGJType(dataItem.MainType);
                if (type == ScoreCommonFun.AutoScoreGJType.eStructSteelType)
                {
                    dCurScore = simPBIMInfoCur.DoScoreRuleStructSteel(dataItem, ref simErrInfoList);
                    dicRule.TryGetValue("钢筋构件",out dRatio);
                }
                else
                {
                    dCurScore = simPBIMInfoCur.DoScoreRuleStruct(dataItem, ref simErrInfoList);
                    dicRule.TryGetValue("结构模型", out dRatio);
                }
                double dTypeScore = dCurScore * dRatio * dFullScore;
                dicNameToScore.Add(dataItem.MainType, dTypeScore);
                // Categories with a ratio of about zero still get a dicNameToScore entry but add
                // no part to the result.
                if (dRatio > 0.00001)
                {
                    SimCheckPart temp = new SimCheckPart(dataItem.MainType, dRatio * dFullScore);
                    temp.score = dTypeScore;
                    temp.errorInfo.AddRange(simErrInfoList);
                    campResultInfo.resultInfo.Add(temp);
                }
            }
            return true;
        }

        /// <summary>
        /// Sums VolumeSum over every standard item that is not a steel bar type.
        /// </summary>
        public bool GetStructVolume(ref double dVolume)
        {
            dVolume = 0.0;
            for (int k = 0; k < simPBIMInfoSrc.ScoreDataItemListSrc.Count; k++)
            {
                ScoreDataItem dataItem = simPBIMInfoSrc.ScoreDataItemListSrc[k];
                if (ScoreCommonFun.GetAutoScoreGJType(dataItem.MainType) != ScoreCommonFun.AutoScoreGJType.eStructSteelType)
                {
                    dVolume += dataItem.VolumeSum;
                }
            }
            return true;
        }

        /// <summary>
        /// Sums LengthSum over the standard items that are steel bar types.
        /// </summary>
        public bool GetSteelLength(ref double dSteelLength)
        {
            dSteelLength = 0.0;
            for (int k = 0; k < simPBIMInfoSrc.ScoreDataItemListSrc.Count; k++)
            {
                ScoreDataItem dataItem = simPBIMInfoSrc.ScoreDataItemListSrc[k];
                if (ScoreCommonFun.GetAutoScoreGJType(dataItem.MainType) == ScoreCommonFun.AutoScoreGJType.eStructSteelType)
                {
                    dSteelLength += dataItem.LengthSum;
                }
            }
            return true;
        }
    }
}
