/*
 * Carries a polyline, a vector, a list of doubles and one double on top of CBmEntParm. Init fills
 * only the double, reading it through ClrCoreUtil from the object behind m_pImp after the base has
 * initialised. Callers set the other three values. Dispose runs DisposeImp before the base
 * cleanup.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmTYParm : CBmEntParm
    {
        #region key
        #endregion

        #region field
		private CPolyline _poly;
		private CVector3d _vect;
		/// <summary>
		/// The DArrBG setter stores the caller's list itself rather than a copy, so later edits to
		/// that list show through here.
		/// </summary>
		private List<double> _arrBG;
		private double _bliptbg;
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
		
		public	 CVector3d	 Vect
		{
			get{
				return _vect;
			}
			set{
				_vect=value;
			}
		}
		
		public	 List<double>	 DArrBG
		{
			get{
				return _arrBG;
			}
			set{
				_arrBG=value;
			}
		}
		
		public	 double	 BlInsertPtBG
		{
			get{
				return _bliptbg;
			}
			set{
				_bliptbg=value;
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
			// This value is read once, and the BlInsertPtBG setter changes only the field, not the
			// object behind m_pImp.
			_bliptbg = ClrCoreUtil.GetTYInsertPtBG(m_pImp);
        }

        #endregion

        #region dispose
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // An explicit dispose calls DisposeImp first. Finalization goes straight to
            // base.Dispose(false).
            if (disposing)
            {
                try
                {
                    DisposeImp();
                }
                finally
                {
                 // This call is in finally, so the base still cleans up when DisposeImp throws.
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
