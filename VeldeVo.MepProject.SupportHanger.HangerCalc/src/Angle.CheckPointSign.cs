/*
 * Gives the partial Angle weld factory a sign multiplier chosen only by check point number; the
 * weld forces argument does not affect the result.
 */
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.Expression;
using VeldeVo.MepProject.SupportHanger.HangerCalc.CalcBook;

using E = System.Linq.Expressions.Expression;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Factorys
{
    /// <summary>
    /// 角盐角焊缝强度校验数据
    /// </summary>
    public partial class Angle : AbstractWeldingDataFactory
    {
        private int GetSign(int checkpoint,WeldForces forces)
        {
            int nDir = 1;
            // Check points 1 and 2 get -1; every other number, including 0 or negative ones, gets
            // +1.
            if (checkpoint == 1 || checkpoint == 2)
            {
                return nDir * -1;
            }

            return nDir;
        }
    }
}
