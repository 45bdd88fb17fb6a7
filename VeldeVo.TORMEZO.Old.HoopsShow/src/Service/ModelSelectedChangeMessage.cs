namespace VeldeVo.TORMEZO.Old.HoopsShow.Service
{
    /// <summary>
    /// 切换专业的消息，Value为专业类型(MajorType)
    /// </summary>
    public class ModelSelectedChangeMessage
    {
        public int Value { get; set; }
    }
}
