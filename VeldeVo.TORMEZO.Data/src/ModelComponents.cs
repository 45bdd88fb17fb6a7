using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// Components: one component definition of a floor, with its parameter blobs.
    /// </summary>
    [Serializable]
    public class ModelComponents
    {
        public int ID { get; set; }
        public string ComName { get; set; }
        public int FloorID { get; set; }
        public int ComType { get; set; }
        public int Volume { get; set; }
        public byte[] ComParms { get; set; }
        public byte[] QddeData { get; set; }
        public byte[] VctorParms { get; set; }
        public int ShowID { get; set; }
        public string Bz { get; set; }
        public int EditMode { get; set; }
        public int NewID { get; set; }
    }
}
