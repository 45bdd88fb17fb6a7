/*
 * A CBmGJ_EntParm subtype with no fields of its own. Init, SerializeImp and Dispose all forward to
 * the base, so state and native serialization come entirely from CBmGJ_EntParm.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //-----------------------------------------------------
    public partial class CBmGJ_DoorParm : CBmGJ_EntParm
    {

        protected void Init()
        { base.Init(); }
        /// <summary>
        /// This override takes a CGJ_EntParm pointer, unlike the CPmEntParm pointer used in the
        /// CBmEntParm family, and returns the base result as a one-byte bool.
        /// </summary>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        { if (base.SerializeImp(pParm) == true) return true; return false; }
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
