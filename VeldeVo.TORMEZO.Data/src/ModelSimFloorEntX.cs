using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// SimFloorEnt
    /// </summary>
    [Serializable]
    public class ModelSimFloorEntX
    {
        /// <summary>
        /// 新的ObjID（算量）
        /// </summary>
        public int NewObjId { get; set; }
        /// <summary>
        /// WorkSegmentID
        /// </summary>        
        public int WorkSegmentID { get; set; }
        /// <summary>
        /// MajorType
        /// </summary>        
        public int MajorType { get; set; }
        /// <summary>
        /// ID
        /// </summary>        
        public int ID { get; set; }
        /// <summary>
        /// ObjID
        /// </summary>        
        public int ObjID { get; set; }
        /// <summary>
        /// Tag
        /// </summary>        
        public int Tag { get; set; }
        /// <summary>
        /// EntInfo
        /// </summary>        
        public byte[] EntInfo { get; set; }
        /// <summary>
        /// Rev
        /// </summary>        
        public int Rev { get; set; }
        /// <summary>
        /// DelRev
        /// </summary>        
        public int DelRev { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        private string beginTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string BeginTime
        {
            // Stored as raw text with no parsing or format check; callers must read and write the
            // same text format. The field stays null until assigned.
            get { return beginTime; }
            set { beginTime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        private string endTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        {
            // Same as BeginTime: plain text, nothing checks its order against BeginTime. Null
            // until assigned.
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// 楼层ID
        /// </summary>
        private int floorID;
        /// <summary>
        /// 楼层ID
        /// </summary>
        public int FloorID
        {
            // Defaults to 0 when never set, so a record with no floor assigned cannot be told
            // apart from one on floor ID 0.
            get { return floorID; }
            set { floorID = value; }
        }

        /// <summary>
        /// 基点
        /// </summary>
        private string basePoint;
        /// <summary>
        /// 基点
        /// </summary>
        public string BasePoint
        {
            // Kept as an unparsed string; any coordinate format is decided by the code that fills
            // it. Null until assigned.
            get { return basePoint; }
            set { basePoint = value; }
        }

        /// <summary>
        /// 工程ID
        /// </summary>
        private string proGuid;
        /// <summary>
        /// 工程ID
        /// </summary>
        public string ProGuid
        {
            // Null until set. Nothing here ties it to a project record, so a mismatch goes
            // unnoticed.
            get { return proGuid; }
            set { proGuid = value; }
        }


        /// <summary>
        /// 构件类型
        /// </summary>

        private int comType;
        /// <summary>
        /// 构件类型
        /// </summary>
        public int ComType
        {
            // Defaults to 0 when unset. The setter accepts any int, so ComType and ComName are
            // never checked against each other.
            get { return comType; }
            set { comType = value; }
        }

        /// <summary>
        /// 构件名称
        /// </summary>

        private string comName;
        /// <summary>
        /// 构件名称
        /// </summary>
        public string ComName
        {
            get { return comName; }
            set { comName = value; }
        }
    }
}
