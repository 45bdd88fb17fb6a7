/*
 * Per-file record pairing localFileId with fileUuid, plus fileSize, md5, fileBuket, fileKey and
 * the integer codes optType and fileType.
 */
namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    public class RespEntityFile
    {
        public string localFileId { get; set; }
        public string fileUuid { get; set; }
        public long fileSize { get; set; }
        public string md5 { get; set; }
        public string fileBuket { get; set; }
        public string fileKey { get; set; }

        public int optType { get; set; }
        public int fileType { get; set; }
    }
}
