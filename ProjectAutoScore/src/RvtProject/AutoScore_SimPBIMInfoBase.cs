/*
 * Groups one model's components into ScoreDataItem entries, one per main type name, and compares a
 * standard item with a modified one. AddScoreDataItems turns a component's type code into a type
 * name through DicComtypeToNameSrc. It then finds or creates the item with that name and passes
 * the component to the virtual AddScoreDataItem, which derived classes override to fill the item.
 * Both dictionaries are assigned by the owning GJInfo object before components arrive.
 * DicComtypeToNameSrc is not created by the constructor, so it must be set before the first add.
 * The Check helpers give the share of standard sub types or materials that the modified item also
 * has, and log an error when that share is low.
 */
using ProjectAutoScore.AutoScore;
using System;
using System.Collections.Generic;

namespace ProjectAutoScore.RvtProject
{
    class AutoScore_SimPBIMInfoBase
    {
        /// <summary>
        /// Maps a type code, rounded down to a multiple of 1,000,000, to a main type name. It is
        /// null until assigned.
        /// </summary>
        public Dictionary<int, string> DicComtypeToNameSrc { set; get; }
        /// <summary>
        /// Holds at most one item per MainType, because AddScoreDataItems reuses an existing item
        /// before creating one.
        /// </summary>
        public List<ScoreDataItem> ScoreDataItemListSrc { set; get; }
        /// <summary>
        /// Maps parameter names such as "MatName" to the ids used in each component's parameter
        /// list.
        /// </summary>
        public Dictionary<string, int> DicParmtextNametoIdSrc { set; get; }

        public AutoScore_SimPBIMInfoBase()
        {
            DicParmtextNametoIdSrc = new Dictionary<string, int>();
            ScoreDataItemListSrc = new List<ScoreDataItem>();
        }

        protected double RevitValueToDouble(string strRevitValue)
        {
            double dRet = 0.0;
            char[] seperator = { };
            seperator = new char[] { ' ' };
            string[] rvtValueSplit = strRevitValue.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            if (rvtValueSplit.Length > 0)
            {
                dRet = System.Convert.ToDouble(rvtValueSplit[0]);
            }
            return dRet;
        }

