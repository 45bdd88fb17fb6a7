/*
 * Node of a directory tree, with folders in ChildrenDir and files in ChildrenFile, carrying key,
 * bucket, MD5 and size per file. FileSizeStr formats the size for display.
 */
using System.Collections.Generic;

namespace VeldeVo.CloudClient.Model
{
    public class DirModel
    {
        public string Name { get; set; }

        public string FilePath { get; set; }

        public bool IsFile { get; set; }

        public string Parent { get; set; }

        public string FileKey { get; set; }

        public string FileBucket { get; set; }

        public int Level { get; set; }

        public List<DirModel> ChildrenDir { get; set; }

        public List<DirModel> ChildrenFile { get; set; }

        public string FileMD5 { get; set; }

        public long? FileSize { get; set; }

        public string FileSizeStr
        {
            get
            {
                if (FileSize == null)
                    return string.Empty;

                // Whole-number division means GB starts only at 2 GiB. For example, 1.5 GiB
                // (1610612736 bytes) gives 1, fails a > 1, and shows as "1536.00 MB". Up to
                // exactly 1 MiB the size is shown in KB, e.g. 512 bytes gives "0.50 KB". A null
                // size gives an empty string.
                long? a = (((FileSize / 1024) / 1024) / 1024);

                if (a > 1)
                    return (((FileSize / 1024.0f / 1024 / 1024)).Value).ToString("f2") + " GB";

                float? b = FileSize / 1024.0f / 1024;

                if (b > 1)
                    return (((FileSize / 1024.0f / 1024)).Value).ToString("f2") + " MB";

                return (((FileSize / 1024.0f)).Value).ToString("f2") + " KB";
            }
            set { }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
