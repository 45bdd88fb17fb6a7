/*
 * Holds parameters for this facing element: a wall handle, start and end points, a bulge size, two
 * direction vectors, several elevation values and two flags that choose where elevations come
 * from. It also holds a room component id, a room handle, an IsXQiang flag and a top treatment
 * string. Init runs the base setup and then pulls the bulge, the free-draw flag, the base
 * elevation, both elevation flags, the four start and end elevations, the room component id and
 * the IsXQiang flag from m_pImp. Init does not read the wall handle, the points, the direction
 * vectors, the room handle or the top string; they hold only what the setters assign.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 柱饰面运行参数类
    /// </summary>
    public partial class CBmPoleDerocateParm : CBmEntParm
    {
        /// <summary>
        /// 墙id
        /// </summary>
        ulong m_hdlWall;
        /// <summary>
        /// 直角边端点位置
        /// </summary>
        CPoint3d m_ptStart;
        /// <summary>
        /// 鼓出边端点位置
        /// </summary>
        CPoint3d m_ptEnd;
        /// <summary>
        /// 饰面鼓出尺寸
        /// </summary>
        double m_dBugle;
        /// <summary>
        /// 柱方向 以沿墙方向为正方向
        /// </summary>
        CVector3d m_vctDir;
        /// <summary>
        /// 是否自由绘制
        /// </summary>
        bool m_bIsFreedomDraw;
        /// <summary>
        /// 饰面鼓出的底标高
        /// </summary>
        double m_dDibg;
        /// <summary>
        /// 顶边起始点
        /// </summary>
        double m_dStartTopBg;
        /// <summary>
        /// 顶边结束点
        /// </summary>
        double m_dEndTopBg;
        /// <summary>
        /// 底边起始点
        /// </summary>
        double m_dStartDibg;
        /// <summary>
        /// 底边结束点
        /// </summary>
        double m_dEndDibg;
        /// <summary>
        /// 是否用拉取的标高数据
        /// </summary>
        bool N_bTopbg;
        /// <summary>
        /// 是否用拉取的鼓出顶高数据
        /// </summary>
        bool N_bDibg;
        /// <summary>
        /// 构件c类型
        /// </summary>
        int m_roomComId;
        /// <summary>
        /// 构件所属房间
        /// </summary>
        String m_hdlRoom;
        /// <summary>
        /// 是否是 形墙
        /// </summary>
        bool m_nIsXQiang;


        /// <summary>
        /// 系统规定的饰面 方向 ，当柱与墙平齐的时候采用该方向。
        /// </summary>
        CVector3d m_vctDefaultDir;
        /// <summary>
        /// 顶部做法
        /// </summary>
        String m_strTopJm;
        #region 属性

        /// <summary>
        /// A ulong handle, 0 by default, that Init in this file never sets.
        /// </summary>
        public ulong WallHandle
        {
            get { return m_hdlWall; }
            set { m_hdlWall = value; }
        }
        /// <summary>
        /// Pt_startPt and Pt_endPt expose m_ptStart and m_ptEnd; the field comments describe them
        /// as the right-angle-edge and bulging-edge endpoints.
        /// </summary>
        public CPoint3d Pt_startPt
        {
            get { return m_ptStart; }
            set { m_ptStart = value; }
        }
        public CPoint3d Pt_endPt
        {
            get { return m_ptEnd; }
            set { m_ptEnd = value; }
        }
        public double D_dBugle
        {
            get { return m_dBugle; }
            set { m_dBugle = value; }
        }
        public CVector3d VDir_Dir
        {
            get { return m_vctDir; }
            set { m_vctDir = value; }
        }
        public bool B_bIsFreedomDraw
        {
            get { return m_bIsFreedomDraw; }
            set { m_bIsFreedomDraw = value; }
        }
        public double D_dDibg
        {
            get { return m_dDibg; }
            set { m_dDibg = value; }
        }
        /// <summary>
        /// D_dStartDingbg and D_dEndDingbg map to m_dStartTopBg and m_dEndTopBg, the top-edge start
        /// and end values; D_dStartDibg and D_dEndDibg hold the bottom-edge pair.
        /// </summary>
        public double D_dStartDingbg
        {
            get { return m_dStartTopBg; }
            set { m_dStartTopBg = value; }
        }
        public double D_dEndDingbg
        {
            get { return m_dEndTopBg; }
            set { m_dEndTopBg = value; }
        }
        public double D_dStartDibg
        {
            get { return m_dStartDibg; }
            set { m_dStartDibg = value; }
        }
        public double D_dEndDibg
        {
            get { return m_dEndDibg; }
            set { m_dEndDibg = value; }
        }

        /// <summary>
        /// Backed by N_bTopbg; Init fills this flag and the one behind B_bUseDibgDataFromEnt from
        /// the native flags.
        /// </summary>
        public bool B_bUseDingbgDataFromEnt
        {
            get { return N_bTopbg; }
            set { N_bTopbg = value; }
        }

        public bool B_bUseDibgDataFromEnt
        {
            get { return N_bDibg; }
            set { N_bDibg = value; }
        }
        /// <summary>
        /// An integer component code that Init copies as returned, with no range check.
        /// </summary>
        public int S_roomComId
        {
            get { return m_roomComId; }
            set { m_roomComId = value; }
        }
        /// <summary>
        /// The room handle is a string here, while the wall handle above is a ulong.
        /// </summary>
        public String S_hdlRoom
        {
            get { return m_hdlRoom; }
            set { m_hdlRoom = value; }
        }

        public bool N_nIsXQiang
        {
            get { return m_nIsXQiang; }
            set { m_nIsXQiang = value; }
        }

        /// <summary>
        /// VctDir returns m_vctDefaultDir, the default facing direction, not m_vctDir, which
        /// VDir_Dir exposes.
        /// </summary>
        public CVector3d VctDir
        {
            get { return m_vctDefaultDir; }
            set { m_vctDefaultDir = value; }
        }
        public String StrTopJm
        {
            get { return m_strTopJm; }
            set { m_strTopJm = value; }
        }
        #endregion
        protected unsafe void Init()
        {
            // Base setup comes first; every read below casts m_pImp to CPoleDerocateParm.
            base.Init();

            m_dBugle = Module1.GetBugle((CPoleDerocateParm*)this.m_pImp);
            // Native flags are integers: 0 becomes false and any other value, for example 1,
            // becomes true. The same mapping is used for both elevation flags and the IsXQiang
            // flag below.
            m_bIsFreedomDraw = Module1.GetIsFreedomDraw((CPoleDerocateParm*)this.m_pImp) == 0 ? false : true;
            m_dDibg = Module1.GetDibg((CPoleDerocateParm*)this.m_pImp);
            // Each flag and value is copied once; the fields change again only through their
            // setters or a new Init call.
            N_bTopbg = Module1.GetNbTopbg((CPoleDerocateParm*)this.m_pImp) == 0 ? false : true;
            N_bDibg = Module1.GetNbDibg((CPoleDerocateParm*)this.m_pImp) == 0 ? false : true;
            // The four edge elevations are read independently; nothing here requires start and end
            // to match or the top to exceed the bottom.
            m_dStartTopBg = Module1.GetStartTopBg((CPoleDerocateParm*)this.m_pImp);
            m_dEndTopBg = Module1.GetEndTopBg((CPoleDerocateParm*)this.m_pImp);
            m_dStartDibg = Module1.GetStartDibg((CPoleDerocateParm*)this.m_pImp);
            m_dEndDibg = Module1.GetEndDibg((CPoleDerocateParm*)this.m_pImp);
            m_roomComId = Module1.GetRoomComId((CPoleDerocateParm*)this.m_pImp);
            m_nIsXQiang = Module1.GetIsXQiang((CPoleDerocateParm*)this.m_pImp) == 0 ? false : true;

        }

        #region CDispose基类虚函数重载
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    this.ReleaseImp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }


        #endregion  CDispose基类虚函数重载
    }
}
