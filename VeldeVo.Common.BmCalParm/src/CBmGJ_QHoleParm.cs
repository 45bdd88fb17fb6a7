/*
 * Derives from CBmGJ_DwhParm rather than the plain entity base and adds no state of its own. Init
 * and SerializeImp chain to that base, and Dispose releases the implementation and then disposes
 * the base.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 标准构件尺寸参数定义类
    /// </summary>
    public partial class CBmGJ_QHoleParm : CBmGJ_DwhParm
    {
        protected void Init()
        {
            base.Init();
        }


        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe Boolean SerializeImp(CGJ_EntParm* pParm)
        {
            // The result is whatever CBmGJ_DwhParm.SerializeImp returns.
            return (base.SerializeImp(pParm) ? true : false);
        }


        #region CDispose基类虚函数重载
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    this.ReleaseImp();
                }
                finally
                {
                    // Kept in finally so base disposal is not skipped if ReleaseImp throws.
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
