/*
 * Plain data holder for a file reference: creation time, size, storage bucket and key, ids, MIME
 * type, name, URL and picture ratio. Every value-type member is nullable, so absent values stay
 * null rather than zero.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class FileQuoteForFront
    {
        public long? createDate { get; set; }
        public double? fileSize { get; set; }
        public string file_bucket { get; set; }
        /// <summary>
        /// fileSize is a nullable double and file_byte_size a nullable long, and nothing here keeps
        /// the two in step.
        /// </summary>
        public long? file_byte_size { get; set; }
        public string file_key { get; set; }

        public int? fquote_id { get; set; }
        public int? id { get; set; }
        public string imgTransform { get; set; }
        public string mid { get; set; }
        public string mime { get; set; }
        public string name { get; set; }
        public double? picRadio { get; set; }
        public byte? type { get; set; }
        public string url { get; set; }
    }
}
