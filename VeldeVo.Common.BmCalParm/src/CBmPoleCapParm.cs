/*
 * Holds pole-cap parameters: placement (insertion point, X axis and mirror flag), floor and top
 * elevations, area, symmetry and the handle of the matching pole. Init runs the base setup and
 * then copies the mirror flag, both elevations, the area and the symmetry flag out of m_pImp. It
 * does not read the insertion point, X axis or pole handle, which come only from their setters.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 标准构件尺寸参数定义类
    /// </summary>
    public partial class CBmPoleCapParm : CBmEntParm
    {
        //插入点
        private CPoint3d m_InsertPt;
        //X方向
        private CVector3d m_VctX;
        //是否镜像
        private bool m_bMirror;
        //所在楼层的地面标高
        private double m_dDibg;
        //顶标高
        private double m_dDingbg;
        //面积
        private double m_dArea;
        // 是否对称
        private bool m_bIsSymmetrical;
        //对应的柱子的句柄
        private ulong m_hdlPole;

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
        /// Zero by default; it links this cap to a pole by value only, and nothing here checks that
        /// the handle exists.
        /// </summary>
        public ulong HdlPole
        {
            get { return m_hdlPole; }
            set { m_hdlPole = value; }
        }

        #endregion


        #region  内部成员函数

        protected unsafe void Init()
        {
            base.Init();

                
            // m_pImp goes in without the CPoleCapParm cast used on the lines below; 0 gives false,
            // and any nonzero value, such as 1, gives true.
            m_bMirror = Module1.GetIsMirror(this.m_pImp) == 0 ? false : true;
            // Elevations are copied as returned; nothing here checks that Dingbg is above Dibg.
            m_dDibg = Module1.GetDibg((CPoleCapParm*)this.m_pImp);
            m_dDingbg = Module1.GetDingbg((CPoleCapParm*)this.m_pImp);
            // Area is copied once; the field changes again only through the setter or another Init
            // call.
            m_dArea = Module1.GetArea((CPoleCapParm*)this.m_pImp);
            m_bIsSymmetrical = Module1.GetIsSymmetrical((CPoleCapParm*)this.m_pImp) == 0 ? false : true;
        }
        #endregion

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
