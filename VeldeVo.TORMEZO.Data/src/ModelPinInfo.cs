using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// ModelPin: a pin (label) placed on the model, on a component (Comid/Handle) or at a position.
    /// </summary>
    [Serializable]
    public class ModelPinInfo
    {
        public int Pinid { get; set; }
        public string Name { get; set; }
        public string Comid { get; set; }
        public string Handle { get; set; }
        public string Position { get; set; }
        public int PositionType { get; set; }
        public int ModelPinType { get; set; }
        public string Description { get; set; }
        public string PartDesc { get; set; }
        public string Adjuncts { get; set; }
        public string ViewPortPic { get; set; }
        public string Photos { get; set; }
        public string FloorName { get; set; }
        public int Status { get; set; }
        public string ProjectId { get; set; }
        public string SubProjectId { get; set; }
    }
}
