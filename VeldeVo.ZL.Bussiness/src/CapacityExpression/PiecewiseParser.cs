/*
 * Evaluates a formula for a given x and replaces a fractional result by its truncated part plus
 * one. Calculate first inserts '~' between digits and an adjacent x. It then either turns
 * comma-separated 'interval#expression' pieces into Piecewise objects for PiecewiseFunc, or hands
 * the text to CapacityExpression with x as its only variable. An out flag reports whether '全'
 * appeared in the expression used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.Bussiness.CapacityExpression
{
    public class PiecewiseParser
    {
        /// <summary>
        /// 功能：在数字与x之间增加符号：~
        /// 日期：2012-06-08
        /// </summary>
        /// <param name="exp">表达式</param>
        /// <returns>增加符号（~）的字符串</returns>
        public string Calculate_FormatExpression(string exp)
        {
            string str = string.Empty; // 字符串
            int i;
            char c;
            bool xHasNumBefore = false;
            bool xHasXBefore = false;
            // Two flags, cleared by any other character, put '~' only between directly adjacent
            // digits and x: '12x' becomes '12~x', 'x2' becomes 'x~2', and '2.5x' becomes '2.5~x'.
            for (i = 0; i < exp.Length; i++)
            {
                c = exp[i];
                switch (c)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        {
                            xHasNumBefore = true;
                            if (xHasXBefore)
                            {
                                str = str + "~" + c;
                            }
                            else
                            {
                                str += c;
                            }
                            xHasXBefore = false;
                            break;
                        }
                    case 'X':
                    case 'x':
                        {
                            xHasXBefore = true;
                            if (xHasNumBefore)
                            {
                                str = str + "~" + c;
                            }
                            else
                            {
                                str += c;
                            }
                            xHasNumBefore = false;
                            break;
                        }
                    default:
                        {
                            xHasNumBefore = false;
                            xHasXBefore = false;
                            str += c;
                            break;
                        }
                }
            }
            return str;
        }
        /// <summary>
        /// 功能：解析求值函数
        /// 日期：2012-06-08
        /// </summary>
        /// <param name="exp">求值表达式</param>
        /// <param name="x">自变量</param>
        /// <returns>求值结果</returns>
        public double Calculate(string exp, double x, out bool IsSpecailDesp)
        {
            IsSpecailDesp = true;
            double ret;
            // 格式化
            exp = Calculate_FormatExpression(exp);
            // Both ';' and ',' must appear after the first character for the text to be treated as
            // piecewise.
            if ((exp.IndexOf(';') > 0) && (exp.IndexOf(',') > 0))
            {
                // 如果是分段表达式
                PiecewiseFunc xPiecewiseFunc = new PiecewiseFunc(GePiecewiseList(exp));
                // The match result is not checked, so when no interval holds x, ret stays 0 and 0
                // is returned.
                xPiecewiseFunc.Calculate(x, out ret);
                IsSpecailDesp = xPiecewiseFunc.IsSpecialDesp && IsSpecailDesp;
            }
            else
            {
                CapacityExpression xCal = new CapacityExpression();
                List<VarDefine> xVarList = new List<VarDefine>();
                xVarList.Add(new VarDefine() { VarName = "x", VarValue = x });
                xCal.VarList = xVarList;
                // Here '全' counts only past the first character, and it is then rewritten to x so
                // it is substituted like x.
                IsSpecailDesp = exp.IndexOf('全') > 0 && IsSpecailDesp;
                exp = exp.Replace('全', 'x');
                ret = xCal.GetResult(exp);
            }
            // For example, 12.3 gives 13, while a whole number such as 12 passes through
            // unchanged.
            if (ret % 1 != 0)
            {
                ret = Math.Truncate(ret) + 1;
            }
            return ret;
        }
        /// <summary>
        /// 功能：从字符串中提起数值
        /// 日期：2012-06-08
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <returns>『原字符串中数值部分组成的字符串』对应的浮点数</returns>
        public double GetInterval_GetNumber(string str)
        {
            double result;
            int i;
            var xStrNum = string.Empty;
            // Every character except digits, '-' and '.' is dropped before parsing, e.g. '<=10'
            // gives 10 and '-5<' gives -5; an empty or unparsable remainder gives 0.
            if (str != string.Empty)
            {
                for (i = 0; i < str.Length; i++)
                {
                    char c = str[i];
                    switch (c)
                    {
                        case '-':
                        case '.':
                            {
                                xStrNum += c;
                                break;
                            }
                        default:
                            if (('0' <= c) && (c <= '9'))
                            {
                                xStrNum += c;
                            }
                            break;
                    }
                }
            }
            if (!double.TryParse(xStrNum, out result))
                result = 0.0d;

            return result;
        }
        /// <summary>
        /// 取折分点
        /// </summary>
        /// <param name="interval">折分点字符串</param>
        /// <returns></returns>
        private Interval GetInterval(string interval)
        {
            var result = new Interval();
            interval = interval.Trim();
            // Only a lowercase x is recognised. A one-sided bound gets a filler end, e.g. 'x<=10'
            // becomes '0x<=10', 'x>10' becomes '100000000x>10', and '10<x' becomes
            // '10<x100000000'.
            if (interval.IndexOf('x') == 0)
            {
                if (interval.IndexOf('<') > 0)
                    interval = "0" + interval;
                else if (interval.IndexOf('>') > 0)
                    interval = "100000000" + interval;
            }
            else if (interval.IndexOf('x') == interval.Length - 1)
            {
                if (interval.IndexOf('<') > 0)
                    interval = interval + "100000000";
                else if (interval.IndexOf('>') > 0)
                    interval = interval + "0";
            }
            // A '>' after the first character means the text reads from high to low, so index 0
            // swaps which side's '=' closes which end.
            int index = interval.IndexOf('>') > 0 ? 0 : 1;
            string[] lv_strarry = interval.Split(new[] { "x" }, StringSplitOptions.None);
            if (lv_strarry.Length == 2)
            {
                double[] values = { GetInterval_GetNumber(lv_strarry[0]), GetInterval_GetNumber(lv_strarry[1]) };

                result.Left = Math.Min(values[0], values[1]);
                result.Right = Math.Max(values[0], values[1]);

                // '10>=x>0' splits into '10>=' and '>0', giving Left 0 and Right 10 with the right
                // end closed by '10>=', i.e. (0, 10]. A filler side has no '=', so '0x<=10' gives
                // (0, 10] too.
                if (index == 0)
                {
                    result.LeftClosed = lv_strarry[1].IndexOf('=') > 0;
                    result.RightClosed = lv_strarry[0].IndexOf('=') > 0;
                }
                else
                {
                    result.LeftClosed = lv_strarry[0].IndexOf('=') > 0;
                    result.RightClosed = lv_strarry[1].IndexOf('=') >= 0;
                }
            }
            // Without exactly one x, Left and Right stay 0 with both ends open, which no x falls
            // in.
            return result;
        }

        // *****************限制条件表达式解析与计算函数集 BEGIN*******************

        private Piecewise GePiecewise(string exp)
        {
            Piecewise result = null;
            string[] lv_exparry = exp.Split((new[] { "#" }), StringSplitOptions.None);
            try
            {
                // Only text with exactly one '#' yields a piece, with the interval before it and
                // the expression after it; anything else returns null.
                if (lv_exparry.Length == 2)
                {
                    result = new Piecewise();
                    if (lv_exparry[1].ToUpper().IndexOf("N") <= 0)
                    {
                        // Plain pieces keep the expression as written.
                        result.Expression = lv_exparry[1];
                    }
                    else
                    {
                        result.Expression = lv_exparry[1];
                    }
                    result.Interval = GetInterval(lv_exparry[0]);
                }
            }
            finally
            {
                if (lv_exparry != null)
                    lv_exparry = null;
            }
            return result;
        }
        /// <summary>
        /// 功能：将分段表达式，转换为PiecewiseFunc类型对象
        /// 日期：2012-06-08
        /// </summary>
        /// <param name="exp">折分点字符串</param>
        /// <returns>PiecewiseFunc类型对象</returns>
        private Piecewise[] GePiecewiseList(string exp)
        {
            List<Piecewise> xPiecewise = new List<Piecewise>();
            int i;
            // An expression containing ',' would be cut apart here. Null pieces are dropped and
            // order is kept, which matters because the first interval holding x wins.
            string[] mArray = exp.Split((new[] { "," }), StringSplitOptions.None);
            for (i = 0; i < mArray.Length; i++)
            {
                Piecewise piecewise = GePiecewise(mArray[i]);
                if (piecewise != null)
                    xPiecewise.Add(piecewise);
            }
            return xPiecewise.ToArray();
        }

        // *****************限制条件表达式解析与计算函数集 END*******************

    }
}
