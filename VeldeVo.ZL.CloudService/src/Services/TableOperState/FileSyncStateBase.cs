/*
 * Moves attachment files between the local project and the cloud in staged, queue-driven phases.
 * Downloads run in this order: CreateGetFileUrlQueue batches added or updated file records,
 * StartGetFileUrlTask asks the server for their URLs, and StartDownloadFileTask fetches the files.
 * Uploads run in this order: records are converted to upload requests, CreatePreUploadFileQueue
 * batches them with MD5 and size, StartPreUploadFileTask registers them and receives storage
 * credentials, and StartUploadFileTask pushes the files to object storage. Each Start method runs
 * one or three workers that drain a shared concurrent queue and blocks until they finish, so each
 * phase fills the next phase's queue. Progress builds up in _currProgress and is reported through
 * OnPackEvent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.CloudService.Model;
using VeldeVo.ZL.CloudService.Model.ReqEntity;
using VeldeVo.ZL.CloudService.Model.RespEntity;
using VeldeVo.ZL.CloudService.Model.TableEntity;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.CloudService.Services.WebReq.Interface;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.CloudService.Services.TableOperState
{
    public class FileSyncStateBase : SyncStateBase
    {
        /// <summary>
        /// Each entry is one batch that maps a file UUID to its download info;
        /// CreateGetFileUrlQueue fills it and PerformGetFileUrl drains it.
        /// </summary>
        protected ConcurrentQueue<Dictionary<string, FileDownloadInfo>> _getFileUrlQueue;
        /// <summary>
        /// Holds download items whose FileUrl has already been filled in from the server response;
        /// PerformDownloadFile drains it.
        /// </summary>
        protected ConcurrentQueue<FileDownloadInfo> _downloadInfosQueue;
        /// <summary>
        /// Maps a download URL to the local path where it was first saved, so a URL that repeats
        /// within one download phase is copied locally instead of fetched again.
        /// </summary>
        protected ConcurrentDictionary<string, string> _downloadedFiles;
        /// <summary>
        /// Batches of upload requests, each holding up to 100 accepted records, drained by
        /// PerformPreUploadFile.
        /// </summary>
        protected ConcurrentQueue<List<ReqEntityUploadFileInfo>> _preUploadFileQueue;
        /// <summary>
        /// Holds one entry per file to push to storage; an upload that fails is put back at the end
        /// of the queue.
        /// </summary>
        protected ConcurrentQueue<FileUploadInfo> _uploadFileQueue;

        /// <summary>
        /// These counters are reset at the start of each phase and serve only to compute the
        /// progress fraction reported during it.
        /// </summary>
        private int _uploadFileNum;
        private int _uploadFileTotalNum;

        private int _downFileNum;
        private int _downFileTotalNum;

        /// <summary>
        /// Lets other upload workers skip the collection block while one worker is inside it.
        /// </summary>
        private volatile bool _uploadReleaseFlag;

        /// <summary>
        /// Serializes progress events and the collection block across the worker tasks.
        /// </summary>
        private object _lockObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileSyncStateBase(PackDataOperRange operRange, IProjectMge projectMge, int projectId, double tempProjectVersion) : base(operRange, projectMge, projectId, tempProjectVersion)
        {
            _lockObject = new object();
            _getFileUrlQueue = new ConcurrentQueue<Dictionary<string, FileDownloadInfo>>();

            _downloadInfosQueue = new ConcurrentQueue<FileDownloadInfo>();

            _preUploadFileQueue = new ConcurrentQueue<List<ReqEntityUploadFileInfo>>();

            _uploadFileQueue = new ConcurrentQueue<FileUploadInfo>();

            _downloadedFiles = new ConcurrentDictionary<string, string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RepeatWebReq<T>(string iType, T obj, RepeatWebReqDelegate<T> exec)
        {
            var webBehavior = new WebReqBehavior();
            string postRet;
            do
            {
                postRet = webBehavior.Post(iType, obj);
            } while (!exec(postRet, obj));
        }

        /// <summary>
        /// 创建获取附件下载URL请求列表
        /// </summary>
        /// <param name="dataList"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CreateGetFileUrlQueue(List<EntityBase<string>> dataList)
        {
            // An empty list queues nothing, so StartGetFileUrlTask then returns at once.
            if (dataList.Count == 0)
            {
                return;
            }

            int i = 0;
            var value = new Dictionary<string, FileDownloadInfo>();
            // The batch is queued first and filled afterwards through the same reference.
            _getFileUrlQueue.Enqueue(value);

            foreach (EntityBase<string> entityBase in dataList)
            {
                TableEntityFile tbFile;
                // Only file rows marked Add or Upd are queued for download; other rows are
                // skipped.
                if ((tbFile = (entityBase as TableEntityFile)) != null && (tbFile.OptType == OptType.Add || tbFile.OptType == OptType.Upd))
                {
                    // i counts only qualifying records, so skipped rows do not shorten batches;
                    // the i > 0 test stops a second, empty batch being opened at the first record.
                    if (i > 0 && i % GETFILEURL_REQ_DATA_RECORD_NUM == 0)
                    {
                        value = new Dictionary<string, FileDownloadInfo>();
                        _getFileUrlQueue.Enqueue(value);
                    }

                    var downloadInfo = new FileDownloadInfo
                    {
                        LocalFileId = tbFile.localFileId,
                        FilePath = ProjectOper.GetDataPath(this._projectMge.DbFile, tbFile.localFileId, tbFile.fileType)
                    };

                    // Dictionary.Add throws if the same fileUuid appears twice within one batch.
                    value.Add(tbFile.fileUuid, downloadInfo);
                    i++;
                }
            }
        }

        /// <summary>
        /// 启动获取附件下载URL的线程
        /// </summary>
        /// <param name="progress">进度整体范围</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void StartGetFileUrlTask(double progress)
        {
            if (_getFileUrlQueue.Count == 0)
            {
                return;
            }

            // Uses three workers when more than three batches are queued and one otherwise: 2
            // batches get 1 worker, 4 batches get 3. The workers share one queue, so each batch is
            // handled once.
            var count = _getFileUrlQueue.Count > 3 ? 3 : 1;

            var tasks = new Task[count];
            for (int i = 0; i < count; i++)
            {
                tasks[i] = Task.Factory.StartNew(PerformGetFileUrl);
            }

            // A SyncException thrown in any worker reaches the caller wrapped in an
            // AggregateException from WaitAll.
            Task.WaitAll(tasks);

            // The whole range is credited in one step, only after every batch has resolved.
            _currProgress += progress;
            OnPackEvent(_totalProgress, _currProgress);
        }

        /// <summary>
        /// 执行获取附件下载URL
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PerformGetFileUrl()
        {
            // Each worker keeps taking batches until the queue is empty.
            while (_getFileUrlQueue.TryDequeue(out var queueItem))
            {


                var fileIdList = new List<string>();
                foreach (var fileId in queueItem.Keys)
                {
                    fileIdList.Add(fileId);
                }

                var req = new ReqEntityGetFileUrl();
                req.dataList = fileIdList;

                var webReqBehavior = new WebReqBehavior();
                var ret = webReqBehavior.Post(UrlResource.DEALDOWNLOAD, req);
                var reqRet = JsonHelper.DeserializeObject<ReqResp<FileDownloadInfo>>(ret);
                // Any response that does not parse, or whose ret is not 1, is logged in raw form
                // and aborts the whole phase.
                if (reqRet == null || reqRet.ret != 1)
                {
                    PmLogFactory.Instance.Error($"与服务器交互失败，收到错误提示：{ret}");
                    throw new SyncException($"与服务器交互失败，收到错误提示：{reqRet?.msg}");
                }

                reqRet.content.DataList.ForEach(x =>
                {
                    // A single entry with an empty URL aborts the phase.
                    if (string.IsNullOrEmpty(x.FileUrl))
                    {
                        PmLogFactory.Instance.Debug($"与服务器交互失败，收到响应中的附件下载地址为空，附件UUID：【{x.FileUuid}】，项目文件ID：【{x.LocalFileId}】");
                        throw new SyncException($"与服务器交互失败，收到错误提示：【{UrlResource.FILEDOWNLOAD_URL_NULL}】");
                    }

                    // Response entries that are not in this batch are ignored; a matched entry
                    // gets its URL and the same FileDownloadInfo object moves on to the download
                    // queue.
                    if (queueItem.ContainsKey(x.FileUuid))
                    {
                        queueItem[x.FileUuid].FileUrl = x.FileUrl;
                        _downloadInfosQueue.Enqueue(queueItem[x.FileUuid]);
                    }
                });
            }
        }

        /// <summary>
        /// 启动下载附件的线程
        /// </summary>
        /// <param name="progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void StartDownloadFileTask(double progress)
        {
            if (_downloadInfosQueue.Count == 0)
            {
                return;
            }

            // Clearing the map means duplicate URLs are recognised only within this phase.
            _downloadedFiles.Clear();

            // The total is fixed here and serves as the denominator of the progress fraction.
            _downFileTotalNum = _downloadInfosQueue.Count;
            _downFileNum = 0;
            var count = _downloadInfosQueue.Count > 3 ? 3 : 1;

            var tasks = new Task[count];
            for (int i = 0; i < count; i++)
            {
                tasks[i] = Task.Factory.StartNew(() =>
                {
                    this.PerformDownloadFile(progress);
                });
            }

            Task.WaitAll(tasks);

            _currProgress += progress;
        }

        /// <summary>
        /// 执行下载附件操作
        /// </summary>
        /// <param name="progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PerformDownloadFile(double progress)
        {
            FileDownloadInfo downloadInfo;
            while (_downloadInfosQueue.TryDequeue(out downloadInfo))
            {
                string value;
                // This URL was already fetched in this phase, so the local copy is reused; the
                // loop polls every 100 ms, with no time limit, until the source file is reported
                // free.
                if (_downloadedFiles.TryGetValue(downloadInfo.FileUrl, out value))
                {
                    var isUse = FileHelper.IsFileInUse(value);
                    while (isUse)
                    {
                        PmLogFactory.Instance.Debug(
                            $"【附件压缩阶段】直接复制下载文件[Source:{Path.GetFileName(value)},Target:{Path.GetFileName(downloadInfo.FilePath)}]，源端被占用！");
                        Thread.Sleep(100);
                        isUse = FileHelper.IsFileInUse(value);
                    }

                    // Overwrites any existing file at the target path.
                    System.IO.File.Copy(value, downloadInfo.FilePath, true);
                    PmLogFactory.Instance.Debug(
                        $"【附件压缩阶段】直接复制下载文件[Source:{Path.GetFileName(value)},Target:{Path.GetFileName(downloadInfo.FilePath)}]成功！");
                }
                else
                {
                    AliOssBehavior.GetFile(downloadInfo.FileUrl, downloadInfo.FilePath);
                    // The URL is recorded only after GetFile returns, so the path in the map
                    // already holds the finished download.
                    _downloadedFiles.TryAdd(downloadInfo.FileUrl, downloadInfo.FilePath);
                }

                Interlocked.Increment(ref _downFileNum);
                // Reports on every second file finished without changing _currProgress: with
                // progress 20 and 10 files, the fourth file reports _currProgress + 20*4/10 =
                // _currProgress + 8.
                if (_downFileNum % 2 == 0)
                {
                    lock (_lockObject)
                    {
                        OnPackEvent(_totalProgress, _currProgress + progress * _downFileNum / _downFileTotalNum);
                    }
                }
            }
        }

        /// <summary>
        /// 创建预上传附件请求队列
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CreatePreUploadFileQueue(List<ReqEntityUploadFileInfo> dataList, double progress)
        {
            if (dataList.Count == 0)
            {
                return;
            }

            int i = 0;
            var value = new List<ReqEntityUploadFileInfo>();
            _preUploadFileQueue.Enqueue(value);

            foreach (ReqEntityUploadFileInfo item in dataList)
            {
                // Sends a progress event every 10 accepted records, as a fraction of the full
                // input count.
                if (i % 10 == 0)
                {
                    OnPackEvent(_totalProgress, _currProgress + i * progress / dataList.Count);
                }

                // Starts a new batch every 100 accepted records, so 250 accepted records give
                // batches of 100, 100 and 50.
                if (i > 0 && i % 100 == 0)
                {
                    value = new List<ReqEntityUploadFileInfo>();
                    _preUploadFileQueue.Enqueue(value);
                }

                // An Add or Upd record is sent only if its local file exists, with MD5 and size
                // filled in; records whose file is missing are dropped and not counted. Deletions
                // are always sent, without file data.
                if (item.optType == OptType.Add || item.optType == OptType.Upd)
                {
                    string filePath = ProjectOper.GetDataPath(_projectMge.DbFile, item.localFileId, item.fileType);
                    if (System.IO.File.Exists(filePath))
                    { 
                        string md5 = string.Empty;
                        long size = 0;
                        FileHelper.GetFileMd5AndSize(filePath, ref md5, ref size);

                        item.fileSize = size;
                        item.md5 = md5;
                        value.Add(item);
                        i++;
                    }
                }
                else
                {
                    value.Add(item);
                    i++;
                }
            }

            // After the per-record events, the full range is credited once the loop ends.
            _currProgress += progress;
        }

        /// <summary>
        /// 启动预上传附件的线程
        /// </summary>
        /// <param name="progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void StartPreUploadFileTask(double progress)
        {
            if (_preUploadFileQueue.Count == 0)
            {
                return;
            }

            var count = _preUploadFileQueue.Count > 3 ? 3 : 1;

            var tasks = new Task[count];
            for (int i = 0; i < count; i++)
            {
                tasks[i] = Task.Factory.StartNew(this.PerformPreUploadFile);
            }

            PmLogFactory.Instance.Debug($"预上传附件数据执行线程数：{count}");

            Task.WaitAll(tasks);

            PmLogFactory.Instance.Debug($"预上传附件数据执行线程完成");

            _currProgress += progress;
            OnPackEvent(_totalProgress, _currProgress);
        }

        /// <summary>
        /// 执行预上传附件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PerformPreUploadFile()
        {
            // Each worker reuses one WebReqBehavior for all the batches it takes.
            var webBehavior = new WebReqBehavior();

            List<ReqEntityUploadFileInfo> preUploadFileList;
            while (_preUploadFileQueue.TryDequeue(out preUploadFileList))
            {
                PmLogFactory.Instance.Debug($"预上传附件数据，HTTP POST REQUEST执行：{preUploadFileList.Count}");

                // An empty batch is skipped without a request, for example the first batch when
                // every record's file was missing.
                if (preUploadFileList.Count == 0)
                {
                    continue;
                }
                var preUploadFileReq = new ReqEntityUploadFile();
                preUploadFileReq.pjId = _projectId;
                preUploadFileReq.version = _tempProjectVersion;
                preUploadFileReq.dataList = preUploadFileList;

                string postRet = webBehavior.Post(UrlResource.PREUPLOAD, preUploadFileReq);
                var retModel = JsonHelper.DeserializeObject<ReqRespData<ReqRespUploadFile>>(postRet);

                if (retModel == null || retModel.ret != 1)
                {
                    PmLogFactory.Instance.Error($"与服务器交互失败，收到错误提示：{postRet}");
                    throw new SyncException($"与服务器交互失败，收到错误提示：{retModel?.msg}");
                }
                // Any response entry without a fileUuid aborts the phase.
                RespEntityFile file = retModel.Content.dataList?.FirstOrDefault((x) =>
                {
                    return string.IsNullOrEmpty(x.fileUuid);
                });
                if (file != null)
                {
                    PmLogFactory.Instance.Debug($"预上传附件，与服务器交互失败，收到响应中的附件UUID为空，附件KEY：【{file.fileKey}】，项目文件ID：【{file.localFileId}】");
                    throw new SyncException($"与服务器交互失败，收到错误提示：【{UrlResource.UPLOADFILE_UUID_NULL}】");
                }
                Thread.Sleep(200);
                retModel.Content.dataList.ForEach(x =>
                {
                    // Entries that already carry a fileKey, and deletions, produce no upload.
                    if (string.IsNullOrEmpty(x.fileKey) && x.optType != OptType.Del)
                    {
                        var fileInfo = new FileUploadInfo();
                        fileInfo.BucketName = retModel.Content.bucket;
                        fileInfo.CallBackUrl = retModel.Content.callBackUrl;
                        // The storage key joins the UUID and the local id, so UUID "a1" and id "7"
                        // give "a1_7".
                        fileInfo.FileKey = $"{x.fileUuid}_{x.localFileId}";
                        fileInfo.FileSize = x.fileSize;
                        fileInfo.FileMd5 = x.md5;
                        // The path is rebuilt from the response's localFileId and fileType, so
                        // these must match the values used to compute the MD5.
                        fileInfo.FilePath = ProjectOper.GetDataPath(this._projectMge.DbFile, x.localFileId, x.fileType);
                        fileInfo.FileUuid = x.fileUuid;
                        fileInfo.EndPoint = retModel.Content.endPoint;
                        fileInfo.AccessId = retModel.Content.accessId;
                        fileInfo.AssessKey = retModel.Content.assessKey;
                        fileInfo.SecurityToken = retModel.Content.securityToken;
                        // UploadRetry counts attempts starting from 1.
                        fileInfo.UploadRetry = 1;

                        _uploadFileQueue.Enqueue(fileInfo);
                    }
                });
                PmLogFactory.Instance.Debug($"预上传附件数据，HTTP POST RESPONSE执行：{retModel.Content.dataList.Count}");
            }
        }

        /// <summary>
        /// 启动上传附件的线程
        /// </summary>
        /// <param name="progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void StartUploadFileTask(double progress)
        {
            if (_uploadFileQueue.Count == 0)
            {
                return;
            }
            _uploadFileNum = 0;
            // The total counts only the files queued at this point and does not include later
            // retries.
            _uploadFileTotalNum = _uploadFileQueue.Count;
            _uploadReleaseFlag = false;
            var count = _uploadFileQueue.Count > 3 ? 3 : 1;

            var tasks = new Task[count];
            for (int i = 0; i < count; i++)
            {
                tasks[i] = Task.Factory.StartNew(() =>
                {
                    this.PerformUploadFile(progress);
                });
            }

            PmLogFactory.Instance.Debug($"执行上传附件数据的线程数：{count},附件数量：{_uploadFileQueue.Count}");

            Task.WaitAll(tasks);

            PmLogFactory.Instance.Debug($"执行上传附件数据的线程执行完成");

            _currProgress += progress;
        }

        /// <summary>
        /// 执行上传附件
        /// </summary>
        /// <param name="progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PerformUploadFile(double progress)
        {
            FileUploadInfo fileUploadInfo;
            // A re-queued failure goes to the back of the queue and may be picked up by any
            // worker.
            while (_uploadFileQueue.TryDequeue(out fileUploadInfo))
            {
                PmLogFactory.Instance.Debug($"开始执行上传附件数据的线程");
                // UploadRetry goes 1, 2, 3 and reaches 4 after the third failure, so a file gets
                // at most three attempts before the phase aborts.
                if (fileUploadInfo.UploadRetry > 3)
                {
                    throw new SyncException("上传附件超过重试次数仍然失败，请与管理员联系！");
                }
                // A new storage client is built per file from the endpoint and credentials that
                // the pre-upload response returned.
                var ossBehavior = new AliOssBehavior(fileUploadInfo.EndPoint, fileUploadInfo.AccessId, fileUploadInfo.AssessKey, fileUploadInfo.SecurityToken);
                if (!ossBehavior.UploadFile(fileUploadInfo.BucketName, fileUploadInfo))
                {
                    fileUploadInfo.UploadRetry++;
                    _uploadFileQueue.Enqueue(fileUploadInfo);
                }

                // Every attempt, successful or not, is counted.
                Interlocked.Increment(ref _uploadFileNum);
                if (_uploadFileNum % 2 == 0)
                {
                    lock (_lockObject)
                    {
                        OnPackEvent(_totalProgress, _currProgress + progress * _uploadFileNum / _uploadFileTotalNum);
                    }
                }

                // Every 200 counted attempts, one worker forces a full garbage collection under
                // the lock; the flag lets the others pass by while it runs.
                if ((!_uploadReleaseFlag) && _uploadFileNum % 200 == 0)
                {
                    lock (_lockObject)
                    {
                        _uploadReleaseFlag = true;
                        PmLogFactory.Instance.Debug($"附件上传数量【{_uploadFileNum}】已触发垃圾回收器【GC.Collect】");
                        GC.Collect();
                        PmLogFactory.Instance.Debug($"附件上传数量已垃圾回收器【GC.Collect】完成");
                        _uploadReleaseFlag = false;
                    }
                }
            }
        }

        /// <summary>
        /// 转换实体类——工程文件类型转换
        /// </summary>
        /// <param name="dataList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<ReqEntityUploadFileInfo> DataFileConvertToReqEntityUploadFileInfos(List<EntityBase<string>> dataList)
        {
            // Makes one request per entity, each with fileType 1; the cast requires every entity
            // to implement ITableEntity. For deletions the Id loses its first character, so an Id
            // of length 5 becomes length 4.
            return dataList.ConvertAll<ReqEntityUploadFileInfo>((EntityBase<string> a) =>
            {
                ReqEntityUploadFileInfo reqEntityUploadFileInfo = new ReqEntityUploadFileInfo();
                reqEntityUploadFileInfo.optType = ((ITableEntity)a).OptType;
                if (reqEntityUploadFileInfo.optType == OptType.Del)
                {
                    reqEntityUploadFileInfo.localFileId = a.Id.Substring(1);
                }
                else
                {
                    reqEntityUploadFileInfo.localFileId = a.Id;
                }
                reqEntityUploadFileInfo.fileType = 1;
                return reqEntityUploadFileInfo;
            });
        }

        /// <summary>
        /// 转换实体类——构件附件类型转换
        /// </summary>
        /// <param name="dataList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<ReqEntityUploadFileInfo> DataAttachConvertToReqEntityUploadFileInfos(List<EntityBase<string>> dataList)
        {
            // Keeps a non-delete entity only if it is a TableEntityDataAttach, taking fileType
            // from AttachType; deletions keep the full Id, unlike the file conversion above.
            var retList = new List<ReqEntityUploadFileInfo>();
            dataList.ForEach((a) =>
            { 
                ReqEntityUploadFileInfo reqEntityUploadFileInfo = new ReqEntityUploadFileInfo();
                reqEntityUploadFileInfo.optType = ((ITableEntity)a).OptType;
                reqEntityUploadFileInfo.localFileId = a.Id;
                if (reqEntityUploadFileInfo.optType != OptType.Del)
                {
                    TableEntityDataAttach tableEntityDataAttach;
                    if ((tableEntityDataAttach = (a as TableEntityDataAttach)) != null)
                    {
                        reqEntityUploadFileInfo.fileType = tableEntityDataAttach.AttachType;
                        retList.Add(reqEntityUploadFileInfo);
                    }
                }
                else
                {
                    retList.Add(reqEntityUploadFileInfo);
                }
            });
            return retList;
        }


        /// <summary>
        /// 获取服务器附件更新记录列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<EntityBase<string>> GetRemoteFileUpdateData()
        {
            // As a side effect, the shared RemoteDataAttachFileList is refilled with every
            // returned file whose fileType is not 1.
            CloudProjectOper.RemoteDataAttachFileList.Clear();
            var retList = new List<EntityBase<string>>();
            var req = new ReqEntityUpdFileList();
            req.pjId = _projectId;
            // Paging starts at page 1 with REQ_DATA_RECORD_NUM records per page and the project
            // version.
            req.pageNum = 1;
            req.pageSize = REQ_DATA_RECORD_NUM;
            req.version = _projectVersion;
            this.RepeatWebReq<ReqEntityUpdFileList>(UrlResource.SYNCFILELIST, req, (string postRet, ReqEntityUpdFileList reqEntity) =>
            {
                var fileRet = this._tableDal.ResolveData(postRet);
                // Pages are fetched until one comes back empty: with 250 records and a page size
                // of 100, pages 1 to 3 return 100, 100 and 50, and page 4 ends the loop.
                if (fileRet.content.DataList.Count > 0)
                {
                    fileRet.content.DataList.ForEach((x) =>
                    {
                        var file = x as TableEntityFile;
                        if (file != null)
                        {
                            // Only type-1 records are returned to the caller, and each needs a
                            // non-empty fileUuid.
                            if (file.fileType == 1)
                            {
                                if (string.IsNullOrEmpty(file.fileUuid))
                                {
                                    PmLogFactory.Instance.Debug($"与服务器交互失败，收到响应中的附件UUID为空，附件KEY：【{file.fileKey}】，项目文件ID：【{file.localFileId}】");
                                    throw new SyncException($"与服务器交互失败，收到错误提示：【{UrlResource.DOWNLOADFILE_UUID_NULL}】");
                                }
                                this.JudgeOptType(file);
                                retList.Add(file);
                            }
                            else
                            {
                                CloudProjectOper.RemoteDataAttachFileList.Add(file);
                            }
                        }
                    });
                }
                else
                {
                    return true;
                }

                // Returning false makes RepeatWebReq post again with the incremented page number.
                reqEntity.pageNum++;
                return false;
            });

            return retList;
        }
    }
}
