/*
 * Init reads nine scalar values through ClrCoreUtil from the object behind m_pImp: the bulge, four
 * values at the start and end, two lean angles, the XQiang flag and the top value. The points,
 * polylines, borders, border lists and vectors are never filled there, so callers must set them.
 * Each property wraps one field with no checks, sometimes under a different name. Dispose calls
 * DisposeImp before the base cleanup.
 */
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 墙体参数实体类
    /// </summary>
    public partial class CBmWallParm : CBmEntParm
    {
        #region key
        #endregion

        #region field
		private CPoint3d _pt_zx_Begin;
		private CPoint3d _pt_zx_End;
		private double _zx_bulge;
		/// <summary>
		/// Exposed as WallBoundPoly, and not filled by Init.
		/// </summary>
		private CPolyline _wallBound;
		/// <summary>
		/// These four borders are exposed as BrdLeftBxOfWall, BrdRightBxOfWall, BrdBeginBxOfWall
		/// and BrdEndBxOfWall. They stay unset until a caller assigns them.
		/// </summary>
		private CBorder _orgBrdLeft;
		private CBorder _orgBrdRight;
		private CBorder _orgBrdBeg;
		private CBorder _orgBrdEnd;
		private double _startDingbg;
		private double _endDingbg;
		private double _startDibg;
		private double _endDibg;
		/// <summary>
		/// The start and end lean angles are read in Init from GetWallStartLeanAngle and
		/// GetWallEndLeanAngle and exposed as LeanAngleBegin and LeanAngleEnd.
		/// </summary>
		private double _stLeanAngle;
		private double _edLeanAngle;
		/// <summary>
		/// Exposed as BrdsManPu rather than under its field name. Like _orgBrdsWqwbx, it holds the
		/// caller's list by reference and is null until assigned.
		/// </summary>
		private List<CBorder> _orgBrdsRoom;
		private List<CBorder> _orgBrdsWqwbx;
		/// <summary>
		/// Exposed as NIsXQiang. Init sets it from a non-zero test on GetWallIsXQiang.
		/// </summary>
		private bool _isXQiang;
		private CVector3d _vctDir;
		/// <summary>
		/// Exposed as BlTopQH and filled by GetWallTopQH.
		/// </summary>
		private double _dbltopqh;
		private CVector3d _vctDirLeft;
		private CVector3d _vctDirRight;
		/// <summary>
		/// Along with the points and vectors below, this polyline is never set in Init and holds
		/// only what callers assign.
		/// </summary>
		private CPolyline _topProj;
		private CPoint3d _ptOnPlnB;
		private CVector3d _vctONPlnB;
		private CPoint3d _ptOnPlnE;
		private CVector3d _vctONPlnE;
        #endregion

           #region prop
		public	 CPoint3d	 PtZxBegin
		{
			get{
				return _pt_zx_Begin;
			}
			set{
				_pt_zx_Begin=value;
			}
		}
		
		public	 CPoint3d	 PtZxEnd
		{
			get{
				return _pt_zx_End;
			}
			set{
				_pt_zx_End=value;
			}
		}
		
		public	 double	 ZxBulge
		{
			get{
				return _zx_bulge;
			}
			set{
				_zx_bulge=value;
			}
		}
		
		public	 CPolyline	 WallBoundPoly
		{
			get{
				return _wallBound;
			}
			set{
				_wallBound=value;
			}
		}
		
		public	 CBorder	 BrdLeftBxOfWall
		{
			get{
				return _orgBrdLeft;
			}
			set{
				_orgBrdLeft=value;
			}
		}
		
		public	 CBorder	 BrdRightBxOfWall
		{
			get{
				return _orgBrdRight;
			}
			set{
				_orgBrdRight=value;
			}
		}
		
		public	 CBorder	 BrdBeginBxOfWall
		{
			get{
				return _orgBrdBeg;
			}
			set{
				_orgBrdBeg=value;
			}
		}
		
		public	 CBorder	 BrdEndBxOfWall
		{
			get{
				return _orgBrdEnd;
			}
			set{
				_orgBrdEnd=value;
			}
		}
		
		public	 double	 StartDingBg
		{
			get{
				return _startDingbg;
			}
			set{
				_startDingbg=value;
			}
		}
		
		public	 double	 EndDingBg
		{
			get{
				return _endDingbg;
			}
			set{
				_endDingbg=value;
			}
		}
		
		public	 double	 StartDibg
		{
			get{
				return _startDibg;
			}
			set{
				_startDibg=value;
			}
		}
		
		public	 double	 EndDibg
		{
			get{
				return _endDibg;
			}
			set{
				_endDibg=value;
			}
		}
		
		public	 double	 LeanAngleBegin
		{
			get{
				return _stLeanAngle;
			}
			set{
				_stLeanAngle=value;
			}
		}
		
		public	 double	 LeanAngleEnd
		{
			get{
				return _edLeanAngle;
			}
			set{
				_edLeanAngle=value;
			}
		}
		
		public	 List<CBorder>	 BrdsManPu
		{
			get{
				return _orgBrdsRoom;
			}
			set{
				_orgBrdsRoom=value;
			}
		}
		
		public	 List<CBorder>	 BrdsWqwbx
		{
			get{
				return _orgBrdsWqwbx;
			}
			set{
				_orgBrdsWqwbx=value;
			}
		}
		
		public	 bool	 NIsXQiang
		{
			get{
				return _isXQiang;
			}
			set{
				_isXQiang=value;
			}
		}
		
		public	 CVector3d	 VctDir
		{
			get{
				return _vctDir;
			}
			set{
				_vctDir=value;
			}
		}
		
		public	 double	 BlTopQH
		{
			get{
				return _dbltopqh;
			}
			set{
				_dbltopqh=value;
			}
		}
		
		public	 CVector3d	 VctDirLeft
		{
			get{
				return _vctDirLeft;
			}
			set{
				_vctDirLeft=value;
			}
		}
		
		public	 CVector3d	 VctDirRight
		{
			get{
				return _vctDirRight;
			}
			set{
				_vctDirRight=value;
			}
		}
		
		public	 CPolyline	 PlyTopProj
		{
			get{
				return _topProj;
			}
			set{
				_topProj=value;
			}
		}
		
		public	 CPoint3d	 PtOnPlnB
		{
			get{
				return _ptOnPlnB;
			}
			set{
				_ptOnPlnB=value;
			}
		}
		
		public	 CVector3d	 VctOnPlnB
		{
			get{
				return _vctONPlnB;
			}
			set{
				_vctONPlnB=value;
			}
		}
		
		public	 CPoint3d	 PtOnPlnE
		{
			get{
				return _ptOnPlnE;
			}
			set{
				_ptOnPlnE=value;
			}
		}
		
		public	 CVector3d	 VctOnPlnE
		{
			get{
				return _vctONPlnE;
			}
			set{
				_vctONPlnE=value;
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
			// Values are copied once. The setters later change only these fields, not the object
			// behind m_pImp.
			_zx_bulge = ClrCoreUtil.GetWallZxBulge(m_pImp);
			_startDingbg = ClrCoreUtil.GetWallStartDingbg(m_pImp);
			_endDingbg = ClrCoreUtil.GetWallEndDingbg(m_pImp);
			_startDibg = ClrCoreUtil.GetWallStartDibg(m_pImp);
			_endDibg = ClrCoreUtil.GetWallEndDibg(m_pImp);
			// Both lean angles are copied as returned, with no range check here.
			_stLeanAngle = ClrCoreUtil.GetWallStartLeanAngle(m_pImp);
			_edLeanAngle = ClrCoreUtil.GetWallEndLeanAngle(m_pImp);
			// Any non-zero result means true. For example, 1 or -1 give true and 0 gives false.
			_isXQiang =  ClrCoreUtil.GetWallIsXQiang(m_pImp)!=0;
			_dbltopqh = ClrCoreUtil.GetWallTopQH(m_pImp);
			
			
			
			
			
        }

        #endregion

        #region dispose
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // An explicit dispose runs DisposeImp first. The finalizer path calls only
            // base.Dispose(false).
            if (disposing)
            {
                try
                {
                    DisposeImp();
                }
                finally
                {
                 // This call is in finally, so base cleanup is not skipped when DisposeImp throws.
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
