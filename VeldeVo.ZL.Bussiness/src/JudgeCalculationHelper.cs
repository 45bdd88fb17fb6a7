/*
 * Classifies an entered value against an inequality expression whose bounds are resolved through
 * InequationRandomize with a variable dictionary. Both overloads first fetch the bound strings,
 * where "#" marks a missing side. They also fetch the operator tags, taking the first tag as the
 * lower-bound operator and the last as the upper-bound one. A strict tag lets a value equal to its
 * bound pass. The first overload also derives a wider tolerance bound from a coefficient and
 * reports whether the value breaks it too. The second only reports whether the value is out of
 * range and whether both bounds exist, then returns the bound strings.
 */
using VeldeVo.ZL.Library.Inequation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.Bussiness
{
    public class JudgeCalculationHelper
    {
        /// <summary>
        /// Parser shared by the first overload; the second overload builds its own instance
        /// instead.
        /// </summary>
        InequationRandomize _inequationRandomize;

        public JudgeCalculationHelper()
        {
            _inequationRandomize = new InequationRandomize();
        }

        /// <summary>
        /// 判定超出/合格，针对不等式表达，录入值与系数相乘得到合格范围，然后与录入值比较
        /// </summary>
        /// <param name="recordVal">录入值</param>
        /// <param name="express">不等式表达式</param>
        /// <param name="offset">系数，上下偏差值</param>
        /// <param name="dicVars">变量字典</param>
        /// <param name="isOutRange">数据是否超出范围</param>
        /// <param name="isUnqualified">数据是否不合格</param>
        public void JudgeExpressOverbias(double recordVal,
            string express,
            double offset,
            Dictionary<string, double> dicVars,
            out bool isOutRange,
            out bool isUnqualified)
        {
            // Both flags start false, so any path that finds the value inside its bounds reports a
            // pass with no further assignment.
            isOutRange = false;
            isUnqualified = false;
            // tmpJS[0] is read as the lower bound and tmpJS[1] as the upper, either of which may
            // be "#"; the indexing needs the list to hold at least two entries.
            List<string> tmpJS = _inequationRandomize.GetJudgeSectionByExpression(express, dicVars);
            //获取运算符优先级
            var lstOperator = _inequationRandomize.GetOperatorPrecedences(express, dicVars, 0);
            // The first tag governs the lower bound and the last the upper; with a single tag both
            // name the same one, and on an empty list both take the enum default.
            var minTag = lstOperator.FirstOrDefault();
            var maxTag = lstOperator.LastOrDefault();

            //只有上限或者只有下限
            if (tmpJS[0] == "#" || tmpJS[1] == "#") // "#"代表正无穷或无穷小
            {
                //上限或下限
                if (tmpJS[0] == "#")
                {
                    // With only an upper bound present, the trailing argument 0 selects that
                    // bound, and the coefficient is passed along as well.
                    double maxValue = _inequationRandomize.GetSectionByExpression(express, dicVars, offset, 0);
                    // A strict less-than tag accepts a value equal to the bound; any other tag,
                    // including the default, counts equality as out of range.
                    if (maxTag == OperatorPrecedence.LESSTHAN)
                    {
                        if (recordVal > maxValue)
                        {
                            isOutRange = true;
                            // A zero coefficient skips the tolerance check, so the value can be
                            // out of range but never unqualified on this side.
                            if (offset != 0d)
                            {
                                // The tolerance bound moves outward from the limit: a positive
                                // limit is multiplied by the coefficient, any other is divided by
                                // it. For example, limit 10 with offset 1.1 gives 11, so 10.5 is
                                // out of range but still qualified, while limit -10 gives about
                                // -9.09.
                                double tmpValue = maxValue > 0 ? maxValue * offset : (maxValue / offset);
                                if (recordVal > tmpValue)
                                {
                                    isUnqualified = true;
                                    //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                                    return;
                                }
                            }
                        }
                    }
                    else if (recordVal >= maxValue)
                    {
                        isOutRange = true;
                        if (offset != 0d)
                        {
                            double tmpValue = maxValue > 0 ? maxValue * offset : (maxValue / offset);
                            if (recordVal >= tmpValue)
                            {
                                isUnqualified = true;
                                //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                                return;
                            }
                        }
                    }
                }
                else if (tmpJS[1] == "#")
                {
                    // With only a lower bound present, the trailing argument 1 selects that bound.
                    double minrangeValue = _inequationRandomize.GetSectionByExpression(express, dicVars, offset, 1);
                    if (minTag == OperatorPrecedence.GREATERTHAN)
                    {
                        if (recordVal < minrangeValue)
                        {
                            isOutRange = true;
                            if (offset != 0d)
                            {
                                // This mirrors the upper case in reverse: a positive limit is
                                // divided by the coefficient and any other is multiplied. For
                                // example, limit 10 with offset 1.1 gives about 9.09, so 9.5 is
                                // out of range yet qualified, while limit -10 gives -11.
                                double tmpValue = minrangeValue > 0 ? minrangeValue / offset : (minrangeValue * offset);
                                if (recordVal < tmpValue)
                                {
                                    isUnqualified = true;
                                    //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                                    return;
                                }
                            }
                        }
                    }
                    else if (recordVal <= minrangeValue)
                    {
                        isOutRange = true;
                        if (offset != 0d)
                        {
                            double tmpValue = minrangeValue>0 ?  minrangeValue / offset : (minrangeValue * offset);
                            if (recordVal <= tmpValue)
                            {
                                isUnqualified = true;
                                //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // With both bounds present, the list is read as [lower, upper].
                List<double> tmpsec = _inequationRandomize.GetSectionByExpression(express, dicVars, offset);
                double highRangeValue = 0;
                double lowRangeValue = 0;
                // The upper bound is checked first, with the same strict or non-strict rule and
                // the same outward widening as the one-sided branches.
                if (maxTag == OperatorPrecedence.LESSTHAN)
                {
                    if (recordVal > tmpsec[1])
                    {
                        isOutRange = true;
                        if (offset != 0d)
                        {
                            highRangeValue = tmpsec[1] > 0 ? tmpsec[1] * offset : (tmpsec[1] / offset);
                            if (recordVal > highRangeValue)
                            {
                                isUnqualified = true;
                                //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                            }
                        }
                    }
                }
                else if (recordVal >= tmpsec[1])
                {
                    isOutRange = true;
                    if (offset != 0d)
                    {
                        highRangeValue = tmpsec[1] > 0 ? tmpsec[1] * offset : (tmpsec[1] / offset);
                        if (recordVal >= highRangeValue) 
                        {
                            isUnqualified = true;
                            //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                        }
                    }
                }
                // The lower bound is checked only when the upper check has not already marked the
                // value unqualified, so an unqualified verdict from the upper side stands.
                if (!isUnqualified)
                {
                    if (minTag == OperatorPrecedence.GREATERTHAN)
                    {
                        if (recordVal < tmpsec[0])
                        {
                            isOutRange = true;
                            if (offset != 0d)
                            {
                                // For example, lower 20 with offset 1.25 gives 16, so 18 is only
                                // out of range, while 15 is unqualified.
                                lowRangeValue = tmpsec[0] > 0 ? tmpsec[0] / offset : (tmpsec[0] * offset);
                                if (recordVal < lowRangeValue)
                                {
                                    isUnqualified = true;
                                    //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                                    return;
                                }
                            }
                        }
                    }
                    else if (recordVal <= tmpsec[0])
                    {
                        isOutRange = true;
                        if (offset != 0d)
                        {
                            lowRangeValue = tmpsec[0] > 0 ? tmpsec[0] / offset : (tmpsec[0] * offset);
                            if (recordVal <= lowRangeValue)
                            {
                                isUnqualified = true;
                                //判定工序数据超出范围否 是-同时判定是否超出偏差范围（不合格）否-判定为合格
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 判定超出/合格,录入值与不等式进行比较
        /// </summary>
        /// <param name="recordVal">录入值</param>
        /// <param name="express">不等式表达式</param>
        /// <param name="dicVars">变量字典</param>
        /// <param name="isOutRange">是否超出</param>
        /// <param name="isCommon">是否正常范围</param>
        /// <returns>上下限值</returns>
        public List<string> JudgeExpressOverbias(double recordVal,
            string express,
            Dictionary<string, double> dicVars,
            out bool isOutRange,
            out bool isCommon)
        {
            // This overload uses a fresh parser rather than the shared field.
            InequationRandomize InequationRandomize = new InequationRandomize();
            List<string> tmpJS = InequationRandomize.GetJudgeSectionByExpression(express, dicVars);
            //获取运算符优先级
            var lstOperator = InequationRandomize.GetOperatorPrecedences(express, dicVars, 0);
            var minTag = lstOperator.FirstOrDefault();
            var maxTag = lstOperator.LastOrDefault();
            List<double> tmpsec = new List<double>();

            isOutRange = false;
            isCommon = false;

            //只有上限或者只有下限
            if (tmpJS[0] == "#" || tmpJS[1] == "#") // "#"代表正无穷或无穷小
            {
                //上限或下限
                if (tmpJS[0] == "#")
                {
                    double value = Convert.ToDouble(tmpJS[1]);
                    if (maxTag == OperatorPrecedence.LESSTHAN)
                    {
                        if (recordVal > value)
                        {
                            isOutRange = true;
                            
                        }
                    }
                    else if (recordVal >= value)
                    {
                        isOutRange = true;
                        
                    }
                }
                else if (tmpJS[1] == "#")
                {
                    double value = Convert.ToDouble(tmpJS[0]);
                    if (minTag == OperatorPrecedence.GREATERTHAN)
                    {
                        if (recordVal < value)
                        {
                            isOutRange = true;
                            
                        }
                    }
                    else if (recordVal <= value)
                    {
                        isOutRange = true;
                        
                    }
                }
            }
            //上下限
            else
            {
                // isCommon is set only in the two-sided case; a one-sided expression leaves it
                // false whatever the outcome.
                isCommon = true;
                tmpsec.Add(Convert.ToDouble(tmpJS[0]));
                tmpsec.Add(Convert.ToDouble(tmpJS[1]));

                if (maxTag == OperatorPrecedence.LESSTHAN)
                {
                    if (recordVal > tmpsec[1])
                    {
                        isOutRange = true;
                       
                    }
                }
                else if (recordVal >= tmpsec[1])
                {
                    isOutRange = true;
                    
                }
                // The lower check runs only when the upper one passed, and the flag alone does not
                // say which side failed.
                if (!isOutRange)
                {
                    if (minTag == OperatorPrecedence.GREATERTHAN)
                    {
                        if (recordVal < tmpsec[0])
                        {
                            isOutRange = true;
                            
                        }
                    }
                    else if (recordVal <= tmpsec[0])
                    {
                        isOutRange = true;
                        
                    }
                }
            }
            // The raw bound strings, "#" included, are returned unchanged whichever branch ran.
            return tmpJS;
        }
    }
}
