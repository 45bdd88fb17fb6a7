/*
 * Data holder grouping an id, a sell mode and a list of area entries.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Authority.Model
{
    public class RockeySoftInfo
    {
        public int SoftId { get; set; }

        public int SellMode { get; set; }

        /// <summary>
        /// Null until assigned, since nothing here initializes it.
        /// </summary>
        public List<RockeyAreaInfo> AreaInfo { get; set; }
    }
}
