namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// 启动calcResult进度条
    /// </summary>
    public class StartHoopsAnimation
    {
    }

    /// <summary>
    /// 关闭进度动画
    /// </summary>
    public class CloseHoopsAnimation
    {
    }
}
