/*
 * Extends CBmGJ_EntParm with one polyline exposed as PlyTrueBound. Init only defers to the base
 * and never fills that polyline, so it holds whatever a caller assigns. Dispose runs DisposeImp
 * before the base cleanup.
 */
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_WallParm : CBmGJ_EntParm
    {
        #region key
        #endregion

        #region field
		private CPolyline _merWallBound;
        #endregion

           #region prop
		/// <summary>
		/// Reads and writes _merWallBound directly, with no check in between.
		/// </summary>
		public	 CPolyline	 PlyTrueBound
		{
			get{
				return _merWallBound;
			}
			set{
				_merWallBound=value;
			}
		}
		
        #endregion


        #region ctor
        #endregion



        #region invoke
        #endregion

        #region unsafe
			 protected void Init()
        {
            base.Init();
        }

        #endregion

        #region dispose
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // An explicit dispose calls DisposeImp first. On the finalizer path only
            // base.Dispose(false) runs.
            if (disposing)
            {
                try
                {
                    DisposeImp();
                }
                finally
                {
                 // This call is in finally, so the base still releases its part if DisposeImp
                 // throws.
                 base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion
        #region ext
        #endregion
    }
}
