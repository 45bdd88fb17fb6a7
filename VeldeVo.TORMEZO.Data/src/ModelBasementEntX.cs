using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// BasementEnt_X: a work segment (zone) entity of a floor; Height, CHeight and BasePoint come from the joined floor and ProjectModelCoordinate.
    /// </summary>
    [Serializable]
    public class ModelBasementEntX
    {
        public int ID { get; set; }
        public int ProId { get; set; }
        public int FloorID { get; set; }
        public int ComID { get; set; }
        public string ComName { get; set; }
        public string EntInfo { get; set; }
        public int ComType { get; set; }
        public int Height { get; set; }
        public int CHeight { get; set; }
        public string BasePoint { get; set; }
    }
}
