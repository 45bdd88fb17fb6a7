/*
 * Holds railing parameters as managed values: a direction vector, a boundary polyline and a list
 * of heights. Init only chains to the base, so nothing in this file fills these values; they carry
 * whatever callers assign.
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
    public partial class CBmRailingParm : CBmEntParm
    {
        //方向
        private CVector3d m_vct;
        //边界线
        private CPolyline m_poly;
        //高度
        private List<double> m_arrBg;

        #region 属性
        public CVector3d Vect
        {
            get { return m_vct; }
            set { m_vct = value; }
        }

        public CPolyline Poly
        {
            get { return m_poly; }
            set { m_poly = value; }
        }

        /// <summary>
        /// Returns the stored list itself; a caller that adds heights changes this object's data.
        /// </summary>
        public List<double> DArrBG
        {
            get { return m_arrBg; }
            set { m_arrBg = value; }
        }
        #endregion

        protected void Init()
        {
            base.Init();
        }


        #region CDispose基类虚函数重载
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    // Runs only on an explicit dispose; the finally runs base.Dispose(true) even
                    // if this throws.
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
