/*
 * Keeps PSG parameters as managed values: an outer boundary polyline, a direction vector, a list
 * of heights and an insertion point. Init here only runs the base setup and reads none of them, so
 * they hold whatever callers assign.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// PSG构件尺寸参数定义类
    /// </summary>
    public partial class CBmPSGParm : CBmEntParm
    {
        //外边界线
        private CPolyline m_Poly;
        //方向
        private CVector3d m_Vect;
        //高度集合
        private List<double> m_mArrBG;
        //插入点
        private CPoint3d m_PtBase;

        #region 属性
        public CPolyline Poly
        {
            get { return m_Poly; }
            set { m_Poly = value; }
        }

        public CVector3d Vect
        {
            get { return m_Vect; }
            set { m_Vect = value; }
        }

        /// <summary>
        /// Returns the list object itself, so a caller's edits change this parameter's heights; the
        /// setter stores the reference it is given, null included.
        /// </summary>
        public List<double> DArrBG
        {
            get { return m_mArrBG; }
            set { m_mArrBG = value; }
        }

        public CPoint3d PtBase
        {
            get { return m_PtBase; }
            set { m_PtBase = value; }
        }
        #endregion


        #region  内部成员函数

        protected void Init()
        {


            base.Init();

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
                    // Runs in finally so base disposal happens even if ReleaseImp throws.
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
