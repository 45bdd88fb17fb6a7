/*
 * Gathers per-category totals from simplified model elements, then scores one model against
 * another category by category. AddScoreDataItem sends each element, by its category name, to an
 * AddScoreData method. That method raises the element count on a ScoreDataItem and adds the
 * volume, area, length or riser figures, the point or line strings and the type names read from
 * the element's parameter list. The DoScoreRule methods take the supplied item, fetch this
 * instance's item of the same main type through GetScoreDataItem, and return a weighted score that
 * reaches 1.0 when every part matches (ratio-only rules top out at the ratio itself). Along the
 * way they append SimErrInfo entries for missing categories and mismatched totals. Scoring reads
 * the running sums, so accumulation must be finished on both sides before any DoScoreRule call.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ProjectAutoScore.RvtProject;
using VeldeVo.Optimize.DrawingProcess;
using VeldeVo.Optimize.DrawingProcess.DrawingUtility;
using VeldeVo.Common.CommonClass;

namespace ProjectAutoScore.AutoScore
{
    #region "自动评分"

    /// <summary>
    /// Overrides AddScoreDataItem and adds one DoScoreRule method per category. Every scoring
    /// method reads totals that earlier AddScoreDataItem calls built up on the ScoreDataItem
    /// objects, so the order is always accumulate first, then score.
    /// </summary>
    class AutoScore_SimPBIMInfo : AutoScore_SimPBIMInfoBase
    {
        public AutoScore_SimPBIMInfo()
        {
        }

        //柱
        protected void AddScoreDataPole(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Counts every column passed in, even one missing the parameters below, so GjNumber is
            // the element count that DoScoreRulePole later compares, bucketed.
            item.GjNumber += 1;


            int parmNameId = 0;
            // Resolves the 体积 name to its parameter id through DicParmtextNametoIdSrc. Only the
            // first list entry carrying that id is used because of the break, so a duplicated
            // parameter is not summed twice, and an element without one adds nothing to VolumeSum.
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    // RevitValueToDouble turns the stored text into a number before it is summed.
                    // For example, three columns with volumes 0.5, 0.5 and 1.0 leave VolumeSum at
                    // 2.0.
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }
            // The same id lookup is repeated for PointInfo. Each column's position string is
            // appended in arrival order for AutoCal_PointGJ to compare in DoScoreRulePole.
            parmNameId = DicParmtextNametoIdSrc["PointInfo"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    // The raw string is kept as is, not parsed. A column with no PointInfo entry
                    // adds no list element, so PointInfoList can be shorter than GjNumber.
                    item.PointInfoList.Add(strValue);
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            // Adds each GJ_ComTypeName only once, by exact string comparison, so SubTypeList ends
            // up as the distinct type names in first-seen order. CheckSubTypeList_Precent later
            // compares these lists between the two models.
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }


        //梁
        protected void AddScoreDataGrid(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Beams are counted and summed like columns. The difference is that their position is
            // stored as a lineInfo string rather than a PointInfo string.
            item.GjNumber += 1;

            int parmNameId = 0;
            // Volume is summed from the first 体积 entry only. A beam without it still counts in
            // GjNumber but adds 0 to VolumeSum.
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }
            // Each beam's lineInfo string goes to LineInfoList, which AutoCal_LineGJ compares in
            // DoScoreRuleGrid for the 10% position share.
            parmNameId = DicParmtextNametoIdSrc["lineInfo"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    item.LineInfoList.Add(strValue);
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            // Same distinct type-name rule as for columns. Repeated beam types leave SubTypeList
            // unchanged.
            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //楼板
        protected void AddScoreDataFloor(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Floors keep area and volume but no position string. This is why DoScoreRuleFloor
            // takes no axisTransXYZ and has no geometry share.
            item.GjNumber += 1;

            int parmNameId = 0;
            // The first 面积 entry per floor feeds AreaSum. For example, two slabs of 50 and 30 give
            // AreaSum 80, which DoScoreRuleFloor weights at 0.2.
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }
            // Volume is summed separately from area. DoScoreRuleFloor weights it most heavily, at
            // 0.7 of the floor score.
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }


        //墙
        protected void AddScoreDataWall(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Walls collect volume, area and a lineInfo string. These are the three inputs
            // DoScoreRuleWall scores, alongside the type and material checks.
            item.GjNumber += 1;

            int parmNameId = 0;
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }
            // Wall area is read after volume. The two parameter loops are independent, so either
            // may find nothing without affecting the other.
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }
            // Wall position strings share LineInfoList with beams only by field name; each
            // category has its own ScoreDataItem, so the lists do not mix.
            parmNameId = DicParmtextNametoIdSrc["lineInfo"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    item.LineInfoList.Add(strValue);
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }


        //幕墙
        protected void AddScoreDataCurtain(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Curtain panels gather volume and area. Of these, DoScoreRuleCurtain compares AreaSum
            // of this category as the 0.2 part of its main-panel score.
            item.GjNumber += 1;

            int parmNameId = 0;
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }
            // Area per panel comes from the first 面积 entry. Panels without one add 0 but still
            // raise GjNumber.
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //幕墙竖挺
        protected void AddScoreDataCurtainErection(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Mullions sum volume and length. DoScoreRuleCurtain scores their count and LengthSum
            // as the second, 0.7-weighted half of the curtain wall result.
            item.GjNumber += 1;

            int parmNameId = 0;
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }
            // The first 长度 entry is added to LengthSum. For example, mullions of 3.0 and 3.5 give
            // 6.5, which is compared as a larger-over-smaller ratio.
            parmNameId = DicParmtextNametoIdSrc["长度"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.LengthSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //门
        protected void AddScoreDataDoor(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Doors keep only count, position and type names, with no volume or area.
            // DoScoreRuleDoor weights count 0.7, type 0.2 and position 0.1.
            item.GjNumber += 1;

            int parmNameId = 0;
            // A door's PointInfo string is appended once per door, giving AutoCal_PointGJ one
            // position per element that has the parameter.
            parmNameId = DicParmtextNametoIdSrc["PointInfo"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    item.PointInfoList.Add(strValue);
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }


        //窗
        protected void AddScoreDataWindow(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Windows are gathered exactly like doors, and DoScoreRuleWindow scores them with the
            // same weights.
            item.GjNumber += 1;

            int parmNameId = 0;
            // Only the first PointInfo entry per window is kept; further entries with the same id
            // are ignored by the break.
            parmNameId = DicParmtextNametoIdSrc["PointInfo"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    item.PointInfoList.Add(strValue);
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //楼梯
        protected void AddScoreDataStairs(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Stairs record the type name before reading numbers, unlike most categories. The
            // order does not change the result because each step writes a different field.
            item.GjNumber += 1;

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }

            int parmNameId = 0;
            // Riser counts are read from 实际踢面数 as integers. DoScoreRuleStairs compares TreadSum
            // for 90% of its score.
            parmNameId = DicParmtextNametoIdSrc["实际踢面数"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    int value = 0;
                    // int.TryParse sets value to 0 when the text is not a plain integer, so such a
                    // stair adds nothing to TreadSum. For example, stairs with 18 and 22 give
                    // TreadSum 40.
                    int.TryParse(strValue, out value);
                    item.TreadSum += value;
                    break;
                }
            }
            // 实际踢面高度 is read the same way into StepHeight, which sums across all stairs rather
            // than holding one height.
            parmNameId = DicParmtextNametoIdSrc["实际踢面高度"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    int value = 0;
                    // The value is parsed as an integer with no unit handling, so text with a
                    // decimal point parses as 0 and adds nothing.
                    int.TryParse(strValue, out value);
                    item.StepHeight += value;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);
            //#endif
        }

        //栏杆扶手
        protected void AddScoreDataRailing(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Railings are counted and their type recorded first. Only length is summed, and
            // DoScoreRuleRailing scores on that alone.
            item.GjNumber += 1;

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }

            int parmNameId = 0;
            // The first 长度 entry per railing is added to LengthSum. For example, runs of 4.2 and
            // 2.8 give 7.0.
            parmNameId = DicParmtextNametoIdSrc["长度"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    // Length is read with RevitValueToDouble, as for other lengths.
                    double dValue = RevitValueToDouble(strValue);
                    item.LengthSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);
            //#endif
        }

        //屋顶
        protected void AddScoreDataRoof(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Roofs add area and also put the MatName parameter straight into MatList.
            // DoScoreRuleRoof compares only AreaSum.
            item.GjNumber += 1;

            int parmNameId = 0;
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }

            // Only the first MatName entry per roof is added, and no Exists check is made here, so
            // MatList keeps one entry per roof, repeats included.
            parmNameId = DicParmtextNametoIdSrc["MatName"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    item.MatList.Add(parmInfo.ParmValue);
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //台阶
        protected void AddScoreDataSteps(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Steps add area and volume here, which DoScoreRuleStep scores through AreaSum and
            // VolumeSum.
            item.GjNumber += 1;

            // Steps record the type name before area and volume, the same ordering as stairs and
            // railings.
            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }

            int parmNameId = 0;
            // Area and volume are read by separate loops, each stopping at its first matching id.
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);
            //#endif
        }

        //墙饰条
        protected void AddScoreDataWallStim(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // Wall sweeps sum length only. DoScoreRuleWallStim uses the length ratio as the whole
            // score.
            item.GjNumber += 1;

            int parmNameId = 0;
            // A sweep without a 长度 entry still counts in GjNumber but adds 0 to LengthSum.
            parmNameId = DicParmtextNametoIdSrc["长度"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.LengthSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }


        //内建体量
        protected void AddScoreDataVolume(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // In-place masses gather area and volume, which DoScoreRuleVolume weights equally.
            item.GjNumber += 1;

            int parmNameId = 0;
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //内建模型
        protected void AddScoreDataModel(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            // In-place models gather the same area and volume as masses. DoScoreRuleModel also
            // adds a material share, so the weights differ.
            item.GjNumber += 1;

            int parmNameId = 0;
            parmNameId = DicParmtextNametoIdSrc["面积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.AreaSum += dValue;
                    break;
                }
            }
            parmNameId = DicParmtextNametoIdSrc["体积"];
            foreach (PBIMSimGJParmInfo parmInfo in oldSimGJInfo.SimGJParmInfoList)
            {
                if (parmNameId == parmInfo.ParmNameId)
                {
                    string strValue = parmInfo.ParmValue;
                    double dValue = RevitValueToDouble(strValue);
                    item.VolumeSum += dValue;
                    break;
                }
            }

            //#if ------------------ 公共部分  ------------------
            AddScoreDataCommon_Mat(oldSimGJInfo, item);

            string componentTypeName = oldSimGJInfo.GJ_ComTypeName;
            if (!item.SubTypeList.Exists(t => (t == componentTypeName)))
            {
                item.SubTypeList.Add(componentTypeName);
            }
            //#endif
        }

        //添加构件实例
        public override bool AddScoreDataItem(PBIMSimGJInfo simGJInfo, ScoreDataItem item, string strItemName)
        {
            // Maps the item name to a category through ScoreCommonFun.GetAutoScoreGJType. Any
            // value without a case below falls to default and leaves item unchanged.
            ScoreCommonFun.AutoScoreGJType eType = ScoreCommonFun.GetAutoScoreGJType(strItemName);
            // Each case calls exactly one AddScoreData method. Which totals grow depends entirely
            // on the category chosen here, not on the parameters the element carries.
            switch (eType)
            {
                case ScoreCommonFun.AutoScoreGJType.ePoleType:
                    AddScoreDataPole(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eGridType:
                    AddScoreDataGrid(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eFloorType:
                    AddScoreDataFloor(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eWallType:
                    AddScoreDataWall(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eCurtainType:
                    AddScoreDataCurtain(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eCurtainErectionType:
                    AddScoreDataCurtainErection(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eDoorType:
                    AddScoreDataDoor(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eWindowType:
                    AddScoreDataWindow(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eStairsType:
                    AddScoreDataStairs(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eRailingType:
                    AddScoreDataRailing(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eRoofType:
                    AddScoreDataRoof(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eStepsType:
                    AddScoreDataSteps(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eWallStimType:
                    AddScoreDataWallStim(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eVolumeType:
                    AddScoreDataVolume(simGJInfo, item);
                    break;
                case ScoreCommonFun.AutoScoreGJType.eModelType:
                    AddScoreDataModel(simGJInfo, item);
                    break;
                default:
                    break;
            }

            // Returns true on every path, including unrecognised names, so the result cannot tell
            // a caller whether anything was added.
            return true;
        }

        //评分-柱
        public double DoScoreRulePole(XYZ axisTransXYZ, ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // The column score is built from parts that add up to 1.0: sub-type 0.08, material
            // 0.02, position 0.1 and the volume-gated count 0.8.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            // GetScoreDataItem looks up this instance's item with the supplied MainType. If it is
            // absent, an eGJInfoMiss entry is logged and the score stays 0.
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("柱没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //构件材料10%：材质、构件类型
            //子类型8%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            // CheckSubTypeList_Precent writes a fraction into dScoreElementTemp through ref, which
            // is then scaled to its 8% share. For example, a fraction of 0.5 adds 0.04.
            CheckSubTypeList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.08;
            dScore += dScoreElementTemp;

            //材料2%
            dScoreElementTemp = 0.0;
            // The temporary is reset before reuse so the material fraction starts from 0 rather
            // than the sub-type value.
            CheckMatInfoList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.02;
            dScore += dScoreElementTemp;

            //构件几何信息10%：构件位置
            //几何位置10%
            double dScoreTemp = 0.0;
            AutoCal_PointGJ _autoCalGJInstance = new AutoCal_PointGJ();
            // AutoCal_PointGJ compares the two PointInfoList collections with axisTransXYZ and
            // returns its result through ref. That result is then scaled to 10%; any entries the
            // call adds to simErrInfoArr stay in the list.
            _autoCalGJInstance.DoCal(axisTransXYZ, dataItemSrc.PointInfoList, newDataItem.PointInfoList, ref simErrInfoArr, ref dScoreTemp);
            dScoreTemp = dScoreTemp * 0.1;

            dScore += dScoreTemp;
            //#endif


            //#if ------------------ 手动增加的部分  ------------------

            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            // Divides the smaller total by the larger so that positive totals give a ratio from 0
            // to 1. For example, volumes 8 and 10 give 0.8 in either order.
            double dScoreRateVolume = (volumeSumSrc * 1.0) / volumeSumDst;
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateVolume = (volumeSumDst * 1.0) / volumeSumSrc;
            }
            double dScoreRateVolumeTemp = 0.0;
            // Volume works only as a gate: a ratio below 0.2 forfeits the whole 80% share and logs
            // an eProject_SumErr entry with both totals and the ratio.
            if (dScoreRateVolume < 0.2)
            {
                dScoreRateVolumeTemp = 0.0;
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("柱体积不一致：{0:f} {1:f},分数：{2:f}", volumeSumSrc, volumeSumDst, dScoreRateVolume);
                simErrInfoArr.Add(errInfo);
            }
            else
            {
                //个数
                int valueInt1 = dataItemSrc.GjNumber;
                int valueInt2 = newDataItem.GjNumber;
                // The count ratio uses the same smaller-over-larger rule. The float literal
                // promotes the integer before the division, so 4 and 5 give 0.8 rather than
                // integer 0.
                dScoreRateVolumeTemp = valueInt1 * 1.0f / (double)valueInt2;
                if (valueInt1 > valueInt2)
                {
                    dScoreRateVolumeTemp = valueInt2 * 1.0f / (double)valueInt1;
                }
                if (dScoreRateVolumeTemp < 0.2)
                {
                    dScoreRateVolumeTemp = 0;
                }
                // Bucketed: a ratio of 0.99 or more scores 1.0, 0.5 up to 0.99 scores 0.8, and 0.2
                // up to 0.5 scores 0.4. For example, 4 columns against 5 give 0.8, then 0.8 × 0.8
                // = 0.64.
                if (dScoreRateVolumeTemp >= 0.99)
                {
                    dScoreRateVolumeTemp = 1.0;
                }
                else if (dScoreRateVolumeTemp >= 0.5)
                {
                    dScoreRateVolumeTemp = 0.8;
                }
                else if (dScoreRateVolumeTemp >= 0.2)
                {
                    dScoreRateVolumeTemp = 0.4;
                }
                else
                {
                    dScoreRateVolumeTemp = 0.2;
                }
                // Any bucket below full logs a count mismatch. {0:f} prints the integer counts
                // with two decimals, such as 4.00.
                if (dScoreRateVolumeTemp < 0.99)
                {
                    SimErrInfo errInfo = new SimErrInfo();
                    errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                    errInfo.ErrInfo = String.Format("柱个数不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateVolumeTemp);
                    simErrInfoArr.Add(errInfo);
                }
            }
            // Scales whichever value the gate and buckets left to the 80% share before adding it.
            dScoreRateVolumeTemp = dScoreRateVolumeTemp * 0.8;

            dScore += dScoreRateVolumeTemp;
            //#endif

            return dScore;
        }

        //评分-梁
        public double DoScoreRuleGrid(XYZ axisTransXYZ, ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Beams use the column weights (0.08, 0.02, 0.1 and 0.8) but compare positions as
            // lines rather than points.
            double dScore = 0.0;
            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            // A missing beam item on this instance logs eGJInfoMiss and returns 0 before any part
            // is scored.
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("梁没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //构件材料10%：材质、构件类型
            //子类型8%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            // The sub-type and material fractions are scaled to 8% and 2%, as for columns.
            CheckSubTypeList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.08;
            dScore += dScoreElementTemp;

            //材料2%
            dScoreElementTemp = 0.0;
            CheckMatInfoList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.02;
            dScore += dScoreElementTemp;

            //构件几何信息10%：构件位置
            //几何位置10%
            double dScoreTemp = 0.0;
            AutoCal_LineGJ _autoCalGJInstance = new AutoCal_LineGJ();
            // AutoCal_LineGJ compares LineInfoList on both sides; its result is kept to 10%.
            _autoCalGJInstance.DoCal(axisTransXYZ, dataItemSrc.LineInfoList, newDataItem.LineInfoList, ref simErrInfoArr, ref dScoreTemp);
            dScoreTemp = dScoreTemp * 0.1;

            dScore += dScoreTemp;
            //#endif


            //#if ------------------ 手动增加的部分  ------------------

            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            double dScoreRateVolume = (volumeSumSrc * 1.0) / volumeSumDst;
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateVolume = (volumeSumDst * 1.0) / volumeSumSrc;
            }
            double dScoreRateVolumeTemp = 0.0;
            // Below 0.2 the volume gate forfeits the whole 80% share and logs an eProject_SumErr
            // entry.
            if (dScoreRateVolume < 0.2)
            {
                dScoreRateVolumeTemp = 0.0;
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("梁体积不一致：{0:f} {1:f},分数：{2:f}", volumeSumSrc, volumeSumDst, dScoreRateVolume);
                simErrInfoArr.Add(errInfo);
            }
            else
            {
                //个数
                int valueInt1 = dataItemSrc.GjNumber;
                int valueInt2 = newDataItem.GjNumber;
                dScoreRateVolumeTemp = valueInt1 * 1.0f / (double)valueInt2;
                if (valueInt1 > valueInt2)
                {
                    dScoreRateVolumeTemp = valueInt2 * 1.0f / (double)valueInt1;
                }
                if (dScoreRateVolumeTemp < 0.2)
                {
                    dScoreRateVolumeTemp = 0;
                }
                // The same count buckets as columns apply. For example, 12 beams against 12 score
                // 1.0, which gives the full 0.8 share.
                if (dScoreRateVolumeTemp >= 0.99)
                {
                    dScoreRateVolumeTemp = 1.0;
                }
                else if (dScoreRateVolumeTemp >= 0.5)
                {
                    dScoreRateVolumeTemp = 0.8;
                }
                else if (dScoreRateVolumeTemp >= 0.2)
                {
                    dScoreRateVolumeTemp = 0.4;
                }
                else
                {
                    dScoreRateVolumeTemp = 0.2;
                }

                if (dScoreRateVolumeTemp < 0.99)
                {
                    SimErrInfo errInfo = new SimErrInfo();
                    errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                    errInfo.ErrInfo = String.Format("梁个数不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateVolumeTemp);
                    simErrInfoArr.Add(errInfo);
                }
            }
            dScoreRateVolumeTemp = dScoreRateVolumeTemp * 0.8;
            dScore += dScoreRateVolumeTemp;

            //#endif

            return dScore;
        }

        //评分-楼板
        public double DoScoreRuleFloor(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Floor weights are type 0.08, material 0.02, area 0.2 and volume 0.7, totalling 1.0,
            // with no position part.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("楼板没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //构件材料10%：材质、构件类型
            //子类型8%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            // The type and material shares are computed as for columns; only the later area and
            // volume parts differ.
            CheckSubTypeList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.08;
            dScore += dScoreElementTemp;

            //材料2%
            dScoreElementTemp = 0.0;
            CheckMatInfoList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.02;
            dScore += dScoreElementTemp;
            //#endif


            //#if ------------------ 手动增加的部分  ------------------
            double dScoreRateArea = 0.0;
            double areaSrc = dataItemSrc.AreaSum;
            double areaDst = newDataItem.AreaSum;
            // Area uses the smaller-over-larger rule. For example, areas 80 and 100 give 0.8,
            // which contributes 0.16 after the 0.2 weight.
            dScoreRateArea = (areaSrc * 1.0) / areaDst;
            if (areaSrc > areaDst)
            {
                dScoreRateArea = (areaDst * 1.0) / areaSrc;
            }
            // Unlike the column rule, a ratio under 0.2 is set to 0 without adding any error
            // entry, for both area and volume.
            if (dScoreRateArea < 0.2)
            {
                dScoreRateArea = 0.0;
            }
            dScoreRateArea = dScoreRateArea * 0.2;

            double dScoreRateVolume = 0.0;
            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            dScoreRateVolume = (volumeSumSrc * 1.0) / volumeSumDst;
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateVolume = (volumeSumDst * 1.0) / volumeSumSrc;
            }
            if (dScoreRateVolume < 0.2)
            {
                dScoreRateVolume = 0.0;
            }
            // Volume counts directly through its ratio rather than through count buckets. For
            // example, 0.9 adds 0.63.
            dScoreRateVolume = dScoreRateVolume * 0.7;
            dScore += dScoreRateArea + dScoreRateVolume;
            //#endif

            return dScore;
        }

        //评分-墙
        public double DoScoreRuleWall(XYZ axisTransXYZ, ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Wall weights are type 0.08, material 0.02, position 0.1, area 0.2 and volume 0.6,
            // totalling 1.0.
            double dScore = 0.0;
            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("墙没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //构件材料10%：材质、构件类型
            //子类型8%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            CheckSubTypeList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.08;
            dScore += dScoreElementTemp;

            //材料2%
            dScoreElementTemp = 0.0;
            CheckMatInfoList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.02;
            dScore += dScoreElementTemp;

            //构件几何信息10%：构件位置
            //几何位置10%
            double dScoreTemp = 0.0;
            AutoCal_LineGJ _autoCalGJInstance = new AutoCal_LineGJ();
            // Wall positions are compared through AutoCal_LineGJ using LineInfoList, as for beams.
            _autoCalGJInstance.DoCal(axisTransXYZ, dataItemSrc.LineInfoList, newDataItem.LineInfoList, ref simErrInfoArr, ref dScoreTemp);
            dScoreTemp = dScoreTemp * 0.1;

            dScore += dScoreTemp;
            //#endif


            //#if ------------------ 手动增加的部分  ------------------
            double dScoreRateArea = 0.0;
            double areaSrc = dataItemSrc.AreaSum;
            double areaDst = newDataItem.AreaSum;
            dScoreRateArea = (areaSrc * 1.0) / areaDst;
            if (areaSrc > areaDst)
            {
                dScoreRateArea = (areaDst * 1.0) / areaSrc;
            }
            // An area ratio under 0.2 is cut to 0 with no error entry logged.
            if (dScoreRateArea < 0.2)
            {
                dScoreRateArea = 0.0;
            }
            dScoreRateArea = dScoreRateArea * 0.2;

            double dScoreRateVolume = 0.0;
            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            dScoreRateVolume = (volumeSumSrc * 1.0) / volumeSumDst;
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateVolume = (volumeSumDst * 1.0) / volumeSumSrc;
            }
            if (dScoreRateVolume < 0.2)
            {
                dScoreRateVolume = 0.0;
            }
            // Volume carries 0.6 here, against 0.7 for floors, because the position part takes 0.1
            // of the total.
            dScoreRateVolume = dScoreRateVolume * 0.6;

            dScore += dScoreRateArea + dScoreRateVolume;
            //#endif

            return dScore;
        }

        //评分-幕墙
        public double DoScoreRuleCurtain(AutoScore_SimPBIMInfo simPBIMInfoSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Compares the argument model with this instance by category rather than through a
            // supplied item. The curtain item must exist on both sides, or the score is 0 with one
            // eGJInfoMiss entry.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = simPBIMInfoSrc.GetScoreDataItem(ScoreCommonFun.GetAutoScoreGJType(ScoreCommonFun.AutoScoreGJType.eCurtainType));
            ScoreDataItem dataItemSrc = GetScoreDataItem(ScoreCommonFun.GetAutoScoreGJType(ScoreCommonFun.AutoScoreGJType.eCurtainType));
            if (newDataItem == null || dataItemSrc == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("幕墙没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 主构件 公共部分  ------------------
            //构件材料10%：材质、构件类型
            //子类型8%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            // The check helpers here receive newDataItem first and dataItemSrc second, so the
            // argument model's lists fill the first parameter.
            CheckSubTypeList_Precent(newDataItem, dataItemSrc, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.08;
            dScore += dScoreElementTemp;

            //材料2%
            dScoreElementTemp = 0.0;
            CheckMatInfoList_Precent(newDataItem, dataItemSrc, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.02;
            dScore += dScoreElementTemp;
            //#endif

            //#if ------------------ 主构件 手动增加的部分  ------------------
            double dScoreRateArea = 0.0;
            double areaSrc = dataItemSrc.AreaSum;
            double areaDst = newDataItem.AreaSum;

            // The main-panel part compares only AreaSum. Together with the 0.08 type and 0.02
            // material shares, it makes up 0.3 of the curtain score.
            dScoreRateArea = (areaSrc * 1.0) / areaDst;
            if (areaSrc > areaDst)
            {
                dScoreRateArea = (areaDst * 1.0) / areaSrc;
            }
            if (dScoreRateArea < 0.2)
            {
                dScoreRateArea = 0.0;
            }
            dScoreRateArea = dScoreRateArea * 0.2;
            dScore += dScoreRateArea;
            //#endif

            //留出构件空位
            newDataItem = simPBIMInfoSrc.GetScoreDataItem(ScoreCommonFun.GetAutoScoreGJType(ScoreCommonFun.AutoScoreGJType.eCurtainErectionType));
            dataItemSrc = GetScoreDataItem(ScoreCommonFun.GetAutoScoreGJType(ScoreCommonFun.AutoScoreGJType.eCurtainErectionType));
            // If the argument model has no mullion item, the full 0.7 mullion share is awarded
            // without comparison, so matching panels alone can reach 1.0.
            if (newDataItem == null)
            {
                dScore += 0.7;
                return dScore;
            }
            // If only this instance lacks mullions, the 0.3 already earned is kept, an eGJInfoMiss
            // entry is added, and the mullion share stays 0.
            if (dataItemSrc == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("幕墙竖挺没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 竖挺 公共部分  ------------------
            //构件材料10%：材质、构件类型
            //子类型8%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            dScoreElementTemp = 0.0;
            // The mullion type and material checks carry 8% and 2%, the same weights as the panel
            // checks.
            CheckSubTypeList_Precent(newDataItem, dataItemSrc, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.08;
            dScore += dScoreElementTemp;

            //材料2%
            dScoreElementTemp = 0.0;
            CheckMatInfoList_Precent(newDataItem, dataItemSrc, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.02;
            dScore += dScoreElementTemp;
            //#endif
            //#if ------------------ 竖挺 手动增加的部分  ------------------
            //个数
            int valueInt1 = dataItemSrc.GjNumber;
            int valueInt2 = newDataItem.GjNumber;
            // Mullion count is used as a plain ratio with no buckets. For example, 30 against 40
            // gives 0.75, then × 0.3 = 0.225. No error entry is logged for count or length.
            dScoreElementTemp = valueInt1 * (1.0f / (double)valueInt2);
            if (valueInt1 > valueInt2)
            {
                dScoreElementTemp = valueInt2 * (1.0f / (double)valueInt1);
            }
            if (dScoreElementTemp < 0.2)
            {
                dScoreElementTemp = 0;
            }
            dScoreElementTemp = dScoreElementTemp * 0.3;
            dScore += dScoreElementTemp;

            double lengthSumSrc = dataItemSrc.LengthSum;
            double lengthSumDst = newDataItem.LengthSum;
            // The length ratio takes the last 0.3. For example, 90 against 100 gives 0.27, and a
            // ratio under 0.2 adds nothing.
            double dValueTemp = lengthSumSrc / lengthSumDst;
            if (lengthSumSrc > lengthSumDst)
            {
                dValueTemp = lengthSumDst / lengthSumSrc;
            }
            if (dValueTemp < 0.2)
            {
                dValueTemp = 0;
            }
            dValueTemp = dValueTemp * 0.3;
            dScore += dValueTemp;
            //#endif

            return dScore;
        }

        //评分-门
        public double DoScoreRuleDoor(XYZ axisTransXYZ, ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Door weights are type 0.2, position 0.1 and count 0.7, totalling 1.0, with no
            // material check.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("门没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //构件材料20%：构件类型
            //子类型20%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            // The sub-type fraction carries 20% here, since doors have no material share.
            CheckSubTypeList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.2;
            dScore += dScoreElementTemp;

            //构件几何信息10%：构件位置
            //几何位置10%
            double dScoreTemp = 0.0;
            AutoCal_PointGJ _autoCalGJInstance = new AutoCal_PointGJ();
            // AutoCal_PointGJ compares door positions; its result is scaled to 10%.
            _autoCalGJInstance.DoCal(axisTransXYZ, dataItemSrc.PointInfoList, newDataItem.PointInfoList, ref simErrInfoArr, ref dScoreTemp);
            dScoreTemp = dScoreTemp * 0.1;

            dScore += dScoreTemp;
            //#endif

            //#if ------------------ 手动增加的部分  ------------------
            //个数
            int valueInt1 = dataItemSrc.GjNumber;
            int valueInt2 = newDataItem.GjNumber;
            // The count ratio is used directly with no buckets. For example, 6 doors against 8
            // give 0.75, then 0.525 after the 0.7 weight.
            dScoreElementTemp = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreElementTemp = valueInt2 * 1.0f / (double)valueInt1;
            }
            if (dScoreElementTemp < 0.2)
            {
                dScoreElementTemp = 0;
            }
            // {0:d} prints the integer counts without decimals. An entry is logged whenever the
            // ratio is below 0.99, including when it was zeroed.
            if (dScoreElementTemp < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("门个数不一致：{0:d} {1:d},分数：{2:f}", valueInt1, valueInt2, dScoreElementTemp);
                simErrInfoArr.Add(errInfo);
            }
            dScoreElementTemp = dScoreElementTemp * 0.7;
            dScore += dScoreElementTemp;

            //#endif

            return dScore;
        }

        //评分-窗
        public double DoScoreRuleWindow(XYZ axisTransXYZ, ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Windows are scored with the door weights: type 0.2, position 0.1 and count 0.7.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("窗没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //构件材料20%：构件类型
            //子类型20%(构件类型：门框组合、墙体、面板、窗框组合、玻璃窗扇、玻璃门扇...）
            double dScoreElementTemp = 0.0;
            // The window sub-type fraction is scaled to 20% before it is added.
            CheckSubTypeList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.2;
            dScore += dScoreElementTemp;

            //构件几何信息10%：构件位置
            //几何位置10%
            double dScoreTemp = 0.0;
            AutoCal_PointGJ _autoCalGJInstance = new AutoCal_PointGJ();
            _autoCalGJInstance.DoCal(axisTransXYZ, dataItemSrc.PointInfoList, newDataItem.PointInfoList, ref simErrInfoArr, ref dScoreTemp);
            dScoreTemp = dScoreTemp * 0.1;
            dScore += dScoreTemp;
            //#endif

            //#if ------------------ 手动增加的部分  ------------------
            //个数
            int valueInt1 = dataItemSrc.GjNumber;
            int valueInt2 = newDataItem.GjNumber;
            // The window count ratio is not bucketed. For example, 10 against 10 gives 1.0, which
            // adds the full 0.7.
            dScoreElementTemp = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreElementTemp = valueInt2 * 1.0f / (double)valueInt1;
            }
            if (dScoreElementTemp < 0.2)
            {
                dScoreElementTemp = 0;
            }
            // A mismatch entry is logged below 0.99, showing both counts and the ratio after the
            // 0.2 cut-off.
            if (dScoreElementTemp < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("窗个数不一致：{0:d} {1:d},分数：{2:f}", valueInt1, valueInt2, dScoreElementTemp);
                simErrInfoArr.Add(errInfo);
            }
            dScoreElementTemp = dScoreElementTemp * 0.7;
            dScore += dScoreElementTemp;

            //#endif

            return dScore;
        }

        //评分-楼梯
        public double DoScoreRuleStairs(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Stair weights are material 0.1 and riser count 0.9. StepHeight and SubTypeList are
            // not compared here.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("楼梯没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //材料10%
            double dScoreElementTemp = 0.0;
            // The material fraction carries 10% because stairs have no sub-type or position share.
            CheckMatInfoList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.1;
            dScore += dScoreElementTemp;

            //几何曲线90%：梯面数量
            int valueInt1 = dataItemSrc.TreadSum;
            int valueInt2 = newDataItem.TreadSum;
            double dScoreRateValueInt = 0.0;
            // The riser-count ratio follows the smaller-over-larger rule. For example, 36 against
            // 40 gives 0.9, which adds 0.81 after weighting.
            dScoreRateValueInt = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0f / (double)valueInt1;
            }
            if (dScoreRateValueInt < 0.2)
            {
                dScoreRateValueInt = 0.0;
            }
            // A ratio of 0.99 or more is raised to exactly 1.0, so a near match earns the full
            // 0.9.
            if (dScoreRateValueInt >= 0.99)
            {
                dScoreRateValueInt = 1.0;
            }
            if (dScoreRateValueInt < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("梯面数量不一致：{0:d} {1:d},分数：{2:f}", valueInt1, valueInt2, dScoreRateValueInt);
                simErrInfoArr.Add(errInfo);
            }


            dScore += dScoreRateValueInt * 0.9;
            //#endif

            return dScore;
        }

        //评分-栏杆扶手
        public double DoScoreRuleRailing(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // The railing score is just the length ratio, from 0 to 1, with no type, material or
            // count part.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("栏杆没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //长度
            double valueInt1 = dataItemSrc.LengthSum;
            double valueInt2 = newDataItem.LengthSum;
            double dScoreRateValueInt = 0.0;
            dScoreRateValueInt = valueInt1 * 1.0 / valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0 / valueInt1;
            }
            // A ratio under 0.2 becomes 0. An entry is logged for anything below 0.99, with both
            // lengths and the final ratio.
            if (dScoreRateValueInt < 0.2)
            {
                dScoreRateValueInt = 0.0;
            }
            if (dScoreRateValueInt < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("栏杆长度不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateValueInt);
                simErrInfoArr.Add(errInfo);
            }
            // Assigned rather than added, since length is the only component. For example, 7.0
            // against 8.0 returns 0.875.
            dScore = dScoreRateValueInt;
            //#endif

            return dScore;
        }

        //评分-屋顶
        public double DoScoreRuleRoof(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // The roof score is the raw area ratio, with no 0.2 cut-off and no error entry. For
            // example, 10 against 100 still returns 0.1.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("屋顶没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //面积
            double valueInt1 = dataItemSrc.AreaSum;
            double valueInt2 = newDataItem.AreaSum;
            double dScoreRateValueInt = 0.0;
            // Only AreaSum is compared. The MatList entries gathered in AddScoreDataRoof are not
            // read by this rule.
            dScoreRateValueInt = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0f / (double)valueInt1;
            }
            dScore = dScoreRateValueInt;
            //#endif

            return dScore;
        }

        //评分-台阶
        public double DoScoreRuleStep(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // The step score is half area and half volume, each ratio cut to 0 below 0.2 and
            // logged below 0.99.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("台阶没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //面积
            double valueInt1 = dataItemSrc.AreaSum;
            double valueInt2 = newDataItem.AreaSum;
            double dScoreRateValueInt = 0.0;
            dScoreRateValueInt = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0f / (double)valueInt1;
            }
            // When this instance's area is below 0.0001, the area ratio is set to 1.0 after it was
            // computed, so such a model is not penalised on area.
            if (valueInt2 < 0.0001)
            {
                dScoreRateValueInt = 1.0;
            }
            if (dScoreRateValueInt < 0.2)
            {
                dScoreRateValueInt = 0.0;
            }
            if (dScoreRateValueInt < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("台阶面积不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateValueInt);
                simErrInfoArr.Add(errInfo);
            }
            // The float 0.5f is promoted to double, so this halves the ratio exactly. For example,
            // 0.8 becomes 0.4.
            dScoreRateValueInt = dScoreRateValueInt * 0.5f;

            //体积
            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            double dScoreRateValueIntVolume = 0.0;
            dScoreRateValueIntVolume = volumeSumSrc * 1.0f / volumeSumDst;
            // The same 0.0001 test is applied to this instance's volume, but before the
            // larger-over-smaller step below, so the 1.0 stands only when volumeSumSrc is not
            // larger than volumeSumDst.
            if (volumeSumDst < 0.0001)
            {
                dScoreRateValueIntVolume = 1.0;
            }
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateValueIntVolume = volumeSumDst * 1.0f / volumeSumSrc;
            }
            if (dScoreRateValueIntVolume < 0.2)
            {
                dScoreRateValueIntVolume = 0.0;
            }
            if (dScoreRateValueIntVolume < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("台阶体积不一致：{0:f} {1:f},分数：{2:f}", volumeSumSrc, volumeSumDst, dScoreRateValueIntVolume);
                simErrInfoArr.Add(errInfo);
            }
            // Volume carries the other half. For example, area 0.8 and volume 1.0 give 0.4 + 0.5 =
            // 0.9.
            dScoreRateValueIntVolume = dScoreRateValueIntVolume * 0.5f;
            dScore += dScoreRateValueInt + dScoreRateValueIntVolume;
            //#endif

            return dScore;
        }

        //评分-墙饰条
        public double DoScoreRuleWallStim(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // The wall sweep score is the length ratio alone, cut to 0 below 0.2.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("墙饰条没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            double valueInt1 = dataItemSrc.LengthSum;
            double valueInt2 = newDataItem.LengthSum;
            double dScoreRateValueInt = 0.0;
            // For example, sweeps of 12 against 15 give 0.8, which is below 0.99, so a mismatch
            // entry is also logged.
            dScoreRateValueInt = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0f / (double)valueInt1;
            }
            if (dScoreRateValueInt < 0.2)
            {
                dScoreRateValueInt = 0.0;
            }
            if (dScoreRateValueInt < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("墙饰条长度不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateValueInt);
                simErrInfoArr.Add(errInfo);
            }
            dScore = dScoreRateValueInt;
            //#endif

            return dScore;
        }

        //评分-内建体量
        public double DoScoreRuleVolume(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Mass weights are area 0.5 and volume 0.5, with no type or material part.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("内建体量没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            double valueInt1 = dataItemSrc.AreaSum;
            double valueInt2 = newDataItem.AreaSum;
            double dScoreRateValueInt = 0.0;
            // The area ratio follows the smaller-over-larger rule, is cut to 0 below 0.2, and is
            // logged when below 0.99.
            dScoreRateValueInt = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0f / (double)valueInt1;
            }
            if (dScoreRateValueInt < 0.2)
            {
                dScoreRateValueInt = 0.0;
            }
            if (dScoreRateValueInt < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("内建体量面积不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateValueInt);
                simErrInfoArr.Add(errInfo);
            }
            dScoreRateValueInt = dScoreRateValueInt * 0.5f;
  
            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            double dScoreRateValueIntVolume = 0.0;
            // The volume ratio uses the same rule. For example, 90 against 100 gives 0.9, which
            // adds 0.45 after halving.
            dScoreRateValueIntVolume = volumeSumSrc * 1.0f / volumeSumDst;
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateValueIntVolume = volumeSumDst * 1.0f / volumeSumSrc;
            }
            if (dScoreRateValueIntVolume < 0.2)
            {
                dScoreRateValueIntVolume = 0.0;
            }
            if (dScoreRateValueIntVolume < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("内建体量体积不一致：{0:f} {1:f},分数：{2:f}", volumeSumSrc, volumeSumDst, dScoreRateValueIntVolume);
                simErrInfoArr.Add(errInfo);
            }
            dScoreRateValueIntVolume = dScoreRateValueIntVolume * 0.5f;
            dScore += dScoreRateValueInt + dScoreRateValueIntVolume;
            //#endif

            return dScore;
        }

        //评分-内建模型
        public double DoScoreRuleModel(ScoreDataItem dataItemSrc, ref List<SimErrInfo> simErrInfoArr)
        {
            // Model weights are material 0.1, area 0.4 and volume 0.5, totalling 1.0.
            double dScore = 0.0;

            //留出构件空位
            ScoreDataItem newDataItem = GetScoreDataItem(dataItemSrc.MainType);
            if (newDataItem == null)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                errInfo.ErrInfo = String.Format("内建模型没有找到构件");
                simErrInfoArr.Add(errInfo);

                return dScore;
            }

            //#if ------------------ 公共部分  ------------------
            //材料10%
            double dScoreElementTemp = 0.0;
            // The material fraction is scaled to 10% before the area and volume parts are added.
            CheckMatInfoList_Precent(dataItemSrc, newDataItem, ref simErrInfoArr, ref dScoreElementTemp);
            dScoreElementTemp = dScoreElementTemp * 0.1;
            dScore += dScoreElementTemp;
            //#endif

            //#if ------------------ 手动增加的部分  ------------------
            double valueInt1 = dataItemSrc.AreaSum;
            double valueInt2 = newDataItem.AreaSum;
            double dScoreRateValueInt = 0.0;
            dScoreRateValueInt = valueInt1 * 1.0f / (double)valueInt2;
            if (valueInt1 > valueInt2)
            {
                dScoreRateValueInt = valueInt2 * 1.0f / (double)valueInt1;
            }
            if (dScoreRateValueInt < 0.2)
            {
                dScoreRateValueInt = 0.0;
            }
            if (dScoreRateValueInt < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("内建模型面积不一致：{0:f} {1:f},分数：{2:f}", valueInt1, valueInt2, dScoreRateValueInt);
                simErrInfoArr.Add(errInfo);
            }
            // Area carries 0.4 here, against 0.5 for masses, so that the material share fits. For
            // example, 0.75 adds 0.3.
            dScoreRateValueInt = dScoreRateValueInt * 0.4;

            double volumeSumSrc = dataItemSrc.VolumeSum;
            double volumeSumDst = newDataItem.VolumeSum;
            double dScoreRateValueIntVolume = 0.0;
            dScoreRateValueIntVolume = volumeSumSrc * 1.0f / volumeSumDst;
            if (volumeSumSrc > volumeSumDst)
            {
                dScoreRateValueIntVolume = volumeSumDst * 1.0f / volumeSumSrc;
            }
            if (dScoreRateValueIntVolume < 0.2)
            {
                dScoreRateValueIntVolume = 0.0;
            }
            if (dScoreRateValueIntVolume < 0.99)
            {
                SimErrInfo errInfo = new SimErrInfo();
                errInfo.CampErrorMode = CampErrorMode.eProject_SumErr;
                errInfo.ErrInfo = String.Format("内建模型体积不一致：{0:f} {1:f},分数：{2:f}", volumeSumSrc, volumeSumDst, dScoreRateValueIntVolume);
                simErrInfoArr.Add(errInfo);
            }
            // Volume carries 0.5. For example, a perfect volume match with area 0.75 and material
            // 1.0 gives 0.1 + 0.3 + 0.5 = 0.9.
            dScoreRateValueIntVolume = dScoreRateValueIntVolume * 0.5f;
            dScore += dScoreRateValueInt + dScoreRateValueIntVolume;
            //#endif

            return dScore;
        }
    }
    #endregion
}
