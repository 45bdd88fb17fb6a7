namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 国节图元参数解析
    /// </summary>
    public partial class CBmGJ_EntParm : IDisposable
    {
        /// <summary>
        /// 句柄
        /// </summary>
        private ulong m_hdl;
        private CPlane m_plnDing;
        private CPlane m_plnDi;
        /// <summary>
        /// 高点标高
        /// </summary>
        private double m_bgHighMost;
        /// <summary>
        /// 低点标高
        /// </summary>
        private double m_bgLowMost;
        /// <summary>
        /// 构件边带
        /// </summary>
        private CPolyline m_plyBound;
        /// <summary>
        /// 对齐轴线（内部、外部）名称 kjRstPreKJ
        /// </summary>
        private int m_axisPreKJ;
        /// <summary>
        /// 对齐轴线（内部、外部）名称 kjRstNextKJ
        /// </summary>
        private int m_axisNextKJ;
        /// <summary>
        /// 对齐轴线（左侧、右侧）名称 kjRstPreJS
        /// </summary>
        private int m_axisPreJS;
        /// <summary>
        /// 对齐轴线（左侧、右侧）名称 kjRstNextJS
        /// </summary>
        private int m_axisNextJS;
        /// <summary>
        /// 对齐轴线名称中文汉字描述
        /// </summary>
        private string m_axisPos;

        /// <summary>
        /// The native parameter object, which Serialize writes and Init reads; DestroyImp frees it.
        /// </summary>
        internal unsafe CGJ_EntParm* m_pImp;

        public unsafe CBmGJ_EntParm()
        {
            this.m_pImp = Module1.ParmConstruct((CGJ_EntParm*) Module1.@new(8UL));
        }

        /// <summary>
        /// 句柄
        /// </summary>
        public ulong Hdl
        {
            get => this.m_hdl;
            set => this.m_hdl = value;
        }

        public CPlane PlnDing
        {
            get => this.m_plnDing;
            set => this.m_plnDing = value;
        }

        public CPlane PlnDi
        {
            get => this.m_plnDi;
            set => this.m_plnDi = value;
        }

        /// <summary>
        /// 高点标高
        /// </summary>
        public double BGHighMost
        {
            get => this.m_bgHighMost;
            set => this.m_bgHighMost = value;
        }

        /// <summary>
        /// 低点标高
        /// </summary>
        public double BGLowMost
        {
            get => this.m_bgLowMost;
            set => this.m_bgLowMost = value;
        }

        /// <summary>
        /// 构件边带
        /// </summary>
        public CPolyline PlyBound
        {
            get => this.m_plyBound;
            set => this.m_plyBound = value;
        }

        /// <summary>
        /// 对齐轴线（内部、外部）名称 kjRstPreKJ
        /// </summary>
        public int Axis_PreKJ
        {
            get => this.m_axisPreKJ;
            set => this.m_axisPreKJ = value;
        }

        /// <summary>
        /// 对齐轴线（内部、外部）名称 kjRstNextKJ
        /// </summary>
        public int Axis_NextKJ
        {
            get => this.m_axisNextKJ;
            set => this.m_axisNextKJ = value;
        }

        /// <summary>
        /// 对齐轴线（左侧、右侧）名称 kjRstPreJS
        /// </summary>
        public int Axis_PreJS
        {
            get => this.m_axisPreJS;
            set => this.m_axisPreJS = value;
        }

        /// <summary>
        /// 对齐轴线（左侧、右侧）名称 kjRstNextJS
        /// </summary>
        public int Axis_NextJS
        {
            get => this.m_axisNextJS;
            set => this.m_axisNextJS = value;
        }

        /// <summary>
        /// 对齐轴线名称中文汉字描述
        /// </summary>
        public string AxisPos
        {
            get => this.m_axisPos;
            set => this.m_axisPos = value;
        }

        /// <summary>
        /// Init resets the handle, elevations and axis indices, with the axes set to -1 for none;
        /// the planes, polyline and axis text are left as they were.
        /// </summary>
        protected void Init()
        {
            this.m_hdl = 0L;
            this.m_bgHighMost = 0.0;
            this.m_bgLowMost = 0.0;
            this.m_axisPreKJ = -1;
            this.m_axisNextKJ = -1;
            this.m_axisPreJS = -1;
            this.m_axisNextJS = -1;
        }

        /// <summary>
        /// This is an empty hook that subclasses may override; the base class does nothing.
        /// </summary>
        protected virtual void ResignParentData()
        {
        }

        /// <summary>
        /// Native memory is released only on explicit disposal and never from the finalizer path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyImp();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
