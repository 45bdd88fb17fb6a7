/*
 * Scores components by type across two sides of a comparison: a standard model (Src) and a
 * modified model (Mdf), each held in its own AutoScore_SimPBIMInfoBase. The Build and GetStandard
 * methods copy each data set's lookup dictionaries and ratio rules in, then send every component
 * record to the matching side. A derived class must set both side objects in its constructor; the
 * base constructor leaves them null. The derived DoScoreRule fills dicNameToScore, and GetScore
 * then totals it and writes each entry to a log file.
 */
using Autodesk.Revit.DB;
using ProjectAutoScore.AutoScore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace ProjectAutoScore.RvtProject
{
    class AutoScore_GJInfoBase
    {
        /// <summary>
        /// Standard side. It stays null until a derived constructor assigns it, and until then any
        /// Add, Build or GetStandard call throws NullReferenceException.
        /// </summary>
        protected AutoScore_SimPBIMInfoBase simPBIMInfoSrc;
        /// <summary>
        /// Modified side. It is only filled by BuildScoreDataItem, so it stays empty after
        /// GetStandardPBimData alone.
        /// </summary>
        protected AutoScore_SimPBIMInfoBase simPBIMInfoMdf;
        /// <summary>
        /// Ratio of the full score per category name. It is replaced with a copy of the standard
        /// data's DicRatioRule and read by the derived DoScoreRule.
        /// </summary>
        protected Dictionary<string, double> dicRule { get; set; }
        /// <summary>
        /// Score per component main type, filled by DoScoreRule and summed by GetScore.
        /// </summary>
        public Dictionary<string, double> dicNameToScore { set; get; }

        public AutoScore_GJInfoBase()
        {
            simPBIMInfoSrc = null;
            simPBIMInfoMdf = null;
            dicNameToScore = new Dictionary<string, double>();
            dicRule = new Dictionary<string, double>();
        }

        /// <summary>
        /// Routes one component to the standard side when bSrc is true, otherwise to the modified
        /// side. It returns true whatever the side reports.
        /// </summary>
        public bool AddScoreDataItems(PBIMSimGJInfo simGJInfo, bool bSrc)
        {
            if (bSrc)
            {
                simPBIMInfoSrc.AddScoreDataItems(simGJInfo);
            }
            else
            {
                simPBIMInfoMdf.AddScoreDataItems(simGJInfo);
            }
            return true;
        }

        /// <summary>
        /// Loads only the standard data into Src, leaving Mdf empty. This is enough for totals that
        /// read only the standard items, and it always returns true.
        /// </summary>
        public bool GetStandardPBimData(PBIMDataInfo standPBIMInfo)
        {
            simPBIMInfoSrc.DicParmtextNametoIdSrc = standPBIMInfo.DicParmtextNametoId;
            simPBIMInfoSrc.DicComtypeToNameSrc = standPBIMInfo.DicComtypeToName;
            List<PBIMSimGJInfo> simGjInfoList = standPBIMInfo.SimGJInfoArr;
            // Copied, so later changes to dicRule do not alter the standard data's own dictionary.
            dicRule = new Dictionary<string, double>(standPBIMInfo.DicRatioRule);            
            for (int i = 0; i < simGjInfoList.Count; i++)
            {
                PBIMSimGJInfo newSimGJInfo = simGjInfoList[i];
                int iComType = Math.Abs(newSimGJInfo.GJ_ComType);
                int iCurLen = iComType.ToString().Length;
                AddScoreDataItems(newSimGJInfo, true);
            }
            return true;
        }

        /// <summary>
        /// Sets up both sides for a comparison. The standard components must go into Src and the
        /// new ones into Mdf before DoScoreRule runs, because scoring walks the Src items.
        /// </summary>
        public bool BuildScoreDataItem(PBIMDataInfo standPBIMInfo, PBIMDataInfo newPBIMInfo)
        {
            simPBIMInfoSrc.DicParmtextNametoIdSrc = standPBIMInfo.DicParmtextNametoId;
            simPBIMInfoMdf.DicParmtextNametoIdSrc = newPBIMInfo.DicParmtextNametoId;
            simPBIMInfoSrc.DicComtypeToNameSrc = standPBIMInfo.DicComtypeToName;
            simPBIMInfoMdf.DicComtypeToNameSrc = newPBIMInfo.DicComtypeToName;
            List<PBIMSimGJInfo> simGjInfoListSrc = standPBIMInfo.SimGJInfoArr;
            List<PBIMSimGJInfo> simGjInfoListMdf = newPBIMInfo.SimGJInfoArr;
            // The rules are replaced only when the standard data has at least one. Otherwise
            // dicRule keeps its current contents, which is an empty dictionary on a fresh object.
            if (standPBIMInfo.DicRatioRule.Count > 0)
            {
                List<string> lstKeys = dicRule.Keys.ToList();
                for (int i = 1; i < lstKeys.Count;i++)
                {
                    dicRule.Remove(lstKeys[i]);
                }
                dicRule = new Dictionary<string, double>(standPBIMInfo.DicRatioRule);
            }

            for (int i = 0; i < simGjInfoListSrc.Count; i++)
            {
                PBIMSimGJInfo newSimGJInfo = simGjInfoListSrc[i];
                int iComType = Math.Abs(newSimGJInfo.GJ_ComType);
                int iCurLen = iComType.ToString().Length;
                AddScoreDataItems(newSimGJInfo, true);
            }
            for (int i = 0; i < simGjInfoListMdf.Count; i++)
            {
                PBIMSimGJInfo newSimGJInfo = simGjInfoListMdf[i];
                int iComType = Math.Abs(newSimGJInfo.GJ_ComType);
                int iCurLen = iComType.ToString().Length;
                AddScoreDataItems(newSimGJInfo, false);
            }
            return true;
        }

        /// <summary>
        /// The base version does no scoring and returns false. Derived classes override it to fill
        /// dicNameToScore.
        /// </summary>
        public virtual bool DoScoreRule(double dFullScore, XYZ axisTransXYZ, ref CampResultInfo campResultInfo)
        {
            return false;
        }

        /// <summary>
        /// Adds every per-type score to dCurScore without resetting it first, so the caller must
        /// pass 0 to get only this object's total. For example, a start of 0 with entries 12.5 and
        /// 30 gives 42.5. Logging errors are ignored and the method always returns true.
        /// </summary>
        public bool GetScore(ref double dCurScore)
        {
            foreach (var b in dicNameToScore)
            {
                dCurScore += b.Value;
                try
                {
                    WriteLogs("ScoreDetail", b.Key, b.Value.ToString());
                }
                catch (Exception)
                {
                }
            }
            try
            {
                WriteLogs("ScoreDetail", "总共", dCurScore.ToString());
                PmOutPutEnt3d.PMOutPutInterface.OutPutLog(new StringBuilder("总共得分"));
            }
            catch (Exception)
            {
                return true;
            }
            return true;
        }

        //写Log
        public static void WriteLogs(string fileName, string type, string content)
        {
            // Appends only when C:\Temp\<fileName>.txt already exists. The folder is created, but
            // the file never is, so nothing is logged until someone creates it. "ScoreDetail"
            // writes to C:\Temp\ScoreDetail.txt.
            string filePath = "C:\\Temp";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            filePath = filePath +"\\" +fileName + ".txt";
            if(!File.Exists(filePath))
            {
                return;
            }
            if (File.Exists(filePath))
            {
                //文件存在
                StreamWriter writer = new StreamWriter(filePath, true, System.Text.Encoding.Default);
                // Each entry is written as "type : content" followed by a dashed separator line.
                writer.WriteLine(type + " : " + content);
                writer.WriteLine("----------------------------------------");
                writer.Close();
            }
        }

    }
}
