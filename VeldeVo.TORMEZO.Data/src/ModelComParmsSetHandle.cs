/*
 * Serializable parameter record shaped like ModelComParmsSetComID plus a Handle string; unset
 * strings read as null, ints as zero.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    [Serializable]
    public class ModelComParmsSetHandle
    {
        public int ComID { get; set; }
        public string Handle { get; set; }
        public int SubComType { get; set; }
        public string ParmName { get; set; }
        public string ParmValue { get; set; }
        public string InvalidMsg { get; set; }
    }
}
