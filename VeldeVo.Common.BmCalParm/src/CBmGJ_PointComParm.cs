/*
 * Wraps point-component parameters and adds nothing to the inherited entity data. Serialization
 * and initialization both pass straight through to the base.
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
    public partial class CBmGJ_PointComParm: CBmGJ_EntParm
    {
        protected void Init()
        {
            base.Init();
        }

        

        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe Boolean SerializeImp(CGJ_EntParm* pParm)
        {
            // Returns the base result unchanged; the conditional maps true to true and false to
            // false.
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
                    // In finally, so the base is disposed even when ReleaseImp throws.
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
