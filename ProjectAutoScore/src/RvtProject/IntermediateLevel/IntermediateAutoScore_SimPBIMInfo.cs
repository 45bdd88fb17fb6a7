/*
 * Builds and compares per-category score data for intermediate-level models, scoring steel
 * elements and all other elements by different rules. AddScoreDataItems takes each element and
 * reduces its type code to a main type. It then picks or creates a ScoreDataItem of the matching
 * category, and AddScoreDataItem routes to the structural or steel accumulator. DoScoreRuleStruct
 * and DoScoreRuleStructSteel take an item from another instance and compare it with this
 * instance's item of the same main type, returning a weighted sum whose weights total 1.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ImportExport.Data.Data;
using ProjectAutoScore.AutoScore;

namespace ProjectAutoScore.RvtProject.IntermediateLevel
{
    class IntermediateAutoScore_SimPBIMInfo : AutoScore_SimPBIMInfoBase
    {
        /// <summary>
        /// Adds one element to a structural item. The count rises by one, and the first volume and
        /// area parameters found are added to the sums. Its top cover value joins BhcInfoList once,
        /// materials go through AddScoreDataCommon_Mat, and its type name joins SubTypeList once.
        /// Each name lookup uses the dictionary indexer, so a name missing from
        /// DicParmtextNametoIdSrc throws KeyNotFoundException.
        /// </summary>
        protected void AddScoreDataStruct(PBIMSimGJInfo oldSimGJInfo,ScoreDataItem item)
        {
            item.GjNumber = item.GjNumber + 1;
            int iNameIdSrc = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo simGjParmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                int iParmId = simGjParmInfo.ParmNameId;
                if (iNameIdSrc == iParmId)
                {
                    string sVolumeInfo = simGjParmInfo.ParmValue;
                    double dVolume = RevitValueToDouble(sVolumeInfo);
                    item.VolumeSum = item.VolumeSum + dVolume;
                    break;
                }
            }
            iNameIdSrc = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo simGjParmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                int iParmId = simGjParmInfo.ParmNameId;
                if (iNameIdSrc == iParmId)
                {
                    string sVolumeInfo = simGjParmInfo.ParmValue;
                    double dVolume = RevitValueToDouble(sVolumeInfo);
                    item.AreaSum = item.AreaSum + dVolume;
                    break;
                }
            }
            iNameIdSrc = DicParmtextNametoIdSrc["钢筋保护层 - 顶面"];
            foreach (PBIMSimGJParmInfo simGjParmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                int iParmId = simGjParmInfo.ParmNameId;
                if (iNameIdSrc == iParmId)
                {
                    string sBhcInfo = simGjParmInfo.ParmValue;
                    // Keeps BhcInfoList free of duplicates, so two elements with the same cover
                    // add one entry and the later share compares distinct values, not element
                    // counts.
                    if (item.BhcInfoList.Exists(t => t == sBhcInfo))
                        break;
                    item.BhcInfoList.Add(sBhcInfo);
                    break;
                }
            }
            AddScoreDataCommon_Mat(oldSimGJInfo, item);
            string sComtypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => t == sComtypeName))
            {
                item.SubTypeList.Add(sComtypeName);
            }
        }
        /// <summary>
        /// Steel elements add only to the count, the summed total steel length and the type-name
        /// list; volume, area, cover and materials are untouched.
        /// </summary>
        protected void AddScoreDataStructSteel(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            item.GjNumber = item.GjNumber + 1;
            int iNameIdSrc = DicParmtextNametoIdSrc["总钢筋长度"];
            foreach (PBIMSimGJParmInfo simGjParmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                int iParmId = simGjParmInfo.ParmNameId;
                if (iNameIdSrc == iParmId)
                {
                    string sLength = simGjParmInfo.ParmValue;
                    double dLength = RevitValueToDouble(sLength);
                    item.LengthSum = item.LengthSum + dLength;
                    break;
                }
            }
            string sComtypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => t == sComtypeName))
            {
                item.SubTypeList.Add(sComtypeName);
            }
        }
        /// <summary>
        /// Weights are cover 0.3, volume 0.2, area 0.2 and material 0.3. With no counterpart of the
        /// same main type the result is 0 and an eGJInfoMiss error is recorded.
        /// </summary>
        public double DoScoreRuleStruct(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            double dScore = 0;
            ScoreDataItem dataItemMdf = GetScoreDataItem(dataItemSrc.MainType);
            if (dataItemMdf == null)
            {
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                simErrInfo.ErrInfo = string.Format("结构模型没有找到构件");
                simErrInfoArr.Add(simErrInfo);
                return dScore;
            }
            // iMdfBhcCount counts Src covers missing from the other item, so the share is
            // found/total. For example, 4 covers with 1 missing give 3/4 × 0.3 = 0.225. An empty
            // Src list has nothing missing and takes the full share.
            int iSrcBhcCount = dataItemSrc.BhcInfoList.Count;
            int iMdfBhcCount = 0;
            foreach (string sBhc in dataItemSrc.BhcInfoList)
            {
                bool bFind = false;
                foreach (string sMdfBhc in dataItemMdf.BhcInfoList)
                {
                    if (sBhc == sMdfBhc)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    iMdfBhcCount++;
                }
            }
            double dYbccPrecent = iSrcBhcCount == 0 ? 1d : (iSrcBhcCount - iMdfBhcCount) * 1d / iSrcBhcCount;
            dYbccPrecent = dYbccPrecent * 0.3;
            dScore = dScore + dYbccPrecent;

            double dVolSumSrc = dataItemSrc.VolumeSum;
            double dVolSumMdf = dataItemMdf.VolumeSum;

            // Smaller sum over larger, so the ratio is at most 1 whichever side is bigger: volumes
            // 8 and 10 give 0.8 × 0.2 = 0.16.
            double dVolCampPrecent = dVolSumSrc * 1f / dVolSumMdf;
            if (dVolSumSrc > dVolSumMdf)
            {
                dVolCampPrecent = dVolSumMdf * 1f / dVolSumSrc;
            }
            dVolCampPrecent = dVolCampPrecent * 0.2;
            dScore = dScore + dVolCampPrecent;

            double dAreaSumSrc = dataItemSrc.AreaSum;
            double dAreaSumMdf = dataItemMdf.AreaSum;

            // Same smaller-over-larger ratio as volume, weighted 0.2; equal sums, zero included, give 1.
            double dAreaCampPrecent = dAreaSumSrc == dAreaSumMdf ? 1d : dAreaSumSrc * 1f / dAreaSumMdf;
            if (dAreaSumSrc > dAreaSumMdf)
            {
                dAreaCampPrecent = dAreaSumMdf * 1f / dAreaSumSrc;
            }
            dAreaCampPrecent = dAreaCampPrecent * 0.2;
            dScore = dScore + dAreaCampPrecent;

            double dMatCampPrecent = 0.0f;
            // CheckMatInfoList_Precent fills the material share and also receives the error list;
            // the share is weighted 0.3.
            CheckMatInfoList_Precent(dataItemSrc, dataItemMdf, ref simErrInfoArr, ref dMatCampPrecent);
            dMatCampPrecent = dMatCampPrecent * 0.3;
            dScore = dScore + dMatCampPrecent;
            return dScore;
        }

        /// <summary>
        /// Weights are type-name share 0.2, element count 0.4 and total length 0.4; a missing
        /// counterpart returns 0 with an eGJInfoMiss error.
        /// </summary>
        public double DoScoreRuleStructSteel(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            double dScore = 0;
            ScoreDataItem dataItemMdf = GetScoreDataItem(dataItemSrc.MainType);
            if (dataItemMdf == null)
            {
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                simErrInfo.ErrInfo = string.Format("钢筋构件没有找到构件");
                simErrInfoArr.Add(simErrInfo);
                return dScore;
            }
            double dSubTypePrecent = 0.0f;
            CheckSubTypeList_Precent(dataItemSrc, dataItemMdf, ref simErrInfoArr, ref dSubTypePrecent);
            dSubTypePrecent = dSubTypePrecent * 0.2;
            dScore = dScore + dSubTypePrecent;

            int iGjNumSrc = dataItemSrc.GjNumber;
            int iGjNumMdf = dataItemMdf.GjNumber;
            // The 1f factor makes the division floating, so 3 and 4 elements give 0.75 rather than
            // integer 0. The smaller count goes on top: 5 against 4 gives 0.8 × 0.4 = 0.32.
            double dGjCountC = iGjNumSrc * 1f / iGjNumMdf;
            if (iGjNumSrc > iGjNumMdf)
            {
                dGjCountC = iGjNumMdf * 1f / iGjNumSrc;
            }
            dGjCountC = dGjCountC * 0.4;
            dScore = dScore + dGjCountC;

            double dGjLengthSumSrc = dataItemSrc.LengthSum;
            double dGjLengthSumMdf = dataItemMdf.LengthSum;
            // Equal lengths, zero included, score the full 0.4; otherwise smaller over larger as
            // with the count.
            double dGjLengthC = dGjLengthSumSrc == dGjLengthSumMdf ? 1d : dGjLengthSumSrc * 1f / dGjLengthSumMdf;
            if (dGjLengthSumSrc > dGjLengthSumMdf)
            {
                dGjLengthC = dGjLengthSumMdf * 1f / dGjLengthSumSrc;
            }
            dGjLengthC = dGjLengthC * 0.4;
            dScore = dScore + dGjLengthC;
            return dScore;
        }
        /// <summary>
        /// Only the category of strItemName matters here: steel goes to the steel accumulator,
        /// anything else to the structural one.
        /// </summary>
        public override bool AddScoreDataItem(PBIMSimGJInfo simGJInfo, ScoreDataItem item,string strItemName)
        {
            ScoreCommonFun.AutoScoreGJType curGJType = ScoreCommonFun.GetAutoScoreGJType(strItemName);
            if(curGJType == ScoreCommonFun.AutoScoreGJType.eStructSteelType)
            {
                AddScoreDataStructSteel(simGJInfo, item);
            }else
            {
                AddScoreDataStruct(simGJInfo, item);
            }
            return true;
        }
        public override bool AddScoreDataItems(PBIMSimGJInfo simGJInfo)
        {
            int iGJ_ComType = simGJInfo.GJ_ComType;
            string sTemp = Math.Abs(iGJ_ComType).ToString();
            int iBitCount = sTemp.Length;
            // Truncates the type code to a multiple of 10^6: 12345678 / 10^6 = 12.345678, cast to
            // 12, times 10^6 gives 12000000. The int cast drops the fraction toward zero, so
            // -12345678 gives -12000000.
            int iMainComType = (int)(iGJ_ComType / Math.Pow(10, 6)) * (int)Math.Pow(10, 6); ;
            // An element whose main type has no name entry is left out and the method returns
            // false.
            if(DicComtypeToNameSrc.ContainsKey(iMainComType))
            {
                string strGJMainName = GetDicComtypeToName(iMainComType);
                ScoreCommonFun.AutoScoreGJType curGJType = ScoreCommonFun.GetAutoScoreGJType(strGJMainName);
                bool bExitAddType = false;
                // Matches by category only, not by name, and does not stop at the first hit, so
                // the element is added to every existing item of its category. When items are
                // created only here, the list ends with at most one steel and one non-steel item,
                // each named after the first element that started it.
                for (int i = 0; i < ScoreDataItemListSrc.Count; i++)
                {
                    ScoreDataItem item = ScoreDataItemListSrc[i];
                    ScoreCommonFun.AutoScoreGJType checkGJType = ScoreCommonFun.GetAutoScoreGJType(item.MainType);
                    if (checkGJType == ScoreCommonFun.AutoScoreGJType.eStructSteelType)
                    {
                        if(curGJType == ScoreCommonFun.AutoScoreGJType.eStructSteelType)
                        {
                            AddScoreDataItem(simGJInfo, item,strGJMainName);
                            bExitAddType = true;
                        }
                    }
                    else
                    {
                        if (curGJType != ScoreCommonFun.AutoScoreGJType.eStructSteelType)
                        {
                            AddScoreDataItem(simGJInfo, item, strGJMainName);
                            bExitAddType = true;
                        }
                    }                 
                }
                if(bExitAddType == false)
                {
                    // A new item is created only for a non-null name; a null one leaves the
                    // element unrecorded while the method still returns true.
                    if (strGJMainName != null)
                    {
                        ScoreDataItem dataItem = new ScoreDataItem(strGJMainName);
                        AddScoreDataItem(simGJInfo, dataItem, strGJMainName);
                        ScoreDataItemListSrc.Add(dataItem);
                    }
                }
            }else
            {
                return false;
            }
            return true;
        }
    }
}
