/*
 * Adds no members to CBmGJ_EntParm. Init and SerializeImp call through to the base class, and
 * Dispose runs DisposeManaged before the base cleanup.
 */
using System;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 钢筋布置需要的构件信息结构
    /// </summary>
    public partial class CBmGJ_CubeComParm : CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        protected override unsafe Boolean SerializeImp(CGJ_EntParm* pParm)
        {
            // Returns whatever the base serialization returns for pParm, so success and failure
            // both reach the caller unchanged.
            return base.SerializeImp(pParm) ? true : false;
        }

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // The base cleanup sits in finally so it runs even when DisposeManaged throws.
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
