using System;
namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// 实数类型的详细信息
	/// </summary>
	[Serializable]
    public class ModelSimFloorDetailDoubleX
	{
		public ModelSimFloorDetailDoubleX()
		{}
		#region Model

        /// <summary>
        /// ValueID is what a detail row's ValueID points to.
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

        private double _DoubleValue;
        /// <summary>
        /// Get or Set DoubleValue.
        /// 表示一个double值
        /// </summary>
        /// <returns>double</returns>
        public double DoubleValue
        {
            // A plain double; 0.0 is also its unset value.
            get { return _DoubleValue; }
            set { _DoubleValue = value; }
        }

		#endregion Model
	}
}
