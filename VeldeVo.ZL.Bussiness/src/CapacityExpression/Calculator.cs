/*
 * Small numeric helpers: one evaluates an arithmetic string through the Expressive library, and
 * the others compute a floored deviation, the minimum and the mean of a list of doubles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.Bussiness.CapacityExpression
{
    /// <summary>
    /// 计算器
    /// </summary>
    public class Calculator
    {
        public double Calculate(string expression)
        {
            Expressive.Expression expr = new Expressive.Expression(expression);
            return Convert.ToDouble(expr.Evaluate());
        }

        public double GetSD(List<double> list, double standard)
        {
            double squareSum = 0;
            foreach (double item in list)
            {
                squareSum += item * item;
            }

            // This is the sum of squares minus n times standard squared. For example, {10, 12}
            // with standard 11 gives 244 − 242 = 2; divided by n − 1 and square-rooted that is
            // 1.41, which is then raised to the 2.5 floor.
            double deviationSum = squareSum - standard * standard * list.Count;

            double sd = Math.Sqrt(double.Parse(Math.Abs(deviationSum).ToString()) / (list.Count - 1));
            if (double.IsNaN(sd) || sd < 2.5)
            {
                sd = 2.5;
            }
            return sd;
        }

        public double GetMinData(List<double> list)
        {
            // An empty list returns 0 here.
            double Min = list.FirstOrDefault();
            foreach (double item in list)
            {
                if (Min >= item)
                    Min = item;
            }
            return Min;
        }

        public double GetDataAvg(List<double> list)
        {
            double sum = 0;
            foreach (double item in list)
            {
                sum += item;
            }
            // An empty list gives 0/0, which is NaN.
            return sum / list.Count;
        }
    }
}
