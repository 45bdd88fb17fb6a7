/*
 * Adds no state of its own to the CBmDwhEntParm parameter wrapper: Init, SerializeImp and Dispose
 * each pass straight to the base, so the class behaves exactly like its base under its own type.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //--------------------------------------------------
    public partial class CBmDoorParm : CBmDwhEntParm
    {

        protected void Init()
        { base.Init(); }
        /// <summary>
        /// The U1 attribute marshals the bool result as a single byte, and the body returns
        /// whatever the base SerializeImp returns for the same pointer.
        /// </summary>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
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
