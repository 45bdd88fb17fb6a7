using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 3.6.0二维分图层存储时用
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailXYZX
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
            // Shared by the X, Y and Z values of one property value. It must match the referring
            // detail row's ValueID.
            get { return _ValueID; }
            set { _ValueID = value; }
        }

        /// <summary>
        /// 构件属性值分解为3个值序列后，保存在X维度的值
        /// </summary>
        private double _XValue = 0.00;
        /// <summary>
        /// 构件属性值分解为3个值序列后，保存在X维度的值
        /// </summary>
        public double XValue
        {
            // Each axis starts at 0.00. Setting only X leaves Y and Z at 0 rather than unset.
            get { return _XValue; }
            set { _XValue = value; }
        }

        /// <summary>
        /// 构件属性值分解为3个值序列后，保存在Y维度的值
        /// </summary>
        private double _YValue = 0.00;
        /// <summary>
        /// 构件属性值分解为3个值序列后，保存在Y维度的值
        /// </summary>
        public double YValue
        {
            // Defaults to 0.00 independently of X and Z.
            get { return _YValue; }
            set { _YValue = value; }
        }

        /// <summary>
        /// 构件属性值分解为3个值序列后，保存在Z维度的值
        /// </summary>
        private double _ZValue = 0.00;
        /// <summary>
        /// 构件属性值分解为3个值序列后，保存在Z维度的值
        /// </summary>
        public double ZValue
        {
            // Defaults to 0.00. A two-value property read back through this class gets Z = 0.
            get { return _ZValue; }
            set { _ZValue = value; }
        }
    }
}
