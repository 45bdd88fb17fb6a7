namespace VeldeVo.TORMEZO.HoopsShow.Common
{
    /// <summary>
    /// 施工段(分区)构件：土建分区的构件类型为818，安装分区为5001；不在任何分区的构件归为“未分区”
    /// </summary>
    public static class HoopsHelper
    {
        public const int NotPartitionEntID = 818;
        public const int BasementEntID = 5001;
        public const string NotPartitionEntName = "未分区";
    }
}
