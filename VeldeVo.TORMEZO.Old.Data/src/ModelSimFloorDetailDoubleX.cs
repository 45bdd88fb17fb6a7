using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 3.6.0二维分图层存储时用，存储double值
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailDoubleX
    {
        /// <summary>
        /// 构件属性ID对应属性值在3个值序列中的下标
        /// </summary>
        private int _ValueID;
        /// <summary>
        /// 构件属性ID对应属性值在3个值序列中的下标
        /// </summary>
        public int ValueID
        {
            // Must equal the ValueID of the detail row that points here; that match is the only
            // link between the two.
            get { return _ValueID; }
            set { _ValueID = value; }
        }

        /// <summary>
        /// 属性值存储在这个序列中
        /// </summary>
        private double _DoubleValue = 0.00;
        /// <summary>
        /// 属性值存储在这个序列中
        /// </summary>
        public double DoubleValue
        {
            // Starts at 0.00, so a value that was never set reads the same as a stored zero.
            get { return _DoubleValue; }
            set { _DoubleValue = value; }
        }
    }
}
