/*
 * Compares two sets of component anchor points given as "x,y,z" strings: the answer set and the
 * student set. The student set is shifted by an optional translation vector before comparison.
 * Points within 0.03 of each other are paired one to one, and the result is the share of matched
 * points across both sets. The two groups are fields that are only ever appended to, so each
 * comparison needs a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 构件定位点的自动判断
    /// </summary>
    class AutoCal_PointGJ
    {
        /// <summary>
        /// 构件定位点的信息
        /// </summary>
        protected class SimPointGJ
        {
            /// <summary>
            /// Holds nothing until InitData succeeds, and is replaced in place by DoTranfrom.
            /// </summary>
            protected XYZ point;
            /// <summary>
            /// 是否配对上了
            /// </summary>
            public bool IsMatch { get; set; }

            /// <summary>
            /// 构件
            /// </summary>
            public SimPointGJ()
            {
                IsMatch = false;
            }
            /// <summary>
            /// 当前定位点的初始化
            /// </summary>
            /// <param name="sPointInfo"></param>
            /// <returns></returns>
            public bool InitData(String sPointInfo)
            {
                // The string must split into exactly three parts. Strings such as "1,2" or
                // "1,2,3,4" are rejected.
                String[] sPointArr = sPointInfo.Split(',');
                if (sPointArr.Count() != 3)
                {
                    return false;
                }

                // A part that fails to parse leaves its coordinate at 0, so "a,2,3" becomes
                // (0,2,3) instead of being rejected.
                double dX = 0;
                double.TryParse(sPointArr[0], out dX);
                double dY = 0;
                double.TryParse(sPointArr[1], out dY);
                double dZ = 0;
                double.TryParse(sPointArr[2], out dZ);

                point = new XYZ(dX, dY, dZ);
                // Resets the pairing flag so that a reloaded point starts out unmatched.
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
            /// 判断两个构件是否能匹配
            /// </summary>
            /// <param name="checkPointGJ"></param>
            /// <returns></returns>
            public bool CheckIsSame(SimPointGJ checkPointGJ)
            {
                // Uses straight-line distance. (0,0,0) and (0.02,0.02,0) are about 0.0283 apart
                // and match; (0,0,0) and (0.03,0.01,0) are about 0.0316 apart and do not.
                if (point.DistanceTo(checkPointGJ.point) > 0.03)
                {
                    return false;
                }

                //认为两个定位点相同
                IsMatch = true;
                // Both points are flagged, so CampGJPos skips the checked point and never pairs it
                // with a second source point.
                checkPointGJ.IsMatch = true;

                return true;
            }
        }

        /// <summary>
        /// 当前构件的定位点集合
        /// </summary>
        protected class PointGJGroupInfo
        {
            /// <summary>
            /// Only strings accepted by SimPointGJ.InitData are stored; malformed entries are
            /// dropped without an error.
            /// </summary>
            protected List<SimPointGJ> pointGJList = new List<SimPointGJ>();
            /// <summary>
            /// 当前构件定位点的初始化
            /// </summary>
            public PointGJGroupInfo()
            {

            }

            /// <summary>
            /// 初始化当前构件的构件定位点数据
            /// </summary>
            /// <param name="tranVer"></param>
            /// <param name="pointGJInfo"></param>
            /// <returns></returns>
            public bool DoInitData(XYZ tranVer,List<String> pointGJInfo)
            {
                foreach (String sPointInfo in pointGJInfo)
                {
                    SimPointGJ iSimPointGJ = new SimPointGJ();
                    if (iSimPointGJ.InitData(sPointInfo))
                    {
                        pointGJList.Add(iSimPointGJ);
                    }
                }

                //构件进行平移
                if (tranVer == null)
                {
                    return true;
                }
                // The shift is applied only after all points are parsed, so every stored point
                // gets the same translation.
                Transform tranform = Transform.CreateTranslation(tranVer);
                foreach (SimPointGJ item in pointGJList)
                {
                    item.DoTranfrom(tranform);
                }

                return true;
            }

            /// <summary>
            /// 对比构件的定位点
            /// </summary>
            /// <param name="checkGJGroupInfo"></param>
            /// <returns></returns>
            public bool CampGJPos(PointGJGroupInfo checkGJGroupInfo)
            {
                //构件定位点的判断
                foreach (var iSimPointGJSrc in pointGJList)
                {
                    foreach (var iSimPointGJMdf in checkGJGroupInfo.pointGJList)
                    {
                        if (iSimPointGJMdf.IsMatch)
                        {
                            continue;
                        }

                        if (!iSimPointGJSrc.CheckIsSame(iSimPointGJMdf))
                        {
                            continue;
                        }
                        break;
                    }
                }

                // The result is read from the IsMatch flags through GetGJ_MathchCount, not from
                // this return value.
                return true;
            } 

            /// <summary>
            /// 获取构件的有效定位点个数
            /// </summary>
            /// <param name="iMatchCount"></param>
            /// <param name="iGJCount"></param>
            /// <returns></returns>
            public bool GetGJ_MathchCount(ref int iMatchCount, ref int iGJCount)
            {
                // Adds to the caller's counters without resetting them, so calling this on both
                // groups gives combined totals.
                foreach (var iSimPointGJSrc in pointGJList)
                {
                    iGJCount++;
                    if(iSimPointGJSrc.IsMatch)
                    {
                        iMatchCount++;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// The answer-side points, loaded without translation.
        /// </summary>
        protected PointGJGroupInfo gjGroupInfoSrc = new PointGJGroupInfo();
        /// <summary>
        /// The student-side points, shifted by the vector passed to DoCal.
        /// </summary>
        protected PointGJGroupInfo gjGroupInfoMdf = new PointGJGroupInfo();
        /// <summary>
        /// 构件定位点的自动判断
        /// </summary>
        public AutoCal_PointGJ()
        {
            
        }

        /// <summary>
        /// 采集定位点的数据
        /// </summary>
        /// <param name="tranVer"></param>
        /// <param name="pointGJSrc"></param>
        /// <param name="pointGJMdf"></param>
        /// <param name="simErrInfoArr"></param>
        /// <param name="dPrecent"></param>
        /// <returns></returns>
        public bool DoCal(XYZ tranVer,List<String> pointGJSrc, List<String> pointGJMdf,
            ref List<SimErrInfo> simErrInfoArr, 
            ref double dPrecent)
        {
            //生成构件数据
            if (!gjGroupInfoSrc.DoInitData(null, pointGJSrc))
            {
                dPrecent = 0;
                SimErrInfo iSimErrInfo = new SimErrInfo();
                iSimErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                iSimErrInfo.ErrInfo = "教师答案，定位信息提取错误。";
                simErrInfoArr.Add(iSimErrInfo);
                return false;
            }
            // Only the student set is translated, which brings it into the answer's frame before
            // distances are measured.
            if (!gjGroupInfoMdf.DoInitData(tranVer, pointGJMdf))
            {
                dPrecent = 0;
                SimErrInfo iSimErrInfo = new SimErrInfo();
                iSimErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                iSimErrInfo.ErrInfo = "学生工程，定位信息提取错误。";
                simErrInfoArr.Add(iSimErrInfo);

                return false;
            }
            if (!gjGroupInfoSrc.CampGJPos(gjGroupInfoMdf))
            {
                return false;
            }


            // The counts are summed over both groups, so each pair adds 2 matches. With 10 answer
            // points, 10 student points and 9 pairs, the ratio is 18/20 = 0.9. With 12 student
            // points and 10 pairs, it is 20/22 ≈ 0.909.
            int iGJCount = 0;
            int iMatchCount = 0;

            gjGroupInfoSrc.GetGJ_MathchCount(ref  iMatchCount, ref iGJCount);
            gjGroupInfoMdf.GetGJ_MathchCount(ref iMatchCount, ref iGJCount);

                
            // When both sets are empty, there is nothing to mismatch, so the ratio is full.
            if (iGJCount <= 0)
            {
                dPrecent = 1;
                return true;
            }
            dPrecent = iMatchCount * 1.0 / iGJCount;
            // With 8 pairs out of 10+10 points, the ratio is 16/20 = 0.8. An error is added, but
            // the method still returns true and the ratio is kept.
            if (dPrecent < 0.9)
            {
                SimErrInfo iSimErrInfo = new SimErrInfo();
                iSimErrInfo.CampErrorMode = CampErrorMode.eGJInfo_PosInfoErr;
                iSimErrInfo.ErrInfo = String.Format("学生工程，构件定位匹配不上错误。{0:d} {1:d},分数：{2:f}", iMatchCount, iGJCount,dPrecent);
                simErrInfoArr.Add(iSimErrInfo);
            }
            return true;
        }

        
    }

   
}
