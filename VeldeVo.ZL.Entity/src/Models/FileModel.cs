using System;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// Plain data holder with no change notification, so bindings do not see edits made after the
    /// view reads it.
    /// </summary>
    public class FileModel
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件类型
        /// </summary>
        public FileType Type { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }
    }
}
