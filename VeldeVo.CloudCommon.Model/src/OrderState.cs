namespace VeldeVo.CloudCommon.Model
{
    public enum OrderState
    {
        /// <summary>
        /// OrderState value 2 is named Invalid but means expired.
        /// </summary>
        Unused = 0, //未使用
        Used = 1,//已使用
        Invalid =2, //已过期
    }
}
