/*
 * Declares a CBmGJ_EntParm subtype with no state of its own, whose Init, SerializeImp and Dispose
 * each forward to the base class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //----------------------------------
    public partial class CBmGJ_FloorBoardParm : CBmGJ_EntParm
    {

        protected void Init()
        { base.Init(); }
        /// <summary>
        /// Returning true only when the base does makes the result exactly the base's, marshalled
        /// as one byte.
        /// </summary>
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        { if (base.SerializeImp(pParm) == true) return true; return false; }
        /// <summary>
        /// finally keeps base.Dispose(true) running after a throw.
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
