/*
 * Scores how well the student's linear members line up with the teacher's answer. Each input
 * string holds two endpoints. DoCal loads the teacher list unchanged and the student list shifted
 * by tranVer into two LineGJGroupInfo fields, pairs them through CampGJPos, and counts the matched
 * members of both groups with GetGJ_MathchCount. The IsMatch flag on each SimLineGJ is the shared
 * state: CheckIsSame sets it on both sides of a pair, the pairing loop reads it to skip student
 * members already taken, and the count reads it last, so the calls must run in that order.
 */
using Autodesk.Revit.DB;
using ProjectAutoScore.AutoScore;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.Common.RevitClass;

namespace ProjectAutoScore.AutoScore
{
    class AutoCal_LineGJ
    {
        #region Overrides 比较分值

        /// <summary>
        /// DoInitData fills both groups and nothing clears them, so a second DoCal on the same
        /// instance also compares the members loaded by the first call.
        /// </summary>
        protected LineGJGroupInfo gjGroupInfoSrc = new LineGJGroupInfo(); // 记录老师构件信息
        protected LineGJGroupInfo gjGroupInfoMdf = new LineGJGroupInfo(); // 计入学生构价信息

        public AutoCal_LineGJ()
        {
        }
        /// <summary>
        /// 进行分数比较
        /// </summary>
        /// <param name="tranVer">学生构件的平移向量</param>
        /// <param name="pointGJSrc">标准答案构件信息</param>
        /// <param name="pointGJMdf">学生构件信息</param>
        /// <param name="simErrInfoArr">比较结果</param>
        /// <param name="dPrecent">比较结果匹配百分比</param>
        /// <returns> 成功 ture,失败 false </returns>
        public bool DoCal(
            XYZ tranVer,
            List<string> pointGJSrc, List<string> pointGJMdf,
            ref List<SimErrInfo> simErrInfoArr
            , ref double dPrecent)
        {
            // 数据存储
            if (false == gjGroupInfoSrc.DoInitData(null, pointGJSrc))
            {
                // When loading fails, the percentage is zeroed and one error entry is added before
                // returning false; the student branch below does the same with its own text.
                dPrecent = 0;
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = "教师答案，定位信息提取错误。";
                simErrInfoArr.Add(simErrInfo);
                return false;
            }
            // 数据存储
            if (false == gjGroupInfoMdf.DoInitData(tranVer, pointGJMdf))
            {
                dPrecent = 0;
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = "学生工程，定位信息提取错误。";
                simErrInfoArr.Add(simErrInfo);
                return false;
            }

            // Pairing runs from the teacher side, and each teacher member takes at most one
            // student member; CampGJPos as shown returns true on every path.
            if (false == gjGroupInfoSrc.CampGJPos(gjGroupInfoMdf))
            {
                return false;
            }

            // 统计分数
            int iGJCount = 0;
            int iMatchCount = 0;
            // Both calls add into the same two counters, so the total covers teacher and student
            // members alike and each matched pair counts twice. Example: 4 teacher lines, 5
            // student lines and 4 pairs give 8 matched of 9, so dPrecent is about 0.889.
            gjGroupInfoSrc.GetGJ_MathchCount(ref iMatchCount, ref iGJCount);
            gjGroupInfoMdf.GetGJ_MathchCount(ref iMatchCount, ref iGJCount);

            // 统计评分
            if (0 >= iGJCount)
            {
                dPrecent = 1.0;
                return true;
            }
            dPrecent = (iMatchCount * 1.0) / iGJCount;
            // Below 90 percent, an error entry records the counts and the ratio; the 8 of 9 case
            // above lands here. The method still returns true, and dPrecent keeps the ratio.
            if (dPrecent < 0.9)
            {
                // 添加错误日志
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = string.Format("学生工程，构件定位匹配不上错误。{0:d} {1:d},分数：{2:f}", iMatchCount, iGJCount, dPrecent);
                simErrInfoArr.Add(simErrInfo);
            }

            return true;
        }

        #endregion

        #region class LineGJ

        /// <summary>
        /// One linear member, stored as two endpoints plus the flag that marks it as already
        /// paired.
        /// </summary>
        protected class SimLineGJ
        {
            public Boolean IsMatch { get; set; }
            protected XYZ beginPt;
            protected XYZ endPt;

            public SimLineGJ()
            {
                IsMatch = false;
            }

