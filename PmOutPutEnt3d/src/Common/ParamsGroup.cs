namespace PmOutPutEnt3d.Common
{
    /// <summary>
    /// 参数组类型 枚举
    /// </summary>
    public enum ParamsGroup
    {
        /// <summary>
        /// Every value is set explicitly, and the values run without gaps from 1001 to 1107, with
        /// INVALID at 1108. When adding a member, keep the existing numbers. Any integer already
        /// stored or compared would otherwise map to a different group. Casting an int that matches
        /// no member does not throw. It yields an unnamed value, so use Enum.IsDefined when
        /// converting. No member is 0, so default(ParamsGroup) and an unassigned field hold an
        /// unnamed value, not INVALID.
        /// </summary>
        PG_RELEASES_MEMBER_FORCES = 1001,

        /// <summary>
        /// 柔性管网：次要防风支撑端部连接
        /// </summary>
        PG_SECONDARY_END = 1002,

        /// <summary>
        /// 柔性管网：主要防风支撑端部连接
        /// </summary>
        PG_PRIMARY_END = 1003,

        /// <summary>
        /// 柔性管网：力矩
        /// </summary>
        PG_MOMENTS = 1004,

        /// <summary>
        /// 柔性管网：力
        /// </summary>
        PG_FORCES = 1005,

        /// <summary>
        /// 柔性管网：构件明细表数据
        /// </summary>
        PG_FABRICATION_PRODUCT_DATA = 1006,

        /// <summary>
        /// 柔性管网：有效工作点
        /// </summary>
        PG_REFERENCE = 1007,

        /// <summary>
        /// 柔性管网：几何图形位置
        /// </summary>
        PG_GEOMETRY_POSITIONING = 1008,

        /// <summary>
        /// 柔性管网：分段几何图形
        /// </summary>
        PG_DIVISION_GEOMETRY = 1009,

        /// <summary>
        /// 柔性管网：分段和管件
        /// </summary>
        PG_SEGMENTS_FITTINGS = 1010,

        /// <summary>
        /// 连续栏杆扶手：栏杆扶手低延伸
        /// </summary>
        PG_CONTINUOUSRAIL_END_TOP_EXTENSION = 1011,

        /// <summary>
        /// 连续栏杆扶手：栏杆扶手开始延伸
        /// </summary>
        PG_CONTINUOUSRAIL_BEGIN_BOTTOM_EXTENSION = 1012,

        /// <summary>
        /// 楼梯（按构件）：螺旋梯段
        /// </summary>
        PG_STAIRS_WINDERS = 1013,

        /// <summary>
        /// 楼梯（按构件）：支座
        /// </summary>
        PG_STAIRS_SUPPORTS = 1014,

        /// <summary>
        /// 楼梯（按构件）：顶部连接
        /// </summary>
        PG_STAIRS_OPEN_END_CONNECTION = 1015,

        /// <summary>
        /// 栏杆：次要扶手
        /// </summary>
        PG_RAILING_SYSTEM_SECONDARY_FAMILY_HANDRAILS = 1016,

        /// <summary>
        /// 楼梯（按构件）：全部踏板/踢面设置
        /// </summary>
        PG_TERMINTATION = 1017,

        /// <summary>
        /// 楼梯（按构件）：踏板/踢面
        /// </summary>
        PG_STAIRS_TREADS_RISERS = 1018,

        /// <summary>
        /// 楼梯（按构件）：计算规则
        /// </summary>
        PG_STAIRS_CALCULATOR_RULES = 1019,

        /// <summary>
        /// 常规模型：拆分轮廓
        /// </summary>
        PG_SPLIT_PROFILE_DIMENSIONS = 1020,

        /// <summary>
        /// 常规模型：宽度
        /// </summary>
        PG_LENGTH = 1021,

        /// <summary>
        /// 分析模型：节点
        /// </summary>
        PG_NODES = 1022,

        /// <summary>
        /// 分析模型：属性
        /// </summary>
        PG_ANALYTICAL_PROPERTIES = 1023,

        /// <summary>
        /// 分析模型：分析线对正
        /// </summary>
        PG_ANALYTICAL_ALIGNMENT = 1024,

        /// <summary>
        /// 系统类型：起/落
        /// </summary>
        PG_SYSTEMTYPE_RISEDROP = 1025,

        /// <summary>
        /// 柔性管网：保护套管
        /// </summary>
        PG_LINING = 1026,

        /// <summary>
        /// 柔性管网：绝热层
        /// </summary>
        PG_INSULATION = 1027,

        /// <summary>
        /// 柔性管网：图例总则
        /// </summary>
        PG_OVERALL_LEGEND = 1028,

        /// <summary>
        /// 可见性: 中心线
        /// </summary>
        PG_VISIBILITY = 1029,

        /// <summary>
        /// 栏杆：支柱
        /// </summary>
        PG_SUPPORT = 1030,

        /// <summary>
        /// 栏杆：V 网格
        /// </summary>
        PG_RAILING_SYSTEM_SEGMENT_V_GRID = 1031,

        /// <summary>
        /// 栏杆：U网格
        /// </summary>
        PG_RAILING_SYSTEM_SEGMENT_U_GRID = 1032,

        /// <summary>
        /// 栏杆：支柱
        /// </summary>
        PG_RAILING_SYSTEM_SEGMENT_POSTS = 1033,

        /// <summary>
        /// 栏杆：填充图案重复尾数
        /// </summary>
        PG_RAILING_SYSTEM_SEGMENT_PATTERN_REMAINDER = 1034,

        /// <summary>
        /// 栏杆：部件主线上的填充图案 重复
        /// </summary>
        PG_RAILING_SYSTEM_SEGMENT_PATTERN_REPEAT = 1035,

        /// <summary>
        /// 栏杆：栏杆扶手
        /// </summary>
        PG_RAILING_SYSTEM_FAMILY_SEGMENT_PATTERN = 1036,

        /// <summary>
        /// 栏杆：栏杆扶手
        /// </summary>
        PG_RAILING_SYSTEM_FAMILY_HANDRAILS = 1037,

        /// <summary>
        /// 栏杆：栏杆扶手
        /// </summary>
        PG_RAILING_SYSTEM_FAMILY_TOP_RAIL = 1038,

        /// <summary>
        /// 概念能量数据：建筑服务
        /// </summary>
        PG_CONCEPTUAL_ENERGY_DATA_BUILDING_SERVICES = 1039,

        /// <summary>
        /// 梯级定义：数据
        /// </summary>
        PG_DATA = 1040,

        /// <summary>
        /// 电气： 回路
        /// </summary>
        PG_ELECTRICAL_CIRCUITING = 1041,

        /// <summary>
        /// 结构柔性管网：常规
        /// </summary>
        PG_GENERAL = 1042,

        /// <summary>
        /// 常规模型：尺寸
        /// </summary>
        PG_FLEXIBLE = 1043,

        /// <summary>
        /// 概念模型：能量分析
        /// </summary>
        PG_ENERGY_ANALYSIS_CONCEPTUAL_MODEL = 1044,

        /// <summary>
        /// 分析模型：能量分析
        /// </summary>
        PG_ENERGY_ANALYSIS_DETAILED_MODEL = 1045,

        /// <summary>
        /// 常规模型：能量分析
        /// </summary>
        PG_ENERGY_ANALYSIS_DETAILED_AND_CONCEPTUAL_MODELS = 1046,

        /// <summary>
        /// 常规模型：装配
        /// </summary>
        PG_FITTING = 1047,

        /// <summary>
        /// 概念模型：概念能量
        /// </summary>
        PG_CONCEPTUAL_ENERGY_DATA = 1048,

        /// <summary>
        /// 面积：面积
        /// </summary>
        PG_AREA = 1049,

        /// <summary>
        /// Adsk模型属性：Adsk模型属性
        /// </summary>
        PG_ADSK_MODEL_PROPERTIES = 1050,

        /// <summary>
        /// 幕墙网格：V 网格
        /// </summary>
        PG_CURTAIN_GRID_V = 1051,

        /// <summary>
        /// 幕墙网格：U 网格
        /// </summary>
        PG_CURTAIN_GRID_U = 1052,

        /// <summary>
        /// 图形：显示
        /// </summary>
        PG_DISPLAY = 1053,

        /// <summary>
        /// 图形：Analysis Results
        /// </summary>
        PG_ANALYSIS_RESULTS = 1054,

        /// <summary>
        /// 其他：形状编辑
        /// </summary>
        PG_SLAB_SHAPE_EDIT = 1055,

        /// <summary>
        /// 灯光：光度学
        /// </summary>
        PG_LIGHT_PHOTOMETRICS = 1056,

        /// <summary>
        /// 视图：图案
        /// </summary>
        PG_PATTERN_APPLICATION = 1057,

        /// <summary>
        /// 绿色建筑
        /// </summary>
        PG_GREEN_BUILDING = 1058,

        /// <summary>
        /// 柔性管网：轮廓 2
        /// </summary>
        PG_PROFILE_2 = 1059,

        /// <summary>
        /// 柔性管网：轮廓 1
        /// </summary>
        PG_PROFILE_1 = 1060,

        /// <summary>
        /// 柔性管网：轮廓
        /// </summary>
        PG_PROFILE = 1061,

        /// <summary>
        /// 桁架：底弦
        /// </summary>
        PG_TRUSS_FAMILY_BOTTOM_CHORD = 1062,

        /// <summary>
        /// 桁架：顶弦
        /// </summary>
        PG_TRUSS_FAMILY_TOP_CHORD = 1063,

        /// <summary>
        /// 桁架：斜腹杆
        /// </summary>
        PG_TRUSS_FAMILY_DIAG_WEB = 1064,

        /// <summary>
        /// 桁架：竖腹杆
        /// </summary>
        PG_TRUSS_FAMILY_VERT_WEB = 1065,

        PG_TITLE = 1066,

        /// <summary>
        /// 柔性管网：抗火
        /// </summary>
        PG_FIRE_PROTECTION = 1067,

        PG_ROTATION_ABOUT = 1068,

        PG_TRANSLATION_IN = 1069,

        /// <summary>
        /// 分析模型：分析几何图形
        /// </summary>
        PG_ANALYTICAL_MODEL = 1070,

        /// <summary>
        /// 钢筋阵列：起点和终点处钢筋的编号
        /// </summary>
        PG_REBAR_ARRAY = 1071,

        /// <summary>
        /// 钢筋系统：层位
        /// </summary>
        PG_REBAR_SYSTEM_LAYERS = 1072,

        /// <summary>
        /// 幕墙网格
        /// </summary>
        PG_CURTAIN_GRID = 1073,

        /// <summary>
        /// 幕墙竖梃：边界条件编号 2
        /// </summary>
        PG_CURTAIN_MULLION_2 = 1074,

        /// <summary>
        /// 幕墙竖梃：水平
        /// </summary>
        PG_CURTAIN_MULLION_HORIZ = 1075,

        /// <summary>
        /// 幕墙竖梃：边界条件编号 1
        /// </summary>
        PG_CURTAIN_MULLION_1 = 1076,

        /// <summary>
        /// 幕墙竖梃：垂直
        /// </summary>
        PG_CURTAIN_MULLION_VERT = 1077,

        /// <summary>
        /// 幕墙网格：边界条件编号 2
        /// </summary>
        PG_CURTAIN_GRID_2 = 1078,

        /// <summary>
        /// 幕墙网格：水平
        /// </summary>
        PG_CURTAIN_GRID_HORIZ = 1079,

        /// <summary>
        /// 幕墙网格：边界条件编号 1
        /// </summary>
        PG_CURTAIN_GRID_1 = 1080,

        /// <summary>
        /// 幕墙网格：垂直
        /// </summary>
        PG_CURTAIN_GRID_VERT = 1081,

        /// <summary>
        /// IFC 参数
        /// </summary>
        PG_IFC = 1082,

        /// <summary>
        /// 电气-负载
        /// </summary>
        PG_AELECTRICAL = 1083,

        /// <summary>
        /// 能量分析
        /// </summary>
        PG_ENERGY_ANALYSIS = 1084,

        /// <summary>
        /// 分析属性
        /// </summary>
        PG_STRUCTURAL_ANALYSIS = 1085,

        /// <summary>
        /// 机械-空气流量
        /// </summary>
        PG_MECHANICAL_AIRFLOW = 1086,

        /// <summary>
        /// 机械-负载
        /// </summary>
        PG_MECHANICAL_LOADS = 1087,

        /// <summary>
        /// 电力-负载
        /// </summary>
        PG_ELECTRICAL_LOADS = 1088,

        /// <summary>
        /// 照明-负载
        /// </summary>
        PG_ELECTRICAL_LIGHTING = 1089,

        /// <summary>
        /// 文字
        /// </summary>
        PG_TEXT = 1090,

        /// <summary>
        /// 视图：相机
        /// </summary>
        PG_VIEW_CAMERA = 1091,

        /// <summary>
        /// 视图：范围
        /// </summary>
        PG_VIEW_EXTENTS = 1092,

        /// <summary>
        /// 图形：图案
        /// </summary>
        PG_PATTERN = 1093,

        /// <summary>
        /// 构造
        /// </summary>
        PG_CONSTRAINTS = 1094,

        /// <summary>
        /// 阶段化
        /// </summary>
        PG_PHASING = 1095,

        /// <summary>
        /// 机械
        /// </summary>
        PG_MECHANICAL = 1096,

        /// <summary>
        /// 分析模型-结构荷载
        /// </summary>
        PG_STRUCTURAL = 1097,

        /// <summary>
        /// 卫浴装置：植物管道
        /// </summary>
        PG_PLUMBING = 1098,

        /// <summary>
        /// 电力-回路
        /// </summary>
        PG_ELECTRICAL = 1099,

        /// <summary>
        /// 楼梯(旧版)
        /// </summary>
        PG_STAIR_STRINGERS = 1100,

        /// <summary>
        /// 楼梯(旧版)：楼梯(旧版)
        /// </summary>
        PG_STAIR_RISERS = 1101,

        /// <summary>
        /// 楼梯(旧版)：楼梯(旧版)
        /// </summary>
        PG_STAIR_TREADS = 1102,

        /// <summary>
        /// 材质
        /// </summary>
        PG_MATERIALS = 1103,

        /// <summary>
        /// 视图：图形
        /// </summary>
        PG_GRAPHICS = 1104,

        /// <summary>
        /// 分析模型：几何图形
        /// </summary>
        PG_CONSTRUCTION = 1105,

        /// <summary>
        /// 范围：文字
        /// </summary>
        PG_GEOMETRY = 1106,

        /// <summary>
        /// 标识数据
        /// </summary>
        PG_IDENTITY_DATA = 1107,

        /// <summary>
        /// 不存在的组类型
        /// </summary>
        INVALID = 1108,

        /// <summary>
        /// This value sits outside the 1001–1108 block even though it is declared last. A range
        /// test over the group values, such as one between 1001 and 1107, excludes it and must
        /// handle it separately. A new member added after it would not continue from 2 unless it is
        /// given an explicit value.
        /// </summary>
        SL_PARAM = 2
    }
}
