/*
 * Gives a special-shaped foundation a type name made of two sums, B+B1 and H+H1, each evaluated by
 * Unit.Calc and joined with "*".
 */
using FenleVio.Common;
using FenleVio.Data;

namespace FenleVio.VelleRa.SysFamily
    {
    internal class CSysFamilyCreate_JiChu_Special : CSysFamilyCreate_JiChu
        {
        public override string GetTypeName(CBimComponentInfo bimComponetInfo)
            {
            CBimComParmInfo ParmInfo = bimComponetInfo.BimComParmInfo;
            string B = ""; //宽度
            string B1 = ""; //外扩
            string H = ""; //深度
            string H1 = ""; //垫层厚度
            ParmInfo.GetParmValue("B", ref B);
            ParmInfo.GetParmValue("B1", ref B1);
            ParmInfo.GetParmValue("H", ref H);
            ParmInfo.GetParmValue("H1", ref H1);
            // Empty or unset values become "0"; with B "600" and B1 empty the expression is
            // "600+0".
            if (string.IsNullOrEmpty(B))
                B = "0";
            if (string.IsNullOrEmpty(B1))
                B1 = "0";
            if (string.IsNullOrEmpty(H))
                H = "0";
            if (string.IsNullOrEmpty(H1))
                H1 = "0";
            double BB;
            BB = Unit.Calc(B + "+" + B1);
            // Unlike the rectangular variant there is no A term, so the name has only two factors.
            return BB.ToString() + "*" + (Unit.Calc(H + "+" + H1).ToString());
            }
        }
    }
