/*
 * Adds an actual insert point and an insert level to CBmGJ_EntParm. Init resets the base fields
 * and then reads only the level from the native CGJ_DwhParm behind m_pImp. The point changes only
 * through its setter.
 */
namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 门窗洞信息
    /// </summary>
    public partial class CBmGJ_DwhParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 实际插入点，用于标记区分洞口及附属洞口，保证洞口打断附属洞口
        /// </summary>
        private CPoint3d m_ptInsertActual;
        /// <summary>
        /// 洞口插入标高
        /// </summary>
        private double m_insertPtBG;

        /// <summary>
        /// 实际插入点，用于标记区分洞口及附属洞口，保证洞口打断附属洞口
        /// </summary>
        public CPoint3d PtInsertActual
        {
            get => this.m_ptInsertActual;
            set => this.m_ptInsertActual = value;
        }

        /// <summary>
        /// 洞口插入标高
        /// </summary>
        public double BlInsertPtBG
        {
            get => this.m_insertPtBG;
            set => this.m_insertPtBG = value;
        }

        /// <summary>
        /// Hides the base Init, and m_pImp must point at a CGJ_DwhParm, since the cast is not
        /// checked.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();
            this.m_insertPtBG = Module1.GetInsertPtBG((CGJ_DwhParm*) this.m_pImp);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The base cleanup runs in the finally even if DestroyImp throws.
                try
                {
                    this.DestroyImp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // The base does nothing here when disposing is false.
                base.Dispose(false);
            }
        }
    }
}
