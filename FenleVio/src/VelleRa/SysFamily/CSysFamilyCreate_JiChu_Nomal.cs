/*
 * Gives a rectangular foundation a type name made of three sums, A+A1, B+B1 and H+H1, each
 * evaluated by Unit.Calc and joined with "*".
 */
using FenleVio.Common;
using FenleVio.Data;
namespace FenleVio.VelleRa.SysFamily
    {
    internal class CSysFamilyCreate_JiChu_Nomal : CSysFamilyCreate_JiChu
        {
        public override string GetTypeName(CBimComponentInfo bimComponetInfo)
            {
            CBimComParmInfo ParmInfo = bimComponetInfo.BimComParmInfo;
            string A = ""; //宽度
            string A1 = ""; //宽度外扩
            string B = ""; //厚度
            string B1 = ""; //厚度外扩
            string H = ""; //深度
            string H1 = ""; //垫层厚度
            ParmInfo.GetParmValue("A", ref A);
            ParmInfo.GetParmValue("A1", ref A1);
            ParmInfo.GetParmValue("B", ref B);
            ParmInfo.GetParmValue("B1", ref B1);
            ParmInfo.GetParmValue("H", ref H);
            ParmInfo.GetParmValue("H1", ref H1);
            // Each of the six values left empty by GetParmValue is replaced with "0", so no
            // expression passed to Unit.Calc has a missing operand; with A "600" and A1 empty the
            // text is "600+0".
            if (string.IsNullOrEmpty(A))
                A = "0";
            if (string.IsNullOrEmpty(A1))
                A1 = "0";
            if (string.IsNullOrEmpty(B))
                B = "0";
            if (string.IsNullOrEmpty(B1))
                B1 = "0";
            if (string.IsNullOrEmpty(H))
                H = "0";
            if (string.IsNullOrEmpty(H1))
                H1 = "0";
            // Factors stay in the order A, B, H; changing that order changes every generated type
            // name.
            return (Unit.Calc(A + "+" + A1).ToString()) + "*" + (Unit.Calc(B + "+" + B1).ToString()) + "*" + (Unit.Calc(H + "+" + H1).ToString());
            }
        }
    }
