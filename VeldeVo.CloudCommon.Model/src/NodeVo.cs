/*
 * Data holder for a node with parent link, path and top path, project and sub-project ids, file
 * storage bucket, key, name, size and suffix, conversion status and result, and a version id.
 * Every value-type member is nullable, so unset numbers read as null.
 */
namespace VeldeVo.CloudCommon.Model
{
   public  class NodeVo
    {
        public byte? accountType { get; set; }
        public long? addDate { get; set; }
        public string addTime { get; set; }
        public string addMid { get; set; }
        public string addUserName { get; set; }

        public int? appId { get; set; }
        public string convertResult { get; set; }
        public int? convertStatus { get; set; }
        public string fileBucket { get; set; }
        public string fileKey { get; set; }
        public string fileName { get; set; }
        public double? fileSize { get; set; }
        public int? fileTypeId { get; set; }
        public string name { get; set; }
        public string nodeId { get; set; }
        public string nodeTopPath { get; set; }
        /// <summary>
        /// NodeType and type are two separate nullable byte members; setting one leaves the other
        /// untouched.
        /// </summary>
        public byte? NodeType { get; set; }
        public string parentId { get; set; }
        public string path { get; set; }
        public string pjId { get; set; }
        public string subProjectId { get; set; }
        public string suffix { get; set; }
        public byte? type { get; set; }
        public string versionId { get; set; }
    }
}
