/*
 * Init copies thirteen scalar values out of the object behind m_pImp through ClrCoreUtil getters,
 * and it turns the numeric flags into bools as it goes. The two ulong handles, the points, the
 * vectors, S_hdlRoom and the room border list are never read there, so they hold only what callers
 * assign. Each property reads or writes its field directly, with no validation. Dispose calls
 * DisposeImp before handing over to the base.
 */
using VeldeVo.Common.CADBase;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 墙面粉刷存储参数实体类
    /// </summary>
    public partial class CBmWallDerocateParm : CBmEntParm
    {
        #region key
        #endregion

        #region field
		/// <summary>
		/// These handles are plain ulong values that Init does not fill, so they stay 0 until a
		/// caller sets WallHandle or AttachWallDeHandle.
		/// </summary>
		private ulong _dwHdlWall;
		private ulong _dwHdlAttachWallDe;
		private CPoint3d _startPt;
		private CPoint3d _endPt;
		/// <summary>
		/// Exposed as D_dBugle and filled in Init from GetWallDeBugle.
		/// </summary>
		private double _dlBugle;
		private CVector3d _VDirDir;
		private CVector3d _VDirMoveVector;
		private bool _bIsFreedomDraw;
		private double _dDibg;
		private double _dStartDingbg;
		private double _dEndDingbg;
		private double _dStartDibg;
		private double _dEndDibg;
		private CPoint3d _startPtOfWallZx;
		private CPoint3d _endPtOfWallZx;
		private bool _bUseDingbgDataFromEnt;
		private bool _bUseDibgDataFromEnt;
		/// <summary>
		/// Exposed as S_roomComId even though it is an int, and Init copies it without conversion.
		/// </summary>
		private int _nRoomComId;
		/// <summary>
		/// This room handle is a string, unlike the ulong wall handles. Init never sets it, so it
		/// stays null until assigned.
		/// </summary>
		private string _hdlRoom;
		private bool _isGG;
		/// <summary>
		/// Typed bool despite the N_ prefix of N_nIsXQiang. Init sets it from a non-zero test on
		/// GetWallDeIsXQiang.
		/// </summary>
		private bool _nIsXQiang;
		private CVector3d _vctDir;
		private double _dbltopqh;
		private CVector3d _vctLeft;
		private CVector3d _vctRight;
		/// <summary>
		/// Held by reference, so the BrdsRoomDe setter shares the caller's list instead of copying
		/// it. The field is null until a list is assigned.
		/// </summary>
		private List<CBorder> _brdsRoomDe;
        #endregion

           #region prop
		public	 ulong	 WallHandle
		{
			get{
				return _dwHdlWall;
			}
			set{
				_dwHdlWall=value;
			}
		}
		
		public	 ulong	 AttachWallDeHandle
		{
			get{
				return _dwHdlAttachWallDe;
			}
			set{
				_dwHdlAttachWallDe=value;
			}
		}
		
		public	 CPoint3d	 Pt_startPt
		{
			get{
				return _startPt;
			}
			set{
				_startPt=value;
			}
		}
		
		public	 CPoint3d	 Pt_endPt
		{
			get{
				return _endPt;
			}
			set{
				_endPt=value;
			}
		}
		
		public	 double	 D_dBugle
		{
			get{
				return _dlBugle;
			}
			set{
				_dlBugle=value;
			}
		}
		
		public	 CVector3d	 VDir_Dir
		{
			get{
				return _VDirDir;
			}
			set{
				_VDirDir=value;
			}
		}
		
		public	 CVector3d	 VDir_vMoveVector
		{
			get{
				return _VDirMoveVector;
			}
			set{
				_VDirMoveVector=value;
			}
		}
		
		public	 bool	 B_bIsFreedomDraw
		{
			get{
				return _bIsFreedomDraw;
			}
			set{
				_bIsFreedomDraw=value;
			}
		}
		
		public	 double	 D_dDibg
		{
			get{
				return _dDibg;
			}
			set{
				_dDibg=value;
			}
		}
		
		public	 double	 D_dStartDingbg
		{
			get{
				return _dStartDingbg;
			}
			set{
				_dStartDingbg=value;
			}
		}
		
		public	 double	 D_dEndDingbg
		{
			get{
				return _dEndDingbg;
			}
			set{
				_dEndDingbg=value;
			}
		}
		
		public	 double	 D_dStartDibg
		{
			get{
				return _dStartDibg;
			}
			set{
				_dStartDibg=value;
			}
		}
		
		public	 double	 D_dEndDibg
		{
			get{
				return _dEndDibg;
			}
			set{
				_dEndDibg=value;
			}
		}
		
		public	 CPoint3d	 Pt_startPtOfWallZx
		{
			get{
				return _startPtOfWallZx;
			}
			set{
				_startPtOfWallZx=value;
			}
		}
		
		public	 CPoint3d	 Pt_endPtOfWallZx
		{
			get{
				return _endPtOfWallZx;
			}
			set{
				_endPtOfWallZx=value;
			}
		}
		
		public	 bool	 B_bUseDingbgDataFromEnt
		{
			get{
				return _bUseDingbgDataFromEnt;
			}
			set{
				_bUseDingbgDataFromEnt=value;
			}
		}
		
		public	 bool	 B_bUseDibgDataFromEnt
		{
			get{
				return _bUseDibgDataFromEnt;
			}
			set{
				_bUseDibgDataFromEnt=value;
			}
		}
		
		public	 int	 S_roomComId
		{
			get{
				return _nRoomComId;
			}
			set{
				_nRoomComId=value;
			}
		}
		
		public	 string	 S_hdlRoom
		{
			get{
				return _hdlRoom;
			}
			set{
				_hdlRoom=value;
			}
		}
		
		public	 bool	 B_bIsGG
		{
			get{
				return _isGG;
			}
			set{
				_isGG=value;
			}
		}
		
		public	 bool	 N_nIsXQiang
		{
			get{
				return _nIsXQiang;
			}
			set{
				_nIsXQiang=value;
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
		
		public	 double	 D_dTopQH
		{
			get{
				return _dbltopqh;
			}
			set{
				_dbltopqh=value;
			}
		}
		
		public	 CVector3d	 VctLeft
		{
			get{
				return _vctLeft;
			}
			set{
				_vctLeft=value;
			}
		}
		
		public	 CVector3d	 VctRight
		{
			get{
				return _vctRight;
			}
			set{
				_vctRight=value;
			}
		}
		
		public	 List<CBorder>	 BrdsRoomDe
		{
			get{
				return _brdsRoomDe;
			}
			set{
				_brdsRoomDe=value;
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
			// Each value is copied once. Later changes behind m_pImp are not seen until Init runs
			// again, and the setters change only these fields.
			_dlBugle = ClrCoreUtil.GetWallDeBugle(m_pImp);
			// Any non-zero result counts as true, so 1 or 2 give true and 0 gives false. The other
			// flag reads below follow the same rule.
			_bIsFreedomDraw =  ClrCoreUtil.GetWallDeIsFreedomDraw(m_pImp)!=0;
			_dDibg = ClrCoreUtil.GetWallDeDibg(m_pImp);
			_dStartDingbg = ClrCoreUtil.GetWallDeStartDingbg(m_pImp);
			_dEndDingbg = ClrCoreUtil.GetWallDeEndDingbg(m_pImp);
			_dStartDibg = ClrCoreUtil.GetWallDeStartDibg(m_pImp);
			_dEndDibg = ClrCoreUtil.GetWallDeEndDibg(m_pImp);
			_bUseDingbgDataFromEnt =  ClrCoreUtil.GetWallDeUseDingbgDataFromEnt(m_pImp)!=0;
			_bUseDibgDataFromEnt =  ClrCoreUtil.GetWallDeUseDibgDataFromEnt(m_pImp)!=0;
			// The room id is taken as returned, with no != 0 test, because it is kept as a number
			// rather than a flag.
			_nRoomComId = ClrCoreUtil.GetWallDeRoomComId(m_pImp);
			_isGG =  ClrCoreUtil.GetWallDeIsGG(m_pImp)!=0;
			_nIsXQiang =  ClrCoreUtil.GetWallDeIsXQiang(m_pImp)!=0;
			// This is the last scalar read. The vectors VctDir, VctLeft and VctRight are left to
			// callers.
			_dbltopqh = ClrCoreUtil.GetWallDeTopQH(m_pImp);
        }

        #endregion

        #region dispose
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // DisposeImp runs only on an explicit dispose. With disposing false, only
            // base.Dispose(false) is called.
            if (disposing)
            {
                try
                {
                    DisposeImp();
                }
                finally
                {
                 // This call is in finally, so the base still cleans up if DisposeImp throws.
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
