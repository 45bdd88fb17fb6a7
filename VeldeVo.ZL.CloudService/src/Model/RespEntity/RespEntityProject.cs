/*
 * Cloud project record: name, size, file and attachment counts, gmtSync and gmtCreate as longs,
 * pjId with a string localPjId, and a double version.
 */
namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    /// <summary>
    /// 云端项目
    /// </summary>
    public class RespEntityProject
    {
        public string projectName { get; set; }
        public long projectSize { get; set; }
        public int fileCount { get; set; }
        public int attachmentCount { get; set; }
        public long gmtSync { get; set; }
        public long gmtCreate { get; set; }
        public int pjId { get; set; }
        public string localPjId { get; set; }
        public double version { get; set; }
    }
}
