using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 3.6.0二维分图层存储时用，每个构件的属性值对应一条记录
    /// </summary>
    [Serializable]
    public class ModelSimFloorDetailX
    {
        /// <summary>
        /// 无业务含义
        /// </summary>
        private int _ID;
        /// <summary>
        /// 无业务含义
        /// </summary>
        public int ID
        {
            // The setter stores any value with no range or uniqueness check. Defaults to 0.
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// 构件ObjID
        /// </summary>
        private int _ObjID;
        /// <summary>
        /// 构件ObjID
        /// </summary>
        public int ObjID
        {
            // Links this property row to a component by ObjID. Rows for one component share this
            // value, one row per property Key.
            get { return _ObjID; }
            set { _ObjID = value; }
        }

        /// <summary>
        /// 构件属性的ID
        /// </summary>
        private int _Key;
        /// <summary>
        /// 构件属性的ID
        /// </summary>
        public int Key
        {
            // Nothing checks Key for duplicates, so two rows with the same ObjID and Key can both
            // exist.
            get { return _Key; }
            set { _Key = value; }
        }

        /// <summary>
        /// 构件属性ID对应属性值在3个值序列中的下标
        /// </summary>
        private int _ValueID;
        /// <summary>
        /// 构件属性ID对应属性值在3个值序列中的下标
        /// </summary>
        public int ValueID
        {
            // Index into one of the three value sequences (double, int, XYZ). Those rows carry a
            // matching ValueID. An unset value reads as 0.
            get { return _ValueID; }
            set { _ValueID = value; }
        }
    }
}
