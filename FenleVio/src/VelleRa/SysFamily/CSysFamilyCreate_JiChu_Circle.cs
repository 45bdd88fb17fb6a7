/*
 * Gives a circular foundation a type name built from its parameters: R and R1 are summed, H and H1
 * are summed, each sum is evaluated by Unit.Calc, and the two results are joined with "*".
 */
using FenleVio.Data;
using FenleVio.Common;

namespace FenleVio.VelleRa.SysFamily
    {
    internal class CSysFamilyCreate_JiChu_Circle : CSysFamilyCreate_JiChu
        {
        public override string GetTypeName(CBimComponentInfo bimComponetInfo)
            {
            CBimComParmInfo ParmInfo = bimComponetInfo.BimComParmInfo;
            string R = ""; //内径
            string R1 = ""; //厚度
            string H = ""; //深度
            string H1 = ""; //垫层厚度
            ParmInfo.GetParmValue("R", ref R);
            ParmInfo.GetParmValue("R1", ref R1);
            ParmInfo.GetParmValue("H", ref H);
            ParmInfo.GetParmValue("H1", ref H1);
            // Empty or unset values become "0" so each expression keeps both operands, e.g.
            // "0+100" rather than "+100".
            if (string.IsNullOrEmpty(R))
                R = "0";
            if (string.IsNullOrEmpty(R1))
                R1 = "0";
            if (string.IsNullOrEmpty(H))
                H = "0";
            if (string.IsNullOrEmpty(H1))
                H1 = "0";
            double RR = Unit.Calc(R + "+" + R1);
            // The name has the form "RR*HH", so two foundations share a type only when both sums
            // match.
            return RR.ToString() + "*" + Unit.Calc(H + "+" + H1).ToString();
            }
        }
    }
