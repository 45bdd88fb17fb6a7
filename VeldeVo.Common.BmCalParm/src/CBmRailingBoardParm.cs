/*
 * Keeps railing-board parameters: a boundary polyline, a direction vector, a list of heights and
 * an insertion-point elevation. Init runs the base setup and then reads only the insertion
 * elevation from m_pImp; the polyline, vector and list hold whatever callers set.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 标准构件尺寸参数定义类
    /// </summary>
    public partial class CBmRailingBoardParm : CBmEntParm
    {
        //外边界线
        private CPolyline m_Poly;
        //方向
        private CVector3d m_Vect;
        //高度集合
        private List<double> m_menterPts;
        //插入点标高
        private double m_Blinsertbg;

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
        /// DArrBG is backed by m_menterPts, a list of heights; the getter returns the list object
        /// itself, so a caller's edits change it.
        /// </summary>
        public List<double> DArrBG
        {
            get { return m_menterPts; }
            set { m_menterPts = value; }
        }

        public double BlInsertPtBG
        {
            get { return m_Blinsertbg; }
            set { m_Blinsertbg = value; }
        }
        #endregion

        protected unsafe void Init()
        {
            base.Init();


            // Copied once; later changes reach the field only through BlInsertPtBG or another Init
            // call.
            m_Blinsertbg = Module1.GetBlInsertBG((CRailingBoardParm*)this.m_pImp);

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
                    // Runs in finally, so base disposal still happens if ReleaseImp throws.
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
