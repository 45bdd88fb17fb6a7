/*
 * Base node fields plus one attached record's cell path, data Guid and data type.
 */
using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class TempNodeWidthData : TempNodeBase
    {
        public string CellPath { get; set; }

        public Guid DataId { get; set; }

        public int DataType { get; set; }
    }
}
