using System;
using System.IO;
using System.Linq;
using System.Text;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers;
using SharpCompress.Writers.Zip;

namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// 压缩/解压接口
    /// </summary>
    public interface IZipCompress
    {
        /// <summary>
        /// 把一个文件压缩成zip，entryDir为压缩包内的目录（空为根目录）
        /// </summary>
        int CompressFile(string filePath, string entryDir, string zipFile);

        /// <summary>
        /// 把目录下全部文件压缩成zip，返回压缩的文件数
        /// </summary>
        int CompressDirectory(string dirPath, string zipFile);

        /// <summary>
        /// 把目录下全部文件压缩成zip写入流（流保持打开），返回压缩的文件数
        /// </summary>
        int CompressDirectory(string dirPath, Stream output);

        /// <summary>
        /// 逐个读出zip流中的文件，交给handler(文件内容, 包内路径)处理
        /// </summary>
        void DeCompressFile(Stream zipStream, Action<Stream, string> handler);

        /// <summary>
        /// 解压到目录（保留目录结构，覆盖同名文件），返回解压的文件数
        /// </summary>
        int DeCompressFileWithDir(string zipFile, string destDir);
    }

    /// <summary>
    /// 压缩进度参数
    /// </summary>
    public class ZipProcessEventArgs : EventArgs
    {
        /// <summary>
        /// 已处理的文件数
        /// </summary>
        public int Process { get; set; }

        /// <summary>
        /// 文件总数
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// 完成百分比（0-100）
        /// </summary>
        public int DonePercent { get; set; }

        /// <summary>
        /// 刚处理完的文件
        /// </summary>
        public string CurrentPath { get; set; }
    }

    /// <summary>
    /// 基于SharpCompress的zip压缩、解压（文件名按UTF-8保存）
    /// </summary>
    public class SharpCompressHelper : IZipCompress
    {
        public delegate void ZipProcess(object sender, ZipProcessEventArgs e);

        /// <summary>
        /// 每压缩完一个文件触发一次
        /// </summary>
        public event ZipProcess ProcessEvent;

        public int CompressFile(string filePath, string entryDir, string zipFile)
        {
            string entry = string.IsNullOrEmpty(entryDir) ? Path.GetFileName(filePath) : Path.Combine(entryDir, Path.GetFileName(filePath));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFile)));
            using (var stream = File.Create(zipFile))
            {
                return Write(stream, new[] { Tuple.Create(filePath, entry) });
            }
        }

        public int CompressDirectory(string dirPath, string zipFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFile)));
            using (var stream = File.Create(zipFile))
            {
                return CompressDirectory(dirPath, stream);
            }
        }

        public int CompressDirectory(string dirPath, Stream output)
        {
            string root = dirPath.TrimEnd('\\', '/');
            var files = Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories)
                .Select(f => Tuple.Create(f, f.Substring(root.Length + 1)))
                .ToArray();
            return Write(output, files);
        }

        /// <summary>
        /// 把目录压缩到 destDir\fileName
        /// </summary>
        public int Zip(string dirPath, string destDir, string fileName)
        {
            return CompressDirectory(dirPath, Path.Combine(destDir, fileName));
        }

        public int DeCompressFileWithDir(string zipFile, string destDir)
        {
            Directory.CreateDirectory(destDir);
            int count = 0;
            using (var archive = ArchiveFactory.Open(zipFile))
            {
                foreach (var entry in archive.Entries.Where(e => !e.IsDirectory))
                {
                    entry.WriteToDirectory(destDir, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                    count++;
                }
            }
            return count;
        }

        public void DeCompressFile(Stream zipStream, Action<Stream, string> handler)
        {
            using (var archive = ArchiveFactory.Open(zipStream, new ReaderOptions { LeaveStreamOpen = true }))
            {
                foreach (var entry in archive.Entries.Where(e => !e.IsDirectory))
                {
                    using (var content = new MemoryStream())
                    {
                        using (var source = entry.OpenEntryStream())
                        {
                            source.CopyTo(content);
                        }
                        content.Position = 0;
                        handler(content, entry.Key);
                    }
                }
            }
        }

        private int Write(Stream output, Tuple<string, string>[] files)
        {
            var options = new ZipWriterOptions(CompressionType.Deflate)
            {
                ArchiveEncoding = new ArchiveEncoding { Default = Encoding.UTF8 },
                LeaveStreamOpen = true
            };
            int done = 0;
            using (var writer = WriterFactory.Open(output, ArchiveType.Zip, options))
            {
                foreach (var file in files)
                {
                    using (var source = File.OpenRead(file.Item1))
                    {
                        writer.Write(file.Item2.Replace('\\', '/'), source, File.GetLastWriteTime(file.Item1));
                    }
                    done++;
                    ProcessEvent?.Invoke(this, new ZipProcessEventArgs
                    {
                        Process = done,
                        Total = files.Length,
                        DonePercent = done * 100 / files.Length,
                        CurrentPath = file.Item1
                    });
                }
            }
            return done;
        }
    }
}
