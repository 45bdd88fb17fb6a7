/*
 * Static helpers for files: MD5 digests of files, streams and strings, file length, renaming and
 * write-access checks, size formatting, relative paths and opening Windows Explorer on a path.
 * Every digest is returned as lowercase hexadecimal, so the different MD5 methods give equal
 * strings for the same bytes, and IsSameFileMd5 ignores case anyway. Several helpers catch
 * exceptions, log them through PmLog and turn them into false, zero, null, the InvalidFileMd5
 * placeholder or a CommonOperateResult code. GetFileMd5, GetStreamMd5, StringToMd5 and the
 * relative-path helpers let exceptions reach the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using VeldeVo.Log;

namespace VeldeVo.Common
{
    public static class FilePubfun
    {
        /// <summary>
        /// invalid MD5 hash value
        /// 非有效MD5哈希值
        /// </summary>
        public const string InvalidFileMd5 = "unknown md5";


        /// <summary>
        /// 获取指定流的MD5哈希值
        /// </summary>
        /// <param name="stream">流</param>
        /// <returns>MD5哈希值</returns>
        public static string GetStreamMd5(Stream stream)
        {
            // Hashes from the stream's current position to its end; the stream is not rewound or
            // closed here. BitConverter yields pairs such as "AB-CD", so removing dashes and
            // lowering gives a 32-character hex string.
            MD5 md5 = new MD5CryptoServiceProvider();
            return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
        }

        /// <summary>
        /// 获取文件的MD5哈希值
        /// </summary>
        /// <param name="fileName">文件全路径名</param>
        /// <param name="operateResult">文件MD5操作结果</param>
        /// <returns>文件的MD5哈希值</returns>
        public static string GetMd5HashFromFile(string fileName, out int operateResult)
        {
            FileStream file = null;
            MD5 md5Provider = null;
            try
            {
                // FileShare.Read lets other readers keep the file open, but the open fails if
                // another handle is writing to it.
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                md5Provider = new MD5CryptoServiceProvider();
                var retval = md5Provider.ComputeHash(file);

                var sb = new StringBuilder();
                
                for (var i = 0; i < retval.Length; i++)
                {
                    // Each byte becomes two lowercase hex digits, for example 10 becomes "0a".
                    sb.Append(retval[i].ToString("x2"));
                }
                operateResult = CommonOperateResult.Succeed;
                return sb.ToString().ToLower();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(FilePubfun),
                    " ThreadName {0} Failed to GetMd5HashFromFile({1}) with error info: {2}",
                    Thread.CurrentThread.Name,fileName,ex.Message);
                // Any exception, including a missing file, is reported here as FileInUse together
                // with the InvalidFileMd5 placeholder.
                operateResult = CommonOperateResult.FileInUse;
                return InvalidFileMd5;
            }
            finally
            {
                // The stream and the provider are released whether hashing succeeded or threw.
                if (file != null)
                {
                    file.Close();
                }

                if (md5Provider != null)
                {
                    md5Provider.Dispose();
                }
            }
        }

        /// <summary>
        /// 获取文件的MD5哈希值以及大小
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="fileLength">文件大小</param>
        /// <param name="fileMd5">文件md5值</param>
        /// <returns>文件大小及md5值获取结果</returns>
        public static int GetFileMd5AndFileLength(string fileName,out long fileLength, out string fileMd5)
        {
            // The outputs are set first, so every failure return leaves them at 0 and the
            // placeholder.
            fileLength = 0;
            fileMd5 = InvalidFileMd5;
            try
            {
                // A missing file is reported separately as FileNotExits; any later exception maps
                // to FileInUse.
                if (!File.Exists(fileName))
                {
                    return CommonOperateResult.FileNotExits;
                }
                var file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                var md5Provider = new MD5CryptoServiceProvider();
                var retval = md5Provider.ComputeHash(file);
                // The length is read after hashing, while the stream is still open.
                fileLength = file.Length;
                file.Close();
                md5Provider.Dispose();

                var sb =new StringBuilder();
                for (var i = 0; i < retval.Length; i++)
                {
                    sb.Append(retval[i].ToString("x2"));
                }
                fileMd5 = sb.ToString().ToLower();
                return CommonOperateResult.Succeed;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(FilePubfun), "Failed to GetMd5HashFromFile({0}) with error info: {1}", fileName,ex.Message);
                return CommonOperateResult.FileInUse;
            }
        }

        /// <summary>
        /// 当文件较大会消耗更多内存，
        /// 文件并不是一次性加载内存中处理，而是分次分块进行MD5算法运算
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="cancelToken">取消令牌，取消该操作</param>
        /// <returns>返回文件的md5</returns>
        public static string GetFileMd5(string fileName, CancellationTokenSource cancelToken)
        {
            // A missing file gives null rather than the placeholder; other open failures throw to
            // the caller because the stream is opened outside the try.
            if (!File.Exists(fileName)) { return null; }

            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // The file is hashed in 51200-byte chunks, so memory use does not grow with file size.
            byte[] readBuffer = new byte[1024 * 50];
            try
            {
                int readLength = 0;//每次读取长度
                do
                {
                    // Cancellation is checked before and after each read; a cancelled run returns
                    // null, and the finally block still disposes both objects.
                    if (cancelToken.IsCancellationRequested) return null;
                    readLength = fileStream.Read(readBuffer, 0, readBuffer.Length);
                    if (cancelToken.IsCancellationRequested) return null;
                    // A full buffer goes to TransformBlock; the first short read, including a read
                    // of 0 at end of file, finalizes the hash and ends the loop. A 120 KB file is
                    // read as 50 KB, 50 KB, then a 20 KB final block; for exactly 100 KB the third
                    // read returns 0 and finalizes with an empty block.
                    if (readLength == readBuffer.Length)
                    {
                        md5.TransformBlock(readBuffer, 0, readLength, null, 0);
                    }
                    else
                    {
                        md5.TransformFinalBlock(readBuffer, 0, readLength);
                        break;
                    }
                } while (readLength > 0);

                // md5.Hash is set only after TransformFinalBlock, which every run that is not
                // cancelled reaches, because the loop exits only through that break.
                return BitConverter.ToString(md5.Hash).Replace("-", "").ToLower();
            }
            finally
            {
                md5.Dispose();
                fileStream.Dispose();
            }
        }

        /// <summary>
        /// 修改文件名
        /// </summary>
        /// <param name="srcFileName">原文件名</param>
        /// <param name="desFileName">目标文件名</param>
        public static bool ChangeFileName(string srcFileName, string desFileName)
        {
            try
            {
                // Returns false without moving anything when the source is missing; a move onto an
                // existing destination throws, is logged and also gives false.
                if (File.Exists(srcFileName))
                {
                    File.Move(srcFileName, desFileName);
                    return true;                    
                }
                return false;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(FilePubfun), "Failed to ChangeFileName(srcFileName:{0},desFileName:{1}) with error info: {2}", srcFileName, desFileName,ex.Message);
                return false;               
            }
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="filePath">文件全路径名</param>
        /// <param name="operateResult">文件大小操作结果</param>
        /// <returns>文件大小，以byte为单位</returns>
        public static long GetFileLength(string filePath, out int operateResult)
        {
            try
            {
                // A missing file, or one another process holds open for writing, gives 0 with
                // FileInUse instead of a length.
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                long fileSize = fileStream.Length;
                fileStream.Close();
                operateResult = CommonOperateResult.Succeed;
                return fileSize;
            }
            catch(Exception ex)
            {
                PmLog.Instance.Error(typeof(FilePubfun), "Failed to GetFileLength({0}) FileInfo with error info: {1}", filePath, ex.Message);
                operateResult = CommonOperateResult.FileInUse;
                return 0;
            }
            
        }

        /// <summary>
        /// 检查文件是否可以被替换
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>true可以替换，false不能替换或发生异常</returns>
        public static bool CheckFileCanBeReplaced(string filePath)
        {
            try
            {
                // Opening for ReadWrite while sharing ReadWrite fails if the file is missing,
                // read-only, access is denied or another handle's share mode excludes writing; on
                // success the handle is closed at once.
                var file = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                file.Close();
                return true;
            }
            catch(Exception ex)
            {
                 PmLog.Instance.Error(typeof(FilePubfun), "Failed in CheckFileCanBeReplaced({0}) with error info: {1}", filePath, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 判断是否为相同的文件md5
        /// </summary>
        /// <param name="fileMd5A">A文件md5</param>
        /// <param name="fileMd5B">B文件md5</param>
        /// <returns>true相同，false不相同</returns>
        public static bool IsSameFileMd5(this string fileMd5A, string fileMd5B)
        {
            // Extension method; the comparison is ordinal and ignores case, so "ABC" matches "abc"
            // and two nulls count as the same.
            return string.Equals(fileMd5A, fileMd5B, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 判断是否为相同的文件扩展名
        /// </summary>
        /// <param name="fileExtensionA">A文件扩展名</param>
        /// <param name="fileExtensionB">B文件扩展名</param>
        /// <returns>true相同，false不相同</returns>
        public static bool IsSameFileExtension(string fileExtensionA, string fileExtensionB)
        {
            // The strings are compared as given, so ".txt" and "txt" do not match.
            return string.Equals(fileExtensionA, fileExtensionB, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 判断是否为相同的文件名(带后缀名)
        /// </summary>
        /// <param name="fileNameA">A文件名称</param>
        /// <param name="fileNameB">B文件名称</param>
        /// <returns>true相同，false不相同</returns>
        public static bool IsSameFileName(this string fileNameA, string fileNameB)
        {
            // There is no path normalization, so "a.txt" and "dir\a.txt" differ.
            return string.Equals(fileNameA, fileNameB, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 文件大小进行格式显示("M")
        /// </summary>
        /// <param name="fileSize">文件大小</param>
        /// <returns>处理好的文件大小</returns>
        public static string FileSizeShow(double fileSize)
        {
            // Values below 1024 are truncated and labelled M, so 512.9 shows as "512M".
            if (fileSize < 1024)
            {
                long ret = (long)fileSize;
                return string.Format("{0}M", ret);
            }

            // Each band divides by its base and rounds to two places: 1536 gives 1.5 and "1.5G".
            if (fileSize >= 1024 && fileSize < 1048576)
            {
                return Math.Round(fileSize / 1024, 2) + "G";
            }
            // From 1048576 the value is divided by 1048576 and labelled T, and from 1073741824 it
            // is divided by that and labelled P; 2097152 gives "2T".
            return fileSize >= 1048576 && fileSize < 1073741824 ? string.Concat(Math.Round((fileSize / 1048576), 2), "T") : string.Concat(Math.Round((fileSize / 1073741824), 2), "P");
        }

        /// <summary>
        /// 文件大小进行格式显示除以(1024*1024*1024)
        /// </summary>
        /// <param name="fileSize">文件大小</param>
        /// <returns>处理好的文件大小</returns>
        public static string FileSizeShowPrecision(double fileSize)
        {
            // The tests are strictly greater than 1, so exactly 1073741824 bytes falls to the MB
            // branch and shows "1024.00 MB"; 1572864 shows "1.50 MB" and 512 shows "0.50 KB".
            if (fileSize / 1024 / 1024 / 1024 > 1)
            {
                // GB
                return (fileSize / 1024 / 1024 / 1024).ToString("f2") + " GB";
            }
            // MB
            return fileSize / 1024 / 1024 > 1 ? (fileSize / 1024 / 1024).ToString("f2") + " MB" : (fileSize / 1024).ToString("f2") + " KB";
        }

        /// <summary>
        /// 在windows资源管理器中定位该文件
        /// </summary>
        /// <param name="fileName">文件名称(含目录名称)</param>
        public static void LocateFileInWindowsExplorer(string fileName)
        {
            try
            {
                // A missing file is skipped without starting Explorer or logging anything.
                if (!File.Exists(fileName))
                {
                    return;
                }
                // /select makes Explorer open the containing folder with this file highlighted;
                // the quotes keep a path with spaces as one argument.
                Process.Start("explorer.exe", string.Format(" /e,/select, \"{0}\"", fileName));
            }
            catch (Exception ex)
            {
               PmLog.Instance.Error(typeof(FilePubfun), "Exception in LocateFileInWindowsExplorer with error  info:{0}", ex);
            }
        }

        /// <summary>
        /// 在windows资源管理器中打开该文件
        /// </summary>
        /// <param name="fileName">文件名称(含目录名称)</param>
        public static Process OpenFileByWindowsExplorer(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return null;
                }
                // Without /select the path is handed to Explorer to open rather than to highlight;
                // the started Process is returned, and null on a missing file or failure.
                return Process.Start("explorer.exe", string.Format(" /e, \"{0}\"", fileName));
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(FilePubfun), "Exception in OpenFileByWindowsExplorer with error  info:{0}", ex);
            }
            return null;
        }

        /// <summary>
        /// 在windows资源管理器中打开该目录
        /// </summary>
        /// <param name="dirName">目录名称(含目录名称)</param>
        public static Process OpenDirectoryInWindowsExplorer(string dirName)
        {
            try
            {
                if (!Directory.Exists(dirName))
                {
                    return null;
                }
                // This also uses /select, so the directory is shown highlighted inside its parent
                // folder rather than opened.
                return Process.Start("explorer.exe", string.Format(" /e,/select, \"{0}\"", dirName));
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(FilePubfun), "Exception in OpenDirectoryInWindowsExplorer with error  info:{0}", ex);
            }
            return null;
        }
       
        /// <summary>
        /// 将字符转化为md5
        /// </summary>
        /// <param name="str">要加密的字符</param>
        /// <returns>加密后的md5字符</returns>
        public static string StringToMd5(string str)
        {
            // The text is encoded as GB2312 before hashing; ASCII text gives the same bytes, and
            // so the same digest, as it would in UTF-8, but non-ASCII text does not.
            var encoding = Encoding.GetEncoding("GB2312");
            var fromEncoding = encoding.GetBytes(str);
            MD5 md5 = new MD5CryptoServiceProvider();
            var toEncoding = md5.ComputeHash(fromEncoding);

            String strResult = "";
            for (int i = 0; i < toEncoding.Length; i++)
            {
                strResult += toEncoding[i].ToString("x2");
            }
            return strResult.ToLower();
        }

        /// <summary>
        /// 获取一个文件的相对路径
        /// </summary>
        /// <param name="fileName">带有工作路径的绝对路径文件名</param>
        /// <param name="workFileDir">工作路径</param>
        /// <returns>返回相对路径</returns>
        public static string GetRelativePathFileName(string fileName, string workFileDir)
        {
            // One trailing backslash is trimmed from each path, then the directory plus one
            // separator is cut off: C:\work\a\b.txt with C:\work\ becomes "C:\work" (7
            // characters), and Substring(8) gives a\b.txt. fileName must start with workFileDir,
            // because the match is by length only.
            fileName = Regex.Replace(fileName, @"\\$", "");
            workFileDir = Regex.Replace(workFileDir, @"\\$", "");
            return fileName.Substring(workFileDir.Length+1);
        }

        /// <summary>
        /// 获取文件相对路径
        /// </summary>
        /// <param name="fileName">不带有工作目录的完整文件名</param>
        /// <param name="workFileDir">工作目录</param>
        /// <returns>返回文件的相对路径</returns>
        public static string GetFileRelativePath(string fileName, string workFileDir)
        {
            string filePath;
            // A blank work directory gives an empty relative path without calling the helper.
            if (string.IsNullOrWhiteSpace(workFileDir))
            {
                filePath = string.Empty;
            }
            else
            {
                filePath = GetRelativePathFileName(fileName, workFileDir);
                // Only the directory part is kept: a\b.txt gives "a", and a file directly in the
                // work directory gives an empty string.
                filePath = Path.GetDirectoryName(filePath);
            }

            PmLog.Instance.Debug(typeof(FilePubfun), "Invoke GetFileRelativePath,fileName:{0},workFileDir:{1},filePath:{2}", fileName,
                workFileDir,filePath);
            return filePath;
        }
    }
}