            /// <summary>
            /// 信息初始化
            /// </summary>
            /// <param name="sLineInfo"></param>
            /// <returns></returns>
            public bool InitData(string sLineInfo)
            {
                // The expected form is two comma-separated triples joined by ';'. Any other number
                // of ';' parts makes the entry invalid, and DoInitData then skips it.
                string[] strGJ = sLineInfo.Split(';');
                if (strGJ.Count() != 2)
                {
                    // 数据格式不对
                    return false;
                }

                for (int i = 0; i < strGJ.Length; i++)
                {
                    string[] tmp = strGJ[i].Split(',');
                    double x = 0;
                    double y = 0;
                    double z = 0;
                    // A coordinate that fails to parse becomes 0; the entry is still accepted.
                    double.TryParse(tmp[0], out x);
                    double.TryParse(tmp[1], out y);
                    double.TryParse(tmp[2], out z);
                    // The first triple becomes the start point and the second the end point.
                    if(0 == i)
                    {
                        beginPt = new XYZ(x,y,z);
                    }
                    else
                    {
                        endPt = new XYZ(x, y, z);
                    }
                }
                IsMatch = false;
                return true;
            }

            /// <summary>
            /// 变换
            /// </summary>
            /// <param name="tranform"></param>
            public void DoTranfrom(Transform tranform)
            {
                // Both endpoints move by the same transform, so a translation keeps the direction
                // and length of the line.
                beginPt = tranform.OfPoint(beginPt);
                endPt = tranform.OfPoint(endPt);
            }

            /// <summary>
            /// 比较函数
            /// </summary>
            /// <param name="checkLineGJ"></param>
            /// <returns></returns>
            public bool CheckIsSame(SimLineGJ checkLineGJ)
            {
                // Two lines match when both endpoints lie strictly closer than 0.03 to the other
                // line's endpoints, in either order, so a line drawn from the opposite end still
                // counts. The distance is in the units of the parsed coordinates. On a match, both
                // lines are flagged.
                if (((beginPt.DistanceTo(checkLineGJ.beginPt) < 0.03) && (endPt.DistanceTo(checkLineGJ.endPt) < 0.03))
                    || ((endPt.DistanceTo(checkLineGJ.beginPt) < 0.03) && (beginPt.DistanceTo(checkLineGJ.endPt) < 0.03)))
                {
                    IsMatch = true;
                    checkLineGJ.IsMatch = true;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Holds one side's members and runs the load, pairing and counting steps over them.
        /// </summary>
        protected class LineGJGroupInfo
        {
            /// <summary>
            /// 构件信息
            /// </summary>
            protected List<SimLineGJ> lineGJList = new List<SimLineGJ>();
            public LineGJGroupInfo()
            {
            }

            public bool DoInitData(XYZ tranVer, List<string> pointGJInfo)
            {
                // Entries that fail to parse are dropped without an error, so they count neither
                // as members nor as misses.
                foreach (string curPointGJ in pointGJInfo)
                {
                    SimLineGJ pointGJ = new SimLineGJ();                    
                    if (false == pointGJ.InitData(curPointGJ))
                    {
                        continue;
                    }
                    lineGJList.Add(pointGJ);
                }
                // Null means no shift; the teacher list is loaded this way.
                if (null == tranVer)
                {
                    return true;
                }
                // After parsing, a translation by tranVer is applied to every loaded member.
                Transform tranfrom = Transform.CreateTranslation(tranVer);
                foreach (SimLineGJ curPointGJ in lineGJList)
                {
                    curPointGJ.DoTranfrom(tranfrom);
                }
                return true;
            }

            /// <summary>
            /// 构件信息比较
            /// </summary>
            public bool CampGJPos(LineGJGroupInfo checkGJGroupInfo)
            {
                // Pairing is greedy and follows list order. For each member here, the first
                // unpaired member of the other group within tolerance is taken, and the inner loop
                // stops. A student member that is already taken is skipped, so no student member
                // serves two teacher members.
                foreach (SimLineGJ curPointGJ1 in this.lineGJList)
                {
                    foreach (SimLineGJ curPointGJ2 in checkGJGroupInfo.lineGJList)
                    {
                        if (true == curPointGJ2.IsMatch)
                        {
                            continue;
                        }
                        if (true == curPointGJ1.CheckIsSame(curPointGJ2))
                        {
                            break;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// 统计分数
            /// </summary>
            /// <param name="iMatchCount"></param>
            /// <param name="iGJCount"></param>
            /// <returns></returns>
            public bool GetGJ_MathchCount(ref int iMatchCount, ref int iGJCount)
            {
                // Adds this group's member count to iGJCount and its flagged members to
                // iMatchCount; neither counter is reset first.
                foreach (SimLineGJ curPointGJ in this.lineGJList)
                {
                    iGJCount++;
                    if (false == curPointGJ.IsMatch)
                    {
                        continue;
                    }
                    iMatchCount++;
                }
                return true;
            }
        }
        #endregion
    }
}
