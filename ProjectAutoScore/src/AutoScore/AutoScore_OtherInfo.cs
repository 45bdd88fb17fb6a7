/*
 * Scores three presence checks on the typeInfoMap counts under "dim", "room" and "dwg", each worth
 * 1, for a total from 0 to 3. A check is lost only when the answer has a positive count and the
 * student's count is zero or missing. Only presence is compared, so an answer count of 5 against a
 * student count of 1 still passes.
 */
using System.Collections.Generic;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 需要检查的其他图形
    /// </summary>
    class AutoScore_OtherInfo
    {
        public List<SimErrInfo> SimErrInfoArr { get; set; }

        /// <summary>
        /// 需要检查的其他图形
        /// </summary>
        public AutoScore_OtherInfo()
        {
            SimErrInfoArr = new List<SimErrInfo>();
        }

        /// <summary>
        /// 判断其他信息点
        /// </summary>
        /// <param name="otherInfoSrc"></param>
        /// <param name="otherInfoMdf"></param>
        /// <param name="dCurScore"></param>
        /// <returns></returns>
        public bool CampOtherInfo(PBIMRevitOtherInfo otherInfoSrc,
            PBIMRevitOtherInfo otherInfoMdf, ref double dCurScore)
        {
            dCurScore = 0;

            //尺寸判断
            double dDim = 1;
            int tempCurDrawCount = 0;
            // If the answer lacks the key, the count stays 0 and the point is awarded without
            // looking at the student.
            otherInfoSrc.typeInfoMap.TryGetValue("dim", out tempCurDrawCount);
            if (tempCurDrawCount > 0)
            {
                // Reuses the variable. A missing student key sets it to 0, so the check fails.
                otherInfoMdf.typeInfoMap.TryGetValue("dim", out tempCurDrawCount);
                if (tempCurDrawCount<=0)
                {
                    dDim = 0;
                }
            }
            dCurScore += dDim;

            //房间
            double dRoom = 1;
            // Reset so that the previous check's value cannot carry over when the answer lacks
            // this key.
            tempCurDrawCount = 0;
            otherInfoSrc.typeInfoMap.TryGetValue("room", out tempCurDrawCount);
            if (tempCurDrawCount > 0)
            {
                otherInfoMdf.typeInfoMap.TryGetValue("room", out tempCurDrawCount);
                if (tempCurDrawCount <= 0)
                {
                    dRoom = 0;
                }
            }
            dCurScore += dRoom;

            //平面视图
            double dPlan = 1;
            tempCurDrawCount = 0;
            otherInfoSrc.typeInfoMap.TryGetValue("dwg", out tempCurDrawCount);
            if (tempCurDrawCount > 0)
            {
                otherInfoMdf.typeInfoMap.TryGetValue("dwg", out tempCurDrawCount);
                if (tempCurDrawCount <= 0)
                {
                    dPlan = 0;
                }
            }
            dCurScore += dPlan;
            

            return true;
        }
    }
}
