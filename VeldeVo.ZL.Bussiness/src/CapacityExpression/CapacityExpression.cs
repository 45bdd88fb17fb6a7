/*
 * Evaluates a rule made of comparison pieces joined by the letter N and returns one number.
 * GetResult resets the shared comparison record, uppercases the text, substitutes variable values
 * and splits on N. GetValueNode turns each piece into an operator state plus a value evaluated by
 * Calculator. RefreshCompareRec folds each node into the record as the single '=' value or as the
 * tightest lower or upper bound. GetResultFromCompareRec then clamps the '=' value between those
 * bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeldeVo.ZL.Bussiness.CapacityExpression
{
    /// <summary>
    /// All evaluation state lives in _fExpression and _fCompareRec. GetResult rebuilds both on
    /// entry, so an instance can be reused across calls while keeping its variable list.
    /// </summary>
    internal class CapacityExpression
    {
        /// <summary>
        /// 计算器
        /// </summary>
        private readonly Calculator _fCalculator;
        /// <summary>
        /// 定义变量正
        /// </summary>
        private List<VarDefine> _fVarList;
        /// <summary>
        /// 表达式
        /// </summary>
        private string _fExpression;
        /// <summary>
        /// 记录比较结果
        /// </summary>
        private CompareRec _fCompareRec;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CapacityExpression()
        {
            _fExpression = string.Empty;
            _fCalculator = new Calculator();
            _fVarList = new List<VarDefine>();
            _fExpression = string.Empty;
        }

        /// <summary>
        /// The setter sorts the given list in place by descending name length and keeps that same
        /// list, so entries added later through the getter are not re-sorted.
        /// </summary>
        public List<VarDefine> VarList
        {
            get { return GetVarList(); }
            set { SetVarList(value); }
        }
        /// <summary>
        /// 获取符号状态
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private CompareState GetCompareState(string symbol)
        {
            CompareState result;
            // Only exact operator text matches and anything else throws, though GetValueNode only
            // passes one of the five operators it searched for.
            if (symbol == ">=")
                result = CompareState.CsGreateRorEqual;
            else if (symbol == "<=")
                result = CompareState.CsLesSorEqual;
            else if (symbol == ">")
                result = CompareState.CsGreater;
            else if (symbol == "<")
                result = CompareState.CsLess;
            else if (symbol == "=")
                result = CompareState.CsEqual;
            else
                throw new Exception(string.Format("无效的符号:{0}", symbol));
            return result;
        }
        /// <summary>
        /// 功能：计算表达式
        /// </summary>
        /// <param name="exp">表达式</param>
        /// <returns>计算结果</returns>
        public virtual double GetResult(string exp)
        {
            // Resetting first matters: without it, Mid, Min and Max from a previous call would
            // survive, and a second '=' piece would throw.
            InitEnv();
            // Removing spaces and uppercasing makes variable replacement and the N split
            // case-insensitive, e.g. 'x >= 3 n = x' becomes 'X>=3N=X' before substitution.
            _fExpression = exp.Replace(" ", "").ToUpper();
            ReplaceVars();
            ValueNode xVnode;
            // Each N starts a new piece. An empty piece, such as the one after a trailing N, has
            // no operator and makes GetValueNode throw.
            var lStrarry = _fExpression.Split(new[] { "N" }, StringSplitOptions.None);
            for (int i = 0; i < lStrarry.Length; i++)
            {
                xVnode = GetValueNode(lStrarry[i].ToUpper());
                RefreshCompareRec(xVnode);
            }
            return GetResultFromCompareRec(_fCompareRec);
        }
        /// <summary>
        /// 功能：计算结果
        /// 日期：2012-02-09
        /// </summary>
        /// <param name="xCompareRec"></param>
        /// <returns></returns>
        private double GetResultFromCompareRec(CompareRec xCompareRec)
        {
            double result, NewValue, dMax, dMin;
            // An '=' piece is required, because bounds alone cannot produce a result.
            if (xCompareRec.Mid.State == CompareState.CsNull)
                throw new Exception("匹配失败：必须存在=运算符");
            NewValue = xCompareRec.Mid.Value;
            dMin = NewValue;
            dMax = NewValue;
            if (xCompareRec.Min.State != CompareState.CsNull)
            {
                // Strict bounds move by one whole unit, so >10 gives a lower limit of 11 and <50
                // gives an upper limit of 49.
                if (xCompareRec.Min.State == CompareState.CsGreater)
                    dMin = xCompareRec.Min.Value + 1;
                else
                    dMin = xCompareRec.Min.Value;
            }
            if (xCompareRec.Max.State != CompareState.CsNull)
            {
                if (xCompareRec.Max.State == CompareState.CsLess)
                    dMax = xCompareRec.Max.Value - 1;
                else
                    dMax = xCompareRec.Max.Value;
            }
            // Conflicting limits throw only when both bounds are present, e.g. >10 and <11 give a
            // lower limit of 11 above an upper limit of 10.
            if ((dMin > dMax) && (xCompareRec.Max.State != CompareState.CsNull) && (xCompareRec.Min.State != CompareState.CsNull))
                throw new Exception("匹配失败：必须存在=运算符");
            // The '=' value is clamped into the limits. With X=3, '=X*2N>=10N<50' gives Mid 6, Min
            // 10 and an upper limit of 49, so the result is max(10, 6) = 10, then min(49, 10) =
            // 10.
            result = NewValue;
            if (xCompareRec.Min.State != CompareState.CsNull)
            {
                result = Math.Max(dMin, result);
            }
            if (xCompareRec.Max.State != CompareState.CsNull)
            {
                result = Math.Min(dMax, result);
            }
            return result;
        }
        /// <summary>
        /// 获取值节点
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        private ValueNode GetValueNode(string exp)
        {
            ValueNode lValueNode = new ValueNode();
            int index = 0;
            string sSimble = string.Empty;
            var mSimbleList = new[] { ">=", "<=", ">", "<", "=" };
            index = 0;
            // The order tries two-character operators first so ">=" is not read as ">"; a piece
            // may start with its operator.
            for (int j = 0; j <= 4; j++)
            {
                index = exp.IndexOf(mSimbleList[j], StringComparison.Ordinal);
                if (index >= 0)
                {
                    sSimble = mSimbleList[j];
                    break;
                }
            }
            // The value comes only from the text after the operator and the text before it is
            // ignored, so '3>=10' and '>=10' both give 10.
            if (index < 0)
                throw new Exception(string.Format("'{0}------无效的表达式", exp));
            // This repeats the substitution ReplaceVars already made on the whole expression, in
            // the same longest-name-first order.
            foreach (var var in _fVarList)
            {
                exp = exp.Replace(var.VarName.ToUpper(), var.VarValue.ToString());
            }
            lValueNode.State = GetCompareState(sSimble);
            lValueNode.Value = _fCalculator.Calculate(exp.Substring(index + sSimble.Length));
            return lValueNode;
        }
        /// <summary>
        /// Getter
        /// </summary>
        /// <returns></returns>
        private List<VarDefine> GetVarList()
        {
            return _fVarList;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitEnv()
        {
            _fExpression = string.Empty;
            // All three slots start as CsNull, which RefreshCompareRec and GetResultFromCompareRec
            // read as holding no value yet.
            _fCompareRec = new CompareRec() { Max = { State = CompareState.CsNull }, Mid = { State = CompareState.CsNull }, Min = { State = CompareState.CsNull } };
        }
        /// <summary>
        /// 功能：按产量表达式将各符号的最小记录值保存下来
        /// 日期：2012-06-07
        /// </summary>
        /// <param name="NewNode">新节点</param>
        private void RefreshCompareRec(ValueNode NewNode)
        {
            switch (NewNode.State)
            {
                case CompareState.CsEqual:
                    // A second '=' piece throws, so a rule holds at most one.
                    if (_fCompareRec.Mid.State == CompareState.CsNull)
                        _fCompareRec.Mid = NewNode;
                    else
                        throw new Exception("匹配失败：按产量表达式将各符号的最小记录值保存下来");
                    break;
                case CompareState.CsGreater:
                case CompareState.CsGreateRorEqual:

                    if (_fCompareRec.Min.State == CompareState.CsNull)
                        _fCompareRec.Min = NewNode;
                    else
                    {
                        // Min keeps the largest lower bound: >=5 then >8 leaves >8, while >=5 then
                        // >5 keeps 5 but switches to the strict state.
                        if (_fCompareRec.Min.Value == NewNode.Value)
                        {
                            //当大于或等于值一样时，取更严格的大于
                            if (NewNode.State == CompareState.CsGreater)
                                _fCompareRec.Min.State = CompareState.CsGreater;
                        }
                        else if (_fCompareRec.Min.Value < NewNode.Value)
                            _fCompareRec.Min = NewNode;
                    }
                    break;
                case CompareState.CsLess:
                case CompareState.CsLesSorEqual:
                    if (_fCompareRec.Max.State == CompareState.CsNull)
                        _fCompareRec.Max = NewNode;
                    else
                    {
                        // Max mirrors this with the smallest upper bound: <=40 then <30 leaves
                        // <30.
                        if (_fCompareRec.Max.Value == NewNode.Value)
                        {
                            //当小于或等于值一样时，取更严格的小于
                            if (NewNode.State == CompareState.CsLess)
                                _fCompareRec.Max.State = CompareState.CsLess;
                        }
                        else if (_fCompareRec.Max.Value > NewNode.Value)
                            _fCompareRec.Max = NewNode;
                    }
                    break;
                default:
                    throw new Exception("匹配失败：按产量表达式将各符号的最小记录值保存下来");

            }
        }
        /// <summary>
        /// 替换变量
        /// </summary>
        private void ReplaceVars()
        {
            foreach (VarDefine var in _fVarList)
            {
                // Longer names are replaced first because SetVarList sorts by length, so a longer
                // name containing a shorter one stays intact.
                _fExpression = _fExpression.ToUpper().Replace(var.VarName.ToUpper(), var.VarValue.ToString());
            }
        }
        /// <summary>
        /// 设置变量数组
        /// </summary>
        /// <param name="Value"></param>
        private void SetVarList(List<VarDefine> Value)
        {
            _fVarList = Value;
            // Descending length means a name such as XX is replaced before X, so X cannot break it
            // apart first.
            _fVarList.Sort((x, y) => y.VarName.Length.CompareTo(x.VarName.Length));
        }
    }

    class CompareRec
    {
        /// <summary>
        /// Creating all three nodes keeps Max, Mid and Min non-null, so InitEnv can set their State
        /// through a nested initializer.
        /// </summary>
        public CompareRec()
        {
            Max = new ValueNode();
            Mid = new ValueNode();
            Min = new ValueNode();
        }

        public ValueNode Max { get; set; }
        public ValueNode Mid { get; set; }
        public ValueNode Min { get; set; }
    }
}
