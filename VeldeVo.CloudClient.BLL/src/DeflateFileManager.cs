/*
 * Wraps archiving and extraction behind four static methods that serialize their work. Archiving
 * of files and folders shares one lock and extraction shares another, so an archive and an
 * extraction may run at once but two of the same kind from these methods cannot. Each method logs
 * an exception and returns an empty string instead of throwing, so callers must test the returned
 * string. Output names are derived by TorroRelPubfun, so callers should use the returned path, not
 * the argument.
 */
using System;
using System.IO;
using System.Threading;
using VeldeVo.Common;
using ICSharpCode.SharpZipLib.Core;
using VeldeVo.Log;
using VeldeVo.TorroRel;

namespace VeldeVo.CloudClient.BLL
{
    
    public class DeflateFileManager
    {
        /// <summary>
        /// Held by ZipFile and ZipDirectory.
        /// </summary>
        private static readonly object _lockZipObj = new object();
        /// <summary>
        /// Held by UnZipFile and UnZipDirectory.
        /// </summary>
        private static readonly object _lockUnZipObj = new object();


        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="zipTo"></param>
        /// <param name="zipFrom"></param>
        /// <param name="onZipFileProgress"></param>
        /// <param name="cancelToken"></param>
        public static string ZipFile(string zipTo, string zipFrom, CancellationTokenSource cancelToken, ProgressHandler onZipFileProgress = null)
        {
            try
            {
                Monitor.Enter(_lockZipObj);

                // The target name is replaced by the one TorroRelPubfun derives from it, and that
                // derived name is what gets written and returned.
                zipTo = TorroRelPubfun.GetAutoZipTmpFileName(zipTo);
                // A leftover file at the derived name is removed first, so the archive is written
                // fresh.
                if (File.Exists(zipTo))
                    File.Delete(zipTo);

                FileZipHelper.ZipFile(zipTo, zipFrom, onZipFileProgress, cancelToken);
                return zipTo;
            }
            catch (Exception exception)
            {
                // If the failure came after the name was derived, zipTo here already holds the
                // derived name.
                PmLog.Instance.Error(typeof(DeflateFileManager), "Exception in ZipFile,zipTo:{0},zipFrom:{1},Message:{2}", zipTo, zipFrom, exception.Message);
                return string.Empty;
            }
            finally
            {
                Monitor.Exit(_lockZipObj);
            }
        }

        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="unzipTo"></param>
        /// <param name="unzipFrom"></param>
        /// <param name="unzipFileProgress"></param>
        /// <param name="cancelToken"></param>
        public static string UnZipFile(string unzipTo, string unzipFrom, CancellationTokenSource cancelToken, ProgressHandler unzipFileProgress = null)
        {
            try
            {
                Monitor.Enter(_lockUnZipObj);
                // When source and target are the same path, ignoring case, the archive is first
                // moved to a temporary name so that unzipTo is free for the result.
                if (string.Equals(unzipTo, unzipFrom, StringComparison.OrdinalIgnoreCase))
                {
                    var tmp = TorroRelPubfun.GetAutoZipTmpFileName(unzipFrom);
                    // File.Delete does not throw when the file is absent, so this only clears a
                    // leftover temporary file before the move.
                    File.Delete(tmp);
                    File.Move(unzipFrom, tmp);

                    string ret;
                    try
                    {
                        // Extraction goes into the folder containing unzipTo, not into unzipTo
                        // itself.
                        ret = FileZipHelper.UnZipFile(Path.GetDirectoryName(unzipTo), tmp, unzipFileProgress, cancelToken);
                    }
                    catch
                    {
                        // The archive is put back at its original path before the error is passed on.
                        if (File.Exists(tmp))
                        {
                            File.Delete(unzipFrom);
                            File.Move(tmp, unzipFrom);
                        }
                        throw;
                    }
                    // If the helper hands back the temporary archive path, that file is renamed to
                    // unzipTo and unzipTo is returned. Otherwise the temporary archive is deleted
                    // and the helper's result is returned.
                    if (string.Equals(ret, tmp, StringComparison.OrdinalIgnoreCase))
                    {
                        FilePubfun.ChangeFileName(tmp, unzipTo);
                        return unzipTo;
                    }

                    File.Delete(tmp);
                    return ret;
                }

                var unzipResult = FileZipHelper.UnZipFile(Path.GetDirectoryName(unzipTo), unzipFrom, unzipFileProgress, cancelToken);
                // Same rule without the temporary copy: a result equal to the source path means
                // the source file itself is renamed to unzipTo.
                if (string.Equals(unzipResult, unzipFrom, StringComparison.OrdinalIgnoreCase))
                {
                    FilePubfun.ChangeFileName(unzipFrom, unzipTo);
                    return unzipTo;
                }
                return unzipResult;
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(DeflateFileManager), "Exception in UnZipFile,unzipTo:{0},unzipFrom:{1},Message:{2}", unzipTo, unzipFrom, exception.Message);
                return string.Empty;
            }
            finally
            {
                Monitor.Exit(_lockUnZipObj);
            }
        }


        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="zipTo"></param>
        /// <param name="zipFrom"></param>
        /// <param name="cancelToken"></param>
        public static string ZipDirectory(string zipTo, string zipFrom, CancellationTokenSource cancelToken, ProgressHandler onZipFileProgress = null)
        {
            try
            {
                Monitor.Enter(_lockZipObj);

                // The archive name is derived from both the requested target and the source
                // folder.
                zipTo = TorroRelPubfun.GetZipDirectoryFileName(zipTo, zipFrom);
                if (File.Exists(zipTo))
                    File.Delete(zipTo);

                DirectoryZipHelper.ZipDirectory(zipTo, zipFrom, onZipFileProgress, cancelToken);
                return zipTo;
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(DeflateFileManager), "Exception in ZipDirectory,zipTo:{0},zipFrom:{1},Message:{2}", zipTo, zipFrom, exception.Message);
                return string.Empty;
            }
            finally
            {
                Monitor.Exit(_lockZipObj);
            }
        }

        /// <summary>
        /// 解压文件夹
        /// </summary>
        /// <param name="unzipTo"></param>
        /// <param name="unzipFrom"></param>
        /// <param name="unzipFileProgress"></param>
        /// <param name="cancelToken"></param>
        public static string UnZipDirectory(string unzipTo, string unzipFrom, CancellationTokenSource cancelToken, ProgressHandler unzipFileProgress = null)
        {
            try
            {
                Monitor.Enter(_lockUnZipObj);

                 var msg= DirectoryZipHelper.UnZipDirectory(unzipTo, unzipFrom, unzipFileProgress, cancelToken);
                 // A null from the zip helper hands the archive to the external extractor. Any
                 // non-null result, including an empty string, is returned as is.
                 if (msg != null) return msg;

                // The external extractor also returns an empty string on failure or cancellation.
                msg = DirectoryRarHelper.UnZipDirectory(unzipTo, unzipFrom, cancelToken);

                return msg;
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(DeflateFileManager), "Exception in UnZipDirectory,unzipTo:{0},unzipFrom:{1},Message:{2}", unzipTo, unzipFrom, exception.Message);
                return string.Empty;
            }
            finally
            {
                Monitor.Exit(_lockUnZipObj);
            }
        }
    }
}
