/*
 * Base fields shared by TempNodesDto and TempNodeWidthData: a Guid key plus integer pack, type,
 * node, parent and order values.
 */
using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class TempNodeBase
    {
        public Guid Id { get; set; }
        public int PackId { get; set; }
        public string NodeName { get; set; }
        public int TypeId { get; set; }
        public int NodeId { get; set; }
        public int ParentId { get; set; }
        public int OrderId { get; set; }
    }
}