        /// <summary>
        /// Adds the component's material names to the item. It does nothing if "MatName" has no id.
        /// Only the first parameter with that id is read: its value is split on "||", and names
        /// already in MatList are skipped, so "C30||HRB400||C30" adds C30 and HRB400 once.
        /// </summary>
        protected void AddScoreDataCommon_Mat(PBIMSimGJInfo oldSimGJInfo, ScoreDataItem item)
        {
            if (DicParmtextNametoIdSrc.ContainsKey("MatName"))
            {
                int iParmNameIdMat = DicParmtextNametoIdSrc["MatName"];
                List<PBIMSimGJParmInfo> simGjParmInfoList = oldSimGJInfo.SimGJParmInfoList;
                foreach (var simGjParmInfoTemp in simGjParmInfoList)
                {
                    int iParmTempNameId = simGjParmInfoTemp.ParmNameId;
                    if (iParmNameIdMat == iParmTempNameId)
                    {
                        string[] matNameArr = simGjParmInfoTemp.ParmValue.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string matNametemp in matNameArr)
                        {
                            if (!item.MatList.Contains(matNametemp))
                            {
                                item.MatList.Add(matNametemp);
                            }
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown code, so callers check ContainsKey first, as
        /// AddScoreDataItems does.
        /// </summary>
        protected string GetDicComtypeToName(int iComType)
        {
            return DicComtypeToNameSrc[iComType];
        }

        /// <summary>
        /// The base version leaves the item unchanged. AddScoreDataItems ignores the return value,
        /// so the item is kept in the list either way.
        /// </summary>
        public virtual bool AddScoreDataItem(PBIMSimGJInfo simGJInfo, ScoreDataItem item, string strItemName)
        {
            return false;
        }

        /// <summary>
        /// Returns the first item whose MainType matches exactly, or null.
        /// </summary>
        protected ScoreDataItem GetScoreDataItem(string sTypeName)
        {
            for (int i = 0; i < ScoreDataItemListSrc.Count; i++)
            {
                ScoreDataItem dataItem = ScoreDataItemListSrc[i];
                if (dataItem.MainType == sTypeName)
                {
                    return dataItem;
                }
            }
            return null;
        }

        /// <summary>
        /// The share is the fraction of source sub types found in the modified item. Extra sub
        /// types on the modified side do not lower it, and a duplicate in the source list is
        /// counted each time. Example: 4 source sub types with 1 missing gives 3/4 = 0.75, which is
        /// then reported.
        /// </summary>
        protected bool CheckSubTypeList_Precent(ScoreDataItem dataItemSrc, ScoreDataItem dataItemMdf, ref List<SimErrInfo> simErrInfoArr, ref double dPrecent)
        {
            int iCount = dataItemSrc.SubTypeList.Count;
            int iCount2 = dataItemMdf.SubTypeList.Count;
            int iErrCount = 0;
            foreach (string subType in dataItemSrc.SubTypeList)
            {
                bool bFind = false;
                foreach (string subTypeCmp in dataItemMdf.SubTypeList)
                {
                    if (subType == subTypeCmp)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    iErrCount++;
                }
            }
            dPrecent = (iCount - iErrCount) * 1.0 / iCount;
            // Because of the 0.99 threshold, one missing entry is reported unless the source has
            // more than 100 entries. For example, 1 missing out of 200 gives 0.995, which is not
            // reported.
            if (dPrecent < 0.99)
            {//约99%
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                simErrInfo.ErrInfo = string.Format("{0:s} 子类型缺失：{1:d} {2:d},分数：{3:f}",
                    dataItemSrc.MainType, iErrCount, iCount, dPrecent);
                simErrInfoArr.Add(simErrInfo);
            }
            return true;
        }

        /// <summary>
        /// Same comparison as the sub type check, but applied to material names.
        /// </summary>
        protected bool CheckMatInfoList_Precent(ScoreDataItem dataItemSrc, ScoreDataItem dataItemMdf, ref List<SimErrInfo> simErrInfoArr, ref double dPrecent)
        {
            int iCount = dataItemSrc.MatList.Count;
            // A standard item with no materials counts as a full match (1.0), and no error is
            // logged.
            if (iCount <= 0)
            {
                dPrecent = 1.0;
                return true;
            }
            int iErrCount = 0;
            foreach (string subType in dataItemSrc.MatList)
            {
                bool bFind = false;
                foreach (string subTypeCmp in dataItemMdf.MatList)
                {
                    if (subType == subTypeCmp)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    iErrCount++;
                }
            }
            dPrecent = (iCount - iErrCount) * 1.0 / iCount;
            if (dPrecent < 0.99)
            {//约99%
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfoMiss;
                simErrInfo.ErrInfo = string.Format("{0:s} 材质缺失：{1:d} {2:d},分数：{3:f}",
                    dataItemSrc.MainType, iErrCount, iCount, dPrecent);
                simErrInfoArr.Add(simErrInfo);
            }
            return true;
        }

        /// <summary>
        /// Files one component under its main type. It returns false, dropping the component, when
        /// the rounded type code has no name.
        /// </summary>
        public virtual bool AddScoreDataItems(PBIMSimGJInfo simGJInfo)
        {
            int iComType = simGJInfo.GJ_ComType;
            int iCurLen = Math.Abs(iComType).ToString().Length;
            // Rounds toward zero to a multiple of 1,000,000. For example, 12345678 becomes
            // 12000000 and -12345678 becomes -12000000.
            int iComTypeTemp = (int)(iComType / Math.Pow(10, 6)) * (int)Math.Pow(10, 6);//6位
            if (DicComtypeToNameSrc.ContainsKey(iComTypeTemp))
            {
                string sTypeName = GetDicComtypeToName(iComTypeTemp);
                bool bFind = false;
                for (int i = 0; i < ScoreDataItemListSrc.Count; i++)
                {
                    ScoreDataItem dataItem = ScoreDataItemListSrc[i];
                    if (dataItem.MainType == sTypeName)
                    {
                        AddScoreDataItem(simGJInfo, dataItem, sTypeName);
                        bFind = true;
                        break;
                    }
                }
                // A code mapped to a null name creates no item, yet the method still returns true.
                if (!bFind && sTypeName != null)
                {
                    // The new item is filled before it is added to the list.
                    ScoreDataItem newDataItem = new ScoreDataItem(sTypeName);
                    AddScoreDataItem(simGJInfo, newDataItem, sTypeName);
                    ScoreDataItemListSrc.Add(newDataItem);
                }
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}
