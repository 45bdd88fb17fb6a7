/*
 * Data holder for a task's attached file: sizes, key, ids, MIME type, name, preview and thumbnail
 * URLs, MD5, directory, bucket and file name, all nullable where value-typed.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class TaskFile
    {
        public double? fileSize { get; set; }
        /// <summary>
        /// Unlike FileQuoteForFront, file_byte_size is a nullable double here, so copying it into
        /// that type's long member needs an explicit cast.
        /// </summary>
        public double? file_byte_size { get; set; }
        public string file_key { get; set; }
        public int? fquote_id { get; set; }
        public int? id { get; set; }
        public string mime { get; set; }
        public string name { get; set; }
        public float? picRadio { get; set; }
        public string preFile { get; set; }
        public int? preFileId { get; set; }
        public string preFileUrl { get; set; }
        public string thumbnailurl { get; set; }
        public int? type { get; set; }
        public string url { get; set; }
        public string md5 { get; set; }
        public string file_dir { get; set; }
        public string fileBucket { get; set; }
        public string file_name { get; set; }
    }
}
