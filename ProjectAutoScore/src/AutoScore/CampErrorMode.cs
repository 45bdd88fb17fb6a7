namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// Values from 100 up are failure codes; eOK is 0.
    /// </summary>
    public enum CampErrorMode:int
    {
        /// <summary>
        /// 检测正常
        /// </summary>
        eOK=0,
        /// <summary>
        /// 楼层大于支持的数量
        /// </summary>
        eFloorCountErr = 100,
        /// <summary>
        /// 背景图数量状态开关为0，
        /// </summary>
        eFloorBGErr = 101,
        /// <summary>
        /// 轴网、标高，视图信息缺失
        /// </summary>
        eGJInfoMiss = 102,
        // 构件表面积为0
        eFamily_TextureErr=103,
        // 构件体积为0
        eFamily_VolumeErr=104,
        // 构件面积为0
        eFamily_AreaErr=105,
        //空间面积、房间面积十引用关系错误
        eRef_ProjectErr=106,
        //空间总面积=房间总面积
        eProject_SumErr=107,
        //工程总体参数异常
        eProject_ProjectParmErr=108,
        eProject_ReportInfoErr=109,
        eProject_AxisInfoErr=110,
        eGJInfo_PosInfoErr=111,
        //数据库操作
        eDataBaseErr =112
    }

}
