using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace VeldeVo.ZL.Library.Inequation
{
    /// <summary>
    /// 不等式中约束x的运算符（以x为主语）
    /// </summary>
    public enum OperatorPrecedence
    {
        /// <summary>
        /// x &lt; 上限
        /// </summary>
        LESS,
        /// <summary>
        /// x ≤ 上限（等于上限仍在范围内）
        /// </summary>
        LESSTHAN,
        /// <summary>
        /// x &gt; 下限
        /// </summary>
        GREATER,
        /// <summary>
        /// x ≥ 下限（等于下限仍在范围内）
        /// </summary>
        GREATERTHAN
    }

    /// <summary>
    /// 不等式表达式（如 "-5&lt;=x&lt;=[L]/1000"、"x&gt;1"，变量写作[名称]）的解析、取区间和取随机值。
    /// 只有一侧时，另一侧用"#"表示无穷。
    /// </summary>
    public class InequationRandomize
    {
        private static readonly Random Rand = new Random(Guid.NewGuid().GetHashCode());

        private class Section
        {
            public double? Low;
            public double? High;
            public bool LowClosed;
            public bool HighClosed;
        }

        /// <summary>
        /// 取判定区间：[下限, 上限]，没有的一侧为"#"
        /// </summary>
        public List<string> GetJudgeSectionByExpression(string express, Dictionary<string, double> dicVars)
        {
            var section = Parse(express, dicVars);
            return new List<string> { section.Low?.ToString() ?? "#", section.High?.ToString() ?? "#" };
        }

        /// <summary>
        /// 取运算符：先下限一侧，后上限一侧，只有一侧时只有一个
        /// </summary>
        /// <param name="express">不等式</param>
        /// <param name="dicVars">变量值</param>
        /// <param name="startIndex">从表达式的第几个字符开始解析</param>
        public List<OperatorPrecedence> GetOperatorPrecedences(string express, Dictionary<string, double> dicVars, int startIndex)
        {
            var section = Parse(express.Substring(startIndex), dicVars);
            var list = new List<OperatorPrecedence>();
            if (section.Low.HasValue)
            {
                list.Add(section.LowClosed ? OperatorPrecedence.GREATERTHAN : OperatorPrecedence.GREATER);
            }
            if (section.High.HasValue)
            {
                list.Add(section.HighClosed ? OperatorPrecedence.LESSTHAN : OperatorPrecedence.LESS);
            }
            return list;
        }

        /// <summary>
        /// 取区间 [下限, 上限]。没有的一侧由另一侧推出：没有下限时，上限为正取0，否则向下展开；
        /// 没有上限时由下限向上展开，展开量为 max(|界值|,1)×系数（系数不大于0时按1）；空表达式为[0, 0]
        /// </summary>
        /// <param name="offset">偏差系数</param>
        public List<double> GetSectionByExpression(string express, Dictionary<string, double> dicVars, double offset)
        {
            var section = Parse(express, dicVars);
            double factor = offset > 0 ? offset : 1;
            if (!section.Low.HasValue && !section.High.HasValue)
            {
                return new List<double> { 0, 0 };
            }
            double low = section.Low ?? (section.High.Value > 0 ? 0 : section.High.Value - System.Math.Max(System.Math.Abs(section.High.Value), 1) * factor);
            double high = section.High ?? section.Low.Value + System.Math.Max(System.Math.Abs(section.Low.Value), 1) * factor;
            return new List<double> { low, high };
        }

        /// <summary>
        /// 只有一侧界值时取该界值
        /// </summary>
        /// <param name="openSide">无穷的一侧在 GetJudgeSectionByExpression 结果中的下标：0取上限，1取下限</param>
        public double GetSectionByExpression(string express, Dictionary<string, double> dicVars, double offset, int openSide)
        {
            return GetSectionByExpression(express, dicVars, offset)[openSide == 0 ? 1 : 0];
        }

        /// <summary>
        /// 表达式界值的小数位数（取两侧中较多的）
        /// </summary>
        public int GetExpressDoublePoint(string express, Dictionary<string, double> dicVars)
        {
            var section = Parse(express, dicVars);
            return new[] { section.Low, section.High }.Where(v => v.HasValue).Select(v => Decimals(v.Value)).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// 取count个满足不等式的随机值，按界值的小数位数输出（位数不够取到值时加位，区间为空时返回空列表）
        /// </summary>
        public List<string> GetDoubleRandom(string express, int count, Dictionary<string, double> dicVars, double offset)
        {
            var section = Parse(express, dicVars);
            var range = GetSectionByExpression(express, dicVars, offset);
            int decimals = GetExpressDoublePoint(express, dicVars);
            var result = new List<string>();
            long from, to;
            bool lowOpen = section.Low.HasValue && !section.LowClosed, highOpen = section.High.HasValue && !section.HighClosed;
            while (!Steps(range[0], range[1], decimals, lowOpen, highOpen, out from, out to))
            {
                if (++decimals > 10)
                {
                    return result;
                }
            }
            for (int i = 0; i < count; i++)
            {
                result.Add(Format(Next(from, to), decimals));
            }
            return result;
        }

        /// <summary>
        /// 在两个值之间（含两端，顺序不限）取count个随机值，按decimals位小数输出；
        /// 尽量取不满足不等式的值（超限值），表达式无法解析时不做此筛选。区间内取不到值时返回空列表
        /// </summary>
        public List<string> GetRangRandom(double limit1, double limit2, int count, int decimals, string express, Dictionary<string, double> dicVars)
        {
            var result = new List<string>();
            long from, to;
            if (count <= 0 || !Steps(System.Math.Min(limit1, limit2), System.Math.Max(limit1, limit2), decimals, false, false, out from, out to))
            {
                return result;
            }
            Section section = null;
            try
            {
                section = Parse(express, dicVars);
                section = section.Low.HasValue || section.High.HasValue ? section : null;
            }
            catch (FormatException)
            {
            }
            for (int i = 0; i < count; i++)
            {
                long step = Next(from, to);
                for (int tries = 0; section != null && tries < 100 && Satisfy(section, step / System.Math.Pow(10, decimals)); tries++)
                {
                    step = Next(from, to);
                }
                result.Add(Format(step, decimals));
            }
            return result;
        }

        private static bool Satisfy(Section s, double value)
        {
            bool low = !s.Low.HasValue || (s.LowClosed ? value >= s.Low.Value : value > s.Low.Value);
            bool high = !s.High.HasValue || (s.HighClosed ? value <= s.High.Value : value < s.High.Value);
            return low && high;
        }

        // Values are picked as whole multiples of 10^-decimals, so the printed text is exactly the
        // value that was checked against the bounds.
        private static bool Steps(double low, double high, int decimals, bool lowOpen, bool highOpen, out long from, out long to)
        {
            double scale = System.Math.Pow(10, decimals);
            double a = System.Math.Round(low * scale, 9);
            double b = System.Math.Round(high * scale, 9);
            from = (long)System.Math.Ceiling(a);
            to = (long)System.Math.Floor(b);
            if (lowOpen && from == a)
            {
                from++;
            }
            if (highOpen && to == b)
            {
                to--;
            }
            return from <= to;
        }

        private static long Next(long from, long to)
        {
            lock (Rand)
            {
                return from + (long)(Rand.NextDouble() * (to - from + 1));
            }
        }

        private static string Format(long step, int decimals)
        {
            return (step / System.Math.Pow(10, decimals)).ToString("F" + decimals);
        }

        private static int Decimals(double value)
        {
            string text = value.ToString("0.##########", CultureInfo.InvariantCulture);
            int dot = text.IndexOf('.');
            return dot < 0 ? 0 : text.Length - dot - 1;
        }

        private static Section Parse(string express, Dictionary<string, double> dicVars)
        {
            if (string.IsNullOrWhiteSpace(express))
            {
                return new Section();
            }
            string text = Regex.Replace(express, @"\s", string.Empty)
                .Replace("≤", "<=").Replace("≥", ">=").Replace("＜", "<").Replace("＞", ">").Replace("＝", "=")
                .Replace("×", "*").Replace("÷", "/");
            if (dicVars != null)
            {
                foreach (var pair in dicVars.OrderByDescending(p => p.Key.Length))
                {
                    string value = "(" + pair.Value.ToString("R", CultureInfo.InvariantCulture) + ")";
                    text = text.Replace("[" + pair.Key + "]", value);
                    if (!string.Equals(pair.Key, "x", StringComparison.OrdinalIgnoreCase))
                    {
                        text = Regex.Replace(text, @"(?<![\w.])" + Regex.Escape(pair.Key) + @"(?![\w.])", value);
                    }
                }
            }
            var parts = Regex.Split(text, "(<=|>=|<|>|=)");
            int x = Array.FindIndex(parts, p => p == "x" || p == "X");
            if (x < 0 || parts.Length < 3 || parts.Length > 5)
            {
                throw new FormatException("无法解析的不等式：" + express);
            }
            var section = new Section();
            if (x >= 2)
            {
                // "a op x": a is a lower bound for < and <=, an upper bound for > and >=.
                Apply(section, Evaluate(parts[x - 2]), parts[x - 1], true);
            }
            if (x + 2 < parts.Length)
            {
                Apply(section, Evaluate(parts[x + 2]), parts[x + 1], false);
            }
            return section;
        }

        private static void Apply(Section section, double value, string op, bool boundBeforeX)
        {
            bool closed = op.Contains("=");
            bool isLow = op == "=" || (op.StartsWith("<") == boundBeforeX);
            bool isHigh = op == "=" || !isLow;
            if (isLow)
            {
                section.Low = value;
                section.LowClosed = closed;
            }
            if (isHigh)
            {
                section.High = value;
                section.HighClosed = closed;
            }
        }

        private static double Evaluate(string expression)
        {
            try
            {
                return Convert.ToDouble(new DataTable().Compute(expression, null), CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException || ex is InvalidCastException)
            {
                throw new FormatException("无法计算的界值：" + expression, ex);
            }
        }
    }
}
