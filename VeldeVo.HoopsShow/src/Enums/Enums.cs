namespace VeldeVo.TORMEZO.HoopsShow.Enums
{
    /// <summary>
    /// 实体状态
    /// </summary>
    public enum EntStatus
    {
        未定义 = 0,
        未完成 = 1,
        延期未完成 = 2,
        完成 = 3,
        提前完成 = 4,
    }

    /// <summary>
    /// Values are sent to and from the viewer as integers, so existing numbers must not change.
    /// </summary>
    public enum ElementType
    {
        ComponentEntity=0,
        LabelEntity=1,
    }

    /// <summary>
    /// 命令类型
    /// </summary>
    public enum HoopsCommandType
    {
        /// <summary>
        /// Numeric values are the command codes the viewer process understands. They are not
        /// contiguous, some codes are skipped, and entries are not in numeric order, so new members
        /// need explicit values that do not collide.
        /// </summary>
        eUnKnow = 0,

        //平面图
        ePlane = 1,
        //空间图
        e3DORBIT = 2,
        //状态查看
        eCreateFloor = 3,

        eOutPutFile = 4,
        eActiveWnd = 5,

        eWalkRound = 6,
        eReSizeWnd = 7,
        eDoDimension = 8,
        eClear = 9,
        eUpdate = 10,
        eInitCamera = 11,
        eBuildTimeLine = 12,
        eStopHoopsShow = 13,
        eRecord = 14,
        eWaterMasking = 15,
        eExitRecord = 16,

        /// <summary>
        /// 放大至整个视窗区域
        /// </summary>
        eZoomAll = 17,

        /// <summary>
        /// 切换构件选择模式
        /// </summary>
        eSelectMode = 18,

        /// <summary>
        /// 切换视窗区域选择
        /// </summary>
        eSelectAperture = 19,
        /// <summary>
        /// 天空盒状态切换
        /// </summary>
        eSkyBox = 20,
        /// <summary>
        /// 取消分段显示
        /// </summary>
        eDeleteSegment = 21,
        /// <summary>
        /// 模拟界面
        /// </summary>
        eSimHoopsShow = 22,

        /// <summary>
        /// 客户端鼠标信息
        /// </summary>
        eMouseMSG = 23,

        /// <summary>
        /// 动画模式
        /// </summary>
        eAniMode = 24,

        /// <summary>
        /// 动画模式
        /// </summary>
        eStartPathWalk = 25,

        /// <summary>
        /// 创建指南针
        /// </summary>
        eCreateComPass = 26,

        /// <summary>
        /// 快捷栏控制事件
        /// </summary>
        eCreateHoopsBarCtrl = 32,

        /// <summary>
        /// 平面图动画控制
        /// </summary>
        ePlanMove = 33,

        /// <summary>
        /// 是否显示分段的颜色提示
        /// </summary>
        eShowHoopsSegment = 34,

        /// <summary>
        /// 显示全部构件
        /// </summary>
        eVisableAllWindow = 36,
        /// <summary>
        /// 平面图动画控制
        /// </summary>
        eViewShowPlane = 37,

        /// <summary>
        /// 绘制底板
        /// </summary>
        eDrawBasementEnt = 38,

        /// <summary>
        /// 计时器事件
        /// </summary>
        eTiming = 39,

        /// <summary>
        /// 模式类型
        /// </summary>
        eBasementMode = 40,


        /// <summary>
        /// 删除底板构件
        /// </summary>
        eDelectBasementEnt = 41,
        /// <summary>
        /// 模式类型
        /// </summary>
        eSelectEnt = 44,


        /// <summary>
        /// 截图播放进度
        /// </summary>
        eCaturePlayCurTime = 45,

        /// <summary>
        /// 模式类型
        /// </summary>
        eUpdataWindowPos = 46,

        /// <summary>
        /// 将dlg里的数据传给hommshow
        /// </summary>
        eSendDlgInfo = 48,

        /// <summary>
        /// 将ent的数据传给hommshow
        /// </summary>
        eSendEntInfo = 49,

        /// <summary>
        /// 将ent的数据传给hommshow
        /// </summary>
        eCatureAnalyse = 50,

        

        /// <summary>
        /// 将ent的数据传给hommshow
        /// </summary>
        eCalBasementInfo = 51,


        /// <summary>
        /// 选择选中的实体到视图外轮廓中
        /// </summary>
        eSelectEntFromOut = 52,


        /// <summary>
        /// 显示或者隐藏标注
        /// </summary>
        eLabelHandle = 53,

        /// <summary>
        /// 更新截图碰撞率
        /// </summary>
        eUpdataAnalyseRate = 54,

        /// <summary>
        /// 关闭截图碰撞率
        /// </summary>
        eCloseCatureHoopsDlg = 57,

        /// <summary>
        /// 关闭截图碰撞率
        /// </summary>
        ePositionAnimationControl = 58,

        /// <summary>
        /// 设置偏转角
        /// </summary>
        eMaxDlg = 83,

        /// <summary>
        /// Declared out of numeric order; its value, not its position, is what gets sent.
        /// </summary>
        eBsiteOutPutPic = 59,

        /// <summary>
        /// 视线构件
        /// </summary>
        eHoopsEffectCtrl = 62,

        /// <summary>
        /// 删除内存中存储数据
        /// </summary>
        eClearAllMemoryData = 63,

        /// <summary>
        /// 松开鼠标左键取消其他操作
        /// </summary>
        eReleaseSelectOp = 66,

        /// <summary>
        /// 开始动态纹理
        /// </summary>
        eStartDynamicTexture = 65,

        /// <summary>
        /// 设置构件颜色
        /// </summary>
        eSetEntColor = 70,

        /// <summary>
        /// 初始化同步操作
        /// </summary>
        eStartSynchronizeOrbit = 71,

        /// <summary>
        /// 同步绕轨命令
        /// </summary>
        eSynchronizeOrbit = 72,


        /// <summary>
        /// 最佳视角
        /// </summary>
        eBestAngle = 82,

        /// <summary>
        /// 动画操作
        /// </summary>
        eAnimationOpr = 89,


        /// <summary>
        /// 有动画直接前进
        /// </summary>
        eForwardAnimation = 90,

        /// <summary>
        /// 清空所有构件颜色
        /// </summary>
        eClearAllColorEnt = 86,
        /// <summary>
        /// 展示3D5D
        /// </summary>
        eShow3D_5D = 100,
        /// <summary>
        /// 动画开启
        /// </summary>
        eCreateAnimation = 101,
        /// <summary>
        /// 展示Process
        /// </summary>
        eProcess_Show3D = 102,

        /// <summary>
        /// 开启与关闭指南针
        /// </summary>
        eAxisShow_5D = 104,

        /// <summary>
        /// 指南针操作
        /// </summary>
        eCompassDlgContrl = 112,

        /// <summary>
        /// 指南针操作
        /// </summary>
        eSendLabelInfo = 113,

        /// <summary>
        /// 清空所选中构件
        /// </summary>
        eDelSelect = 117,

        

        /// <summary>
        /// 命令行命令
        /// </summary>
        eTestCommand = 999,

    }

    /// <summary>
    /// A short-based message protocol id. RET_BASE sits far above the ids 0 to 24 that follow it,
    /// which keeps the two ranges from overlapping.
    /// </summary>
    public enum ProtocelType : short
    {
        #region ProgressBar
        /// <summary>
        /// Base value that sets reply ids apart from request ids.
        /// </summary>
        eHoops_MSG_RET_BASE = 8000,
        #endregion
        /// <summary>
        /// 首次连接握手消息
        /// </summary>
        eHoops_MSG_ID_SHAKE_HAND = 0,

        /// <summary>
        /// 构件分析属性触发类型
        /// </summary>
        eHoops_MSG_ID_COMTYPEINFO = 1,

        /// <summary>
        /// 构件信息消息
        /// </summary>
        eHoops_MSG_ID_ENTINFO = 2,

        /// <summary>
        /// 命令行命令
        /// </summary>
        eHoops_MSG_ID_COMMAND = 3,

        /// <summary>
        ///  图层显示命令
        /// </summary>
        eHoops_MSG_ID_LAYERSHOW = 4,

        /// <summary>
        /// 输出图片命令
        /// </summary>
        eHoops_MSG_ID_OUTPUTPIC = 5,

        /// <summary>
        /// 坐标轴绘制消息
        /// </summary>
        eHoops_MSG_ID_AXISDRAW = 6,

        /// <summary>
        /// 尺寸标注命令
        /// </summary>
        eHoops_MSG_ID_DIMENSION = 7,

        /// <summary>
        /// 尺寸标注绘制数据
        /// </summary>
        eHoops_MSG_ID_DIMENSION_DRAW = 8,

        /// <summary>
        /// 进入漫游模式
        /// </summary>
        eHoops_MSG_ID_OBJ_IMPORT = 9,

        /// <summary>
        /// 注册建筑模型属性结构体
        /// </summary>
        eHoops_MSG_ID_BUILDINGENTINFO = 10,

        /// <summary>
        /// 绘制植被
        /// </summary>
        eHoops_MSG_ID_VEGETATION_DRAW = 11,

        /// <summary>
        /// 绘制植被
        /// </summary>
        eHoops_MSG_ID_CAMERAWALK = 12,

        /// <summary>
        /// 绘制植被
        /// </summary>
        eHoops_MSG_ID_ADDEXTENT = 13,

        /// <summary>
        /// BIM5D模拟数据信息
        /// </summary>
        eHoops_MSG_ID_BIM5DENT = 14,

        /// <summary>
        /// Message id 15 for the viewer's intersection result.
        /// </summary>
        eHoops_MSG_ID_HOOPSINTERSECTRET = 15,

        /// <summary>
        /// 地形信息命令
        /// </summary>
        eHoops_MSG_ID_TERRAIN = 16,

        /// <summary>
        /// 底板基础信息
        /// </summary>
        eHoops_MGS_ID_BASEMENTINFO = 17,

        /// <summary>
        /// 开始计算底板
        /// </summary>
        eHoops_MGS_ID_CALBASEMENT = 18,

        /// <summary>
        /// 显示的进度信息
        /// </summary>
        eHoops_MGS_ID_PROGRESSINFO = 19,

        

        /// <summary>
        /// 计算底板的最终结果
        /// </summary>
        eHoops_MGS_ID_CALBASEMENTRESULT = 20,


        /// <summary>
        /// BIM5D将截图信息写出
        /// </summary>
        eHoops_MGS_ID_BIM5DCAMERACATURE = 21,

        /// <summary>
        /// BIM5D将截图信息写出
        /// </summary>
        eHoops_MGS_ID_BIM5DCREATELABEL = 22,

        /// <summary>
        /// BIM5D将截图信息写出
        /// </summary>
        eHoops_MGS_ID_BIM5DCUTBASEMENT = 23,

        /// <summary>
        /// BIM5D将截图信息写出
        /// </summary>
        eHoops_MGS_ID_BIM5DBEFORECAL = 24,
    }

    /// <summary>
    /// 业务子项模块类型
    /// </summary>
    public enum AppTypeDef
    {

        /// <summary>
        /// Module type codes exchanged as integers; values 1 to 9 must stay fixed.
        /// </summary>
        TJSL = 1,//土建施工
        AZSL = 2,//安装施工
        Revit = 3,
        PMModel = 4,
        BIM_Template = 5,//模板施工
        BIM_Scaffold = 6, //脚手架施工
        BIM_Planning = 7,
        BIM5D = 8,
        SS = 9
    }

    /// <summary>
    /// 菜单类型
    /// </summary>
    public enum MenuType
    {
        /// <summary>
        /// 未知菜单
        /// </summary>
        UnKnownMenu = 0,
        /// <summary>
        /// 显示构件属性
        /// </summary>
        ShowComAttriMenu = 1,
        /// <summary>
        /// 显示构件资料
        /// </summary>
        ShowComDatumMenu = 2,
        /// <summary>
        /// 显示构件费用
        /// </summary>
        ShowComCostMenu = 3,
        /// <summary>
        /// 显示构件二维码
        /// </summary>
        ShowQrCodeMenu = 4,
        /// <summary>
        /// 自定义菜单
        /// </summary>
        CustomMenu = 5,
    }

    /// <summary>
    /// Values cross process boundaries as integers; UnPlay is -1 so that 0 can mean paused.
    /// </summary>
    public enum PlayState
    {
        /// <summary>
        /// Playback has not started.
        /// </summary>
        UnPlay = -1,

        PlayPause = 0,

        Playing = 1,

        /// <summary>
        /// Paused at a specific position, as opposed to a plain pause.
        /// </summary>
        PauseOnPos = 2,

        PlayOver = 3,

        /// <summary>
        /// Playback reached a control point; see PlayCtrlPoint.
        /// </summary>
        PlayOnCtrlPos = 4,
    }

    /// <summary>
    /// Other uses a large sentinel value so it never clashes with real discipline codes.
    /// </summary>
    public enum MajorType : int
    {
        /// <summary>
        /// 全部
        /// </summary>
        All = 0,
        /// <summary>
        /// 土建
        /// </summary>
        Civil = 1,
        /// <summary>
        /// 钢筋
        /// </summary>
        Ganjin = 2,
        /// <summary>
        /// 安装
        /// </summary>
        Installation = 3,
        /// <summary>
        /// 脚手架
        /// </summary>
        Scaffold = 4,
        /// <summary>
        /// 模板
        /// </summary>
        Template = 5,
        /// <summary>
        /// 策划
        /// </summary>
        Planning = 6,//策划
        Other = 9999999,
        /// <summary>
        /// 钢结构（钢筋）：containGanjin时归入土建
        /// </summary>
        Structure = Ganjin,
    }

    /// <summary>
    /// Chinese member names are used as they stand; the numbers 0, 1 and 2 are the stored values.
    /// </summary>
    public enum ShowDateModeType : int
    {

        /// <summary>
        /// 全部 
        /// </summary>
        全部 = 0,

        /// <summary>
        /// 计划
        /// </summary>
        计划 = 1,
        /// <summary>
        /// 实际
        /// </summary>
        实际 = 2,
    }

    /// <summary>
    /// Selects which container mode a load runs in; it is passed to LoadComponent as an int.
    /// </summary>
    public enum LoadCommandType
    {
        /// <summary>
        /// 编辑
        /// </summary>
        TORMEZOEditer = 1,
        /// <summary>
        /// 浏览
        /// </summary>
        TORMEZOBrower = 2,
        /// <summary>
        /// 版本对比
        /// </summary>
        TORMEZOVerComp = 3,
        /// <summary>
        /// 动画计划
        /// </summary>
        TORMEZOAnimationPlan = 4,
        /// <summary>
        /// 动画实际
        /// </summary>
        TORMEZOAnimationAct = 5,
        /// <summary>
        /// 其他
        /// </summary>
        Other=6,
    }

    /// <summary>
    /// 三维/四维显示的构件分组，楼层键加上 类型*FloorMark/100
    /// </summary>
    public enum Hoops3DShowType
    {
        BIM三维 = 1,
        BIM四维 = 2,
        进度计划_ = 3,
        进度对比_ = 4,
        进度实际_ = 5,
    }

    /// <summary>
    /// 模型文件的来源（即加载方式 loadType）
    /// </summary>
    public enum WebViewLoadMethodType
    {
        外网文件 = 1,
        本地文件 = 2,
        网络访问 = 3,
        编译后的包文件 = 4,
    }

    /// <summary>
    /// 交给图形控件的加载方式；需要预处理的外网文件按编译后的包文件加载
    /// </summary>
    public enum ContainerLoadMethodType
    {
        编译后的包文件 = 2,
    }

    /// <summary>
    /// 图形控件的加载命令，数值同LoadCommandType
    /// </summary>
    public enum HoopsContainerLoadType
    {
        cacheBrower = LoadCommandType.TORMEZOBrower,
        构件比较 = LoadCommandType.TORMEZOVerComp,
    }
}
