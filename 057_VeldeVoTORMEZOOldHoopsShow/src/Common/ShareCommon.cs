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

        Other = 9999999
    }
}
