/*
 * Adds a polyline and two doubles to CBmEntParm. Init copies the two doubles through ClrCoreUtil
 * from the object behind m_pImp after the base has initialised, while the polyline is left for
 * callers to set. Dispose runs DisposeImp before the base cleanup.
 */
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmYtypzsParm : CBmEntParm
    {
        #region key
        #endregion

        #region field
		private CPolyline _poly;
		/// <summary>
		/// Exposed as BG and read in Init from GetYtypzsBG.
		/// </summary>
		private double _jfbg;
		/// <summary>
		/// Exposed as Hd and read from GetYtypzsHd.
		/// </summary>
		private double _hd;
        #endregion

           #region prop
		public	 CPolyline	 Poly
		{
			get{
				return _poly;
			}
			set{
				_poly=value;
			}
		}
		
		public	 double	 BG
		{
			get{
				return _jfbg;
			}
			set{
				_jfbg=value;
			}
		}
		
		public	 double	 Hd
		{
			get{
				return _hd;
			}
			set{
				_hd=value;
			}
		}
		
        #endregion


        #region ctor
        #endregion



        #region invoke
        #endregion

        #region unsafe
			 protected unsafe void Init()
        {
            base.Init();
			// Both values are copied once. Later writes through BG or Hd change only these fields.
			_jfbg = ClrCoreUtil.GetYtypzsBG(m_pImp);
			_hd = ClrCoreUtil.GetYtypzsHd(m_pImp);
			
        }

        #endregion

        #region dispose
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // DisposeImp runs only on an explicit dispose. The finalizer path calls
            // base.Dispose(false) alone.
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
