using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 3.6.0二维分图层存储时用，存储int值
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailIntX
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
            // Must equal the ValueID of the referring detail row; the two records are joined only
            // through this number.
            get { return _ValueID; }
            set { _ValueID = value; }
        }

        /// <summary>
        /// 属性值存储在这个序列中
        /// </summary>
        private int _IntValue;
        /// <summary>
        /// 属性值存储在这个序列中
        /// </summary>
        public int IntValue
        {
            // An int field defaults to 0, so an unset value is indistinguishable from a stored
            // zero.
            get { return _IntValue; }
            set { _IntValue = value; }
        }
    }
}
