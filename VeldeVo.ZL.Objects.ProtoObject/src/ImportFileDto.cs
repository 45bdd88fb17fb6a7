/*
 * Bundles one data reference (cell path, Guid, integer type) with one node description into a
 * single import object.
 */
using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class TempDefaultData
    {
        public string CellPath { get; set; }
        public Guid DataId { get; set; }
        public int DataType { get; set; }
    }
    public class ImportFileDto
    {
        public TempDefaultData DataInfo { get; set; }
        public TempNodesDto NodeInfo { get; set; }
    }
}
