/*
 * Stores parameters for this component with one extra CBorder, which the field comment describes
 * as the outline that includes the working face. Init only chains to the base; the border is set
 * and read through its property.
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
    public partial class CBmGJ_QuanLiangParm : CBmGJ_EntParm
    {
        //带工作面的图元信息
        private CBorder m_brdWithGZ;


        #region 属性
        /// <summary>
        /// 带工作面的图元信息
        /// </summary>
        public CBorder BrdWithGZ
        {
            // Init in this file does not fill it; it holds whatever was last assigned.
            get { return m_brdWithGZ; }
            set { m_brdWithGZ = value; }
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
                    // Released before base.Dispose(true), which the finally runs even on failure.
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
