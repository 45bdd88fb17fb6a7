using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// gjparminfo: one parameter of a component (gjid = gjindexinfo.id). The new schema keeps the name and value as parmtextid ids (ParmName/ParmValue hold their text), the old one as text.
    /// </summary>
    [Serializable]
    public class Modelgjparminfo
    {
        public int id { get; set; }
        public int gjid { get; set; }
        public int proid { get; set; }
        public int parmtype { get; set; }
        public int parmnameid { get; set; }
        public int parmvalueid { get; set; }
        public string parmname { get; set; }
        public string parmvalue { get; set; }
        public string ParmName { get; set; }
        public string ParmValue { get; set; }
        public int ComId { get; set; }
        public int OldComId { get; set; }
        public string Handle { get; set; }
    }
}
