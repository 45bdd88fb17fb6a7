/*
 * Downloads one template pack with WebClient and carries it through unpacking and installation,
 * recording each stage on the shared TemplateDownLoadInfo. DownloadFileAsync starts the transfer
 * into a GUID-named temp file. Progress events turn bytes received into a percentage. The
 * completion event either records a server or network error, or renames the file and hands it to
 * DoFinish. DoFinish unzips the package, locates the database file, resets its password and copies
 * the unpacked folder to the destination. Status changes are reported by invoking the empty action
 * asynchronously with the caller's AsyncCallback, whose IAsyncResult carries the
 * TemplateDownLoadInfo as AsyncState.
 */
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.CloudService;
using VeldeVo.ZL.DBSqlite.Initializers;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.IO;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Bussiness.CloudTemplate
{
    public class DownloadFileClient
    {
        WebClient client = null;

        /// <summary>
        /// 下载文件路径
        /// </summary>
        private string _tempFolderPath;
        private string _tempFileName;
        /// <summary>
        /// Suffix of the temporary download file; the completed file is moved to its final name
        /// before unpacking.
        /// </summary>
        private string _tempFileExtension = ".temp.zlt";
        /// <summary>
        /// 目标文件夹
        /// </summary>
        private string _destFolderPath;

        AsyncCallback _asyncCallback;

        /// <summary>
        /// A no-op delegate used only for its BeginInvoke: it runs on the thread pool, and then the
        /// runtime calls _asyncCallback with _templateDownLoad as the AsyncState.
        /// </summary>
        Action<string> action = p => { };

        public TemplateDownLoadInfo _templateDownLoad;
        private SharpCompressHelper _zipHelper;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadFileClient(TemplateDownLoadInfo templateDownLoad, AsyncCallback asyncCallback)
        {
            // -1 marks the total size as not yet read from the Content-Length header.
            _totalLength = -1;
            _zipHelper = new SharpCompressHelper();
            _templateDownLoad = templateDownLoad;
            _downloadFileId = templateDownLoad.packId;
            _asyncCallback = asyncCallback;
            client = new WebClient();
            client.DownloadFileCompleted += Client_DownloadFileCompleted;
            client.DownloadProgressChanged += Client_DownloadProgressChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DownloadFileAsync(string serverPath,string saveFolderPath,string destFolderPath)
        {
            _destFolderPath = destFolderPath;
            _tempFolderPath = saveFolderPath;
            if (!Directory.Exists(_tempFolderPath))
            {
                Directory.CreateDirectory(_tempFolderPath);
            }

            Uri uri = new Uri(serverPath);
            // A GUID name keeps repeated downloads into the same folder from colliding; the real
            // file name is chosen on completion.
            _tempFileName = string.Format("{0}{1}", Guid.NewGuid().ToString(), _tempFileExtension);
            var fileFullPath = System.IO.Path.Combine(_tempFolderPath, _tempFileName);
            PmLogFactory.Instance.Info("[定制模板]下载-云端节点已返回流绑定事件");
            client.DownloadFileAsync(uri, fileFullPath);
        }

        private int _totalLength;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The total is read from the first progress event that has response headers. Until a
            // parsable Content-Length arrives, events return early and report no progress.
            if (_totalLength == -1)
            {
                var headers = client.ResponseHeaders;
                if (headers == null)
                {
                    return;
                }
                if (!int.TryParse(headers["Content-Length"], out _totalLength))
                {
                    _totalLength = -1;
                    return;
                }
            }
            int recLength = (int)e.BytesReceived;
            // Percentage of bytes received, truncated toward zero; e.g. 500 of 2000 bytes gives
            // (100*500)/2000 = 25.
            _templateDownLoad.CurProgress = (int)((100d * recLength) / _totalLength);
            // Once every byte has arrived, progress is pinned to MaxProgress and the step moves to
            // Zip, before the completion event fires.
            if (recLength == _totalLength)
            {
                _templateDownLoad.CurProgress = _templateDownLoad.MaxProgress;
                _templateDownLoad.DownloadStepType = (int)DownLoadStep.Zip;
            }
            this.action?.BeginInvoke(this._templateDownLoad.packId, this._asyncCallback, _templateDownLoad);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var headers = client.ResponseHeaders;
            // A token-message header is treated as a server-side error even when the transfer
            // itself finished. The downloaded body is deleted, and the URL-decoded text becomes
            // the error message.
            if (headers != null && headers["token-message"] != null)
            {
                var error = HttpUtility.UrlDecode(headers["token-message"]);
                PmLogFactory.Instance.Error(string.Format("[定制模板]下载-云端节点服务器已返回错误信息:{0}", error));
                File.Delete(Path.Combine(_tempFolderPath,_tempFileName));
                _templateDownLoad.IsError = true;
                _templateDownLoad.ErrorMessage = error;
                action.BeginInvoke(_templateDownLoad.packId, this._asyncCallback, _templateDownLoad);
                return;
            }
            // Transport or cancellation errors arrive in e.Error; in this case the temp file is
            // left where it is.
            if (e.Error != null)
            {
                PmLogFactory.Instance.Error(string.Format("[定制模板]下载-云端节点服务器已返回错误信息:{0}", e.Error.Message), e.Error);
                // The error state is set and the caller's callback is notified.
                _templateDownLoad.IsError = true;
                _templateDownLoad.ErrorMessage = e.Error.Message;
                action.BeginInvoke(_templateDownLoad.packId, this._asyncCallback, _templateDownLoad);
            }
            else
            {
                // The server may suggest a name in file-name. Path.GetFileName strips any
                // directory part so the file stays in the temp folder, and an empty result falls
                // back to packName plus .zlt.
                var fileName = HttpUtility.UrlDecode(headers["file-name"]);
                if (fileName != null)
                {
                    fileName = Path.GetFileName(fileName);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        fileName = null;
                    }
                }
                var curDownloadFilePath = Path.Combine(_tempFolderPath, _tempFileName);
                var savePath = Path.Combine(_tempFolderPath, fileName ?? string.Format("{0}{1}", _templateDownLoad.packName, ".zlt"));
                // File.Move throws when the target exists, so a free name is picked first.
                savePath = JudgeIsExist(savePath);
                File.Move(curDownloadFilePath, savePath);
                DoFinish(savePath);
            }
        }

        /// <summary>
        /// 判断是否存在，如果存在。则重命名
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string JudgeIsExist(string path)
        {
            // Each collision appends another _1 before the extension and recurses until a free
            // name is found; e.g. pack.zlt becomes pack_1.zlt, then pack_1_1.zlt. The result is
            // always placed in _tempFolderPath, whatever folder the incoming path had.
            if (File.Exists(path))
            {
                var extension = Path.GetExtension(path);
                var fileName = Path.GetFileNameWithoutExtension(path);
                path = Path.Combine(_tempFolderPath, fileName + "_1" + extension);
                return JudgeIsExist(path);
            }
            return path;
        }

        /// <summary>
        /// 完成下载工作
        /// 2017.11.15
        /// </summary>
        /// <param name="downloadFilePath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoFinish(string downloadFilePath)
        {
            // The work is queued to a task but then marshalled onto the WPF UI thread through the
            // dispatcher. Decompression and copying therefore run on that thread, while the
            // completion handler returns at once.
            Task.Factory.StartNew(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // A result above zero is taken as a successful extraction into the temp
                    // folder.
                    var used = _zipHelper.DeCompressFileWithDir(downloadFilePath, _tempFolderPath);
                    //解压成功
                    if (used > 0)
                    {
                        _templateDownLoad.DownloadStepType = (int)DownLoadStep.Load;
                        // The expected layout is temp\packName\packName plus the file extension.
                        // If that file is absent, the first file with that extension anywhere
                        // under the temp folder is used.
                        var filePath = string.Format(@"{0}\{1}\{2}{3}", _tempFolderPath, _templateDownLoad.packName, _templateDownLoad.packName, ZLFileType.FileExtension);
                        if (!File.Exists(filePath))
                        {
                            filePath = FileHelper.GetFiles(_tempFolderPath, string.Format(@"*{0}", ZLFileType.FileExtension), SearchOption.AllDirectories).FirstOrDefault();
                        }
                        // When no database file is found, nothing is flagged as error or finished,
                        // though the callback below still fires.
                        if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                        {
                            _templateDownLoad.DbFilePath = filePath;
                            // The unpacked database gets the default password, with null passed as
                            // the old one. On failure the whole temp folder is deleted and the
                            // download is marked as failed.
                            var returnValue = SqliteInitializer.ChangePassword(filePath, null, ZLSqliteVariable.DefPasssword);
                            if (!returnValue)
                            {
                                FileHelper.DeleteDirectoryAll(_tempFolderPath);
                                PmLogFactory.Instance.Error(string.Format("更改新资源密码异常；模板：{0},模板包版本：{1}", _templateDownLoad.packName, _templateDownLoad.packVersion));
                                _templateDownLoad.IsError = true;
                                _templateDownLoad.ErrorMessage = StringResource.RES_UpdateDbPasswordError;
                            }
                            else
                            {
                                // Steps are advanced as the work proceeds. Only after the copy to
                                // _destFolderPath returns are progress maxed, downloadStateType
                                // set to 1 and IsDownloadFinished raised.
                                _templateDownLoad.DownloadStepType = (int)DownLoadStep.CopyFile;
                                FileHelper.DeleteFileWithRole(downloadFilePath);
                                FileHelper.CopyDir(_tempFolderPath, _destFolderPath);
                                _templateDownLoad.DownloadStepType = (int)DownLoadStep.Install;
                                _templateDownLoad.CurProgress = _templateDownLoad.MaxProgress;
                                _templateDownLoad.downloadStateType = 1;
                                _templateDownLoad.DownloadStepType = (int)DownLoadStep.Finish;
                                _isDownloadFinished = true;
                            }
                        }
                    }
                    else
                    {
                        _templateDownLoad.IsError = true;
                        _templateDownLoad.ErrorMessage = StringResource.RES_DeCompressFileError;
                    }

                    // Reached on every branch after extraction, so the caller is notified of
                    // success, failure or a missing database file alike.
                    action.BeginInvoke(_templateDownLoad.packId, this._asyncCallback, _templateDownLoad);
                });
            });
        }

        #region properties

        /// <summary>
        /// 当前模板下载信息
        /// </summary>
        public TemplateDownLoadInfo CurTemplateDownLoadInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _templateDownLoad; }
        }

        /// <summary>
        /// 当前下载文件Id
        /// </summary>
        private string _downloadFileId;

        public string CurDownloadFileId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _downloadFileId; }
        }

        /// <summary>
        /// 是否下载完成
        /// </summary>
        private bool _isDownloadFinished;
        /// <summary>
        /// Set only by DoFinish after the copy completes; error paths leave it false.
        /// </summary>
        public bool IsDownloadFinished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isDownloadFinished; }
        }


        #endregion

    }
}
