/*
 * Carries an entity's parameters on top of CBmEntParm: a handle, start and end points with a
 * bulge, several vectors, start, end and base offsets, flags and room links. Init copies the
 * scalar members (bulge, offsets, flags, room id and D_dTopQH) from the native object that m_pImp
 * points to, read as CBwcParm. Each of these comes through its own Module1 getter. The handle,
 * points, vectors and room handle string are not read there. Dispose runs DisposeManaged and then
 * the base cleanup.
 */
using System;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmBwcParm : CBmEntParm
    {
        /// <summary>
        /// 墙句柄
        /// </summary>
        private UInt64 m_uWallHandle;
        /// <summary>
        /// 起点
        /// </summary>
        private CPoint3d m_pt_startPt = new CPoint3d();
        /// <summary>
        /// 终点
        /// </summary>
        private CPoint3d m_pt_endPt = new CPoint3d();
        /// <summary>
        /// 凸度
        /// </summary>
        private double m_d_dBugle;
        /// <summary>
        /// 墙的方向
        /// </summary>
        private CVector3d m_v_dir = new CVector3d();
        /// <summary>
        /// 移动向量
        /// </summary>
        private CVector3d m_v_MoveVector = new CVector3d();
        /// <summary>
        /// 是否自由绘制
        /// </summary>
        private Boolean m_b_IsFreedomDraw;
        /// <summary>
        /// 底偏移
        /// </summary>
        private double m_d_Dibg;
        /// <summary>
        /// 起点顶偏移
        /// </summary>
        private double m_d_StartDingbg;
        /// <summary>
        /// 终点顶偏移
        /// </summary>
        private double m_d_EndDingbg;
        /// <summary>
        /// 起点底偏移
        /// </summary>
        private double m_d_StartDibg;
        /// <summary>
        /// 终点底偏移
        /// </summary>
        private double m_d_EndDibg;
        /// <summary>
        /// 起点
        /// </summary>
        private CPoint3d m_pt_startPtOfWallZx = new CPoint3d();
        /// <summary>
        ///终点
        /// </summary>
        private CPoint3d m_pt_endPtOfWallZx = new CPoint3d();

        /// <summary>
        /// Set in Init from Module1.GetUseDingbgDataFromEnt, where a nonzero native value gives
        /// true.
        /// </summary>
        private Boolean m_b_bUseDingbgDataFromEnt;

        /// <summary>
        /// Same conversion as the field above, taken from Module1.GetUseDibgDataFromEnt.
        /// </summary>
        private Boolean m_b_bUseDibgDataFromEnt;
        /// <summary>
        /// 房间模型ID
        /// </summary>
        private int m_s_roomComId;
        /// <summary>
        /// 所属房间句柄
        /// </summary>
        private string m_s_hdlRoom;
        /// <summary>
        /// 是否在房间中点不是归属房间范围
        /// </summary>
        private Boolean m_b_bIsGG;
        /// <summary>
        /// 是否为异型墙
        /// </summary>
        private bool m_n_nIsXQiang;
        /// <summary>
        /// 墙的顶偏方向
        /// </summary>
        private CVector3d m_vctDir = new CVector3d();
        /// <summary>
        /// 墙的偏移测算出的墙高差
        /// </summary>
        private double m_d_dTopQH;
        /// <summary>
        /// 左侧扩展方向，用于异型墙墙体模型扩展计算
        /// </summary>
        private CVector3d m_vctLeft = new CVector3d();
        /// <summary>
        /// 右侧扩展方向
        /// </summary>
        private CVector3d m_vctRight = new CVector3d();

        /// <summary>
        /// 墙句柄
        /// </summary>
        public UInt64 WallHandle
        {
            // Starts at 0, the UInt64 default, because Init does not assign it.
            get { return m_uWallHandle; }
            set { m_uWallHandle = value; }
        }
        /// <summary>
        /// 起点
        /// </summary>
        public CPoint3d Pt_startPt
        {
            get { return m_pt_startPt; }
            set { m_pt_startPt = value; }
        }
        /// <summary>
        /// 终点
        /// </summary>
        public CPoint3d Pt_endPt
        {
            get { return m_pt_endPt; }
            set { m_pt_endPt = value; }
        }
        /// <summary>
        /// 凸度
        /// </summary>
        public double D_dBugle
        {
            // Filled by Init from Module1.GetBugle. A setter call replaces only this copy and
            // leaves the native object as it is.
            get { return m_d_dBugle; }
            set { m_d_dBugle = value; }
        }
        /// <summary>
        /// 墙的方向
        /// </summary>
        public CVector3d VDir_Dir
        {
            get { return m_v_dir; }
            set { m_v_dir = value; }
        }
        /// <summary>
        /// 移动向量
        /// </summary>
        public CVector3d VDir_vMoveVector
        {
            get { return m_v_MoveVector; }
            set { m_v_MoveVector = value; }
        }
        /// <summary>
        /// 是否自由绘制
        /// </summary>
        public Boolean B_bIsFreedomDraw
        {
            get { return m_b_IsFreedomDraw; }
            set { m_b_IsFreedomDraw = value; }
        }

        /// <summary>
        /// 底偏移
        /// </summary>
        public double D_dDibg
        {
            // m_d_Dibg, m_d_StartDibg and m_d_EndDibg are three separate values, each from its own
            // getter in Init, so none is derived from the others here.
            get { return m_d_Dibg; }
            set { m_d_Dibg = value; }
        }
        /// <summary>
        /// 起点顶偏移
        /// </summary>
        public double D_dStartDingbg
        {
            get { return m_d_StartDingbg; }
            set { m_d_StartDingbg = value; }
        }
        /// <summary>
        /// 终点顶偏移
        /// </summary>
        public double D_dEndDingbg
        {
            get { return m_d_EndDingbg; }
            set { m_d_EndDingbg = value; }
        }
        /// <summary>
        /// 起点底偏移
        /// </summary>
        public double D_dStartDibg
        {
            get { return m_d_StartDibg; }
            set { m_d_StartDibg = value; }
        }
        /// <summary>
        /// 终点底偏移
        /// </summary>
        public double D_dEndDibg
        {
            get { return m_d_EndDibg; }
            set { m_d_EndDibg = value; }
        }
        /// <summary>
        /// 起点
        /// </summary>
        public CPoint3d Pt_startPtOfWallZx
        {
            // Pt_startPtOfWallZx and Pt_endPtOfWallZx are stored apart from Pt_startPt and
            // Pt_endPt, and nothing here copies one pair into the other.
            get { return m_pt_startPtOfWallZx; }
            set { m_pt_startPtOfWallZx = value; }
        }
        /// <summary>
        /// 终点
        /// </summary>
        public CPoint3d Pt_endPtOfWallZx
        {
            get { return m_pt_endPtOfWallZx; }
            set { m_pt_endPtOfWallZx = value; }
        }

        public Boolean B_bUseDingbgDataFromEnt
        {
            get { return m_b_bUseDingbgDataFromEnt; }
            set { m_b_bUseDingbgDataFromEnt = value; }
        }

        public Boolean B_bUseDibgDataFromEnt
        {
            get { return m_b_bUseDibgDataFromEnt; }
            set { m_b_bUseDibgDataFromEnt = value; }
        }

        public int S_roomComId
        {
            // Copied in Init from Module1.GetRoomComId with the CBwcParm cast. The int is kept
            // unchanged, including 0 or negative values.
            get { return m_s_roomComId; }
            set { m_s_roomComId = value; }
        }

        public string S_hdlRoom
        {
            // Starts as null because m_s_hdlRoom has no initializer and Init does not set it, so
            // check it before using it as a string.
            get { return m_s_hdlRoom; }
            set { m_s_hdlRoom = value; }
        }

        public Boolean B_bIsGG
        {
            get { return m_b_bIsGG; }
            set { m_b_bIsGG = value; }
        }

        public bool N_nIsXQiang
        {
            // Declared with bool while its neighbours use Boolean; both name System.Boolean, so
            // the two behave the same.
            get { return m_n_nIsXQiang; }
            set { m_n_nIsXQiang = value; }
        }

        /// <summary>
        /// VctDir, VctLeft and VctRight are fields separate from VDir_Dir and VDir_vMoveVector.
        /// None of these five vectors is read from the native object in Init.
        /// </summary>
        public CVector3d VctDir
        {
            get { return m_vctDir; }
            set { m_vctDir = value; }
        }

        public double D_dTopQH
        {
            get { return m_d_dTopQH; }
            set { m_d_dTopQH = value; }
        }

        public CVector3d VctLeft
        {
            get { return m_vctLeft; }
            set { m_vctLeft = value; }
        }

        public CVector3d VctRight
        {
            get { return m_vctRight; }
            set { m_vctRight = value; }
        }

        /// <summary>
        /// Calls base.Init first and then makes thirteen reads from the native object, each one
        /// casting m_pImp to CBwcParm* without a check. No value read here feeds into another, so
        /// the reads could be reordered among themselves.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();

            unsafe
            {
                m_d_dBugle = Module1.GetBugle((CBwcParm*)m_pImp);
                // Native integers become bools here and on the flag lines below: 0 maps to false,
                // and any other value, such as 1 or 255, maps to true.
                m_b_IsFreedomDraw = Module1.GetIsFreedomDraw((CBwcParm*)m_pImp) == 0 ? false : true;
                m_d_Dibg = Module1.GetDibg((CBwcParm*)m_pImp);
                // Start and end values come from separate getters and may differ, for example 0
                // and 300; nothing here averages or compares them.
                m_d_StartDingbg = Module1.GetStartDingbg((CBwcParm*)m_pImp);
                m_d_EndDingbg = Module1.GetEndDingbg((CBwcParm*)m_pImp);
                m_d_StartDibg = Module1.GetStartDibg((CBwcParm*)m_pImp);
                m_d_EndDibg = Module1.GetEndDibg((CBwcParm*)m_pImp);
                m_b_bUseDingbgDataFromEnt = Module1.GetUseDingbgDataFromEnt((CBwcParm*)m_pImp) == 0 ? false : true;
                m_b_bUseDibgDataFromEnt = Module1.GetUseDibgDataFromEnt((CBwcParm*)m_pImp) == 0 ? false : true;
                m_s_roomComId = Module1.GetRoomComId((CBwcParm*)m_pImp);
                m_b_bIsGG = Module1.GetIsGG((CBwcParm*)m_pImp) == 0 ? false : true;
                m_n_nIsXQiang = Module1.GetIsXQiang((CBwcParm*)m_pImp) == 0 ? false : true;
                m_d_dTopQH = Module1.GetTopQH((CBwcParm*)m_pImp);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// With disposing true, DisposeManaged runs before base.Dispose(true). With false, only
        /// base.Dispose(false) runs, so no managed members are touched on that path.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    // Placed in finally so the base cleanup still runs if DisposeManaged throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }


        #endregion
    }
}
