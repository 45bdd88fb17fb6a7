/*
 * Keeps pit-of-well parameters: the inherited entity data plus one ulong handle that is set from
 * outside. Init only chains to the base, and Dispose releases the implementation before the base
 * finishes.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 永久对象属性类
    /// </summary>
    public partial class CBmGJ_PitOfWellParm : CBmGJ_EntParm
    {
        //对应的家庭参数
        private ulong m_hdlMtjc = 0;
        #region 属性
        /// <summary>
        /// Defaults to 0; this file only stores and returns it.
        /// </summary>
        public ulong MtjcHandle
        {
            get { return m_hdlMtjc; }
            set { m_hdlMtjc = value; }
        }
        #endregion


        protected void Init()
        {
            base.Init();
        }


        #region CDispose基类虚函数重载
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    // Called only when bDisposing is true; the finally below runs base disposal
                    // even if this throws.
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
