using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// SimFloor
    /// </summary>
    [Serializable]
    public class ModelSimFloorX
    {
        /// <summary>
        /// 构件名称
        /// </summary>
        public string ComName { get; set; }
        /// <summary>
        /// 构件类型
        /// </summary>
        public int ComType { get; set; }
        /// <summary>
        /// 原始的ObjId，用于临时记录旧构件的ObjId，由于老PM5D的ObjId一致会出现对应的情况
        /// </summary>
        public int OldObjId { get; set; }
        /// <summary>
        /// 数据转换使用 记录新的桩号
        /// </summary>
        public string NewGjCode { get; set; }
        /// <summary>
        /// 顶标高
        /// </summary>
        public string TopElevation { get; set; }
        /// <summary>
        /// 底标高
        /// </summary>
        public string BottomElevation { get; set; }
        /// <summary>
        /// ObjID
        /// </summary>
        public int ObjID { get; set; }
        /// <summary>
        /// ComID
        /// </summary>
        public int ComID { get; set; }
        /// <summary>
        /// ProGuid
        /// </summary>
        public string ProGuid { get; set; }
        /// <summary>
        /// OldComID
        /// </summary>
        public int OldComID { get; set; }
        /// <summary>
        /// Handle
        /// </summary>
        public string Handle { get; set; }
        /// <summary>
        /// GjCode
        /// </summary>
        public string GjCode { get; set; }
        /// <summary>
        /// Rev
        /// </summary>
        public int Rev { get; set; }
        /// <summary>
        /// DelRev
        /// </summary>
        public int DelRev { get; set; }
    }
}
