/*
 * Plain holder grouping one summary calculation's inputs: the writer, section Id, calculation
 * type, nodes to collect from and the target summary node.
 */
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using System;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    public class SummaryCalculate
    {
        public WriteCellDataTwo WriteCell;
        public int CurSectionId;
        public SummaryCalculateType Type;
        public DbProjectNodes[] CollectNodes;
        public DbProjectNodes CurSummaryNode;
    }
}
