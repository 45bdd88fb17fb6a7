/*
 * Stores one length value and two polylines on top of CBmEntParm. Init copies only m_d_BlGZMK from
 * the native object that m_pImp points to, read as CDkwParm, after base.Init. The polylines are
 * set through their properties. Dispose runs DisposeManaged before the base cleanup.
 */
using System;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmDkwParm : CBmEntParm
    {
        /// <summary>
        /// 门槛石的长
        /// </summary>
        private double m_d_BlGZMK;
        /// <summary>
        /// 洞口范围线
        /// </summary>
        private CPolyline m_dkwOutBoundPoly = new CPolyline();

        /// <summary>
        /// 门槛石的中线
        /// </summary>
        private CPolyline m_polyGzmk = new CPolyline();

        /// <summary>
        /// 门槛石的长
        /// </summary>
        public double BlGZMK
        {
            get { return m_d_BlGZMK; }
            set { m_d_BlGZMK = value; }
        }

        /// <summary>
        /// 门槛石的中线
        /// </summary>
        public CPolyline DkwPolyGzmk
        {
            get { return m_polyGzmk; }
            set { m_polyGzmk = value; }
        }

        /// <summary>
        /// 洞口范围线
        /// </summary>
        public CPolyline DkwOutBoundPoly
        {
            get { return m_dkwOutBoundPoly; }
            set { m_dkwOutBoundPoly = value; }
        }

        protected unsafe void Init()
        {
            base.Init();

            unsafe
            {
                // BlGZMK is a copy taken here. Setting the property later changes only this field,
                // not the native object.
                m_d_BlGZMK = Module1.GetBlGZMK((CDkwParm*)m_pImp);
            }
        }


        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // On the disposing path the base cleanup sits in finally, so it still runs if
            // DisposeManaged throws. Otherwise only base.Dispose(false) runs.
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
