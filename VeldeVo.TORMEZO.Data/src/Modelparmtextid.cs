using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// parmtextid: a parameter name or value text and its id; SourceId is the id of the same text in the source database.
    /// </summary>
    [Serializable]
    public class Modelparmtextid
    {
        public int id { get; set; }
        public string name { get; set; }
        public int SourceId { get; set; }
    }
}
