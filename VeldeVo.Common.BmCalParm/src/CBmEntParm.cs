/*
 * Serves as the base of the model-element parameter classes. It owns a native CPmEntParm allocated
 * in the constructor and keeps managed copies of the shared element values: ids, handles, levels,
 * flags, a string, polyline and id lists, and axis indexes. The properties touch only these
 * managed fields. Derived classes call Init to reset the scalars and then read their own values
 * through m_pImp, and Serialize writes values back through the virtual SerializeImp chain. Dispose
 * releases the native object, after which m_pImp must not be used.
 */
namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 本地模板图元参数解析
    /// </summary>
    public partial class CBmEntParm : IDisposable
    {
        /// <summary>
        /// 楼层标识
        /// </summary>
        private uint m_comId;
        /// <summary>
        /// 构件类型
        /// </summary>
        private ushort m_comtype;
        /// <summary>
        /// 楼层id
        /// </summary>
        private ulong m_floorId;
        /// <summary>
        /// 句柄
        /// </summary>
        private ulong m_handleEnt;
        /// <summary>
        /// set<构件id>
        /// </summary>
        private List<ulong> m_relatives;
        private CArea m_areaBound;
        /// <summary>
        /// 高点标高
        /// </summary>
        private double m_bgHighMost;
        /// <summary>
        /// 低点标高
        /// </summary>
        private double m_bgLowMost;
        /// <summary>
        /// 是否镜像
        /// </summary>
        private bool m_isMirror;
        /// <summary>
        /// 是否专有属性
        /// </summary>
        private bool m_isPrivateProp;
        /// <summary>
        /// 砼强等级
        /// </summary>
        private string m_tqd;
        /// <summary>
        /// 构件边带数组
        /// </summary>
        private List<CPolyline> m_arrBD;
        /// <summary>
        /// 是否组合构件的子图元
        /// </summary>
        private bool m_isSubEnt;
        /// <summary>
        /// 附着构件的所在楼层
        /// </summary>
        private ushort m_hostFloorId;
        /// <summary>
        /// 附着构件的宿主句柄
        /// </summary>
        private ulong m_hdlHost;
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
        /// Init leaves this dictionary alone, so entries set through DictRuleToSGD survive a reset.
        /// </summary>
        private Dictionary<int, int> m_dictRuleToSGD;
        /// <summary>
        /// This points at the native parameter object, which Serialize writes and Init reads;
        /// DestroyImp releases it.
        /// </summary>
        internal unsafe CPmEntParm* m_pImp;

        /// <summary>
        /// Allocates 8 bytes with Module1.@new and hands them to ParmConstruct, keeping the pointer
        /// it returns. No managed field is filled here, so each holds its default until Init or a
        /// setter runs.
        /// </summary>
        public unsafe CBmEntParm()
        {
            this.m_pImp = Module1.ParmConstruct((CPmEntParm*) Module1.@new(8UL));
        }

        /// <summary>
        /// 楼层标识
        /// </summary>
        public uint ComId
        {
            get => 
                this.m_comId;
            set => 
                this.m_comId = value;
        }

        /// <summary>
        /// 构件类型
        /// </summary>
        public ushort Comtype
        {
            get => 
                this.m_comtype;
            set => 
                this.m_comtype = value;
        }

        /// <summary>
        /// 楼层id
        /// </summary>
        public ulong FloorId
        {
            get => 
                this.m_floorId;
            set => 
                this.m_floorId = value;
        }

        /// <summary>
        /// 句柄
        /// </summary>
        public ulong HandleEnt
        {
            get => 
                this.m_handleEnt;
            set => 
                this.m_handleEnt = value;
        }

        /// <summary>
        /// set<构件id>
        /// </summary>
        public List<ulong> Relatives
        {
            // The setter stores the caller's list itself, not a copy, so later changes to that
            // list show through here.
            get => 
                this.m_relatives;
            set => 
                this.m_relatives = value;
        }

        public CArea AreaBound
        {
            get => 
                this.m_areaBound;
            set => 
                this.m_areaBound = value;
        }

        /// <summary>
        /// 高点标高
        /// </summary>
        public double BGHighMost
        {
            get => 
                this.m_bgHighMost;
            set => 
                this.m_bgHighMost = value;
        }

        /// <summary>
        /// 低点标高
        /// </summary>
        public double BGLowMost
        {
            get => 
                this.m_bgLowMost;
            set => 
                this.m_bgLowMost = value;
        }

        /// <summary>
        /// 是否镜像
        /// </summary>
        public bool IsMirror
        {
            // U1 marshalling gives this flag a one-byte form at the native boundary, and
            // IsPrivateProp and IsSubEnt do the same.
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                this.m_isMirror;
            [param: MarshalAs(UnmanagedType.U1)]
            set => 
                this.m_isMirror = value;
        }

        /// <summary>
        /// 是否专有属性
        /// </summary>
        public bool IsPrivateProp
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                this.m_isPrivateProp;
            [param: MarshalAs(UnmanagedType.U1)]
            set => 
                this.m_isPrivateProp = value;
        }

        /// <summary>
        /// 砼强等级
        /// </summary>
        public string TQD
        {
            get => 
                this.m_tqd;
            set => 
                this.m_tqd = value;
        }

        /// <summary>
        /// 构件边带数组
        /// </summary>
        public List<CPolyline> ArrBD
        {
            // As with Relatives, the list object is shared with the caller rather than copied.
            get => 
                this.m_arrBD;
            set => 
                this.m_arrBD = value;
        }

        /// <summary>
        /// 是否组合构件的子图元
        /// </summary>
        public bool IsSubEnt
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                this.m_isSubEnt;
            [param: MarshalAs(UnmanagedType.U1)]
            set => 
                this.m_isSubEnt = value;
        }

        /// <summary>
        /// 附着构件的所在楼层
        /// </summary>
        public ushort HostFloorId
        {
            get => 
                this.m_hostFloorId;
            set => 
                this.m_hostFloorId = value;
        }

        /// <summary>
        /// 附着构件的宿主句柄
        /// </summary>
        public ulong HdlHost
        {
            get => 
                this.m_hdlHost;
            set => 
                this.m_hdlHost = value;
        }

        /// <summary>
        /// 对齐轴线（内部、外部）名称 kjRstPreKJ
        /// </summary>
        public int Axis_PreKJ
        {
            get => 
                this.m_axisPreKJ;
            set => 
                this.m_axisPreKJ = value;
        }

        /// <summary>
        /// 对齐轴线（内部、外部）名称 kjRstNextKJ
        /// </summary>
        public int Axis_NextKJ
        {
            get => 
                this.m_axisNextKJ;
            set => 
                this.m_axisNextKJ = value;
        }

        /// <summary>
        /// 对齐轴线（左侧、右侧）名称 kjRstPreJS
        /// </summary>
        public int Axis_PreJS
        {
            get => 
                this.m_axisPreJS;
            set => 
                this.m_axisPreJS = value;
        }

        /// <summary>
        /// 对齐轴线（左侧、右侧）名称 kjRstNextJS
        /// </summary>
        public int Axis_NextJS
        {
            get => 
                this.m_axisNextJS;
            set => 
                this.m_axisNextJS = value;
        }

        /// <summary>
        /// 对齐轴线名称中文汉字描述
        /// </summary>
        public string AxisPos
        {
            get => 
                this.m_axisPos;
            set => 
                this.m_axisPos = value;
        }

        /// <summary>
        /// The caller's dictionary is shared in the same way.
        /// </summary>
        public Dictionary<int, int> DictRuleToSGD
        {
            get => 
                this.m_dictRuleToSGD;
            set => 
                this.m_dictRuleToSGD = value;
        }

        /// <summary>
        /// Calls the virtual SerializeImp, so the most derived override runs and reaches the base
        /// through its own base call. The bool result is not returned, so callers cannot see
        /// whether the write succeeded.
        /// </summary>
        public unsafe void Serialize()
        {
            this.SerializeImp(this.m_pImp);
        }

        /// <summary>
        /// Resets only the scalar fields; the lists, strings, area and dictionary keep their
        /// values. The method is not virtual, so derived classes hide it and call base.Init()
        /// first.
        /// </summary>
        protected void Init()
        {
            this.m_comId = 0;
            this.m_comtype = 0;
            this.m_floorId = 0L;
            this.m_handleEnt = 0L;
            this.m_bgHighMost = 0.0;
            this.m_bgLowMost = 0.0;
            this.m_isMirror = false;
            this.m_isPrivateProp = false;
            this.m_isSubEnt = false;
            this.m_hostFloorId = 0;
            this.m_hdlHost = 0L;
            // The four axis fields reset to -1, unlike every other scalar here, which resets to 0
            // or false.
            this.m_axisPreKJ = -1;
            this.m_axisNextKJ = -1;
            this.m_axisPreJS = -1;
            this.m_axisNextJS = -1;
        }

        /// <summary>
        /// Only the disposing path calls DestroyImp, so derived overrides that pass false down
        /// release nothing here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyImp();
            }
        }

        /// <summary>
        /// Runs the virtual Dispose(true), so a derived override frees its own part first and then
        /// reaches this one.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Comes after disposal, so it is skipped if Dispose(true) throws and the object stays
            // registered for finalization.
            GC.SuppressFinalize(this);
        }
    }
}
