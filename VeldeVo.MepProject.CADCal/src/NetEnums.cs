namespace VeldeVo.MepProject.CADCal
{
    /// <summary> 管道变径方式（对齐） </summary>
    public enum NetBgType
    {
        NBT_NONE = 0,
        /// <summary> 顶对齐 </summary>
        NBT_TOP = 1,
        /// <summary> 中心对齐 </summary>
        NBT_CENTER = 2,
        /// <summary> 底对齐 </summary>
        NBT_BOTTOM = 3
    }

    /// <summary> 水管端点的连接类型 </summary>
    public enum NetPipeLinkedType
    {
        /// <summary> 未连接 </summary>
        NPLT_NONE = 0,
        /// <summary> 连接管线 </summary>
        NPLT_LINE = 1,
        /// <summary> 连接图例或设备 </summary>
        NPLT_EQUIP = 2
    }

    /// <summary> 喷淋头类型 </summary>
    public enum SprinklerType
    {
        SprinklerHead_Down = 0,
        SprinklerHead_Up = 1
    }

    /// <summary> 导线类型 WM WL LM </summary>
    public enum NET_ElecLineType
    {
        NET_ELEC_LINE_UNKNOW = 0,
        NET_ELEC_LINE_WM = 1,
        NET_ELEC_LINE_WL = 2,
        NET_ELEC_LINE_LM = 3
    }
}
