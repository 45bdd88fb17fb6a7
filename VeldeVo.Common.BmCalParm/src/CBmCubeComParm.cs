/*
 * Keeps an entity's base point, direction vector, custom flag, area and volume on top of
 * CBmEntParm. Init copies the flag, area and volume from the native object behind m_pImp, read as
 * CCubeComParm. The point and vector are set only through their properties. Dispose runs managed
 * cleanup, then the base cleanup.
 */
using System;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmCubeComParm : CBmEntParm
    {
        /// <summary>
        /// 基点
        /// </summary>
        private CPoint3d m_ptBase = new CPoint3d();
        /// <summary>
        /// 方向
        /// </summary>
        private CVector3d m_vect = new CVector3d();
        /// <summary>
        ///  是否自定义翻样
        /// </summary>
        private Boolean m_isRevitCustom;

        private double m_area;

        private double m_volume;

        public CPoint3d PtBase
        {
            get { return m_ptBase; }
            set { m_ptBase = value; }
        }

        public CVector3d Vect
        {
            get { return m_vect; }
            set { m_vect = value; }
        }

        public Boolean IsRevitCustom
        {
            get { return m_isRevitCustom; }
            set { m_isRevitCustom = value; }
        }


        public double Area
        {
            get { return m_area; }
            set { m_area = value; }
        }
        public double Volume
        {
            get { return m_volume; }
            set { m_volume = value; }
        }

        protected unsafe void Init()
        {
            base.Init();
            unsafe
            {
                // A native 0 gives false and any nonzero value gives true.
                m_isRevitCustom = Module1.GetIsRevitCustom((CCubeComParm*)m_pImp) == 0 ? false : true;
                // Area and Volume are read separately, so neither is computed from the other here.
                m_area = Module1.GetArea((CCubeComParm*)m_pImp);
                m_volume = Module1.GetVolume((CCubeComParm*)m_pImp);
            }
        }

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // Explicit disposal runs DisposeManaged and then base.Dispose(true), even if
            // DisposeManaged throws. The other path calls only base.Dispose(false).
            if (disposing)
            {
                try
                {
                    DisposeManaged();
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


        #endregion
    }
}
