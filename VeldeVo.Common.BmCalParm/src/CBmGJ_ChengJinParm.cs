/*
 * Adds one list of UInt64 handles to CBmGJ_EntParm. Init only calls base.Init, so the list is
 * filled by callers, and Dispose runs DisposeManaged before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 称筋布置需要的模型信息结构
    /// </summary>
    public partial class CBmGJ_ChengJinParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 撑筋布置的板体句柄
        /// </summary>
        private List<UInt64> m_hdlsChengJin_Ban = new List<UInt64>();

        /// <summary>
        /// 撑筋构件句柄的集合
        /// </summary>
        public List<UInt64> HdlsChengJin_Ban
        {
            // Returns the stored List itself, so edits made through it change this object. The
            // setter stores the caller's list without copying it or checking for null.
            get { return m_hdlsChengJin_Ban; }
            set { m_hdlsChengJin_Ban = value; }
        }

        protected void Init()
        {
            base.Init();
        }

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // Base cleanup runs in finally, so it still happens if DisposeManaged throws.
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
