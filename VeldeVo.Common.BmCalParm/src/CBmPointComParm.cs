/*
 * Point-component wrapper on CBmEntParm that adds no state. Init and SerializeImp both defer to
 * the base; here SerializeImp takes a CPmEntParm pointer.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 动态对象属性类
    /// </summary>
    public partial class CBmPointComParm : CBmEntParm
    {
        protected void Init()
        {
            base.Init();
        }


        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe Boolean SerializeImp(CPmEntParm* pParm)
        {
            // Yields the base result unchanged.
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
                    // In finally, so the base is disposed even if ReleaseImp throws; the false
                    // branch below skips ReleaseImp entirely.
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
