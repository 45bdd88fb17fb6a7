/*
 * Holds parameters for this component: an insertion point, a radius and a height difference
 * exposed as Gap. Init runs the base setup and then copies the radius and the height difference
 * from m_pImp; it does not read the insertion point.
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
    public partial class CBmQBanParm : CBmEntParm
    {
        //插入点
        private CPoint3d m_InsertPt;
        //半径
        private double m_dRadius;
        //高差
        private double m_dGG;

        #region 属性
        public CPoint3d PtInsert
        {
            get { return m_InsertPt; }
            set { m_InsertPt = value; }
        }

        public double Radius
        {
            get { return m_dRadius; }
            set { m_dRadius = value; }
        }

        public double Gap
        {
            get { return m_dGG; }
            set { m_dGG = value; }
        }
        #endregion

        protected unsafe void Init()
        {
            base.Init();


            // Radius is copied as returned; zero or negative values are not rejected here.
            m_dRadius = Module1.GetRadius((CQBanParm*)this.m_pImp);
            // The value read by GetGG lands in m_dGG, which the Gap property exposes.
            m_dGG = Module1.GetGG((CQBanParm*)this.m_pImp);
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
                    // Kept in finally so base disposal is not lost if ReleaseImp throws.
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
