namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// Software version identified by SoftId with its short name.
    /// </summary>
    public class SoftTypeDto
    {
        /// <summary>
        /// 软件版本ID
        /// </summary>
        public int SoftId { get; set; }

        /// <summary>
        /// 软件简称
        /// </summary>
        public string SoftName { get; set; }
    }
}
