/*
 * Adds no state to the inherited entity parameters. Init and SerializeImp defer to the base, and
 * Dispose releases the implementation before base disposal.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 柱饰面运行参数类
    /// </summary>
    public partial class CBmGJ_PoleDerocateParm : CBmGJ_EntParm
    {
       
        protected void Init()
        {
            base.Init();
        }

        #region  内部成员函数
        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            // A false from the base passes through unchanged, so callers see the base's success
            // flag as it is.
            return base.SerializeImp(pParm) ? true : false;
        }
        #endregion

        #region CDispose基类虚函数重载
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    // Must come before base.Dispose(true), which the finally guarantees even on an
                    // exception.
                    this.ReleaseImp();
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


        #endregion  CDispose基类虚函数重载
    }
}
