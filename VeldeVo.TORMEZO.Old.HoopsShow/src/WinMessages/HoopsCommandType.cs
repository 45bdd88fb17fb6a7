namespace VeldeVo.TORMEZO.Old.HoopsShow.WinMessages
{
    /// <summary>
    /// These numbers are sent to the viewer as command codes, so each value must match the viewer
    /// and must not be renumbered.
    /// </summary>
    public enum HoopsCommandType
    {
        eUnKnow = 0,    //未知命令
        ePlane = 1,     //平面模式
        e3DORBIT = 2,   //轨道
        eCreateFloor = 3,   //楼层模式
        eOutPutFile = 4,    //输出模型树信息文件
        eActiveWnd = 5,        //激活窗口
        eWalkRound = 6,        //路线漫游
        eReSizeWnd = 7,    //窗口大小调整
        eDoDimension = 8,   //进行标注显示
        eClear = 9,         //清除显示中的所有构件

        eUpdate = 10,            //刷新
        eInitCamera = 11,    //初始化摄像机
        eBuildTimeLine = 12,  //创建时间轴
        eStopHoopsShow = 13,    //停止HoopsShow模拟
        eRecord = 14,   //录制视频
        eWaterMasking = 15, //水印
        eExitRecord = 16,   //停止录制


        /// <summary>
        /// Gaps in the numbering, such as 27 to 31 and 35, are codes not used here, so new commands
        /// should not reuse them without matching the viewer.
        /// </summary>
        eZoomAll = 17,  //按照当前方向缩放到合适大小

        eSelectMode = 18, //拾取方式
        eSelectAperture = 19, //拾取孔径大小

        eSkyBox = 20,  //视图背景显示天气预报
        eDeleteSegment = 21,  //删除模拟菜单
        eSimHoopsShow = 22, //开始模拟
        eMouseMSG=23,      //发送鼠标消息使Hoops失去焦点
        eAniMode=24,         //动画合成模式
        #region 小地图相关
        eStartPathWalk = 25,//根据预先录制的路径进行漫游
        eCreateComPass = 26,       //初始化小地图
        #endregion

        eCreateHoopsBarCtrl = 32,//显示出hoops进度动画窗口

        ePlanMove = 33,     //平面居中


        eShowHoopsSegment = 34,//让具有指定ID的波次显示

        
        eVisableAllWindow=36,       //激活窗口(hoopsshow可以感知到) 
        eViewShowPlane=37,
        eDrawBasementEnt=38,         //绘制地下室墙体，回前
        eTiming=39,                 //滚轮定时
        eBasementMode=40,                //地下室分析模式
        eDelectBasementEnt=41,       //删除构建

        eSelectEnt=44,                  //选定构建

        eCaturePlayCurTime=45,              //拍照

        eUpdataWindowPos=46,                //主窗体位置变化，一起动

        eSendLabelInfo=47,                    //点击0~3等级，取消选中标签
        eSendDlgInfo=48,                    //点击构建，交互对话框界面
        eSendEntInfo=49,                    //点击构建和取消选中标签不冲突

        eCatureAnalyse=50,              //拍照分析 第一次位置
        eCalBasementInfo=51,             //更新地下室分析结果
        eSelectEntFromOut=52,            //地图消息，外界选定构建消息
        eLabelHandle=53,                 //处理标签消息

        eUpdataAnalyseRate=54,            //更新安全率
        eCloseCatureHoopsDlg=57,            //flag过了0.5-1s后关闭拍屏界面
        ePositionAnimationControl=58,       //将动画控制窗口移动到主界面右下角

        eBsiteOutPutPic=59,                 //导出图片
        eHoopsEffectCtrl=62,                //导出图片界面控制
        eClearAllMemoryData=63,             //清空HoopsShow模型树数
        eReleaseSelectOp=66,               //释放显示时选中的commponent
        /// <summary>
        /// Declared out of order: 65 comes after 66, and code relies on the number, not the
        /// position.
        /// </summary>
        eStartDynamicTexture=65,            //开始动态纹理
        #region 贴图测试
        eSetEntColor = 70,                  //改变一个构件的颜色
        #endregion


        eSynchronizeOrbit=72,               //PMSA远程获得Masterview轨道
        eBestAngle=82,                   //最佳角度
        eMaxDlg=83,                     //最大化Host进程
        eClearAllColorEnt=86,            //清空所有彩色构建
        eBeginPlayAnimation=89,            //开始播放视频
        eForwardAnimation=90,                   //视频往前播放几步
        eTestCommand=999

    }


}
