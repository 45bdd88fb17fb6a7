using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// SimFloorEntWorkSegment
    /// </summary>
    [Serializable]
    public class ModelSimFloorEntWorkSegment
    {
        /// <summary>
        /// ID
        /// </summary>

        public int ID { get; set; }
        /// <summary>
        /// ObjID
        /// </summary>
        
        public int ObjID { get; set; }
        /// <summary>
        /// SubObjID
        /// </summary>
        
        public string SubObjID { get; set; }
        /// <summary>
        /// WorkSegmentID
        /// </summary>
        
        public int WorkSegmentID { get; set; }
        /// <summary>
        /// MD5
        /// </summary>
        
        public string MD5 { get; set; }
        /// <summary>
        /// Tag
        /// </summary>
        
        public int Tag { get; set; }
        /// <summary>
        /// EntInfo
        /// </summary>
        
        public byte[] EntInfo { get; set; }
    }
}
