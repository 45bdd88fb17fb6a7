/*
 * Init reads eight scalar values through ClrCoreUtil from the object behind m_pImp: DBG, GZ,
 * insert-point BG, width, distance to the right, the default-GZ flag, and the minimum and maximum
 * GZ. The edge polyline, both direction vectors, the insert point and the width list are never
 * filled there and come only from callers. Properties wrap fields directly, some under other
 * names. Dispose calls DisposeImp and then the base.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmWinBanParm : CBmEntParm
    {
        #region key
        #endregion

        #region field
		private CPolyline _edge;
		private CVector3d _dircBegin;
		private CVector3d _dircEnd;
		private double _blDBG;
		/// <summary>
		/// Exposed as BlHigh and read from GetWinBanGZ.
		/// </summary>
		private double _blGZ;
		private CPoint3d _ptInsert;
		private double _blInsertPtBG;
		private double _blWinBWidth;
		/// <summary>
		/// A double despite the Pt prefix of PtToRight, and read from GetWinBanPtToRight.
		/// </summary>
		private double _ptTR;
		/// <summary>
		/// The AryWallWidth setter keeps the caller's list by reference. The field is null until a
		/// list is assigned.
		/// </summary>
		private List<double> _aryWidth;
		private bool _bIsDefGZ;
		/// <summary>
		/// These two fields are exposed as WinBan_StartGZ and WinBan_EndGZ and read from
		/// GetWinBanMinGZ and GetWinBanMaxGZ. Init copies both as given and does not enforce any
		/// order between them.
		/// </summary>
		private double _bWinBMinGZ;
		private double _bWinBMaxGZ;
        #endregion

           #region prop
		public	 CPolyline	 PlyEdge
		{
			get{
				return _edge;
			}
			set{
				_edge=value;
			}
		}
		
		public	 CVector3d	 VctBeginDirc
		{
			get{
				return _dircBegin;
			}
			set{
				_dircBegin=value;
			}
		}
		
		public	 CVector3d	 VctEndDirc
		{
			get{
				return _dircEnd;
			}
			set{
				_dircEnd=value;
			}
		}
		
		public	 double	 BlDBG
		{
			get{
				return _blDBG;
			}
			set{
				_blDBG=value;
			}
		}
		
		public	 double	 BlHigh
		{
			get{
				return _blGZ;
			}
			set{
				_blGZ=value;
			}
		}
		
		public	 CPoint3d	 PtInsert
		{
			get{
				return _ptInsert;
			}
			set{
				_ptInsert=value;
			}
		}
		
		public	 double	 BlInsertPtBG
		{
			get{
				return _blInsertPtBG;
			}
			set{
				_blInsertPtBG=value;
			}
		}
		
		public	 double	 WinBanWidth
		{
			get{
				return _blWinBWidth;
			}
			set{
				_blWinBWidth=value;
			}
		}
		
		public	 double	 PtToRight
		{
			get{
				return _ptTR;
			}
			set{
				_ptTR=value;
			}
		}
		
		public	 List<double>	 AryWallWidth
		{
			get{
				return _aryWidth;
			}
			set{
				_aryWidth=value;
			}
		}
		
		public	 bool	 IsDefaultGZ
		{
			get{
				return _bIsDefGZ;
			}
			set{
				_bIsDefGZ=value;
			}
		}
		
		public	 double	 WinBan_StartGZ
		{
			get{
				return _bWinBMinGZ;
			}
			set{
				_bWinBMinGZ=value;
			}
		}
		
		public	 double	 WinBan_EndGZ
		{
			get{
				return _bWinBMaxGZ;
			}
			set{
				_bWinBMaxGZ=value;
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
			_blDBG = ClrCoreUtil.GetWinBanDBG(m_pImp);
			_blGZ = ClrCoreUtil.GetWinBanGZ(m_pImp);
			// Copied once. Setting BlInsertPtBG later changes only this field.
			_blInsertPtBG = ClrCoreUtil.GetWinBanInsertPtBG(m_pImp);
			_blWinBWidth = ClrCoreUtil.GetWinBanWidth(m_pImp);
			_ptTR = ClrCoreUtil.GetWinBanPtToRight(m_pImp);
			// A non-zero result sets IsDefaultGZ to true, for example 1 gives true and 0 gives
			// false.
			_bIsDefGZ =  ClrCoreUtil.GetWinBanIsDefGZ(m_pImp)!=0;
			_bWinBMinGZ = ClrCoreUtil.GetWinBanMinGZ(m_pImp);
			_bWinBMaxGZ = ClrCoreUtil.GetWinBanMaxGZ(m_pImp);
			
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
                 // This call is in finally, so the base cleans up even when DisposeImp throws.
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
