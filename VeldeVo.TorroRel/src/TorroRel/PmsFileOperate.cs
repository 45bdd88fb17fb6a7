/*
 * Carries out upload, download and delete for one task against the file operate web service over
 * HTTP, sending a Basic authorization header taken from the current session. An upload first calls
 * InitFileBucketAndFileKey to get a bucket and key from the server. UploadFileToServer then asks
 * how many bytes the server already holds, posts the rest of the local file in 64 KB chunks and
 * reads back the server's MD5. A download reads the size and MD5, appends 1 MB ranges to a
 * temporary file that also serves as the resume point, and moves that file over the target when
 * done. Each operation returns a GlobalFileManError code, and most exceptions are logged and
 * turned into E_NETWORKERROR. The controller name is static, so all instances share it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.PmsFileOperateWeb.Models;
using VeldeVo.Log;
using Aliyun.OSS;
using System.Runtime.Serialization;
using System.Security;

namespace VeldeVo.TorroRel
{
    /// <summary>
    /// Pms文件服务器操作类
    /// </summary>
    [Serializable]
    public class PmsFileOperate : PmFileOperateBase
    {
        /// <summary>
        /// 文件操作控制器
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private static string _controller = "FileOperate";

        /// <summary>
        /// 设置无权限控制器
        /// </summary>
        public static void SetControllerWithoutAu()
        {
            // Changes the static controller for every instance and for every URL built afterwards;
            // nothing in this class sets it back.
            _controller = "FileOperateNoAuth";
        }
       
        /// <summary>
        /// Uploads use the bucket and key the server assigned in UploadResult; downloads use the
        /// ones in TaskArgs. Both are URL-encoded, so bucket "b" and key "a b" give "{web
        /// url}FileOperate/UploadFile?fileBucket=b&amp;fileKey=a+b". A null or blank bucket or key
        /// throws ArgumentNullException, which the callers' catch blocks turn into an error code.
        /// </summary>
        private string GetOperateUrl(string operateAction,bool isUpload)
        {
            string valBucket = isUpload ? UploadResult.FileBucket : TaskArgs.FileBucket;
            string valKey = isUpload ? UploadResult.FileKey : TaskArgs.FileKey;
            string encodeBucket=HttpUtility.UrlEncode(valBucket);
            string encodeKey = HttpUtility.UrlEncode(valKey);
            if (string.IsNullOrWhiteSpace(encodeBucket) || string.IsNullOrWhiteSpace(encodeKey))
            {
                throw new ArgumentNullException("FileKey or FileBucket is null :GetOperateUrl");
            }
            return $"{FileOperateWebUrl}{_controller}/{operateAction}?fileBucket={encodeBucket}&fileKey={encodeKey}";
        }

        public PmsFileOperate(int taskNum) : base(taskNum)
        {
        }

        /// <summary>
        /// The result is also kept in FileOperateResult, which is serialized with the task.
        /// </summary>
        public override int InitFileBucketAndFileKey()
        {
            FileOperateResult = GetServerFileKey();
            return FileOperateResult;
        }
        
        /// <summary>
        /// Returns how many bytes of this upload the server already holds, which UploadFileToServer
        /// uses as the resume offset. The call blocks on the request and on reading the body as a
        /// long. The status code is not checked, and any exception goes to the caller.
        /// </summary>
        private long GetUploadFileLengthFromServer()
        {
            string url = GetOperateUrl("GetUploadedFileLength",true);

            HttpClient httpClient = new HttpClient();
            string authValue = ClientAuthorizeCommon.GetAuthHeaderBySession();
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authValue);
            var responseResult = httpClient.GetAsync(url);
            responseResult.Wait();
            var readResult = responseResult.Result.Content.ReadAsAsync<long>();
            readResult.Wait();
            return readResult.Result;
        }

        private int InnerUploadFileToServer(int byteCount, long byteCurrent, PmFileOperateEventArgs eventArgs)
        {
            int retVal = (int)VeldeVo.Common.GlobalFileManError.E_NOERROR;
            // The caller passes kilobytes, so 64 becomes 65536 bytes per chunk.
            byteCount *= 1024;
            string url = GetOperateUrl("UploadFile", true);
            FileStream fileToUpload;
            try
            {
                // Opened read-only with FileShare.Read; a failure to open returns
                // E_LOCALFILEIOERROR before any request is sent.
                fileToUpload = new FileStream(TaskArgs.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception ex)
            {
                retVal = (int)VeldeVo.Common.GlobalFileManError.E_LOCALFILEIOERROR;
                PmLog.Instance.Error(typeof(PmsFileOperate), "Failed to InnerUploadFileToServer with error info: {0},url={1}", ex,url);
                return retVal;
            }
            try
            {
                HttpClient httpClient=new HttpClient();
                string authValue = ClientAuthorizeCommon.GetAuthHeaderBySession();
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authValue);
                BinaryReader reader=new BinaryReader(fileToUpload);
                long length = fileToUpload.Length;
                // TotalLength is the whole file, so progress also counts the bytes already on the
                // server.
                eventArgs.TotalLength = length;
                if (byteCurrent > 0)
                {
                    // A freshly opened stream is at position 0, so seeking from Current moves to
                    // byteCurrent counted from the start of the file.
                    fileToUpload.Seek(byteCurrent, SeekOrigin.Current);
                }
                
                // Each pass sends the chunk at byteCurrent and then advances by byteCount. For a
                // 150000-byte file sent from offset 0 in 65536-byte chunks, it posts 65536 bytes
                // at 0, 65536 at 65536 and the last 18928 at 131072. byteCurrent is then 196608
                // and the loop ends.
                while (byteCurrent <= length)
                {
                    // A cancel seen here gives E_UserCancel. A cancel during a POST instead makes
                    // the wait throw, and the inner catch reports that as E_NETWORKERROR.
                    if (TaskArgs.CancelToken.IsCancellationRequested)
                    {
                        retVal = (int)VeldeVo.Common.GlobalFileManError.E_UserCancel;
                        PmLog.Instance.Warn(typeof(PmsFileOperate),"Failed to InnerUploadFileToServer because user cancel");
                        break;
                    }
                    byte[] buffer;
                    // The last chunk is sized to the bytes left, so the read never goes past the
                    // end of the file.
                    if (byteCurrent + byteCount > length)
                    {
                        buffer = new byte[Convert.ToInt64(length - byteCurrent)];
                        reader.Read(buffer, 0, Convert.ToInt32(length - byteCurrent));
                    }
                    else
                    {
                        buffer = new byte[byteCount];
                        reader.Read(buffer, 0, byteCount);
                    }
                    try
                    {
                        // The client is reused across passes, so the Range header is replaced each
                        // time; it starts at the chunk's offset.
                        httpClient.DefaultRequestHeaders.Range = new RangeHeaderValue(byteCurrent, byteCurrent + byteCount);

                        // buffer is declared inside the loop, so each request's callback writes
                        // its own chunk and then closes the request stream.
                        PushStreamContent content = new PushStreamContent((s, c, tc) => { s.Write(buffer, 0, buffer.Length); s.Close(); },"application/octet-stream");

                        var httpRequest = httpClient.PostAsync(url, content, TaskArgs.CancelToken.Token);
                        httpRequest.Wait(TaskArgs.CancelToken.Token);
                        // Any status other than 200 stops the upload with E_SERVERERROR.
                        if (httpRequest.Result.StatusCode != HttpStatusCode.OK)
                        {
                            retVal = (int)VeldeVo.Common.GlobalFileManError.E_SERVERERROR;
                            PmLog.Instance.Error(typeof(PmsFileOperate),
                                    "Failed to InnerUploadFileToServer with error info: {0},url={1}", url);
                            break;
                        }
                        // Reports the offset where this chunk started, not where it ended; the
                        // final 100% report comes from UploadFileToServer.
                        eventArgs.CurrentLength = byteCurrent;

                        ProgressHandle?.Invoke(this, eventArgs);
                    }
                    catch (Exception ex)
                    {
                        retVal = (int) GlobalFileManError.E_NETWORKERROR;
                        PmLog.Instance.Error(typeof(PmsFileOperate),
                            "Failed to InnerUploadFileToServer with error info: {0},url={1}", ex,url);
                        break;
                    }

                    //当前大小 = 当前大小 + byteCount
                    byteCurrent = byteCurrent + byteCount;
                }
            }
            catch (Exception ex)
            {
                retVal = (int)GlobalFileManError.E_NETWORKERROR;
                PmLog.Instance.Error(typeof(PmsFileOperate), "Failed to InnerUploadFileToServer with error info: {0},url={1}", ex,url);
            }
            finally
            {
                // Closes the file whatever the outcome.
                fileToUpload.Close();
            }
            GC.Collect();
            return retVal;
        }

        /// <summary>
        /// The service answers with JSON: OperateResult becomes the return value, and FileMd5 is
        /// stored in UploadResult. strResultCode first holds the raw body and is then reused for
        /// the OperateResult value. A missing key leaves it null, which Convert.ToInt32 turns into
        /// 0.
        /// </summary>
        private int GetUploadFileInfo()
        {
            int retVal = (int) GlobalFileManError.E_NOERROR;
            try
            {
                string url = GetOperateUrl("GetUploadFileInfo",true);
                string strResultCode;
                retVal = TorroRelPubfun.GetResponseStringResultByUrl(url, out strResultCode);
                if (retVal != (int) GlobalFileManError.E_NOERROR)
                {
                    return retVal;
                }
                Dictionary<string, string> dic = TorroRelPubfun.JsonToDictionary(strResultCode);
                dic.TryGetValue("OperateResult", out strResultCode);

                string fileMd5;
                dic.TryGetValue("FileMd5", out fileMd5);
                UploadResult.FileMd5 = fileMd5;

                retVal = Convert.ToInt32(strResultCode);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate),"Failed to GetUploadFileInfo with error info: {0}",ex); 
                retVal = (int)GlobalFileManError.E_NETWORKERROR;
            }
            return retVal;
        }

        /// <summary>
        /// Asks the server to allocate a bucket and key for a file with this name and
        /// UploadResult.FileSize. Only the file-name part is sent, so "dir\a b.txt" goes out as
        /// "a+b.txt". The returned pair is stored in UploadResult and in the write-once FileKey and
        /// FileBucket, so a repeated call updates UploadResult while the properties keep the first
        /// pair.
        /// </summary>
        private int GetServerFileKey()
        {
            int retVal = (int)GlobalFileManError.E_NOERROR;
            try
            {
                string url = FileOperateWebUrl+"/"+_controller+"/GetServerFileKey?" + "FileName=" +
                             HttpUtility.UrlEncode(Path.GetFileName(TaskArgs.FileName)) + "&FileLength=" +
                             UploadResult.FileSize;
                string strResultCode;
                retVal = TorroRelPubfun.GetResponseStringResultByUrl(url, out strResultCode);
                if (retVal != (int)GlobalFileManError.E_NOERROR)
                {
                    return retVal;
                }
                Dictionary<string, string> dic = TorroRelPubfun.JsonToDictionary(strResultCode);
                dic.TryGetValue("OperateResult", out strResultCode);

                string filebucket;
                dic.TryGetValue("FileBucket", out filebucket);
                string filekey;
                dic.TryGetValue("FileKey", out filekey);
                UploadResult.FileBucket = filebucket;
                UploadResult.FileKey = filekey;
                FileKey = filekey;
                FileBucket = filebucket;
                retVal = Convert.ToInt32(strResultCode);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate),"Failed to GetServerFileKey with error info: {0}",ex);
                retVal = (int)GlobalFileManError.E_NETWORKERROR;
            }
            return retVal;
        }

        /// <summary>
        /// GetOperateUrl needs UploadResult's bucket and key, so InitFileBucketAndFileKey must
        /// succeed before this is called. Otherwise the URL step throws and this returns
        /// E_NETWORKERROR.
        /// </summary>
        public override int UploadFileToServer()
        {
            int retVal = (int)GlobalFileManError.E_NOERROR;
            try
            {
                // First run only: check the file, record its size and set IsBreakpointTransfer. A
                // resumed call, including one on a deserialized task, skips this block and keeps
                // the recorded size.
                if (!IsBreakpointTransfer)
                {
                    if (!File.Exists(TaskArgs.FileName))
                    {
                        PmLog.Instance.Warn(typeof(PmsFileOperate), "Failed to UploadFileToServer with warn info: file {0} is not exists", TaskArgs.FileName);
                        return (int)GlobalFileManError.E_UPLOAD_FILE_NOT_EXIST;
                    }
                    UploadResult.FileSize = FilePubfun.GetFileLength(TaskArgs.FileName, out FileOperateResult);
                    if (FileOperateResult != (int)GlobalFileManError.E_NOERROR)
                    {
                        PmLog.Instance.Warn(typeof(PmsFileOperate),"Failed to UploadFileToServer with warn info: file {0} get fileLength Failed,result:{1}", TaskArgs.FileName,FileOperateResult);
                        return FileOperateResult;
                    }

                    IsBreakpointTransfer = true;
                }
                // The server's byte count is where sending resumes.
                long byteFileLength = GetUploadFileLengthFromServer();
                PmFileOperateEventArgs eventArgs=new PmFileOperateEventArgs(TaskArgs.OperateId,0L, 0L,TaskArgs.Data);
                //上传文件块
                FileOperateResult = InnerUploadFileToServer(64, byteFileLength, eventArgs);
                if (FileOperateResult != (int)GlobalFileManError.E_NOERROR)
                {
                    return FileOperateResult;
                }
                // After all chunks are sent, fetches the server's MD5 into UploadResult.FileMd5. A
                // failure here returns its code and leaves IsFinished false.
                FileOperateResult = GetUploadFileInfo();
                if (FileOperateResult != (int)GlobalFileManError.E_NOERROR)
                {
                    return FileOperateResult;
                }
               
                // Forces a final 100% report, since the loop reports chunk start offsets.
                eventArgs.CurrentLength = eventArgs.TotalLength;
                ProgressHandle?.Invoke(this, eventArgs);
                UploadResult.IsFinished = true;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate),"Failed to UploadFileToServer with error info: {0}",ex);
                retVal = (int)GlobalFileManError.E_NETWORKERROR;
            }
            
            // retVal stays E_NOERROR unless an exception was caught; failure codes leave through
            // the early returns above.
            return retVal;
        }

        /// <summary>
        /// Both out values get defaults first, so they are set even on failure. TryGetValue later
        /// replaces fileMd5 with null if the response has no FileMd5, and a missing FileLength
        /// converts to 0.
        /// </summary>
        private int GetDownloadFileInfo(out string fileMd5,out long fileLength)
        {
            fileMd5 = "";
            fileLength = 0;
            int retVal = (int)GlobalFileManError.E_NOERROR;
            try
            {
                string url = string.Format(GetOperateUrl("GetDownloadFileInfo", false),Path.GetFileName(TaskArgs.FileName),DownloadResult.FileSize);
                string strResultCode;
                retVal = TorroRelPubfun.GetResponseStringResultByUrl(url, out strResultCode);
                if (retVal != (int)GlobalFileManError.E_NOERROR)
                {
                    return retVal;
                }
                Dictionary<string, string> dic = TorroRelPubfun.JsonToDictionary(strResultCode);
                dic.TryGetValue("OperateResult", out strResultCode);

                string strFileLength;
                dic.TryGetValue("FileLength", out strFileLength);
                dic.TryGetValue("FileMd5", out fileMd5);
                fileLength = Convert.ToInt64(strFileLength);
                retVal = Convert.ToInt32(strResultCode);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate), "Failed to GetDownloadFileInfo with error info: {0}", ex);
                retVal = (int)GlobalFileManError.E_NETWORKERROR;
            }
            return retVal;
        }

        /// <summary>
        /// Size from the first-run info call. GetObjectData writes it and the serialization
        /// constructor reads it back, so a resumed download, which skips that call, still knows the
        /// size.
        /// </summary>
        [NonSerialized]
        private long _downloadfileLength;
        public override int DownloadFileFromServer()
        {
            int retVal = (int)GlobalFileManError.E_NOERROR;
            try
            {
                if (!IsBreakpointTransfer)
                {
                    string fileMd5;
                    FileOperateResult = GetDownloadFileInfo(out fileMd5, out _downloadfileLength);
                    if (FileOperateResult != (int)GlobalFileManError.E_NOERROR)
                    {
                        return FileOperateResult;
                    }

                    //服务器与本地文件MD5相同
                    if (TaskArgs.IsCheckMd5 && !FilePubfun.IsSameFileMd5(fileMd5,TaskArgs.OperateFileMd5))
                    {
                        PmLog.Instance.Debug(typeof(PmsFileOperate),
                            "Invoke DownloadFileFromServer failed when check md5,OperateFileName={0},md5Fact={1},md5Expect={2}",
                            TaskArgs.FileName, fileMd5, TaskArgs.OperateFileMd5);
                        // Reached when IsCheckMd5 is set and FilePubfun.IsSameFileMd5 returns
                        // false for the server MD5 and TaskArgs.OperateFileMd5; nothing is
                        // downloaded.
                        return (int) GlobalFileManError.E_DOWNLOAD_NODIDIR_OR_SAMEFILE;
                    }
                    // Marks the checks done, so a resumed call goes straight to the transfer.
                    IsBreakpointTransfer = true;
                }
                DownloadResult.FileSize = _downloadfileLength;
                // The download goes into a temporary file whose name is derived from the target;
                // the target itself is replaced only at the end.
                DownloadResult.DownloadFileName = TorroRelPubfun.GetDownloadTmpFileName(TaskArgs.FileName);
                FileOperateResult = (int) GlobalFileManError.E_INVALID_FILETYPE;
                long byteCurrent = 0;
                // The temporary file's current length is the resume point: a missing file is
                // created empty and gives 0, and a resumed download continues after the bytes
                // already written.
                using (var fileStream = new FileStream(DownloadResult.DownloadFileName, FileMode.OpenOrCreate,
                            FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fileStream.Seek(0, SeekOrigin.End);
                    byteCurrent = fileStream.Length; //获取当前一共写入了多少字节
                }
                long byteCurrentDownload = byteCurrent;

                // Size of one request, 1048576 bytes, which also caps how large a single response
                // may be.
                int fileOpsCount = 1024 * 1024; //单次传输大小(1M)
                PmFileOperateEventArgs eventArgs = new PmFileOperateEventArgs(TaskArgs.OperateId, 0,
                                DownloadResult.FileSize, TaskArgs.Data);
                retVal = (int) GlobalFileManError.E_NOERROR;
                // With FileSize 2621440 and nothing written yet, requests start at 0, 1048576 and
                // 2097152; byteCurrent then reaches 3145728 and the loop ends.
                try
                {
                    //文件不存在或文件下载动作完毕，跳出循环。
                    while (byteCurrent <= DownloadResult.FileSize)
                    {
                        if (TaskArgs.CancelToken.IsCancellationRequested)
                        {
                            retVal = (int) GlobalFileManError.E_UserCancel;
                            PmLog.Instance.Error(typeof(PmsFileOperate), "Failed to DownloadFileFromServer because user cancel");
                            break;
                        }
                        string url = GetOperateUrl("DownloadFile",false);
                        //请求文件流
                        HttpClient httpClient = new HttpClient();
                        string authValue = ClientAuthorizeCommon.GetAuthHeaderBySession();
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authValue);
                        httpClient.DefaultRequestHeaders.Add("Range", $"bytes={byteCurrent}-{(byteCurrent + fileOpsCount)}");
                        var responseStream = httpClient.GetStreamAsync(url);
                        responseStream.Wait();
                        StreamContent content = new StreamContent(responseStream.Result);
                        var downloadStream = new MemoryStream();
                        // The whole response is copied into memory before anything is written to
                        // disk, so a failed request leaves the temporary file unchanged.
                        content.CopyToAsync(downloadStream).Wait();
                        content.Dispose();
                        httpClient.Dispose();
                        long downloadFileLength = downloadStream.Length;

                        // A response longer than 1048576 bytes stops the download with
                        // E_SERVERERROR, and none of it is written.
                        if (downloadFileLength > fileOpsCount)
                        {
                            retVal = (int)GlobalFileManError.E_SERVERERROR;
                            PmLog.Instance.Error(typeof(PmsFileOperate),
                                "Failed to DownloadFileFromServer because invalid contentLength{0}",
                                downloadFileLength);
                            break;
                        }
                        // Reopened for each chunk and positioned at the end, so each chunk is
                        // appended after what is already there.
                        using (var fileStream =  new FileStream(DownloadResult.DownloadFileName, FileMode.OpenOrCreate,FileAccess.ReadWrite, FileShare.ReadWrite))
                        {
                            fileStream.Seek(0, SeekOrigin.End);
                            try
                            {
                                downloadStream.Position = 0;

                                byte[] tempBuffer = new byte[65536];
                                int readLength = downloadStream.Read(tempBuffer, 0, tempBuffer.Length);
                                while (readLength > 0)
                                {
                                    // Cancelling here stops the copy after the pieces already
                                    // written; retVal stays E_UserCancel and the outer loop's
                                    // check ends the download.
                                    if (TaskArgs.CancelToken.IsCancellationRequested)
                                    {
                                        retVal = (int) GlobalFileManError.E_UserCancel;
                                        break;
                                    }
                                    // CurrentLength counts every byte in the temporary file,
                                    // including bytes from an earlier run.
                                    byteCurrentDownload = readLength + byteCurrentDownload;
                                    fileStream.Write(tempBuffer, 0, readLength);
                                    fileStream.Flush();
                                    eventArgs.CurrentLength = byteCurrentDownload;
                                    ProgressHandle?.Invoke(this, eventArgs);

                                    readLength = downloadStream.Read(tempBuffer, 0, tempBuffer.Length);
                                }
                            }
                            finally
                            {
                                fileStream.Close();
                                downloadStream.Close();
                            }
                        }
                        byteCurrent += fileOpsCount;
                    }
                }
                catch (Exception ex)
                {
                    
                    // On a network or file error the temporary file is left as it is, so the next
                    // call resumes from its length.
                    retVal = (int) GlobalFileManError.E_NETWORKERROR;
                    PmLog.Instance.Error(typeof(PmsFileOperate), "Failed to DownloadFileFromServer with error info: {0}",ex);
                }
                if (retVal == (int) GlobalFileManError.E_NOERROR)
                {
                    eventArgs.CurrentLength = DownloadResult.FileSize;
                    ProgressHandle?.Invoke(this, eventArgs);
                    // The old target is deleted first because File.Move does not overwrite an
                    // existing file; File.Delete does nothing when the target is missing.
                    File.Delete(TaskArgs.FileName);
                    File.Move(DownloadResult.DownloadFileName, TaskArgs.FileName);
                    File.Delete(DownloadResult.DownloadFileName);
                    PmLog.Instance.Debug(typeof(PmsFileOperate),"Invoke DownloadFileFromServer Succeed: DownloadFileName={0}",DownloadResult.DownloadFileName);
                    return (int) GlobalFileManError.E_NOERROR;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                
                PmLog.Instance.Error(typeof(PmsFileOperate),"Failed to DownloadFileFromServer with error info: {0}",ex);
                retVal = (int)GlobalFileManError.E_NETWORKERROR;
            }
            return retVal;
        }

        /// <summary>
        /// Uses the bucket, key and NodeId from TaskArgs. The body is read as a plain number, not
        /// JSON; a non-numeric body throws FormatException, which is caught and returned as
        /// E_NETWORKERROR.
        /// </summary>
        public override int DeleteFileFromServer()
        {
            try
            {
                string url = FileOperateWebUrl + _controller + "/DeleteFile?nodeId={0}&fileBucket={1}&fileKey={2}";
                string encodeBucket = HttpUtility.UrlEncode(TaskArgs.FileBucket);
                string encodeKey = HttpUtility.UrlEncode(TaskArgs.FileKey);

                string strResultCode;
                int retVal = TorroRelPubfun.GetResponseStringResultByUrl(string.Format(url, TaskArgs.NodeId, encodeBucket, encodeKey), out strResultCode);
                if (retVal != (int)GlobalFileManError.E_NOERROR)
                {
                    return retVal;
                }
                
                retVal = Convert.ToInt32(strResultCode);
                return retVal;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate),"Failed to InnerDeleteFileFromServer with error info: {0}",ex);
               return (int)GlobalFileManError.E_NETWORKERROR;
            }
        }
        /// <summary>
        /// 批量删除文件
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override int DeleteFilesFromServer(List<Tuple<List<Guid>, string, List<string>>> model)
        {

            // Forwards the whole list to the DeleteFiles endpoint and returns the helper's code.
            // There is no catch here, so exceptions reach the caller.
            return TorroRelPubfun.GetResponseStringResultByUrlEx(FileOperateWebUrl +_controller + "/DeleteFiles", model);

        }

        #region Serialize
        /// <summary>
        /// The base constructor restores the shared state first. If the key is missing, the
        /// exception is logged and _downloadfileLength stays 0.
        /// </summary>
        protected PmsFileOperate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                PmLog.Instance.Debug(typeof(PmsFileOperate), "Invoke PmsFileOperate(Deserialize)");
                _downloadfileLength = info.GetInt64("_downloadfileLength");
                
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate), "Exception in PmsFileOperate with info:{0}", ex);
            }
        }

        /// <summary>
        /// Writes the base keys first, then _downloadfileLength under the name the constructor
        /// reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                PmLog.Instance.Debug(typeof(PmsFileOperate), "Invoke GetObjectData(Serialize)");
                base.GetObjectData(info,context);
                info.AddValue("_downloadfileLength",_downloadfileLength);

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(PmsFileOperate), "Exception in GetObjectData with info:{0}", ex);
            }
        }
        #endregion

        /// <summary>
        /// 清除分片上传缓存数据
        /// </summary>
        public override void ClearFileOperatePartsOrFile()
        {
           //无需处理
        }
    }
}
