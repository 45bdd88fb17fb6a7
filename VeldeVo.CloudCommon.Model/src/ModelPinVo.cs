/*
 * Data holder for a pinned model entry: storage bucket and key, creation data, node and version
 * ids, order and floor numbers, and an embedded FileQuoteForFront as its photo.
 */
namespace VeldeVo.CloudCommon.Model
{
   public  class ModelPinVo
    {
        /// <summary>
        /// accountType and component are not nullable, so when absent they read as 0 and false
        /// rather than null.
        /// </summary>
        public byte accountType { get; set; }

        public string bucket { get; set; }
        public long? cDate { get; set; }
        public string cId { get; set; }
        public bool component { get; set; }

        public string createName { get; set; }
        public string fileName { get; set; }
        public double? fileSize { get; set; }
        public int? floorId { get; set; }
        public string info { get; set; }
        public string key { get; set; }
        public string modelName { get; set; }
        public int? mpId { get; set; }
        public string nodeId { get; set; }
        public int? orderId { get; set; }
        /// <summary>
        /// Nested reference, null until assigned; its own members are all nullable.
        /// </summary>
        public FileQuoteForFront photo { get; set; }
        public byte? type { get; set; }
        public string versionId { get; set; }   
    }
}
