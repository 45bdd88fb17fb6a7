/*
 * Packs every file found under a source folder into one zip archive, and unpacks a zip archive
 * into a target folder, moving data in 5 MB chunks both ways. ZipDirectory names each entry by the
 * file's path relative to the source folder. UnZipDirectory streams entries back out and uses
 * IsInsideFolder to skip any entry whose resolved path falls outside the target folder. Both
 * report whole-number percent progress through the supplied handler and poll the optional
 * cancellation source, returning early when it is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VeldeVo.Common;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using VeldeVo.TorroRel;
using VeldeVo.Log;
using VeldeVo.CloudCommon;
using ICSharpCode.SharpZipLib.Core;
using System.Threading;
namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 文件夹压缩工具
    /// </summary>
    public class DirectoryZipHelper
    {
        /// <summary>
        /// 将文件夹压缩成指定文件名的压缩包
        /// </summary>
        /// <param name="zipSaveTo">压缩文件保存路径</param>
        /// <param name="zipFrom">压缩文件来源路径</param>
        /// <param name="progress">压缩文件时进度回调</param>
        /// <param name="cancelToken">取消压缩的令牌</param>
        public static void ZipDirectory(string zipSaveTo, string zipFrom, ProgressHandler progress, CancellationTokenSource cancelToken)
        {
            // Any archive already at the target is deleted, and the target's parent folder is
            // created when it is missing, so opening the write stream below does not fail on an
            // absent folder.
            if (File.Exists(zipSaveTo))
                File.Delete(zipSaveTo);
            var delPath = Path.GetDirectoryName(zipSaveTo);
            if (delPath != null && (!Directory.Exists(delPath)))
                Directory.CreateDirectory(delPath);
            // 实例化压缩方法:要保存的文件名,压缩方式为From,不读取实际文件内容读取为字节
            using (FileStream fileStreamToWrite = new FileStream(zipSaveTo, FileMode.Create, FileAccess.Write))
            {
                using (ZipOutputStream zipOutputStream = new ZipOutputStream(fileStreamToWrite))
                {
                    // 64位进程时启用Zip64以支持大于4G文件压缩与解压
                    zipOutputStream.UseZip64 = (Environment.Is64BitProcess) ? UseZip64.On : UseZip64.Off;
                    // 遍历指定文件夹下所有文件,支持其下有文件夹(递归遍历)
                    List<string> listFiles = new List<string>();
                    TorroRelPubfun.FindDirectoryFiles("*.*", zipFrom, ref listFiles);
                    foreach (string file in listFiles)
                    {
                        //获取相对地址
                        var strEntryName = FilePubfun.GetRelativePathFileName(file, zipFrom);
                        // A file whose relative name comes back null or empty is logged and left
                        // out of the archive, and the run goes on with the next file.
                        if (string.IsNullOrEmpty(strEntryName))
                        {
                            VeldeVo.Log.PmLog.Instance.Warn(typeof(FileZipHelper), "GetRelativePathFileName Failed in ZipDirectory,file:{0},zipFileFullName:{1}", file, zipFrom);
                            continue;
                        }
                        byte[] buffer = Encoding.UTF8.GetBytes(strEntryName);
                        ZipEntry entry = new ZipEntry(Encoding.UTF8.GetString(buffer));
                        // A 32-bit process also needs Zip64 for a file too large for a plain zip entry.
                        if (!Environment.Is64BitProcess && new FileInfo(file).Length >= uint.MaxValue)
                            zipOutputStream.UseZip64 = UseZip64.On;
                        // Once a large file in a 32-bit process switches UseZip64 to On, it stays
                        // On for every later entry, because nothing sets it back.
                        zipOutputStream.PutNextEntry(entry);
                        // 创建文件流读取文件
                        using (FileStream fileStreamRead = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            // Each file is copied through one 5,242,880-byte buffer, and percent
                            // is tracked per file, starting again at 0 for every entry.
                            const int sectionLenNeedRead = 1024 * 1024 * 5;
                            int percent = 0;
                            // 设置当前流的位置为流的开始
                            fileStreamRead.Position = 0;
                            byte[] buff = new byte[sectionLenNeedRead];
                            while (fileStreamRead.Position < fileStreamRead.Length)
                            {
                                // Cancellation is checked before each chunk. A set token returns
                                // at once, so no further chunks or entries are written, and the
                                // streams are closed only by the using blocks.
                                if (cancelToken != null)
                                {
                                    if (cancelToken.IsCancellationRequested)
                                    {
                                        return;
                                    }
                                }
                                int numNowRead = fileStreamRead.Read(buff, 0, sectionLenNeedRead);
                                // A zero-byte read ends the loop even if Position has not reached
                                // Length, so a file that shrinks while being read cannot keep the
                                // loop running.
                                if (numNowRead == 0)
                                {
                                    break;
                                }
                                zipOutputStream.Write(buff, 0, numNowRead);
                                // Percent is position over length, rounded. For a 12,582,912-byte
                                // file the three chunks give 41.67→42, 83.33→83 and 100, and each
                                // of these is a step of at least 1, so all three are reported.
                                int temPercent = (int)Math.Round(((double)fileStreamRead.Position / fileStreamRead.Length) * 100);
                                // Steps under one percent are skipped, and percent advances only
                                // when a callback is made, so small steps add up until they reach
                                // one percent.
                                if ((temPercent - percent) < 1)
                                {
                                    continue;
                                }
                                //处理进度时，如果不是大文件，就只回调到0，100两次
                                if (fileStreamRead.Length < 500000)
                                {
                                    continue;
                                }
                                progress?.Invoke(zipOutputStream, new ProgressEventArgs(zipSaveTo, temPercent, zipOutputStream.Length));
                                percent = temPercent;
                            }
                            // 关闭文件流
                            fileStreamRead.Close();
                        }
                    }
                    zipOutputStream.Close();
                }
            }
        }


        /// <summary>
        /// Extracts each entry of zipFileFullName under unzipFileSavePath and returns that save
        /// path, also when cancellation stops it partway. It returns null only when the archive is
        /// rejected with a "Wrong Local header signature" message, and rethrows every other
        /// exception.
        /// </summary>
        public static string UnZipDirectory(string unzipFileSavePath, string zipFileFullName, ProgressHandler progress, CancellationTokenSource cancelToken)
        {
            // 创建文件流载入压缩文件

            using (FileStream zipFileStream = new FileStream(zipFileFullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    using (ZipInputStream zipInputStream = new ZipInputStream(zipFileStream))
                    {

                        // maxFileSize is the divisor for progress percent, and it keeps 9999999
                        // when reading the input stream's Length throws.
                        long maxFileSize = 9999999;

                        try
                        {
                            maxFileSize = zipInputStream.Length;
                        }
                        catch (Exception ex)
                        {
                            //如果无法获取大小就写死一个大数，随便写，反正有缺省保底了
                        }

                        // The root is resolved to a full path once, using the current directory
                        // "." when the save path is null or empty, so each entry path can be
                        // compared against it.
                        string unzipRootFullPath = Path.GetFullPath(string.IsNullOrEmpty(unzipFileSavePath) ? "." : unzipFileSavePath);

                        // 得到压缩包中的文件条目
                        ZipEntry zipEntry = zipInputStream.GetNextEntry();

                        // 遍历压缩包中的文件条目
                        while (zipEntry != null)
                        {
                            // A directory entry that resolves outside the root is logged and not
                            // created; in either case the reader moves on to the next entry.
                            if (zipEntry.IsDirectory)
                            {
                                string unzipDir = Path.Combine(unzipFileSavePath, zipEntry.Name);
                                if (!IsInsideFolder(unzipRootFullPath, unzipDir))
                                {
                                    PmLog.Instance.Warn(typeof(FileZipHelper), "Entry outside target folder skipped in UnZipDirectory,entry:{0},zipFileFullName:{1}", zipEntry.Name, zipFileFullName);
                                }
                                else if (!Directory.Exists(unzipDir))
                                    Directory.CreateDirectory(unzipDir);
                                zipEntry = zipInputStream.GetNextEntry();
                            }
                            else
                            {
                                // An entry name such as "../x.txt" resolves above the root after
                                // GetFullPath and is skipped here, so no file is written outside
                                // the target folder.
                                string unzipFile = Path.Combine(unzipFileSavePath, zipEntry.Name);
                                if (!IsInsideFolder(unzipRootFullPath, unzipFile))
                                {
                                    PmLog.Instance.Warn(typeof(FileZipHelper), "Entry outside target folder skipped in UnZipDirectory,entry:{0},zipFileFullName:{1}", zipEntry.Name, zipFileFullName);
                                    zipEntry = zipInputStream.GetNextEntry();
                                    continue;
                                }
                                // A file already at the path is deleted before writing. Missing
                                // parent folders are created because an archive can list a file
                                // without first listing its folder entry.
                                if (File.Exists(unzipFile))
                                    File.Delete(unzipFile);
                                var unzipDir = Path.GetDirectoryName(unzipFile);

                                if (unzipDir != null && (!Directory.Exists(unzipDir)))
                                    Directory.CreateDirectory(unzipDir);

                                // 创建文件流将文件条目流写入
                                using (FileStream fs = new FileStream(unzipFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                                {
                                    // When the entry states its size, the file is sized to it first; the loop
                                    // below stops once that many bytes are written or the entry
                                    // runs out.
                                    if (zipEntry.Size >= 0)
                                        fs.SetLength(zipEntry.Size);

                                    // 设置当前流的位置为流的开始
                                    fs.Position = 0;

                                    int percent = 0;
                                    const int needRead = 1024 * 1024 * 5;
                                    byte[] buff = new byte[needRead];
                                    while (zipEntry.Size < 0 || fs.Position < fs.Length)
                                    {
                                        int numNowRead = zipInputStream.Read(buff, 0, needRead);

                                        if (numNowRead == 0)
                                        {
                                            break;
                                        }

                                        fs.Write(buff, 0, numNowRead);


                                        // Cancellation is checked after each chunk is written. It
                                        // returns the save path, the same value a finished run
                                        // returns, leaving the current file as far as it got and
                                        // later entries not extracted.
                                        if (cancelToken != null)
                                            if (cancelToken.IsCancellationRequested)
                                                return unzipFileSavePath;

                                        // Percent is the input stream's position over maxFileSize;
                                        // for example, 2,500,000 of 9,999,999 rounds to 25.
                                        int temPercent = (int)Math.Round((double)(zipInputStream.Position) / maxFileSize * 100);
                                        if ((temPercent - percent) < 1)
                                        {
                                            continue;
                                        }
                                        progress?.Invoke(zipInputStream, new ProgressEventArgs(unzipFileSavePath, temPercent, maxFileSize));
                                        percent = temPercent;
                                    }
                                    // 关闭文件流
                                    fs.Close();
                                }
                                zipEntry = zipInputStream.GetNextEntry();
                            }
                        }
                        zipInputStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    // The message is cut to the length of "Wrong Local header signature" and
                    // compared ignoring case, so any message that starts with that text matches,
                    // and shorter messages are compared whole.
                    var exceptionMsg = ex.Message.Length >= "Wrong Local header signature".Length ? ex.Message.Substring(0, "Wrong Local header signature".Length) : ex.Message;
                    if (string.Equals("Wrong Local header signature", exceptionMsg, StringComparison.OrdinalIgnoreCase))
                    {
                        PmLog.Instance.Warn(typeof(FileZipHelper), "File is not zipfile in UnZipDirectory,unzipFileSavePath:{0},zipFileFullName:{1}", unzipFileSavePath, zipFileFullName);
                        // This case counts as not a zip file: a warning is logged and null is
                        // returned instead of the save path.
                        return null;
                    }
                    throw;
                }
            }

            return unzipFileSavePath;
        }

        /// <summary>
        /// Returns true when targetPath, once made full, equals rootFullPath or lies below it,
        /// ignoring case and trailing separators. The added separator keeps C:\out2 from counting
        /// as inside C:\out, while C:\out\a.txt does count. rootFullPath must already be full,
        /// since only targetPath goes through GetFullPath.
        /// </summary>
        private static bool IsInsideFolder(string rootFullPath, string targetPath)
        {
            string root = rootFullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string target = Path.GetFullPath(targetPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(target, root, StringComparison.OrdinalIgnoreCase)
                || target.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }

}
