/*
 * Picks the first interval that holds x and evaluates that interval's expression with x
 * substituted. PiecewiseFunc uppercases every expression once. It hands text with an N after the
 * first character to CapacityExpression and plain arithmetic to Calculator. MaxMinPiecewiseFunc
 * evaluates two expressions per piece to give a minimum and a maximum.
 */
using System;

namespace VeldeVo.ZL.Bussiness.CapacityExpression
{
    class Interval
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public bool LeftClosed { get; set; }
        public bool RightClosed { get; set; }
    }
    class Piecewise
    {
        public string Expression { get; set; }
        public Interval Interval { get; set; }

        public Piecewise()
        {
            Interval = new Interval();
        }
    }

    class MaxMinPiecewise : Piecewise
    {
        public string Expression2 { get; set; }
    }

    class PiecewiseFunc
    {
        protected Piecewise[] FPiecewiseList;
        protected Calculator FCalculator;
        private bool FIsSpecialDesp = false;
        /// <summary>
        /// This flag is reset on each Calculate and set when the chosen expression contains '全'; it
        /// stays false when no piece matches.
        /// </summary>
        public bool IsSpecialDesp
        {
            get { return FIsSpecialDesp; }
            set { FIsSpecialDesp = value; }
        }

        public bool Calculate(double x, out double ret)
        {
            FIsSpecialDesp = false;
            ret = 0;
            int xPiecewiseIndex = GePiecewiseIndexByX(x);
            if (xPiecewiseIndex >= 0)
            {
                Piecewise xPiecewise = FPiecewiseList[xPiecewiseIndex];
                FIsSpecialDesp = xPiecewise.Expression.IndexOf('全') >= 0;
                // '全' becomes X first, so both stand for the variable. Each X is then replaced by
                // x.ToString(), e.g. x=2.5 turns 'X*2' into '2.5*2'.
                string strE = xPiecewise.Expression.Replace('全', 'X').Replace("X", x.ToString());
                if (strE.ToUpper().IndexOf("N", StringComparison.Ordinal) > 0)
                {
                    var tmp = new CapacityExpression();
                    ret = tmp.GetResult(strE);
                }
                else
                {
                    ret = FCalculator.Calculate(strE);
                }
            }
            // Returns false, with ret left at 0, when no interval holds x.
            return xPiecewiseIndex >= 0;
        }

        public PiecewiseFunc(Piecewise[] Piecewise)
        {
            FPiecewiseList = Piecewise;
            foreach (Piecewise p in FPiecewiseList)
            {
                // Uppercasing here lets both Calculate methods search for X and N without case
                // handling. It changes the caller's Piecewise objects.
                p.Expression = p.Expression.ToUpper();
            }
            FCalculator = new Calculator();
        }
        /// <summary>
        /// 功能：从表达式中根据材积获得区间函数串
        /// 日期：2012-06-08
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        protected int GePiecewiseIndexByX(double x)
        {
            int index = -1;
            int i = 0;

            // Scanning stops at the first match, so earlier pieces win where intervals overlap.
            for (; i < FPiecewiseList.Length; i++)
            {
                Piecewise p = FPiecewiseList[i];
                if (x < p.Interval.Left || x > p.Interval.Right)
                    continue;
                // The range check above keeps only x within [Left, Right]. These tests then
                // exclude an open endpoint, e.g. x = 10 fails (10, 20] but passes [10, 20).
                if ((p.Interval.LeftClosed && p.Interval.RightClosed && x >= p.Interval.Left && x <= p.Interval.Right)
                    || (!p.Interval.LeftClosed && p.Interval.RightClosed && x > p.Interval.Left && x <= p.Interval.Right)
                    || (p.Interval.LeftClosed && !p.Interval.RightClosed && x >= p.Interval.Left && x < p.Interval.Right)
                    || (!p.Interval.LeftClosed && !p.Interval.RightClosed && x > p.Interval.Left && x < p.Interval.Right))
                    break;
            }
            if (i < FPiecewiseList.Length)
                index = i;
            return index;
        }
    }

    class MaxMinPiecewiseFunc : PiecewiseFunc
    {
        public MaxMinPiecewiseFunc(Piecewise[] piecewise)
            : base(piecewise)
        { }

        public bool Calculate(double x, out double Min, out double Max)
        {
            Max = 0;
            Min = 0;
            int xPiecewiseIndex = GePiecewiseIndexByX(x);
            if (xPiecewiseIndex >= 0)
            {
                // Pieces given to this class must be MaxMinPiecewise, since Expression2 is read
                // from this cast.
                MaxMinPiecewise xPiecewise = FPiecewiseList[xPiecewiseIndex] as MaxMinPiecewise;
                var strE = xPiecewise.Expression.Replace("X", x.ToString());
                Min = FCalculator.Calculate(strE);
                // Expression2 is uppercased here because the constructor only uppercased
                // Expression.
                strE = xPiecewise.Expression2.ToUpper().Replace("X", x.ToString());
                Max = FCalculator.Calculate(strE);
            }
            return xPiecewiseIndex >= 0;
        }
    }
}
