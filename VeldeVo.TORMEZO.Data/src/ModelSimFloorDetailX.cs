using System;
namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// 模型楼层详细信息 ID为主键且自动增长
	/// </summary>
	[Serializable]
    public class ModelSimFloorDetailX
	{
		public ModelSimFloorDetailX()
		{}
		#region Model
        /// <summary>
        /// ID is the row key; the summary says it grows automatically, so a new object keeps 0
        /// until saved.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Get or Set ID.
        /// ID
        /// </summary>
        /// <returns>int</returns>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ObjID;
        /// <summary>
        /// Get or Set ObjID.
        /// 实体模型的ID
        /// </summary>
        /// <returns>int</returns>
        public int ObjID
        {
            get { return _ObjID; }
            set { _ObjID = value; }
        }

        private int _Key;
        /// <summary>
        /// Get or Set Key.
        /// 详细信息的数据类型
        /// </summary>
        /// <returns>int</returns>
        public int Key
        {
            // Key gives the data type of the value, and so says which typed detail table ValueID
            // refers to.
            get { return _Key; }
            set { _Key = value; }
        }

        private int _ValueID;
        /// <summary>
        /// Get or Set ValueID.
        /// 值
        /// </summary>
        /// <returns>int</returns>
        public int ValueID
        {
            // ValueID is a reference to a typed detail row, not the value itself.
            get { return _ValueID; }
            set { _ValueID = value; }
        }

		#endregion Model
	}
}
