using System;
namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// 整数类型的详细信息
	/// </summary>
	[Serializable]
    public class ModelSimFloorDetailIntX
	{
		public ModelSimFloorDetailIntX()
		{}
		#region Model
        /// <summary>
        /// Shares ValueID with the Double and XYZ detail classes, so which table the ID belongs to
        /// depends on the detail row's Key.
        /// </summary>
        private int _ValueID;
        /// <summary>
        /// Get or Set ValueID.
        /// ValueID
        /// </summary>
        /// <returns>int</returns>
        public int ValueID
        {
            get { return _ValueID; }
            set { _ValueID = value; }
        }

        private int _IntValue;
        /// <summary>
        /// Get or Set IntValue.
        /// 表示的是一个int型值
        /// </summary>
        /// <returns>int</returns>
        public int IntValue
        {
            // IntValue defaults to 0.
            get { return _IntValue; }
            set { _IntValue = value; }
        }

		#endregion Model
	}
}
