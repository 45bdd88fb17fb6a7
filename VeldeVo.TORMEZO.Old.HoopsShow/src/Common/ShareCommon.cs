namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// These numbers may be stored or sent to other programs, so existing values must not be
    /// renumbered.
    /// </summary>
    public enum AppTypeDef
    {
        TJSL = 1,       //XZDJ
        AZSL = 2,       //XZAZ
        Revit = 3,
        PMModel = 4,       //市政
        BIM_Template = 5,    //满堂脚手架
        BIM_Scaffold = 6,    //落地式脚手架

        BIM_Planning = 7,    //场地规划
        BIM5D = 8,            //HOOPS Show
        SS = 9                //山水图
    }

    /// <summary>
    /// The numbers are not in declaration order; code that uses the integer values depends on these
    /// exact numbers.
    /// </summary>
    public enum MajorType
    {
        All = 0,
        //满堂脚手架
        Template = 5,
        //落地式脚手架
        Scaffold = 4,
        //场布
        Planning = 6,

        //土建
        Civil = 1,
        //钢筋
        Ganjin = 2,
        //暖通
        Installation = 3,

        Other = 9999999,

        // The names the component service and the browser use for the same majors.
        MtAll = All,
        BuildingManage = Civil,
        CivilEngineering = Ganjin,
        Installing = Installation,
        Scaffolding = Scaffold,
        None = Other
    }

    /// <summary>
    /// 图形加载状态：-1未创建，0空闲，1正在加载，2加载完成
    /// </summary>
    public enum LoadState
    {
        Close = -1,
        Free = 0,
        LoadHoops = 1,
        Successed = 2
    }

    /// <summary>
    /// 选中构件交给父窗口时的显示范围（同ShowModeType：0按日期，1全部）
    /// </summary>
    public static class CarrierStatus
    {
        public const int DateOnly = 0;
        public const int CarrierOnly = 1;
        public const int All = 2;
    }

    /// <summary>
    /// 动画加载完成后通知显示播放控制条
    /// </summary>
    public class HoopsAnmViewShowControlBarMessage
    {
    }
}
