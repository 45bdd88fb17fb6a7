/*
 * A CBmGJ_EntParm subtype with no extra members, where Init, SerializeImp and Dispose each
 * delegate to their base versions.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //------------------------------------------------
    public partial class CBmGJ_GuoLiangParm : CBmGJ_EntParm
    {
        protected void Init()
        { base.Init(); }
        /// <summary>
        /// Takes the CGJ_EntParm pointer and returns the base SerializeImp result unchanged as a
        /// one-byte bool.
        /// </summary>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        { if (base.SerializeImp(pParm) == true) return true; return false; }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposeManagedResources)
        {
            // A false argument skips FreeManagedResources and only calls base.Dispose(false),
            // while true frees managed resources before the base.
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
