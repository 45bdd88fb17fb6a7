/*
 * Runs the download and install of one cloud template package as a timer-driven state machine kept
 * in TemplateDownLoadInfo.DownloadStepType: step 0 fetches the zip, 1 extracts it, 2 sets the
 * database password, 3 copies into the template folder, and 4 marks it deployed, ending at 5.
 * StartDownload hooks DoTimer to Elapsed. Each tick runs at most one stage, because every stage
 * clears _isDownloading and the next stage requires it set. After each stage the logging action is
 * started asynchronously with the caller's AsyncCallback and the info object as state. Any
 * exception stops the timer and records the error on the info object.
 */
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.Initializers;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.CloudService.Services.WebReq;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Bussiness;
using System;
using System.IO;
using System.Linq;
using System.Timers;

/// <summary>
/// This class allows you to run a periodic task
/// </summary>
public class CloudTempDownloadFileTimer : Timer
{
    /// <summary>
    /// Self-preserving timer's Id
    /// </summary>
    private string _timerId;


    /// <summary>
    /// Self-preserving timer's Id
    /// </summary>
    public string TimerId
    {
        get
        {
            return _timerId;
        }
    }


    /// <summary>
    /// Time to wait between loops (default: 1000)
    /// </summary>
    private double _timerInterval;

    /// <summary>
    /// 是否在执行下载操作
    /// </summary>
    private bool _isDownloading;

    /// <summary>
    /// 执行下载是否完成
    /// </summary>
    private bool _isDownloadFinished;

    /// <summary>
    /// 是否在执行下载操作
    /// </summary>
    public bool IsDownloading
    {
        get
        {
            return _isDownloading;
        }
    }

    /// <summary>
    /// 执行下载是否完成
    /// </summary>
    public bool IsDownloadFinished
    {
        get
        {
            return _isDownloadFinished;
        }
    }

    /// <summary>
    /// 当前下载模板信息
    /// </summary>
    public TemplateDownLoadInfo CurTemplateDownLoadInfo
    {
        get
        {
            return _templateDownLoad;
        }
    }


    /// <summary>
    /// 下载模板信息
    /// </summary>
    public TemplateDownLoadInfo _templateDownLoad;


    /// <summary>
    /// 下载的临时文件路径。
    /// </summary>
    private string TempFilePath
    {
        get
        {
            // The zip is saved inside TempDirectoryPath, the same folder it is extracted into and
            // later copied from. Stage 4 deletes it first so it is not copied into the template
            // folder.
            return string.Format("{0}//{1}.{2}", TempDirectoryPath, _templateDownLoad.packName, FileCategory.ZIP);
        }
    }

    /// <summary>
    /// 传入方法回调
    /// </summary>
    private AsyncCallback _asyncCallback;

    /// <summary>
    /// Created lazily on the first tick, it only logs state. Each BeginInvoke of it passes
    /// _asyncCallback and the info object on to the caller.
    /// </summary>
    private Action<string> action;
    public CloudTempDownloadFileTimer(TemplateDownLoadInfo templateDownLoad)
        : this(templateDownLoad,null)
    {

    }


    /// <summary>
    /// 临时目录路径
    /// </summary>
    private string TempDirectoryPath;
    public CloudTempDownloadFileTimer(TemplateDownLoadInfo templateDownLoad,AsyncCallback asyncCallback)
    {
        _timerInterval = 1000;
        if (templateDownLoad == null)
        {
            throw new ArgumentNullException("模板下载信息为空。");
        }
        _templateDownLoad = templateDownLoad;
        _timerId = templateDownLoad.packId;
        // Ticks fire every 1000 ms. TimerId is the package id, used in the log lines.
        this.Interval = _timerInterval;
        _asyncCallback = asyncCallback;

        // Each package gets its own temp folder keyed by packGuid, created here so the download
        // stage can write into it.
        TempDirectoryPath =Variable.TempFloder + "//" +_templateDownLoad.packGuid;
        if (!Directory.Exists(TempDirectoryPath))
        {
            Directory.CreateDirectory(TempDirectoryPath);
        }
        zipHelper = new SharpCompressHelper();
    }

    /// <summary>
    /// 获取目标路径。
    /// </summary>
    private string DestDirectoryPath
    {
        get
        {
            // Resolves to the app path followed by \cell\template. Stage 4 copies the whole temp
            // folder there.
            return string.Format("{0}\\cell\\{1}", FileHelper.GetAppPath(), "template");
        }
    }

    /// <summary>
    /// 解压文件帮助类
    /// </summary>
    private SharpCompressHelper zipHelper;

