/*
 * Scores how well the student's point-placed members match the teacher's answer by position. Each
 * input string is one x,y,z triple. DoCal loads the teacher triples unchanged and the student
 * triples shifted by tranVer into two PointGJGroupInfo fields, lets CampGJPos pair them, and
 * derives a match ratio from GetGJ_MathchCount over both groups. Pairing state lives in each
 * SimPointGJ's IsMatch flag, which pairing sets and the count reads, so loading, pairing and
 * counting must happen in that order.
 */
using Autodesk.Revit.DB;
using ProjectAutoScore.AutoScore;
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.Common.RevitClass;

namespace ProjectAutoScore.AutoScore
{
    class AutoCal_PointGJ
    {
        #region Overrides 比较分值

        /// <summary>
        /// DoInitData fills these lists and nothing empties them, so reusing the instance for
        /// another DoCal keeps the earlier members in both lists.
        /// </summary>
        protected PointGJGroupInfo gjGroupInfoSrc = new PointGJGroupInfo(); // 记录老师构件信息
        protected PointGJGroupInfo gjGroupInfoMdf = new PointGJGroupInfo(); // 计入学生构价信息

        public AutoCal_PointGJ()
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
            ,ref double dPrecent)
        {
            // 数据存储
            if (false == gjGroupInfoSrc.DoInitData(null, pointGJSrc))
            {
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

            // Teacher points drive the pairing; CampGJPos as shown returns true on every path, so
            // this exit is not taken.
            if (false == gjGroupInfoSrc.CampGJPos(gjGroupInfoMdf))
            {
                return false;
            }

            // 统计分数
            int iGJCount = 0;
            int iMatchCount = 0;
            // The counters are shared across both groups, so a matched pair adds 2 to iMatchCount.
            // Example: 3 teacher points, 3 student points and 2 pairs give 4 of 6, about 0.667.
            gjGroupInfoSrc.GetGJ_MathchCount(ref iMatchCount, ref iGJCount);
            gjGroupInfoMdf.GetGJ_MathchCount(ref iMatchCount, ref iGJCount);

            // 统计评分
            if (0 >= iGJCount)
            {
                dPrecent = 1.0;
                return true;
            }
            dPrecent = (iMatchCount * 1.0) / iGJCount;
            // Ratios under 0.9, such as the 4 of 6 case, add an error entry with the counts, but
            // the method still returns true with the ratio in dPrecent.
            if (dPrecent < 0.9)
            {
                // 添加错误日志
                SimErrInfo simErrInfo = new SimErrInfo();
                simErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                simErrInfo.ErrInfo = string.Format("学生工程，构件定位匹配不上错误。{0:d} {1:d},分数：{2:f}",iMatchCount,iGJCount,dPrecent);
                simErrInfoArr.Add(simErrInfo);
            }

            return true;
        }

        #endregion

        #region class PointGJ

        /// <summary>
        /// One point member: its location and whether it has been paired.
        /// </summary>
        protected class SimPointGJ
        {
            public Boolean IsMatch { get; set; }
            protected XYZ point;

            public SimPointGJ()
            {
                IsMatch = false;
            }

            /// <summary>
            /// 信息初始化
            /// </summary>
            /// <param name="sPointInfo"></param>
            /// <returns></returns>
            public bool InitData(string sPointInfo)
            {
                // Exactly three comma-separated parts are required; otherwise the entry is
                // rejected, and DoInitData skips it.
                string[] tmp = sPointInfo.Split(',');
                if (tmp.Count() != 3)
                {
                    // 数据格式不对
                    return false;
                }

                double x = 0;
                double y = 0;
                double z = 0;
                // Parts that cannot be parsed leave the coordinate at 0.
                double.TryParse(tmp[0], out x);
                double.TryParse(tmp[1], out y);
                double.TryParse(tmp[2], out z);
                point = new XYZ(x, y, z);

                IsMatch = false;
                return true;
            }

            /// <summary>
            /// 变换
            /// </summary>
            /// <param name="tranform"></param>
            public void DoTranfrom(Transform tranform)
            {
                point = tranform.OfPoint(point);
            }

            /// <summary>
            /// 比较函数
            /// </summary>
            /// <param name="checkPointGJ"></param>
            /// <returns></returns>
            public bool CheckIsSame(SimPointGJ checkPointGJ)
            {
                // The tolerance is inclusive here: a distance of exactly 0.03 still matches,
                // whereas line members use a strict comparison. A match flags both points.
                if (checkPointGJ.point.DistanceTo(this.point) > 0.03)
                {
                    return false;
                }

                IsMatch = true;
                checkPointGJ.IsMatch = true;
                return true;
            }
        }
        /// <summary>
        /// Holds one side's points and runs the load, pairing and counting steps over them.
        /// </summary>
        protected class PointGJGroupInfo
        {
            /// <summary>
            /// 构件信息
            /// </summary>
            protected List<SimPointGJ> pointGJList = new List<SimPointGJ>();
            public PointGJGroupInfo()
            {
            }

            public bool DoInitData( XYZ tranVer, List<string> pointGJInfo)
            {
                // Rejected strings are dropped silently and take no part in the totals.
                foreach (string curPointGJ in pointGJInfo)
                {
                    SimPointGJ pointGJ = new SimPointGJ();
                    if (false == pointGJ.InitData(curPointGJ))
                    {
                        continue;
                    }

                    pointGJList.Add(pointGJ);
                }

                // The teacher side passes null and stays unshifted; the student side is moved by
                // tranVer before pairing.
                if (null == tranVer)
                {
                    return true;
                }
                Transform tranfrom = Transform.CreateTranslation(tranVer);
                foreach (SimPointGJ curPointGJ in pointGJList)
                {
                    curPointGJ.DoTranfrom(tranfrom);
                }
                return true;
            }

            /// <summary>
            /// 构件信息比较
            /// </summary>
            public bool CampGJPos(PointGJGroupInfo checkGJGroupInfo)
            {
                // Each teacher point takes the first still-unpaired student point within
                // tolerance, in list order, and stops looking. Earlier teacher points therefore
                // get first pick, and a taken student point is skipped by later ones.
                foreach( SimPointGJ curPointGJ1 in this.pointGJList)
                {
                    foreach(SimPointGJ curPointGJ2 in checkGJGroupInfo.pointGJList)
                    {
                        if(true == curPointGJ2.IsMatch)
                        {
                            continue;
                        }
                        if(true == curPointGJ1.CheckIsSame(curPointGJ2))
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
                // Adds this group's size and its paired count onto the caller's running totals.
                foreach(SimPointGJ curPointGJ in this.pointGJList)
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
