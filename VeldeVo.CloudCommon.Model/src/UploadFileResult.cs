/*
 * Result of an upload: node and parent node Guids, MD5 and size, whether a zip was sent and its
 * MD5, an optional linked file id, storage bucket and key, flags and a free Data object.
 */
using System;

namespace VeldeVo.CloudCommon.Model
{
    [Serializable]
    public class UploadFileResult 
    {
        /// <summary>
        /// NodeId and ParentNodeId are not nullable and read as Guid.Empty when unset, while
        /// LinkFileId can be null.
        /// </summary>
        public Guid NodeId { get; set; }
        public Guid ParentNodeId { get; set; }
        public String FileMd5 { get; set; }
        public  long FileSize { get; set; }
        public bool IsZip { get; set; }
        public String ZipFileMd5 { get; set; }
        public Guid? LinkFileId { get; set; }

        public string FileBucket { get; set; }
        public string FileKey { get; set; }
        /// <summary>
        /// 用于UI表达
        /// </summary>
        public bool IsFinished { get; set; }
        public Object Data { get; set; }

        public bool IsNewRevision { get; set; }
    }
}
