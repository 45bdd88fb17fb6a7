/*
 * Keeps a boundary polyline and an area value for an entity on top of CBmEntParm. Init takes the
 * area from the native object behind m_pImp, read as a CBuildAreaParm pointer, once base.Init has
 * run. Poly is set only through its property.
 */
using System;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmBuildAreaParm : CBmEntParm
    {
        /// <summary>
        /// 建筑面积对象的范围线
        /// </summary>
        private CPolyline m_pl_Poly = new CPolyline();
        /// <summary>
        ///  面积值 计算结果值
        /// </summary>
        private double m_dArea;

        public CPolyline Poly
        {
            get { return m_pl_Poly; }
            set { m_pl_Poly = value; }
        }

        public double Area
        {
            get { return m_dArea; }
            set { m_dArea = value; }
        }

        protected unsafe void Init()
        {
            base.Init();

            unsafe
            {
                // Area is a copy made at Init time. A later assignment through the Area property
                // overrides it until Init runs again.
                m_dArea = Module1.GetArea((CBuildAreaParm*)m_pImp);
            }
        }

        #region IDisposable Members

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
                    // Runs even if DisposeManaged throws.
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
