namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    /// The members carry fixed numbers, and 2 jumps to 1075, so keep each value as it is rather
    /// than renumbering the list.
    /// </summary>
    public enum EParmType
    {
        /// <summary>
        /// 2 stands apart from the 1075 to 1108 run.
        /// </summary>
        基本属性 = 2,
        水平竖梃 = 1075,
        网格1竖梃 = 1076,
        垂直竖梃 = 1077,
        网格2 = 1078,
        水平网格 = 1079,
        网格1 = 1080,
        垂直网格 = 1081,
        IFC参数 = 1082,
        电气 = 1083,
        能量分析 = 1084,
        结构分析 = 1085,
        机械流量 = 1086,
        机械负荷 = 1087,
        电气负荷 = 1088,
        电气照明 = 1089,
        文字 = 1090,
        相机 = 1091,
        范围 = 1092,
        填充图案 = 1093,
        限制条件 = 1094,
        阶段化 = 1095,
        机械 = 1096,
        结构 = 1097,
        卫浴 = 1098,
        电气工程 = 1099,
        梯边梁 = 1100,
        踢面 = 1101,
        踏板 = 1102,
        材质和装饰 = 1103,
        图形 = 1104,
        构造 = 1105,
        尺寸标注 = 1106,
        标识数据 = 1107,
        其他 = 1108,
        // The quantity names the viewer shows for the parameter codes (HoopsModelService.GetParamTuple).
        // They follow on from 1108, so each keeps a value, and a name, of its own.
        坐标X,
        长度,
        宽度,
        吊装重量,
        构件数量,
        截面积,
        体积,
        构件高度,
        重量,
        混凝土量,
        放坡工程量,
        支模面积,
        抹灰工程量,
        脚手架排数,
        脚手架纵距,
        脚手架横距,
        脚手架步高,
        搭设高度,
        钢管数量,
        钢管重量,
        立杆重量,
        钢材量,
        板厚,
        螺栓数量,
        坐标Y,
        坐标Z,
        面积,
        钢筋重量,
        钢筋长度,
        钢筋数量,
        主根数,
        顺横根数,
        脚手板厚,
        脚手板量,
        直径
        }

    /// <summary>
    /// The numbers follow SQLite's synchronous levels: 0 is OFF, 1 is NORMAL and 2 is FULL.
    /// </summary>
    public enum DBSynchronous
    {

        /// <summary>
        /// 默认选项，数据安全性最高，写入速度最慢
        /// </summary>
        FULL = 2,
        /// <summary>
        /// 安全性介于 Full 和 Off 之间，在极少数情况下会出现数据丢失
        /// </summary>
        NORMAL = 1,
        /// <summary>
        /// 安全性最低，数据写入速度最快，但可能会导致数据库文件损坏
        /// </summary>
        OFF = 0
    }

    /// <summary>
    /// 缓存页大小，在创建数据库的时候设定大小，最大到500M
    /// </summary>
    public enum DBCacheSize
    {
        /// <summary>
        /// 一般大小 2000 数据库占用120k空间，不分配缓存空间
        /// </summary>
        Default = 2000,
        /// <summary>
        /// 中等大小 8000 数据库占用 160k空间，分配24.4k内存空间
        /// </summary>
        Normal = 8000,
        /// <summary>
        /// 较大空间 20000 数据库占用 383.9k空间，分配 106.4k内存空间
        /// </summary>
        Highest = 20000
    }
}
