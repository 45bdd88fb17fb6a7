using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// A row of SimFloor_Detail_{floor} joined with its SimFloor_Detail_XYZ_{floor} point.
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailXYZ
    {
        public int ID { get; set; }
        public int ObjID { get; set; }
        public int Key { get; set; }
        public int ValueID { get; set; }
        public double XValue { get; set; }
        public double YValue { get; set; }
        public double ZValue { get; set; }
    }
}
