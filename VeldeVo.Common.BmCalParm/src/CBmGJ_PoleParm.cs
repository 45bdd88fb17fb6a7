/*
 * Holds independent column parameters: a symmetry flag, a type code, a manual-type flag and a 2D
 * boundary for calculation. Init first runs the base setup and then copies the first three values
 * out of m_pImp, casting it to CGJ_PoleParm for each read; it does not read the boundary. After
 * Init these fields are plain copies, and they change again only through their setters or another
 * Init call.
 */
using System;
using VeldeVo.Common.CADBase;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 独立柱运行参数类
    /// </summary>
    public partial class CBmGJ_PoleParm : CBmGJ_EntParm
    {
        //是否对称
        private bool m_bIsSymmetrical;
        //类型
        private int m_zhuLx;
        //是否手动设置类型
        private bool m_IsManual;
        //二维外边界线
        private CPolyline m_plyBoundForCal;

        #region 属性
        /// <summary>
        /// 是否对称
        /// </summary>
        public bool IsSymmetrical
        {
            get { return m_bIsSymmetrical; }
            set { m_bIsSymmetrical = value; }
        }
        /// <summary>
        /// 柱类型
        /// </summary>
        public int ColumnType
        {
            get { return m_zhuLx; }
            set { m_zhuLx = value; }
        }
        /// <summary>
        /// 是否手动指定柱类型
        /// </summary>
        public bool IsManualSzZhuLx
        {
            get { return m_IsManual; }
            set { m_IsManual = value; }
        }
        /// <summary>
        /// 用于计算的二维边界
        /// </summary>
        public CPolyline PlyBoundForCal
        {
            get { return m_plyBoundForCal; }
            set { m_plyBoundForCal = value; }
        }

        #endregion

        protected unsafe void Init()
        {
            // Base setup comes first; the reads below then go through m_pImp.
            base.Init();

            // The native flag is an integer: 0 gives false, and any other value, such as 1 or 2,
            // gives true.
            m_bIsSymmetrical = Module1.GetIsSymmetrical((CGJ_PoleParm*)this.m_pImp) == 0 ? false : true;
            // The type code is copied as returned, with no range check here.
            m_zhuLx = Module1.GetZhuLx((CGJ_PoleParm*)this.m_pImp);
            m_IsManual = Module1.GetIsManual((CGJ_PoleParm*)this.m_pImp) == 0 ? false : true;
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
