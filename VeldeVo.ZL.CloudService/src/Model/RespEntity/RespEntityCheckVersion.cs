/*
 * Version-check response: IsNew and Status as ints, plus PjId, a double Version and a DataList of
 * tableId entries.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    public class RespEntityCheckVersion
    {
        public int IsNew { get; set; }
        public int Status { get; set; }
        public int PjId { get; set; }
        public double Version { get; set; }
        public List<RespEntityCheckVersionData> DataList { get; set; }
    }

    /// <summary>
    /// Each listed entry holds only a tableId.
    /// </summary>
    public class RespEntityCheckVersionData
    {
        public int tableId { get; set; }
    }
}
