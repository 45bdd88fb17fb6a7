/*
 * Computes a file's MD5 as 32 uppercase hex characters by reading it in 5 MiB blocks. It reports
 * progress through a callback after each block and once more with the finished hash. A
 * process-wide counter and an AutoResetEvent make extra concurrent calls wait until a running
 * check signals in its finally block. The result is the hash, null when cancelled, or an empty
 * string when the file is missing or an error occurs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 文件校验进度参数
    /// </summary>
    [Serializable]
    public class FileCheckProgressArgs : EventArgs
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long Total { get; set; }
        /// <summary>
        /// 处理尺寸
        /// </summary>
        public long Current { get; set; }

        /// <summary>
        /// 百分比
        /// </summary>
        public int Value { get; set; }

      /// <summary>
        /// 文件的Md5值
        /// </summary>
        public string FileMd5 { get; set; }
    }
    /// <summary>
    /// 文件校验进度回调函数定义
    /// </summary>
    /// <param name="sender">发送者</param>
    /// <param name="e">单元文件</param>
    public delegate void FileCheckProgressHandler(object sender, FileCheckProgressArgs e);

    /// <summary>
    /// 文件校验管理
    /// </summary>
    [Serializable]
    public class FileCheckManager
    {
        /// <summary>
        /// Shared by every call. It is signaled once per finished check, which releases one waiting
        /// caller or stays set for the next one.
        /// </summary>
        private static AutoResetEvent autoRestEvent = new AutoResetEvent(false);
        private static volatile int checkFileCount = 0;
        private static int MaxFileCheckLimit = 1;

        /// <summary>
        /// 是否取消文件的校验
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private static bool IsCancel(CancellationTokenSource cancelToken)
        {
            // A null token counts as cancelled, so CheckFileMd5 given no token returns null right
            // after its first read.
            if (cancelToken == null || cancelToken.IsCancellationRequested)
                return true;

            return false;
        }


        /// <summary>
        /// 检测文件的Md5值
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="cancelToken">线程Cancel对象</param>
        /// <param name="handler">文件检测进度回调函数</param>
        /// <returns></returns>
        public static string CheckFileMd5(string fileName, CancellationTokenSource cancelToken, FileCheckProgressHandler handler = null)
        {
            if (!File.Exists(fileName)) return string.Empty;
            
            // Counts running and waiting checks. With MaxFileCheckLimit of 1, a second concurrent
            // call waits on the event.
            var checkCount = Interlocked.Increment(ref checkFileCount);

            if (checkCount > MaxFileCheckLimit)
                autoRestEvent.WaitOne();
            

            MD5 md5 = null;
            FileStream fileStream = null;
            try
            {
                md5 = MD5.Create();
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                var fileCheckProgressArgs = new FileCheckProgressArgs();
                fileCheckProgressArgs.FileName = fileName;
                fileCheckProgressArgs.Total = fileStream.Length;

                byte[] bRead = new byte[1024 * 1024 * 5];
                int BlockRead;
                bool isCancel;
                do
                {
                    BlockRead = fileStream.Read(bRead, 0, bRead.Length);
                    isCancel = IsCancel(cancelToken);
                    if (isCancel)//线程取消
                    {
                        return null;
                    }

                    // A short read marks the last block. A 12 MiB file is read as 5, 5 and 2 MiB,
                    // and a 10 MiB file ends with a 0-byte final block after two full ones.
                    if (BlockRead < bRead.Length)
                        md5.TransformFinalBlock(bRead, 0, BlockRead);
                    else
                        md5.TransformBlock(bRead, 0, BlockRead, null, 0);

                    isCancel = IsCancel(cancelToken);
                    if (isCancel)//线程取消
                    {
                        return null;
                    }

                    fileCheckProgressArgs.Current = fileStream.Position;
                    // Percent of the file read so far. After the first 5 MiB of a 12 MiB file this
                    // is 41.67, rounded to 42.
                    fileCheckProgressArgs.Value = (int)Math.Round((double)fileStream.Position / fileStream.Length * 100);
                    // The sender is the FileStream, and the same args object is updated and reused
                    // on every callback.
                    handler?.Invoke(fileStream, fileCheckProgressArgs);
                } while (BlockRead == bRead.Length);

                var hash = BitConverter.ToString(md5.Hash).Replace("-", "");
                fileCheckProgressArgs.FileMd5 = hash;
                handler?.Invoke(fileStream, fileCheckProgressArgs);
                return hash;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(FileCheckManager), ex);
                return string.Empty;
            }
            finally
            {
                Interlocked.Decrement(ref checkFileCount);
                // A counter that has dropped to -1 is put back to 0.
                Interlocked.CompareExchange(ref checkFileCount, 0, -1);

                autoRestEvent.Set();

               fileStream?.Dispose();

                md5?.Dispose();
            }
        }
    }
}
