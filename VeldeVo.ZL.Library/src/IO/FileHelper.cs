using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// 文件、目录操作帮助类
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 程序所在目录（以目录分隔符结尾）
        /// </summary>
        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// 字符串的MD5值（32位小写十六进制）
        /// </summary>
        public static string StrToMD5(string str)
        {
            using (var md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty)));
            }
        }

        /// <summary>
        /// 由字符串的MD5值得到固定的Guid字符串，相同输入得到相同Id
        /// </summary>
        public static string GetMD5ToGuid(string str)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty))).ToString();
            }
        }

        /// <summary>
        /// 文件的MD5值和大小
        /// </summary>
        public static void GetFileMd5AndSize(string filePath, ref string md5, ref long size)
        {
            using (var stream = File.OpenRead(filePath))
            using (var hash = MD5.Create())
            {
                size = stream.Length;
                md5 = ToHex(hash.ComputeHash(stream));
            }
        }

        private static string ToHex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// GZip压缩字符串（UTF-8），返回Base64文本
        /// </summary>
        public static string GZipCompressString(string str)
        {
            byte[] data = Encoding.UTF8.GetBytes(str ?? string.Empty);
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// 读取文本文件，文件不存在时返回空字符串
        /// </summary>
        public static string ReadFile(string filePath)
        {
            return File.Exists(filePath) ? File.ReadAllText(filePath, Encoding.UTF8) : string.Empty;
        }

        /// <summary>
        /// 写文本文件；isCover为true时覆盖原内容，否则追加
        /// </summary>
        public static void WriteFile(string filePath, string content, bool isCover)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            if (isCover)
            {
                File.WriteAllText(filePath, content, Encoding.UTF8);
            }
            else
            {
                File.AppendAllText(filePath, content, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 在后台线程覆盖写入文件
        /// </summary>
        public static Task AsynWriteFile(string filePath, string content)
        {
            return Task.Run(() => WriteFile(filePath, content, true));
        }

        /// <summary>
        /// 删除目录及其全部内容（含只读文件），目录不存在时不做任何事
        /// </summary>
        public static void DeleteDirectoryAll(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(dirPath, true);
        }

        /// <summary>
        /// 去掉只读属性后删除文件
        /// </summary>
        public static void DeleteFileWithRole(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// 复制整个目录（含子目录），同名文件被覆盖
        /// </summary>
        public static void CopyDir(string srcPath, string destPath)
        {
            Directory.CreateDirectory(destPath);
            foreach (var dir in Directory.GetDirectories(srcPath, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.Combine(destPath, dir.Substring(srcPath.Length).TrimStart('\\', '/')));
            }
            foreach (var file in Directory.GetFiles(srcPath, "*", SearchOption.AllDirectories))
            {
                File.Copy(file, Path.Combine(destPath, file.Substring(srcPath.Length).TrimStart('\\', '/')), true);
            }
        }

        /// <summary>
        /// 按通配符查找文件，目录不存在时返回空数组
        /// </summary>
        public static string[] GetFiles(string dirPath, string searchPattern, SearchOption option)
        {
            return Directory.Exists(dirPath) ? Directory.GetFiles(dirPath, searchPattern, option) : new string[0];
        }

        /// <summary>
        /// 目录下（含子目录）的文件总数
        /// </summary>
        public static int GetFilesCount(DirectoryInfo dir)
        {
            return dir.Exists ? dir.GetFiles("*", SearchOption.AllDirectories).Length : 0;
        }

        /// <summary>
        /// 目录下（含子目录）所有文件的字节数
        /// </summary>
        public static long GetDirectorySize(string dirPath)
        {
            return Directory.Exists(dirPath)
                ? new DirectoryInfo(dirPath).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length)
                : 0;
        }

        /// <summary>
        /// 文件字节数，文件不存在时为0
        /// </summary>
        public static long GetFileSize(string filePath)
        {
            return File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        }

        /// <summary>
        /// 工程文件所在目录的大小（字节）及文件数
        /// </summary>
        public static long CalcProjectSizeAndFileCount(string projectFile, out int fileCount)
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(projectFile));
            fileCount = GetFilesCount(dir);
            return GetDirectorySize(dir.FullName);
        }

        /// <summary>
        /// 磁盘剩余空间（GB），参数为盘符，如"C"
        /// </summary>
        public static long GetHardDiskSpace(string diskName)
        {
            var drive = new DriveInfo(diskName.TrimEnd(':', '\\') + @":\");
            return drive.TotalFreeSpace / 1024 / 1024 / 1024;
        }

        /// <summary>
        /// 文件路径所在目录
        /// </summary>
        public static string GetDirectoryByPath(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        /// <summary>
        /// 文件大小的显示文本，如 1.5 MB
        /// </summary>
        public static string FormatFileSize(long size)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double value = size;
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return string.Format("{0} {1}", System.Math.Round(value, 2), units[unit]);
        }

        /// <summary>
        /// 把文件名中不能用的字符换成下划线
        /// </summary>
        public static string FixInvalidFileName(string fileName)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string((fileName ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// 文件是否被其他进程占用（不存在的文件视为未占用）
        /// </summary>
        public static bool IsFileInUse(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }
            try
            {
                using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// 弹出打开文件对话框，取消时返回空字符串
        /// </summary>
        /// <param name="filter">过滤条件，如"图片(*.jpg)|*.jpg"</param>
        /// <param name="title">对话框标题</param>
        /// <param name="initialDirectory">初始目录</param>
        public static string GetFileByExt(string filter, string title, string initialDirectory = null)
        {
            using (var dialog = new OpenFileDialog { Title = title, Multiselect = false })
            {
                if (!string.IsNullOrEmpty(filter) && filter.Contains("|"))
                {
                    dialog.Filter = filter;
                }
                if (!string.IsNullOrEmpty(initialDirectory))
                {
                    dialog.InitialDirectory = initialDirectory;
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
            }
        }
    }
}
