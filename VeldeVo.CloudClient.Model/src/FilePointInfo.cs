/*
 * Holds a file's point text and rotation as strings that default to zero, and groups a list of
 * such entries under a file name.
 */
using System.Collections.Generic;

namespace VeldeVo.CloudClient.Model
{
    public class FilePointInfo
    {
        public string pointInfo { get; set; } = "0.0.0";

        public string rot { get; set; } = "0";

        public string fileId { get; set; }

        public static readonly string P = "\\d+.\\d+.\\d+";

        /// <summary>
        /// Only null or empty values are reset, so any other text, even if it is not in point form,
        /// is kept as is.
        /// </summary>
        public void setDefoult()
        {
            if (string.IsNullOrEmpty(this.pointInfo))
            {
                this.pointInfo = "0.0.0";
            }

            if (string.IsNullOrEmpty(rot))
            {
                this.rot = "0";
            }
        }
    }




    public class FileMergeInfo
    {
        public string fileName;
        public List<FilePointInfo> items { get; set; }
    }
}
