using VeldeVo.MepProject.SupportHanger.HangerCalc.CalcBook;
using VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.Expression;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate
{
    /// <summary>
    /// 焊缝验算数据：焊脚尺寸、有效厚度与焊缝群的惯性矩
    /// </summary>
    public abstract class CalcData
    {
        /// <summary> 焊缝有效厚度 he </summary>
        public double He { get; set; }

        /// <summary> 焊脚尺寸 hf </summary>
        public double Hf { get; set; }

        public Exp Ix { get; set; }

        public Exp Iy { get; set; }

        public virtual void PrintProcess(CalcBookData book)
        {
            book.SetWritelnToEnd(string.Format("he={0};", He), CalcBookData.TypefaceEnum.Text);
            book.SetWritelnToEnd(string.Format("hf={0};", Hf), CalcBookData.TypefaceEnum.Text);
            if (Ix != null)
            {
                PrintExp(book, "Ix", Ix, Ix.Calc().ToString("0.00"));
            }
            if (Iy != null)
            {
                PrintExp(book, "Iy", Iy, Iy.Calc().ToString("0.00"));
            }
        }

        /// <summary>
        /// 写出“名称=式子=值”
        /// </summary>
        protected void PrintExp(CalcBookData book, string name, Exp exp, string value)
        {
            book.SetWritelnToEnd(string.Format("{0}={1}={2}", name, exp, value), CalcBookData.TypefaceEnum.Text);
        }
    }
}

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData
{
    /// <summary>
    /// 焊缝群的内力
    /// </summary>
    public class WeldForces
    {
    }

    /// <summary>
    /// 按焊缝形式求焊缝群的形心距离与惯性矩（型钢各自重写其公式）
    /// </summary>
    public abstract class AbstractWeldingDataFactory
    {
        /// <summary>
        /// 截面围焊：形心距 x1 x2 y1 y2，再求 Iy；三面围焊（侧焊）：形心距，再求 Ix、Iy
        /// </summary>
        public void Calculate(Data.WeldData welddata)
        {
            if (welddata.IsSideWeld)
            {
                GetSidex1x2(welddata);
                GetSideIx(welddata);
                GetSideIy(welddata);
            }
            else
            {
                GetSectionx1x2(welddata);
                GetSectionIy(welddata);
            }
        }

        protected virtual void GetSectionx1x2(Data.WeldData welddata) { }
        protected virtual void GetSectionIy(Data.WeldData welddata) { }
        protected virtual void GetSidex1x2(Data.WeldData welddata) { }
        protected virtual void GetSideIx(Data.WeldData welddata) { }
        protected virtual void GetSideIy(Data.WeldData welddata) { }
    }
}

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.RigidWelding.WeldData.Data
{
    /// <summary>
    /// 焊缝形式
    /// </summary>
    public class WeldData
    {
        /// <summary> 三面围焊（两侧焊加端焊）；否则沿截面围焊 </summary>
        public bool IsSideWeld { get; set; }
    }
}

namespace VeldeVo.MepProject.EntData.HangerTableData
{
    /// <summary> 角钢规格 </summary>
    public class AngleIronParameters
    {
        /// <summary> 肢宽 </summary>
        public double b { get; set; }
        /// <summary> 肢厚 </summary>
        public double d { get; set; }
    }

    /// <summary> H型钢规格 </summary>
    public class HShapedSteelParameters
    {
        public double h { get; set; }
        public double b { get; set; }
        public double t1 { get; set; }
        public double t2 { get; set; }
    }
}