    /// <summary>
    /// Stop the timer
    /// </summary>
    public void StopDownload()
    {
        // Stops further ticks and clears the busy flag. A tick already in progress is not
        // interrupted.
        this.Stop();
        _isDownloading = false;
        PmLogFactory.Instance.Debug(string.Format("停止模板[{0}]的更新任务！", this.TimerId));
    }

    /// <summary>
    /// Start the timer
    /// </summary>
    public void StartDownload()
    {
        // Ticks begin one Interval after Start, so the first stage runs about a second later.
        this.Elapsed += new ElapsedEventHandler(DoTimer);
        this.Start();
        PmLogFactory.Instance.Debug(string.Format("开启模板[{0}]下载任务！", this.TimerId));
    }

    private void DoTimer(object sender, ElapsedEventArgs e)
    {
        PmLogFactory.Instance.Debug(string.Format("是否在下载=[{0}]----下载类型=[{1}]----进度=[{2}]", _isDownloading, _templateDownLoad.DownloadStepType, _templateDownLoad.CurProgress));
        //判断是否在下载状态，保证线程同步
        if (!_isDownloading)
        {
            // This is set before any stage runs, and any tick arriving while it is true is skipped
            // entirely.
            _isDownloading = true;
            if(action ==null)
            {
                action = t => {//使用委托进行异步调用
                    PmLogFactory.Instance.Debug(string.Format("是否在下载=[{0}]----下载类型=[{1}]----进度=[{2}]", _isDownloading, _templateDownLoad.DownloadStepType, _templateDownLoad.CurProgress));
                };
            }

            try
            {
                lock (_templateDownLoad)
                {
                    #region 阶段1：如果未下载到完整文件，则继续下载。
                    // Trace for a new package at step 0: tick 1 downloads and sets step 1 with
                    // progress 20, tick 2 extracts (50), tick 3 sets the password (70), tick 4
                    // installs (90), and tick 5 marks deployment. At least five ticks, about five
                    // seconds, are needed even if every stage is instant.
                    if (_templateDownLoad.DownloadStepType < 1 && _isDownloading)
                    {
                        // An existing zip from an earlier attempt is reused and not fetched again.
                        // After the fetch, the file being present is the only success check, and a
                        // missing file throws.
                        PmLogFactory.Instance.Info(string.Format("开始下载--{0}--种子文件......,下载ID={1}", _templateDownLoad.packName, _templateDownLoad.DownLoadFilePath, TempFilePath));

                        /**
                         * 判断客户端文件是否存在
                         * 
                         * **/

                        if (!File.Exists(TempFilePath))
                        {

                            /**
                       * 文件下载的实现方法位置
                       * **/

                            AliOssBehavior.GetFile(_templateDownLoad.DownLoadFilePath, TempFilePath);
                        }

                        /**
                        * 判断文件的完损
                        * 
                        * **/

                        if (!File.Exists(TempFilePath))
                        {
                            throw new Exception(string.Format("下载{0}的第{1}版本文件失败,网络异常，请稍后再试！", _templateDownLoad.packName, _templateDownLoad.packVersion));
                        }

                        /**
                             * 完成第一步
                             * **/
                        _templateDownLoad.CurProgress = 20;
                        _templateDownLoad.DownloadStepType = 1;
                        _isDownloading = false;

                        PmLogFactory.Instance.Info(string.Format("下载--{0}--文件完成。", _templateDownLoad.packName));
                        // Reports the stage to the caller without blocking the tick. The info
                        // object becomes the AsyncState of the returned IAsyncResult.
                        action.BeginInvoke(_templateDownLoad.packId, _asyncCallback, _templateDownLoad);
                    }
                    #endregion

                    #region "阶段2：解压文件，如果成功，则进行数据库操作。"

                    if (_templateDownLoad.DownloadStepType == 1 && _isDownloading)
                    {
                        PmLogFactory.Instance.Info(string.Format("开始解压缩----{0}", _templateDownLoad.packName));
                        // A return value of zero or less from the extractor counts as failure and
                        // throws, leaving the step at 1.
                        if (zipHelper.DeCompressFileWithDir(TempFilePath, TempDirectoryPath) > 0)
                        {
                            /**
                         * 完成第二步
                         * **/
                            _templateDownLoad.CurProgress = 50;
                            _templateDownLoad.DownloadStepType = 2;
                        }
                        else
                        {
                            throw new Exception(string.Format("解压{0}的第{1}版本文件失败,请检查包是否完整！", _templateDownLoad.packName, _templateDownLoad.packVersion));
                        }
                        _isDownloading = false;

                        action.BeginInvoke(_templateDownLoad.packId, _asyncCallback, _templateDownLoad);
                    }

                    #endregion

                    #region 阶段3，解析数据库文件

                    if (_templateDownLoad.DownloadStepType == 2 && _isDownloading)
                    {
                        PmLogFactory.Instance.Info(string.Format("开始解密数据库----{0}", _templateDownLoad.packName));

                        // Looks first for a file named after packName inside a folder of the same
                        // name, with the FileCategory.STEP extension. Otherwise it takes the first
                        // such file found anywhere under the temp folder.
                        string dbFile = string.Format("{0}\\{1}\\{1}.{2}", TempDirectoryPath, _templateDownLoad.packName, FileCategory.STEP);
                        if (!File.Exists(dbFile))
                        {
                            dbFile = FileHelper.GetFiles(TempDirectoryPath, string.Format("*.{0}", FileCategory.STEP), System.IO.SearchOption.AllDirectories).FirstOrDefault();
                        }
                        // If no such file exists, the password step is skipped and the stage still
                        // advances to 3 with DbFilePath unset.
                        if (!string.IsNullOrEmpty(dbFile) && File.Exists(dbFile))
                        {
                            _templateDownLoad.DbFilePath = dbFile;
                            // Sets the extracted database's password from none to the default one.
                            // On failure the step resets to 0 and the temp folder, zip included,
                            // is deleted, so a restarted download begins from scratch.
                            if (!SqliteInitializer.ChangePassword(dbFile, null, Variable.DEFAULT_ENCRYPT_PASSWORD))
                            {
                                _templateDownLoad.CurProgress = 0;
                                _templateDownLoad.DownloadStepType = 0;
                                FileHelper.DeleteDirectoryAll(TempDirectoryPath);
                                throw new Exception(string.Format("解析{0}的第{1}版本种子失败,请检查包是否完整！", _templateDownLoad.packName, _templateDownLoad.packVersion));
                            }
                        }

                        /**
                          * 完成第三步
                          * **/
                        _templateDownLoad.CurProgress = 70;
                        _templateDownLoad.DownloadStepType = 3;
                        _isDownloading = false;

                        action.BeginInvoke(_templateDownLoad.packId, _asyncCallback, _templateDownLoad);
                    }
                    #endregion

                    #region 阶段4，复制文件到模板目录

                    if (_templateDownLoad.DownloadStepType == 3 && _isDownloading)
                    {
                        // The zip is removed before the copy so only extracted content lands in
                        // the template folder.
                        PmLogFactory.Instance.Info(string.Format("开始将文件安装到模板库----{0}", _templateDownLoad.packName));

                        /**
                           * 删除下载zip文件
                           * **/
                        File.Delete(TempFilePath);

                        /**
                         * 复制文件到模板目录
                         * 
                         * **/
                        FileHelper.CopyDir(TempDirectoryPath, DestDirectoryPath);

                        /**
                       * 完成第四步
                       * **/
                        _templateDownLoad.CurProgress = 90;
                        _templateDownLoad.DownloadStepType = 4;
                        _isDownloading = false;

                        action.BeginInvoke(_templateDownLoad.packId, _asyncCallback, _templateDownLoad);
                    }
                    #endregion

                    #region 阶段5，完成操作数据

                    if (_templateDownLoad.DownloadStepType == 4 && _isDownloading)
                    {
                        PmLogFactory.Instance.Info(string.Format("下载--{0}--文件完成。", _templateDownLoad.packName));
                        // In the final stage, progress jumps to MaxProgress, the state becomes
                        // deployment, and the timer is stopped before the last report is sent.
                        _templateDownLoad.CurProgress = _templateDownLoad.MaxProgress;
                        _templateDownLoad.downloadStateType = (int)EnumModel.DownloadStateType.部署;
                        _templateDownLoad.DownloadStepType = 5;
                        _isDownloadFinished = true;
                        _isDownloading = false;
                        StopDownload();
                        action.BeginInvoke(_templateDownLoad.packId, _asyncCallback, _templateDownLoad);
                    }
                    #endregion
                }
            }
            catch (Exception er)
            {
                // Apart from the password failure, errors keep the current step, so a later
                // restart continues from the stage that failed.
                _isDownloading = false;
                StopDownload();
                PmLogFactory.Instance.Error(string.Format("模板--{0}--下载过程出现异常！", _templateDownLoad.packName), er);
                // Callers learn of the failure only through IsError and ErrorMessage, since no
                // report is sent through the action here.
                _templateDownLoad.ErrorMessage = er.Message;
                _templateDownLoad.IsError = true;
            }
        }
    }
}
