using System.Collections.Generic;

namespace VeldeVo.MainModel.EntData
{
    /// <summary>
    /// 构件类型。100~499 为模板、梁板等构件按百位分段；2000 起为显示分类
    /// </summary>
    public enum PmComTypeEnum
    {
        None = 0,
        PM_COM_COMM = 1,              //普通构件

        Water = 501,                  //给水（安装系统大类）
        Drainage = 502,               //排水
        Heater = 503,                 //采暖
        Air = 504,                    //通风空调
        PowerCommunication = 505,     //强电
        Simple = 506,                 //弱电
        WaterPipe = 511,              //给水管
        DrainagePipe = 512,           //排水管
        HeaterPipe = 513,             //采暖管
        AirDuct = 514,                //风管
        PowerCableTray = 515,         //强电桥架
        SimpleCableTray = 516,        //弱电桥架

        PmB1_LuoGuan = 2001,          //落管
        PmB3_YMb = 2003,              //模板
        PmB4_YLiang = 2004,           //主楞
        PmB5_ZLiang = 2005,           //次楞
        PmB6_KuaijiaRule = 2006,      //加强
        PmB13_BeamYMb = 2013,         //梁模板（200段）
        PmB23_BeamYMb = 2023,         //梁模板（300段）
        PmB25_BeamYMb = 2025,         //梁模板（100段）
        PmB_LiGan = 2100,             //立杆
        PmB_ShuiPingGan = 2101,       //水平杆
        PmB_XieGan = 2102,            //斜杆
        PmB_YuTuGao = 2103,           //云图高
    }
}

namespace VeldeVo.MainModel.EntData.Property
{
    /// <summary>
    /// 一条属性：字段名与值
    /// </summary>
    public class PropertyRow
    {
        public string FieldName { get; set; }
        public object PropertyValue { get; set; }
    }

    /// <summary>
    /// 一组属性
    /// </summary>
    public class PropertyS : List<PropertyRow>
    {
    }
}
