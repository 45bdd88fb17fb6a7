/*
 * Adds one polyline, PlyBoundZoom, to CBmGJ_EntParm. It starts as a new CPolyline and is never
 * filled by Init, which only runs the base initialization, and the class does not override
 * SerializeImp.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //-------------------------------------------
    public partial class CBmGJ_DulijiParm : CBmGJ_EntParm
    {
        CPolyline m_plyBoundZoom = new CPolyline();
        //----------------------------------------------
        public CPolyline PlyBoundZoom
        { get { return m_plyBoundZoom; } set { m_plyBoundZoom = value; } }

        //----------------------------------
        protected void Init()
        { base.Init(); }
        /// <summary>
        /// Managed cleanup runs on the true path, and finally guarantees that the base disposal
        /// runs after it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposeManagedResources)
        {
            if (disposeManagedResources == true)
            {
                try { FreeManagedResources(); }
                finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
