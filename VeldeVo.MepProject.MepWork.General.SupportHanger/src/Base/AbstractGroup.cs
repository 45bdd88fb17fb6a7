using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using VeldeVo.MepProject.MepWork.General.SupportHanger.Base.MepInfo;

namespace VeldeVo.MepProject.MepWork.General.SupportHanger.Base.Model
{
    /// <summary>
    /// 支吊架布置：持有其支吊架组
    /// </summary>
    public abstract class AbstractManager
    {
    }

    /// <summary>
    /// 支吊架组：同一支吊架承托的一排管线（按跨向排好）
    /// </summary>
    public abstract class AbstractGroup
    {
        protected AbstractGroup(List<MEPBase> meps, AbstractManager owner, int id)
        {
            MEPMembers = meps;
            Owner = owner;
            Id = id;
            Origin = meps[0].Center.Origin;
            Direction = meps[0].Center.Direction;
        }

        public List<MEPBase> MEPMembers { get; }
        public AbstractManager Owner { get; }
        public int Id { get; }

        /// <summary> 组的基点（首根管线中心线上） </summary>
        public XYZ Origin { get; }

        /// <summary> 管线走向 </summary>
        public XYZ Direction { get; }

        /// <summary> 检查成员间距，不满足时抛出异常 </summary>
        public abstract void DistanceCheck();

        /// <summary> 组的有效段（各成员有效段的重叠部分） </summary>
        public abstract EffectiveSection CombineSection();
    }

    /// <summary>
    /// 有效段：起点到终点
    /// </summary>
    public class EffectiveSection
    {
        public EffectiveSection(XYZ start, XYZ end)
        {
            Start = start;
            End = end;
        }

        public XYZ Start { get; }
        public XYZ End { get; }
    }

    /// <summary>
    /// 点在展开直线上的投影及其位置值
    /// </summary>
    public class ValueDot
    {
        public ValueDot(XYZ point, int memberId, Line center)
        {
            var result = center.Project(point);
            Dot = result.XYZPoint;
            Value = result.Parameter;
            MemberId = memberId;
        }

        public XYZ Dot { get; }
        public double Value { get; }
        public int MemberId { get; }

        /// <summary> 沿直线方向严格在 other 之后 </summary>
        public bool IsMoreThan(ValueDot other)
        {
            return Value > other.Value + 1e-9;
        }
    }

    /// <summary>
    /// 按沿 direction 的先后排序
    /// </summary>
    public class ValueDotComparer : IComparer<ValueDot>
    {
        private readonly XYZ m_direction;

        public ValueDotComparer(XYZ direction)
        {
            m_direction = direction;
        }

        public int Compare(ValueDot a, ValueDot b)
        {
            return Math.Sign(a.Dot.DotProduct(m_direction) - b.Dot.DotProduct(m_direction));
        }
    }
}

namespace VeldeVo.MepProject.MepWork.General.SupportHanger.Base.MepInfo
{
    using VeldeVo.MepProject.MepWork.General.SupportHanger.Base.Model;

    public enum DistanceTypeEnum
    {
        /// <summary> 中心线间距 </summary>
        Center,
        /// <summary> 净距（外壁之间） </summary>
        Inside,
        /// <summary> 外距（两外侧外壁之间） </summary>
        Outside
    }

    /// <summary>
    /// 管线（管道、风管、桥架）：中心线、半宽与可布置支吊架的有效段
    /// </summary>
    public class MEPBase
    {
        public MEPBase(int memberId, XYZ start, XYZ end, double halfWidth)
        {
            MemberId = memberId;
            Center = Line.CreateBound(start, end);
            HalfWidth = halfWidth;
            EffectiveRange = new EffectiveSection(start, end);
        }

        public int MemberId { get; }
        public Line Center { get; }
        public double HalfWidth { get; }
        public EffectiveSection EffectiveRange { get; set; }

        /// <summary>
        /// 与另一根平行管线的水平距离
        /// </summary>
        public double DistanceTo(MEPBase other, DistanceTypeEnum type)
        {
            XYZ d = Center.Direction;
            XYZ v = other.Center.Origin - Center.Origin;
            XYZ perp = v - d * v.DotProduct(d);
            double center = Math.Sqrt(perp.X * perp.X + perp.Y * perp.Y);
            switch (type)
            {
                case DistanceTypeEnum.Inside: return center - HalfWidth - other.HalfWidth;
                case DistanceTypeEnum.Outside: return center + HalfWidth + other.HalfWidth;
                default: return center;
            }
        }
    }
}
