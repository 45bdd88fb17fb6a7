/*
 * Holds one entity's parameters on the managed side, on top of CBmEntParm. Geometry members
 * (polylines, point values and two polyline lists) are set and read through plain properties.
 * Scalar values are copied by Init from the native object that m_pImp points to. Init must run
 * only once m_pImp refers to a live native object of the CBanParm type, because every read casts
 * the pointer without any check. Dispose runs the managed cleanup first and the base cleanup after
 * it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmBanParm : CBmEntParm
    {
        /// <summary>
        /// 板重叠范围线
        /// </summary>
        private CPolyline m_pl_JMPOLY = new CPolyline();
        /// <summary>
        /// 是否有效
        /// </summary>
        private Boolean m_b_IsNeedCalLiangBan;
        /// <summary>
        /// 顶标高
        /// </summary>
        private double m_topBG;
        /// <summary>
        /// 板类型
        /// 0	板
        /// 1	屋面板
        /// 2	转换层板
        /// 3	坡屋面板
        /// 4	空心板
        /// 5	斜板
        /// 6     柱帽
        /// 7	卡槽板
        /// 8	分缝板
        /// 9	室内扣减板
        /// 14	挑檐板
        /// 15	普通楼梯板
        /// 16	梯板
        /// 17	上下休息平台
        /// 18      砼叠加挑板
        /// 19      砼叠加挑板(下)
        /// </summary>
        private int m_i_BanType;
        /// <summary>
        /// 板缺口线(带高差的板和阳台的sun板)
        /// </summary>
        private List<CPolyline> m_arrBanSub = new List<CPolyline>();
        /// <summary>
        // 板缺口线(带高差的板和阳台的低板)
        /// </summary>
        private List<CPolyline> m_arrBD = new List<CPolyline>();
        /// <summary>
        /// 矩形角度 板的边 平面上方的
        /// </summary>
        private CPolyline m_pl_Arc1 = new CPolyline();
        /// <summary>
        /// 矩形角度 板的边 平面下方的
        /// </summary>
        private CPolyline m_pl_Arc2 = new CPolyline();
        /// <summary>
        /// 标高
        /// </summary>
        private double m_dBG_1;
        /// <summary>
        /// 标高
        /// </summary>
        private double m_dBG_2;
        /// <summary>
        /// 标高
        /// </summary>
        private double m_dBG_3;
        /// <summary>
        /// 标高
        /// </summary>
        private double m_dBG_4;
        /// <summary>
        /// 计算点 用于1个打断和2个打断的
        /// </summary>
        private CPoint3d m_pt_Base1 = new CPoint3d();
        /// <summary>
        /// 计算点 用于2个打断的
        /// </summary>
        private CPoint3d m_pt_Base2 = new CPoint3d();  
        /// <summary>
        /// 计算点 用于3个打断的
        /// </summary>
        private CPoint3d m_pt_Base3 = new CPoint3d();

        /// <summary>
        /// 最上点
        /// </summary>
        private CPoint3d m_p_TopMost = new CPoint3d();
        /// <summary>
        /// 最下点
        /// </summary>
        private CPoint3d m_p_BottomMost = new CPoint3d();

        public CPolyline JMPOLY
        {
            get { return m_pl_JMPOLY; }
            set { m_pl_JMPOLY = value; }
        }

        public Boolean IsNeedCalLiangBan
        {
            get { return m_b_IsNeedCalLiangBan; }
            set { m_b_IsNeedCalLiangBan = value; }
        }
        public double TopBG
        {
            get { return m_topBG; }
            set { m_topBG = value; }
        }

        /// <summary>
        /// Holds the raw code returned by Module1.GetBanType. Neither Init nor this setter checks
        /// it against the codes listed on m_i_BanType, so a value such as 10 is stored as is.
        /// </summary>
        public int BanType
        {
            get { return m_i_BanType; }
            set { m_i_BanType = value; }
        }

        /// <summary>
        /// Returns the same List instance the object holds, so Add or Remove on the result changes
        /// this object's list. The setter puts in the caller's list without copying it, and it does
        /// not reject null.
        /// </summary>
        public List<CPolyline> ArrBanSub
        {
            get { return m_arrBanSub; }
            set { m_arrBanSub = value; }
        }

        public List<CPolyline> ArrBD
        {
            get { return m_arrBD; }
            set { m_arrBD = value; }
        }
   

        public CPolyline PolyArc1
        {
            get { return m_pl_Arc1; }
            set { m_pl_Arc1 = value; }
        }

        public CPolyline PolyArc2
        {
            get { return m_pl_Arc2; }
            set { m_pl_Arc2 = value; }
        }
 
        public double BG1
        {
            get { return m_dBG_1; }
            set { m_dBG_1 = value; }
        }

        public double BG2
        {
            get { return m_dBG_2; }
            set { m_dBG_2 = value; }
        }

        public double BG3
        {
            get { return m_dBG_3; }
            set { m_dBG_3 = value; }
        }

        public double BG4
        {
            get { return m_dBG_4; }
            set { m_dBG_4 = value; }
        }

        public CPoint3d PtBase1
        {
            get { return m_pt_Base1; }
            set { m_pt_Base1 = value; }
        }

        public CPoint3d PtBase2
        {
            get { return m_pt_Base2; }
            set { m_pt_Base2 = value; }
        }

        public CPoint3d PtBase3
        {
            get { return m_pt_Base3; }
            set { m_pt_Base3 = value; }
        }

        public CPoint3d PtTopMost
        {
            get { return m_p_TopMost; }
            set { m_p_TopMost = value; }
        }

        public CPoint3d PtBottomMost
        {
            get { return m_p_BottomMost; }
            set { m_p_BottomMost = value; }
        }

        /// <summary>
        /// Fills the scalar fields after base.Init has returned. Each one comes from a single
        /// Module1 getter called with m_pImp reinterpreted as a CBanParm pointer. The polylines and
        /// points are left as they are.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();
            bool btmp;
            unsafe
            {
                // The native getter's integer becomes a bool: 0 gives false, and any other value,
                // for example 1 or -1, gives true.
                btmp= Module1.GetIsNeedCalLiangBan((CBanParm*)m_pImp)==0 ? false : true;
            }
            m_b_IsNeedCalLiangBan = btmp;
            unsafe
            {
                // Each value is a copy taken at this moment, so a later change on the native side
                // shows here only after Init runs again.
                m_topBG = Module1.GetTopBG((CBanParm*)m_pImp);
                m_i_BanType = Module1.GetBanType((CBanParm*)m_pImp);
                m_dBG_1 = Module1.GetBG1((CBanParm*)m_pImp);
                m_dBG_2 = Module1.GetBG2((CBanParm*)m_pImp);
                m_dBG_3 = Module1.GetBG3((CBanParm*)m_pImp);
                m_dBG_4 = Module1.GetBG4((CBanParm*)m_pImp);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// With disposing true, managed cleanup runs before the base class cleanup. With false,
        /// only the base class is asked to clean up and no managed members are touched. MarshalAs
        /// U1 marshals the flag as one byte, and the attribute lets corrupted-state exceptions from
        /// native code be handled in this method under .NET Framework.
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
                    // Placed in finally so the base cleanup still runs when DisposeManaged throws;
                    // the exception then carries on to the caller.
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
