/*
 * Building-structure node record whose own Id is a Guid while its node and parent references are
 * ints, plus a request pairing a parent id with a type id.
 */
using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public sealed class BuildingStructDto
    {
        public Guid Id { get; set; }
        public string NodeName { get; set; }
        public int TypeId { get; set; }
        public int NodeId { get; set; }
        public int ParentId { get; set; }
        public int OrderId { get; set; }
        public string Content { get; set; }
    }
    public class BuildingStructRequest
    {
        public int ParentId { get; set; }
        public int TypeId { get; set; }
    }
}
