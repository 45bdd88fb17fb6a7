/*
 * Scores a family model against a standard family on three parts: materials, total volume and
 * total area. BuildScoreDataItem must run first, since it loads from their paths both data sets
 * that GetScore reads. Each part yields a rate already multiplied by its weight from the standard
 * data's DicRule. GetScore reports each part as a SimCheckPart with its errors, adds the three
 * rates times the full score into dCurScore, and serializes the parts to JSON.
 */
using ProjectAutoScore.RfaProject;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace ProjectAutoScore.AutoScore
{
    class AutoScore_RfaInfo
    {
        public PBIMSimRfaInfo ScoreRfaDataSrc { get; set; }
        public PBIMSimRfaInfo ScoreRfaDataModify { get; set; }
        public AutoScore_RfaInfo()
        {
        }
        public bool BuildScoreDataItem(string strStandPBIMPath, string strNewPBIMPath)
        {
            ScoreRfaDataSrc = new PBIMSimRfaInfo();
            ScoreRfaDataSrc.InitDataInfo(strStandPBIMPath);
            ScoreRfaDataModify = new PBIMSimRfaInfo();
            ScoreRfaDataModify.InitDataInfo(strNewPBIMPath);
            return true;
        }
        public bool GetScore(double dFullScore, ref double dCurScore, ref string sJson)
        {
            CampResultInfo conRfaResultInfo = new CampResultInfo();
            List<SimErrInfo> errInfoList = new List<SimErrInfo>();
            // The material rate is all or nothing: it starts at the full material weight and drops
            // to zero on any mismatch.
            double dFullMatRate = ScoreRfaDataSrc.DicRule["材质"];
            double dAppMatRate = dFullMatRate;
            // The two lists must first have equal counts, and then each standard material must
            // appear in the modified list. Example: {A, B} against {A, C} has equal counts, but B
            // is missing, so the rate becomes zero.
            if (ScoreRfaDataSrc.SimRfaMaterialList.Count == ScoreRfaDataModify.SimRfaMaterialList.Count)
            {
                for (int i = 0; i < ScoreRfaDataSrc.SimRfaMaterialList.Count; i++)
                {
                    string strMatName = ScoreRfaDataSrc.SimRfaMaterialList[i];
                    if (!ScoreRfaDataModify.SimRfaMaterialList.Contains(strMatName))
                    {
                        dAppMatRate = 0;
                        SimErrInfo errInfo3 = new SimErrInfo();
                        errInfo3.CampErrorMode = CampErrorMode.eFamily_TextureErr;
                        errInfo3.ErrInfo = "材质：" + strMatName + " 缺少";
                        errInfoList.Add(errInfo3);
                    }
                }
            }
            else
            {
                // error 
                dAppMatRate = 0;
                SimErrInfo errInfo2 = new SimErrInfo();
                errInfo2.CampErrorMode = CampErrorMode.eFamily_TextureErr;
                errInfo2.ErrInfo = "没有设置材质";
                errInfoList.Add(errInfo2);
            }
            SimCheckPart partError = new SimCheckPart("材质", dFullMatRate * dFullScore);
            partError.score = dAppMatRate * dFullScore;
            partError.errorInfo.AddRange(errInfoList);
            conRfaResultInfo.resultInfo.Add(partError);
            // AddRange copies the errors into the part, so the list can be cleared and reused for
            // the next part.
            errInfoList.Clear();
            double dFullVolume = ScoreRfaDataSrc.VolumeSum;
            double dTestVolume = ScoreRfaDataModify.VolumeSum;
            // The rate is the smaller volume over the larger: 8 against 10 gives 0.8, and 12.5
            // against 10 gives 10 / 12.5 = 0.8.
            double dAppVolumeRate = dTestVolume * 1 / dFullVolume;
            if (dTestVolume > dFullVolume)
            {
                dAppVolumeRate = dFullVolume / dTestVolume;
            }
            // When either volume is zero or negative, the division above may give infinity or NaN,
            // so the rate is decided here instead: 1 if both values are equal, else 0.
            if (dFullVolume <= 0 || dTestVolume <= 0)
            {
                if (dFullVolume == dTestVolume)
                {
                    dAppVolumeRate = 1;
                }
                else
                {
                    dAppVolumeRate = 0;
                }
            }
            // Rates of 0.99 or more count as a full match, and rates below 0.2 count as zero; any
            // rate under 0.99 also logs an error showing both volumes.
            if (dAppVolumeRate >= 0.99)
            {
                dAppVolumeRate = 1;
            }
            else
            {
                if (dAppVolumeRate < 0.2)
                {
                    dAppVolumeRate = 0;
                }
                SimErrInfo errInfo4 = new SimErrInfo();
                errInfo4.CampErrorMode = CampErrorMode.eFamily_VolumeErr;
                errInfo4.ErrInfo = string.Format("族构件体积不一致：{0:f} {1:f}", dFullVolume, dTestVolume);
                errInfoList.Add(errInfo4);
            }
            double dVolumeRate = ScoreRfaDataSrc.DicRule["体积"];
            // Example: a rate of 0.8 and a volume weight of 0.45 give 0.36, so with a full score
            // of 100 the part scores 36 out of 45.
            dAppVolumeRate *= dVolumeRate;
            SimCheckPart partErrorVolume = new SimCheckPart("体积", dVolumeRate * dFullScore);
            partErrorVolume.score = dAppVolumeRate * dFullScore;
            partErrorVolume.errorInfo.AddRange(errInfoList);
            conRfaResultInfo.resultInfo.Add(partErrorVolume);
            errInfoList.Clear();
            double dFullAreaSum = ScoreRfaDataSrc.AreaSum;
            double dTestAreaSum = ScoreRfaDataModify.AreaSum;
            // Area uses the same smaller-over-larger ratio, zero handling and 0.99 / 0.2
            // thresholds as volume.
            double dAppAreaSumRate = dTestAreaSum * 1 / dFullAreaSum;
            if (dTestAreaSum > dFullAreaSum)
            {
                dAppAreaSumRate = dFullAreaSum / dTestAreaSum;
            }
            if (dFullAreaSum <= 0 || dTestAreaSum <= 0)
            {
                if (dFullAreaSum == dTestAreaSum)
                {
                    dAppAreaSumRate = 1;
                }
                else
                {
                    dAppAreaSumRate = 0;
                }
            }
            if (dAppAreaSumRate >= 0.99)
            {
                dAppAreaSumRate = 1;
            }
            else
            {
                if (dAppAreaSumRate < 0.2)
                {
                    dAppAreaSumRate = 0;
                }
                SimErrInfo errInfoArea = new SimErrInfo();
                errInfoArea.CampErrorMode = CampErrorMode.eFamily_VolumeErr;
                errInfoArea.ErrInfo = string.Format("族构件面积不一致：{0:f} {1:f}", dFullAreaSum, dTestAreaSum);
                errInfoList.Add(errInfoArea);
            }
            double dAreaRate = ScoreRfaDataSrc.DicRule["面积"];
            dAppAreaSumRate *= dAreaRate;
            SimCheckPart partErrorArea = new SimCheckPart("面积", dAreaRate * dFullScore);
            partErrorArea.score = dAppAreaSumRate * dFullScore;
            partErrorArea.errorInfo.AddRange(errInfoList);
            conRfaResultInfo.resultInfo.Add(partErrorArea);
            // The weights are already folded into all three rates, so weights summing to 1 with
            // perfect matches give exactly the full score.
            dCurScore = (dAppMatRate + dAppVolumeRate + dAppAreaSumRate) * dFullScore;
            sJson = JsonConvert.SerializeObject(conRfaResultInfo);
            return true;
        }
    }
}
