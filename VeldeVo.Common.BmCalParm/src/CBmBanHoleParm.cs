/*
 * Holds a vector, two points and a polyline for a plate-hole element as managed references. Init
 * runs only the base reset and reads none of these from native memory, so they keep whatever was
 * assigned through the properties. Dispose frees this type's native part before the base cleanup
 * runs.
 */
namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 板洞图元
    /// </summary>
    public partial class CBmBanHoleParm : CBmEntParm
    {
        /// <summary>
        /// 构件方向
        /// </summary>
        private CVector3d m_vctNrm;
        /// <summary>
        /// 挖洞位置
        /// </summary>
        private CPoint3d m_ptOnDi;
        /// <summary>
        /// 基础梁扣板位置
        /// </summary>
        private CPoint3d m_ptOnDing;
        /// <summary>
        /// 轮廓环
        /// </summary>
        private CPolyline m_plyBanHole;

        /// <summary>
        /// 构件方向
        /// </summary>
        public CVector3d VctNrm
        {
            get => this.m_vctNrm;
            set => this.m_vctNrm = value;
        }

        /// <summary>
        /// 挖洞位置
        /// </summary>
        public CPoint3d PtOnDi
        {
            get => this.m_ptOnDi;
            set => this.m_ptOnDi = value;
        }

        /// <summary>
        /// 基础梁扣板位置
        /// </summary>
        public CPoint3d PtOnDing
        {
            get => this.m_ptOnDing;
            set => this.m_ptOnDing = value;
        }

        /// <summary>
        /// 轮廓环
        /// </summary>
        public CPolyline PlyBanHole
        {
            get => this.m_plyBanHole;
            set => this.m_plyBanHole = value;
        }

        /// <summary>
        /// Hides CBmEntParm.Init rather than overriding it, so which Init runs depends on the
        /// static type it is called through.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The finally makes the base cleanup run even when DestroyImp throws.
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
                // base.Dispose(false) does no work, because the base calls DestroyImp only when
                // disposing is true.
                base.Dispose(false);
            }
        }
    }
}
