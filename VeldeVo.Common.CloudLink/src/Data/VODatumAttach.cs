namespace VeldeVo.Common.CloudLink.Data
{
    /// <summary>
    /// 附件记录（按MD5对应云端删除结果）
    /// </summary>
    public class VODatumAttach
    {
        public string AttachName { get; set; }
        public string FileMD5 { get; set; }
        /// <summary>
        /// 1为已在云端删除
        /// </summary>
        public int DelFlag { get; set; }
    }
}
