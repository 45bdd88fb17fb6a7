/*
 * Adds no state of its own to CBmEntParm. Init and SerializeImp hand straight through to the base
 * class, and Dispose runs DisposeManaged before the base cleanup.
 */
using System;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    public  partial class CBmBaseRoomParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }

        protected override unsafe Boolean SerializeImp(CPmEntParm* pParm)
        {
            // Passes pParm on and returns the base result, so a failed base serialization gives
            // false here too.
            return base.SerializeImp(pParm) ? true : false;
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
