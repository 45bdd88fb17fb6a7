/*
 * Groups the MEP members that share one single-pipe hanger, checks their spacing and finds the
 * span that all of their effective ranges share. DistanceCheck compares neighbouring members;
 * CombineSection places each member's range ends on an unbound line through Origin along Direction
 * and returns the common part as an EffectiveSection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using VeldeVo.MepProject.MepWork.General.SupportHanger.Base.MepInfo;
using VeldeVo.Common.RevitClass.Utils;
using VeldeVo.MepProject.MepWork.General.SupportHanger.Base.Model;

namespace VeldeVo.MepProject.MepWork.General.SupportHanger.Deal.SinglePipeHanger.Model
{
    public class SinglePipeHangerGM : AbstractGroup
    {
        public SinglePipeHangerGM(List<MEPBase> meps, SinglePipeHangerAM owner, int id) : base(meps, owner, id) { }

        //检查成员间距是否满足要求
        public override void DistanceCheck()
        {
            //基础检查 判断任何一个成员管线间距超过500错误抛出
            double distance = UnitTransUtils.MMToFeet(500);
            // Only neighbouring pairs in list order are compared, so the order of MEPMembers
            // decides which gaps get checked.
            for (int i = 0; i < this.MEPMembers.Count - 1; i++)
            {
                if (this.MEPMembers[i].DistanceTo(this.MEPMembers[i + 1], DistanceTypeEnum.Inside) > distance)
                {
                    throw new Exception("存在两管线水平相距大于500mm，请调整后重新选取。");
                }
            }
        }

        //生成支吊架组有效段，用于装饰横担
        public override EffectiveSection CombineSection()
        {
            //1.创建一个直线做展开计算；
            Line center = Line.CreateUnbound(Origin, Direction);
            //2.得到成员有效的起点和终点，然后转换为数据点；
            List<ValueDot> starts = MEPMembers
                 .Select(p => new ValueDot(p.EffectiveRange.Start, p.MemberId, center))
                 .ToList();
            List<ValueDot> ends = MEPMembers
                 .Select(p => new ValueDot(p.EffectiveRange.End, p.MemberId, center))
                 .ToList();
            //3.对有效水平段先排序；
            var comparer = new ValueDotComparer(Direction);
            // Sorting along Direction puts both lists in order of position on the center line.
            starts.Sort(comparer);
            ends.Sort(comparer);
            //4.取得有效的开始的右点和有效终点的左点；
            var maxMin = starts.LastOrDefault();
            // The latest start and earliest end bound the common overlap, e.g. starts 0 and 100
            // with ends 300 and 400 give 100 to 300.
            var minMax = ends.FirstOrDefault();
            //4.当开始的右点在有效终点的右边已不太可能重叠，抛出异常；否则合并所有成员有效长度；
            if (!minMax.IsMoreThan(maxMin))
            {
                throw new Exception("无有效重叠区域");
            }
            else
            {
                return new EffectiveSection(maxMin.Dot, minMax.Dot);
            }
        }
    }
}
