using System;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 下载文件及文件相关附属信息
    /// </summary>
    [Serializable]
    public class DownloadFileResult 
    {
        /// <summary>
        /// 文件Md5
        /// </summary>
        public string FileMd5 { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// 数据对象的Bucket
        /// </summary>
        public string FileBucket { get; set; }
        /// <summary>
        /// 数据对象Key
        /// </summary>
        public string FileKey { get; set; }

        /// <summary>
        /// 下载文件的名称
        /// </summary>
        public String DownloadFileName { get; set; }
    }
}
