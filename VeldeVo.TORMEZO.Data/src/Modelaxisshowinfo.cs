using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// axisshowinfo: the axis display data of a floor.
    /// </summary>
    [Serializable]
    public class Modelaxisshowinfo
    {
        public int id { get; set; }
        public int proid { get; set; }
        public int floorid { get; set; }
        public string buffer { get; set; }
    }
}
