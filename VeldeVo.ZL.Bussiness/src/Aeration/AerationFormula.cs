/*
 * Turns a raw count and a percentage into standard values taken from the aeration type table. A
 * single lazily created instance loads every aeration type row once. GetN raises a count to the
 * nearest listed N of type 0. GetDQL finds the smallest value from 2 up to the type's largest DQL
 * that reaches the floored share of the count. GetnValue returns the stored result for a given
 * type, N and DQL.
 */
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.Bussiness.Aeration
{
    //奥陶系生产火油气藏射孔气层测井资料定性解释标准研究
    //四 方差填充法单层分段数计算公式
    public class AerationFormula
    {
        /// <summary>
        /// Distinct N values of type 0 rows in ascending order, so the first match in GetN's scan
        /// is the smallest bound.
        /// </summary>
        private List<int> listN;

        private int minQcl = 2;//QcI=2
        private List<DBSystemAerationType> listAerationTypes;

        private static AerationFormula _instance;
        private AerationFormula() {
            // Rows are read once, on first access, and later table changes are not seen.
            listAerationTypes = SystemDbContextFactory.Instance.AerationTypeMge.Entities.ToList();
            listN = listAerationTypes.Where(m => m.TypeId == 0).GroupBy(m => m.NValue).Select(m => m.Key).OrderBy(m =>m).ToList();
        }
        public static AerationFormula Current {
            get {
                return _instance??(_instance = new AerationFormula ());
            }
        }

        /// <summary>
        /// 根据N0值得到标准的对应的N值
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public int GetN(int number)
        {
            // Counts below 3 skip the table and come back unchanged.
            if (number < 3) {
                return number;
            }
            int minmum = 0;

            for (int i = 0; i < listN.Count; i++)
            {
                if (number <= listN[i])
                {
                    minmum = listN[i];
                    break;
                }
            }
            if (minmum != 0)
            {
                return minmum;
            }
            // A count above every listed N is clamped to the largest; with N values {3,5,8}, 4
            // gives 5 and 9 gives 8.
            return listN[listN.Count-1];
        }

        /// <summary>
        /// 根据N0值得到标准的对应的DQL值
        /// </summary>
        /// <param name="number"></param>
        /// <param name="percentage"></param>
        /// <param name="aerationType"></param>
        /// <returns></returns>
        public int GetDQL(int number,double percentage,AerationType aerationType) {
            if (number < 3)
            {
                return number;
            }
            // Example: number 10 and percentage 0.35 give 3, so the loop skips 2 and returns 3 if
            // the maximum is at least 3.
            int minu =(int) Math.Floor(number * percentage);

            var dqls = 0;
            // Type 0 reads its upper bound from type 0 rows, every other type from type 1 rows.
            if ((int)aerationType == 0)
            {
                dqls = listAerationTypes.Where(m => m.TypeId == 0).Max(m => m.DQLValue);
            }
            else{
                dqls = listAerationTypes.Where(m => m.TypeId == 1).Max(m => m.DQLValue);
            }
            int flslShu = 0;
            //每个N值对应的最大标准Ncl值，用minQcl累加之后和这个最大值进行比较
            for (int i = minQcl; i <= dqls; i++)
            {
                if (i >= minu)
                {
                    if (i == minQcl)
                    {
                        flslShu = minQcl;break;
                    }
                    else {
                        flslShu = i;
                        break;
                    }
                }
            }
            // Zero means no value up to the maximum reached the required share.
            if (flslShu == 0)
            {
                return dqls;
            }
            return flslShu;
        }

        public int GetnValue(AerationType aerationType,int N, int dql) {
            // Returns 0 when no row matches all three keys.
            return listAerationTypes.Where(m=>m.TypeId == (int)aerationType&&m.NValue==N&&m.DQLValue == dql).Select(m => m.RetValue).FirstOrDefault();
        }
    }
}
