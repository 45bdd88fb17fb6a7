/*
 * Scores a modified building model against a standard one, component type by component type. The
 * constructor creates both model containers. DoScoreRule walks the standard model's item list and
 * sends each item to the modified model's rule method for its kind. It turns the returned rate
 * into points using the per-type weight in dicRule and the caller's full score. Each result goes
 * into dicNameToScore and, when the type carries weight, into the caller's campResultInfo along
 * with the errors the rule method reported.
 */
using VeldeVo.ImportExport;
using ProjectAutoScore.RvtProject;
using System.Collections.Generic;
namespace ProjectAutoScore.AutoScore
{
    class AutoScore_GJInfo : AutoScore_GJInfoBase
    {
        public AutoScore_GJInfo()
        {
            simPBIMInfoSrc = new AutoScore_SimPBIMInfo();
            simPBIMInfoMdf = new AutoScore_SimPBIMInfo();
        }
        public override bool DoScoreRule(double dFullScore, Autodesk.Revit.DB.XYZ axisTransXYZ, ref CampResultInfo campResultInfo)
        {
            // Both casts rely on the constructor having stored AutoScore_SimPBIMInfo instances;
            // any other type would give null here.
            AutoScore_SimPBIMInfo scorePBIM = simPBIMInfoMdf as AutoScore_SimPBIMInfo;
            AutoScore_SimPBIMInfo standardPbimData = simPBIMInfoSrc as AutoScore_SimPBIMInfo;
            // The loop is driven by the standard model, so component types that exist only in the
            // modified model are never scored.
            for (int l = 0; l < simPBIMInfoSrc.ScoreDataItemListSrc.Count; l++)
            {
                ScoreDataItem srcItem = simPBIMInfoSrc.ScoreDataItemListSrc[l];
                // Each item gets a fresh error list and a zero rate, so a kind that matches no
                // case below scores zero with no errors.
                List<SimErrInfo> errInfoList = new List<SimErrInfo>();
                double dErrRate = 0;
                ScoreCommonFun.AutoScoreGJType gjtype = ScoreCommonFun.GetAutoScoreGJType(srcItem.MainType);
                switch (gjtype)
                {
                    case ScoreCommonFun.AutoScoreGJType.ePoleType:
                        {
                            dErrRate = scorePBIM.DoScoreRulePole(axisTransXYZ, srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eGridType:
                        {
                            dErrRate = scorePBIM.DoScoreRuleGrid(axisTransXYZ, srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eFloorType:
                        {
                            dErrRate = scorePBIM.DoScoreRuleFloor(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eWallType:
                        {
                            dErrRate = scorePBIM.DoScoreRuleWall(axisTransXYZ, srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eCurtainType:
                        {
                            // The curtain rule takes the whole standard model rather than the
                            // single item.
                            dErrRate = scorePBIM.DoScoreRuleCurtain(standardPbimData, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eDoorType:
                        {
                            dErrRate = scorePBIM.DoScoreRuleDoor(axisTransXYZ, srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eWindowType:
                        {
                            dErrRate = scorePBIM.DoScoreRuleWindow(axisTransXYZ, srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eStairsType:
                        {
                            dErrRate = scorePBIM.DoScoreRuleStairs(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eRailingType://增加扶栏
                        {
                            dErrRate = scorePBIM.DoScoreRuleRailing(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eRoofType://增加屋顶
                        {
                            dErrRate = scorePBIM.DoScoreRuleRoof(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eStepsType://增加踢面
                        {
                            dErrRate = scorePBIM.DoScoreRuleStep(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eWallStimType://增加墙面
                        {
                            dErrRate = scorePBIM.DoScoreRuleWallStim(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eVolumeType://增加能量体量
                        {
                            dErrRate = scorePBIM.DoScoreRuleVolume(srcItem, ref errInfoList);
                        }
                        break;
                    case ScoreCommonFun.AutoScoreGJType.eModelType://增加自适应
                        {
                            dErrRate = scorePBIM.DoScoreRuleModel(srcItem, ref errInfoList);
                        }
                        break;
                }
                double dTypeFullRate = 0;
                // TryGetValue leaves dTypeFullRate at zero when the type has no weight, which
                // zeroes the score.
                dicRule.TryGetValue(srcItem.MainType, out dTypeFullRate);
                // Example: rate 0.8, weight 0.25 and full score 100 give 0.8 × 0.25 × 100 = 20
                // points.
                double dCurScore = dErrRate * dTypeFullRate * dFullScore;
                dicNameToScore.Add(srcItem.MainType, dCurScore);
                // Types with a near-zero weight are still stored in dicNameToScore but are left
                // out of the result list; a reported part's maximum is weight × full score.
                if (dTypeFullRate > 0.00001)
                {
                    SimCheckPart partError = new SimCheckPart(srcItem.MainType, dTypeFullRate * dFullScore);
                    partError.score = dCurScore;
                    partError.errorInfo.AddRange(errInfoList);
                    campResultInfo.resultInfo.Add(partError);
                }
            }
            // The result is true on every path; the scores travel through campResultInfo and
            // dicNameToScore.
            return true;
        }
        public bool GetStandardPBimGjType(ref List<ScoreDataItem> dataItemArr)
        {
            // Hands back the same list object the source model holds, not a copy, so changes made
            // by the caller show up in later scoring.
            dataItemArr = simPBIMInfoSrc.ScoreDataItemListSrc;
            return true;
        }
    }
}
