/*
 * Adds no fields to CBmEntParm. Init and SerializeImp forward to the base, and Dispose frees the
 * implementation before the base disposes.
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
    public partial class CBmQuanLiangParm : CBmEntParm
    {
        

        protected void Init()
        {


            base.Init();

        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe Boolean SerializeImp(CPmEntParm* pParm)
        {
            // The base success flag is returned as it is.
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
                    // In finally so the base is disposed even if ReleaseImp throws; when
                    // bDisposing is false, ReleaseImp is skipped.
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
