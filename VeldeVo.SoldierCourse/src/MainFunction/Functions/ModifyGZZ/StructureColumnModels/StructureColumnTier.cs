namespace VeldeVo.SoldierCourse.MainFunction.Functions.ModifyGZZ.StructureColumnModels
{
    /// <summary>
    /// 标识构造柱适用的层级 目前只有三层 后续可循环往其他层级扩充
    /// </summary>
    public enum StructureColumnTier
    {
        //第一层
        LowsetTier,
        //第二层
        MiddleTier,
        //第三层
        HighestTier,
        //通知类型
        PassHeight
    }

}
