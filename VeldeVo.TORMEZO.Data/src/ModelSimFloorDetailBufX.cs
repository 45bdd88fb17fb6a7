using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// SimFloor_Detail_Buf_X: a binary detail value; Key and BasePoint come from the joined detail and coordinate rows.
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailBufX
    {
        public int ValueID { get; set; }
        public byte[] BufValue { get; set; }
        public int Key { get; set; }
        public string BasePoint { get; set; }
    }
}
