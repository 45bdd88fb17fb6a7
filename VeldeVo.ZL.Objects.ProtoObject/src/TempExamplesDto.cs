/*
 * Property bag for one example entry that points to a node through a Guid and carries a name,
 * path, order, type and who/when audit fields.
 */
using ProtoBuf;
using System;


namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class TempExamplesDto
    {
        public System.Guid Id { get; set; }

        public System.Guid NodeId { get; set; }

        public string ExampleName { get; set; }

        public string ExamplePath { get; set; }

        public int OrderId { get; set; }

        public string CreateUser { get; set; }

        /// <summary>
        /// DateTime fields hold DateTime.MinValue until they are set.
        /// </summary>
        public System.DateTime CreateTime { get; set; }

        public string ModifyUser { get; set; }

        public System.DateTime LastModifyTime { get; set; }

        public int TypeId { get; set; }
    }
}
