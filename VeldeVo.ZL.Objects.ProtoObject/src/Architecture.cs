/*
 * Plain data-transfer shapes for catalog nodes and parts records, with list wrappers for batch
 * calls and a small request carrying a pack number and a type number. None of these types carries
 * protobuf attributes, so none of their members is given a field number here.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class ArchitectureCatalogDto
    {
        public Guid Id { get; set; }
        public int TypeId { get; set; }
        public Guid StructId { get; set; }
        public Guid BindingNodeId { get; set; }
        public int TemplatePackId { get; set; }
        public Guid NodeId { get; set; }
        public Guid ParentId { get; set; }
        public int OrderId { get; set; }
        public string NodeName { get; set; }
    }
    public class BatchArchitectureCatalogDto
    {
        public List<ArchitectureCatalogDto> ArchitectureCatalogDtos { get; set; }
    }

    public class ArchitecturePartsDto
    {
        public Guid Id { get; set; }
        public Guid ArchitectureId { get; set; }
        public string PartName { get; set; }
        public int OrderId { get; set; }
        public string Capacity { get; set; }

        public string CapacityNote { get; set; }
    }

    public class ArchitecturePartsAddDto
    {
        public string Id { get; set; }
        /// <summary>
        /// Id is a string here while Model.Id is a Guid, and nothing in this type ties the two
        /// values together.
        /// </summary>
        public ArchitecturePartsDto Model { get; set; }
    }

    public class GetRequestDto
    {
        /// <summary>
        /// These are public fields, not properties, unlike the other types in this namespace.
        /// </summary>
        public int PackId;
        public int TypeId;
    }
}
