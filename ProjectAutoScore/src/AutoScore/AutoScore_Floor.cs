/*
 * Compares answer and student floors by position. The score is 1 unless the floor counts differ or
 * any paired floor differs in cg or ldmbg; either case sets it to 0. One error is logged for the
 * count mismatch and one for each differing floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 楼层自动评分的程序
    /// </summary>
    class AutoScore_Floor
    {
        public List<SimErrInfo> SimErrInfoArr { get; set; }

        /// <summary>
        /// 楼层自动评分的程序
        /// </summary>
        public AutoScore_Floor()
        {
            SimErrInfoArr = new List<SimErrInfo>();
        }

        /// <summary>
        /// 判断楼层
        /// </summary>
        /// <param name="oldFloorInfoArr"></param>
        /// <param name="newFloorInfoArr"></param>
        /// <param name="dCurScore"></param>
        /// <returns></returns>
        public bool CampFloor(List<PBIMSimFloorInfo> oldFloorInfoArr, 
            List<PBIMSimFloorInfo> newFloorInfoArr, ref double dCurScore)
        {
            // Full marks until any mismatch is found.
            dCurScore = 1;
            if (oldFloorInfoArr.Count!=newFloorInfoArr.Count)
            {
                SimErrInfo iSimErrInfo = new SimErrInfo();
                iSimErrInfo.CampErrorMode = CampErrorMode.eFloorCountErr;
                iSimErrInfo.ErrInfo = String.Format("楼层数量不一致，答案楼层数：{0}", oldFloorInfoArr.Count);
                SimErrInfoArr.Add(iSimErrInfo);
                dCurScore = 0;
            }

            // Only the first min(count) floors are paired. With 5 answer floors and 4 student
            // floors, a count error is logged and floors 0–3 are still checked.
            for (int i = 0; i < Math.Min(oldFloorInfoArr.Count, newFloorInfoArr.Count);i++)
            {
                PBIMSimFloorInfo floorInfoSrc = oldFloorInfoArr[i];
                PBIMSimFloorInfo floorInfoMdf = newFloorInfoArr[i];
                // Values must be exactly equal; no tolerance is applied.
                if (floorInfoSrc.cg != floorInfoMdf.cg
                    || floorInfoSrc.ldmbg != floorInfoMdf.ldmbg)
                {
                    SimErrInfo iSimErrInfo = new SimErrInfo();
                    iSimErrInfo.CampErrorMode = CampErrorMode.eFloorCountErr;
                    // The message reports the answer's values, not the student's.
                    iSimErrInfo.ErrInfo = String.Format("楼层高度设置不一致，答案 楼地面标高：{0}，层高：{1}", floorInfoSrc.ldmbg, floorInfoSrc.cg);
                    SimErrInfoArr.Add(iSimErrInfo);
                    dCurScore = 0;
                }
            }
            
            return true;
        }
    }
}
