using System;
namespace VeldeVo.TORMEZO.Data
{
	/// <summary>
	/// 三维坐标类型的详细信息
	/// </summary>
	[Serializable]
    public class ModelSimFloorDetailXYZX
	{
		public ModelSimFloorDetailXYZX()
		{}
		#region Model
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

        /// <summary>
        /// The three coordinates default to 0.0, so an unset point equals the origin.
        /// </summary>
        private double _XValue;
        /// <summary>
        /// Get or Set XValue.
        /// </summary>
        /// <returns>double</returns>
        public double XValue
        {
            get { return _XValue; }
            set { _XValue = value; }
        }

        private double _YValue;
        /// <summary>
        /// Get or Set YValue.
        /// </summary>
        /// <returns>double</returns>
        public double YValue
        {
            get { return _YValue; }
            set { _YValue = value; }
        }

        private double _ZValue;
        /// <summary>
        /// Get or Set ZValue.
        /// </summary>
        /// <returns>double</returns>
        public double ZValue
        {
            get { return _ZValue; }
            set { _ZValue = value; }
        }

		#endregion Model
	}
}
