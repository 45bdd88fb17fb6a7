using System;
using System.Globalization;

namespace VeldeVo.MepProject.SupportHanger.HangerCalc.Calculate.Valid.Expression
{
    /// <summary>
    /// 计算式：可求值，也可写出式子本身（计算书用）
    /// </summary>
    public abstract class Exp
    {
        public abstract double Calc();

        public static Exp operator +(Exp a, Exp b) => new BinExp('+', a, b);
        public static Exp operator -(Exp a, Exp b) => new BinExp('-', a, b);
        public static Exp operator *(Exp a, Exp b) => new BinExp('*', a, b);
        public static Exp operator /(Exp a, Exp b) => new BinExp('/', a, b);
        public static Exp operator +(Exp a, double b) => a + new NumExp(b);
        public static Exp operator -(Exp a, double b) => a - new NumExp(b);
        public static Exp operator *(Exp a, double b) => a * new NumExp(b);
        public static Exp operator /(Exp a, double b) => a / new NumExp(b);
        public static Exp operator +(double a, Exp b) => new NumExp(a) + b;
        public static Exp operator -(double a, Exp b) => new NumExp(a) - b;
        public static Exp operator *(double a, Exp b) => new NumExp(a) * b;
        public static Exp operator /(double a, Exp b) => new NumExp(a) / b;

        public Exp Square() => EMath.Square(this);
        public Exp Power(int n) => EMath.Power(this, n);
    }

    /// <summary>
    /// 数值
    /// </summary>
    public class NumExp : Exp
    {
        private readonly double m_value;

        public NumExp(double value) { m_value = value; }

        public static explicit operator NumExp(double value) => new NumExp(value);

        public override double Calc() => m_value;

        public override string ToString() => m_value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    internal class BinExp : Exp
    {
        private readonly char m_op;
        private readonly Exp m_left, m_right;

        public BinExp(char op, Exp left, Exp right) { m_op = op; m_left = left; m_right = right; }

        public override double Calc()
        {
            double l = m_left.Calc(), r = m_right.Calc();
            switch (m_op)
            {
                case '+': return l + r;
                case '-': return l - r;
                case '*': return l * r;
                default: return l / r;
            }
        }

        public override string ToString() => "(" + m_left + m_op + m_right + ")";
    }

    internal class PowExp : Exp
    {
        private readonly Exp m_base;
        private readonly int m_n;

        public PowExp(Exp b, int n) { m_base = b; m_n = n; }

        public override double Calc() => Math.Pow(m_base.Calc(), m_n);

        public override string ToString() => m_base + "^" + m_n;
    }

    /// <summary>
    /// 计算式的乘方
    /// </summary>
    public static class EMath
    {
        public static Exp Power(Exp b, int n) => new PowExp(b, n);
        public static Exp Square(Exp b) => new PowExp(b, 2);
    }
}
