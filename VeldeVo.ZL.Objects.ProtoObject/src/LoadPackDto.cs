namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 加载整体Dto
    /// </summary>
    public class LoadPackDto
    {
        /// <summary>
        /// id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 用户id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 整体包id
        /// </summary>
        public int PackId { get; set; }
    }
}
