namespace VeldeVo.TORMEZO.Old.HoopsShow.Message
{
    /// <summary>
    /// 模型加载完成，可以截图
    /// </summary>
    public class HoopsSnapshotMessage
    {
    }
}
