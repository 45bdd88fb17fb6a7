using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// A row of SimFloor_Detail_{floor} joined with its SimFloor_Detail_Buf_{floor} value.
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailBuf
    {
        public int ID { get; set; }
        public int ObjID { get; set; }
        public int Key { get; set; }
        public int ValueID { get; set; }
        public byte[] BufValue { get; set; }
    }
}
