/*
 * Full node description built on TempNodeBase, adding optional Guid links for section, subsection,
 * subentry and partition, plus binding, tree, partition code, inside and pack name text;
 * BatchNodesDto wraps a list of these nodes.
 */
using ProtoBuf;
using VeldeVo.ZL.Objects;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public sealed class TempNodesDto : TempNodeBase
    {
        /// <summary>
        /// The explicit parameterless constructor only calls the base one, so every nullable Guid
        /// starts as null.
        /// </summary>
        public TempNodesDto()
            : base()
        { }
        /// <summary>
        /// 章节
        /// </summary>
        public Guid? Section { get; set; }

        /// <summary>
        /// 条目
        /// </summary>
        public Guid? SubSection { get; set; }

        /// <summary>
        /// 子条目
        /// </summary>
        public Guid? Subentry { get; set; }

        /// <summary>
        /// 分区
        /// </summary>
        public Guid? InspectionLot { get; set; }

        public string BindingNode { get; set; }

        public string NodeTree { get; set; }

        /// <summary>
        /// 分区编码
        /// </summary>
        public string InspectionLotNumber { get; set; }

        public string InsideName { get; set; }

        public string PackName { get; set; }
    }

    public class BatchNodesDto
    {
        /// <summary>
        /// The list property starts null, and callers must assign it before they add any nodes.
        /// </summary>
        public List<TempNodesDto>  TempNodesDtos { get; set; }
    }
}
