/*
 * Scores how closely two sets of line segments coincide in space. It yields the fraction of
 * matched segments and adds an error entry when that fraction falls below 0.9. DoCal parses each
 * string list into a LineGJGroupInfo of SimLineGJ segments, and only the Mdf set is shifted by the
 * given translation. It then pairs Src segments with unmatched Mdf segments and counts matches
 * across both sets. Counting reads the IsMatch flags that pairing sets, so pairing must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ProjectAutoScore.AutoScore
{
    class AutoCal_LineGJ
    {
        /// <summary>
        /// One segment read from text as two 3D points; IsMatch records whether it has already been
        /// paired with a segment of the other set.
        /// </summary>
        protected class SimLineGJ
        {
            protected XYZ beginPt;
            protected XYZ endPt;

            public bool IsMatch
            {
                get; set;
            }
            public SimLineGJ()
            {
                this.IsMatch = false;
            }

            /// <summary>
            /// Expects "x,y,z;x,y,z"; any other count of ';'-separated parts returns false and the
            /// caller drops the line. A coordinate that fails to parse becomes 0, since TryParse
            /// sets its out value to 0 on failure, so "1,a,2" reads as (1,0,2).
            /// </summary>
            public bool InitData(string sLineInfo)
            {
                string[] sLine = sLineInfo.Split(';');
                if (sLine.Count() != 2)
                    return false;
                for(int i = 0; i<sLine.Length;i++)
                {
                    string[] sPt = sLine[i].Split(',');
                    double dX;
                    double.TryParse(sPt[0],out dX);
                    double dY;
                    double.TryParse(sPt[1], out dY);
                    double dZ;
                    double.TryParse(sPt[2], out dZ);
                    if(i == 0)
                    {
                        beginPt = new XYZ(dX, dY, dZ);
                    }else
                    {
                        endPt = new XYZ(dX, dY, dZ);
                    }
                }
                this.IsMatch = false;
                return true;
            }
            public void DoTranfrom(Transform tranform)
            {
                beginPt = tranform.OfPoint(beginPt);
                endPt = tranform.OfPoint(endPt);
            }
            /// <summary>
            /// Matches in either direction: begin-to-begin and end-to-end, or begin-to-end and
            /// end-to-begin, each within 0.03 in the coordinates' own units. On a match both
            /// segments are flagged, so neither is offered for pairing again.
            /// </summary>
            public bool CheckIsSame(SimLineGJ checkLineGJ)
            {
                if((beginPt.DistanceTo(checkLineGJ.beginPt) < 0.03 && endPt.DistanceTo(checkLineGJ.endPt) < 0.03) ||
                    (endPt.DistanceTo(checkLineGJ.beginPt) < 0.03 && beginPt.DistanceTo(checkLineGJ.endPt) < 0.03))
                {
                    this.IsMatch = true;
                    checkLineGJ.IsMatch = true;
                    return true;
                }
                return false;
            }

        }
        protected class LineGJGroupInfo
        {
            protected List<SimLineGJ> lineGJList = new List<SimLineGJ>();
            public LineGJGroupInfo()
            {
            }
            /// <summary>
            /// Appends to lineGJList rather than replacing it, so an instance loads one set once. A
            /// null tranVer leaves points as parsed; otherwise every kept segment is moved by the
            /// same translation.
            /// </summary>
            public bool DoInitData(XYZ tranVer, List<string> pointGJInfo)
            {
                foreach(string sLineInfo in pointGJInfo)
                {
                    SimLineGJ simLine = new SimLineGJ();
                    if(simLine.InitData(sLineInfo))
                    {
                        lineGJList.Add(simLine);
                    }
                }
                if (tranVer == null)
                    return true;
                Transform transForm = Transform.CreateTranslation(tranVer);
                foreach (SimLineGJ simLine in lineGJList)
                {
                    simLine.DoTranfrom(transForm);
                }
                return true;
            }
            /// <summary>
            /// Greedy first-match pairing: each segment here stops at the first still-unmatched
            /// segment of the other group that CheckIsSame accepts, and skipping flagged ones keeps
            /// any segment from being claimed twice. When several candidates lie within tolerance,
            /// list order decides which one pairs.
            /// </summary>
            public bool CampGJPos(LineGJGroupInfo checkGJGroupInfo)
            {
                foreach(SimLineGJ simLine in lineGJList)
                {
                    foreach(SimLineGJ checkSimLine in checkGJGroupInfo.lineGJList)
                    {
                        if (checkSimLine.IsMatch == true)
                            continue;
                        if (simLine.CheckIsSame(checkSimLine) == true)
                            break;
                    }
                }
                return true;
            }
            /// <summary>
            /// Adds to the caller's running totals rather than resetting them, so DoCal can sum
            /// both groups into one pair of counters.
            /// </summary>
            public bool GetGJ_MathchCount(ref int iMatchCount,ref int iGJCount)
            {
                foreach (SimLineGJ simLine in lineGJList)
                {
                    iGJCount = iGJCount + 1;
                    if (simLine.IsMatch == true)
                    {
                        iMatchCount = iMatchCount + 1;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Created once per instance and filled by DoCal, so each comparison needs a fresh
        /// AutoCal_LineGJ; a second DoCal would stack new lines onto the old ones with their match
        /// flags kept.
        /// </summary>
        protected LineGJGroupInfo gjGroupInfoSrc = new LineGJGroupInfo();
        protected LineGJGroupInfo gjGroupInfoMdf = new LineGJGroupInfo();
        public AutoCal_LineGJ()
        {
        }
        public bool DoCal(XYZ tranVer, List<string> pointGJSrc, List<string> pointGJMdf, ref List<SimErrInfo> simErrInfoArr, ref double dPrecent)
        {
            int iMatchCount = 0;
            int iGJCount = 0;
            // Src lines are taken as given; only the Mdf set is moved by tranVer into the Src
            // frame.
            if(!gjGroupInfoSrc.DoInitData(null,pointGJSrc))
            {
                dPrecent = 0;
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = "教师答案，定位信息提取错误。";
                simErrInfoArr.Add(simErrInfo);

                return false;
            }
            if (!gjGroupInfoMdf.DoInitData(tranVer, pointGJMdf))
            {
                dPrecent = 0;
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = "学生工程，定位信息提取错误。";
                simErrInfoArr.Add(simErrInfo);
                return false;
            }
            if (!gjGroupInfoSrc.CampGJPos(gjGroupInfoMdf))
                return false;

            iMatchCount = 0;
            iGJCount = 0;
            gjGroupInfoSrc.GetGJ_MathchCount(ref iMatchCount,ref iGJCount);
            gjGroupInfoMdf.GetGJ_MathchCount(ref iMatchCount, ref iGJCount);
            // Both groups count their matched lines, so each pair adds 2. With 10 Src and 10 Mdf
            // lines and 9 pairs, 18/20 = 0.9 passes; 8 pairs give 16/20 = 0.8 and add the error.
            // Unpaired extras in either set lower the share.
            dPrecent = iMatchCount * 1.0 / iGJCount;
            // Falling below 0.9 records an error but still returns true; the caller reads the
            // outcome from dPrecent and simErrInfoArr.
            if(dPrecent < 0.9)
            {
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = string.Format("学生工程，构件定位匹配不上错误。{0:d} {1:d},分数：{2:f}", iMatchCount,iGJCount,dPrecent);
                simErrInfoArr.Add(simErrInfo);
            }
            return true;
        }
    }
}
