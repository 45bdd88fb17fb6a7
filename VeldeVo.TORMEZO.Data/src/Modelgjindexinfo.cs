using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// gjindexinfo: one row per component (CAD handle) of a project; the old schema also keeps floorid, comtype and proguid.
    /// </summary>
    [Serializable]
    public class Modelgjindexinfo
    {
        public int id { get; set; }
        public int floorid { get; set; }
        public int comid { get; set; }
        public string handle { get; set; }
        public int comtype { get; set; }
        public int proid { get; set; }
        public string proguid { get; set; }
        public int oldcomid { get; set; }
        public string gjcode { get; set; }
        public int rev { get; set; }
        public int delrev { get; set; }
        public int OldObjId { get; set; }
        public int SourceObjId { get; set; }
        public int SourceFloorId { get; set; }
        public string NewGjCode { get; set; }
        public string TopElevation { get; set; }
        public string BottomElevation { get; set; }
    }
}
