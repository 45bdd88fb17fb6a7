/*
 * Holds independent column parameters: placement (insertion point, X axis and mirror flag), bottom
 * and top elevations, area and symmetry. It also keeps outline points with a matching bulge list,
 * a column kind code, a default facing direction and a top treatment string. Init runs the base
 * setup and then copies the mirror flag, both elevations, the area, the symmetry flag and the
 * column kind from m_pImp. Init does not read the point and bulge lists, the placement vectors,
 * the default direction or the top string; they come only from their setters.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 独立柱运行参数类
    /// </summary>
    public partial class CBmPoleParm : CBmEntParm
    {
        //插入点
        private CPoint3d m_InsertPt;
        //X方向
        private CVector3d m_VctX;
        //是否镜像
        private bool m_bMirror;
        //颈底标高
        private double m_dDibg;
        //顶标高
        private double m_dDingbg;
        //面积
        private double m_dArea;
        // 是否对称
        private bool m_bIsSymmetrical;
        //构件外边线上各个点
        private List<CPoint3d> m_arrJmPt;
        //鼓出尺寸数组
        private List<double> m_arr_JmBulge;
        //柱类型
        private int m_IsXZhu;

        /// <summary>
        /// 系统规定的饰面 方向 ，当柱与墙平齐的时候采用该方向。
        /// </summary>
        private CVector3d m_vctDefaultDir;
        /// <summary>
        /// 顶部做法
        /// </summary>
        private String m_strTopJM;
        #region 属性
        public CPoint3d InsertPt
        {
            get { return m_InsertPt; }
            set { m_InsertPt = value; }
        }

        public CVector3d XAxis
        {
            get { return m_VctX; }
            set { m_VctX = value; }
        }

        public bool IsMirror
        {
            get { return m_bMirror; }
            set { m_bMirror = value; }
        }

        public double Dibg
        {
            get { return m_dDibg; }
            set { m_dDibg = value; }
        }

        public double Dingbg
        {
            get { return m_dDingbg; }
            set { m_dDingbg = value; }
        }

        public double Area
        {
            get { return m_dArea; }
            set { m_dArea = value; }
        }

        public bool IsSymmetrical
        {
            get { return m_bIsSymmetrical; }
            set { m_bIsSymmetrical = value; }
        }

        /// <summary>
        /// Returns the list itself, so a caller's edits change the stored outline; the setter keeps
        /// the reference it gets.
        /// </summary>
        public List<CPoint3d> ArrJmPt
        {
            get { return m_arrJmPt; }
            set { m_arrJmPt = value; }
        }
        /// <summary>
        /// Kept separate from ArrJmPt; nothing here checks that the two lists have matching counts.
        /// </summary>
        public List<double> Arr_JmBulge
        {
            get { return m_arr_JmBulge; }
            set { m_arr_JmBulge = value; }
        }
        /// <summary>
        /// ColumnKind maps to m_IsXZhu, an int code that Init fills as returned.
        /// </summary>
        public int ColumnKind
        {
            get { return m_IsXZhu; }
            set { m_IsXZhu = value; }
        }
        public CVector3d VctDir
        {
            get { return m_vctDefaultDir; }
            set { m_vctDefaultDir = value; }
        }
        public String TopJM
        {
            get { return m_strTopJM; }
            set { m_strTopJM = value; }
        }
        #endregion

        protected unsafe void Init()
        {
            base.Init();


            // m_pImp is passed without the CPoleParm cast used on the lines below; 0 gives false
            // and any nonzero value gives true, as with the symmetry flag.
            m_bMirror = Module1.GetIsMirror(this.m_pImp) == 0 ? false : true;
            m_dDibg = Module1.GetDibg((CPoleParm*)this.m_pImp);
            // Elevations are copied as returned; no order between Dibg and Dingbg is checked.
            m_dDingbg = Module1.GetDingbg((CPoleParm*)this.m_pImp);
            m_dArea = Module1.GetArea((CPoleParm*)this.m_pImp);
            m_bIsSymmetrical = Module1.GetIsSymmetrical((CPoleParm*)this.m_pImp) == 0 ? false : true;
            m_IsXZhu = Module1.GetIsXZhu((CPoleParm*)this.m_pImp);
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
                    // Base disposal runs in finally even if ReleaseImp throws.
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
