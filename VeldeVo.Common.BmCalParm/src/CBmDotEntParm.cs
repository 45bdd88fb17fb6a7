/*
 * Wraps a CBmEntParm-derived parameter object with no fields of its own. Init, SerializeImp and
 * Dispose each defer to the base, so all state and native serialization come from CBmEntParm.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //--------------------------------------------
    public partial class CBmDotEntParm : CBmEntParm
    {

        protected void Init()
        { base.Init(); }
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        { if (base.SerializeImp(pParm) == true) return true; return false; }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposeManagedResources)
        {
            // Only the true path frees managed resources, and the try/finally still runs
            // base.Dispose(true) if FreeManagedResources throws.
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
