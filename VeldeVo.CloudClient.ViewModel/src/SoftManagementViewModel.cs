/*
 * Drives a software download center. It fetches software, video and news listings as JSON from web
 * endpoints and works out, for each software entry, whether it is installed, outdated, partly
 * downloaded or ready. It also performs resumable downloads. The constructor starts a background
 * lookup of the endpoint settings into bimUrl, and LoadIItemsSourceAsync does nothing until that
 * lookup has completed. That method then resets the lists, reads installed products and versions
 * from the registry into softLocs and softVers, and starts the three listing loads. Software items
 * are checked against those registry dictionaries as they arrive, so the registry read has to come
 * first. DownloadFile and getDownLoadFilePath share one file-naming rule, so status checks find
 * the files that downloads write.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.ViewModel
{
    public class SoftManagementViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        public int softPageSize;
        #region 绑定属性
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #endregion

        #region 构造
        /// <summary>
        /// initBimUrl is async void, so construction returns before bimUrl is set, and its failures
        /// are only logged.
        /// </summary>
        public SoftManagementViewModel()
        {
            initBimUrl();
        }
        #endregion

        #region 命令  
        private readonly DelegateCommand fetchMoreDataCommand;
        public ICommand FetchMoreDataCommand
        {
            get { return fetchMoreDataCommand; }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// http请求获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="apiRouterName"></param>
        /// <returns></returns>
        public T GetWebSourceHttp<T>(string url,string apiRouterName) where T : class, new()
        {
            // Each call builds its own HttpClient with the 30-second RequestTimeOut and resolves
            // apiRouterName against url as the base address.
            var client = new HttpClient { Timeout = RequestTimeOut, BaseAddress = new Uri(url) };
            Task<HttpResponseMessage> clientAsyncTask = null;
            clientAsyncTask = client.GetAsync(apiRouterName);
            if (clientAsyncTask == null)
                throw new ArgumentException("HttpMethod无效");
            try
            {
                // Blocking on Result means a timeout or network failure surfaces as an
                // AggregateException, which the catch below turns into TaskTimeOutException. The
                // callers run this inside Task.Run to keep the UI thread free.
                var response = clientAsyncTask.Result;
                string json = response.Content.ReadAsStringAsync().Result;
                //检查返回内容的格式（如内容为html格式，如果继续解析会导致json转换异常）
                if (response.Content.Headers.ContentType.MediaType.ToLower().Trim() != "application/json")
                {
                    Exception ex = new Exception("网路故障 MediaTypeNotAllowed");
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), ex);
                    PmLog.Instance.Error(typeof(WebApiAgencyBase), json);
                    throw ex;
                }
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Error = (obj, args) =>
                {
                    PmLog.Instance.Error(args.GetType(), args.CurrentObject.ToString());
                    throw new JsonToObjectException("Json 序列化 反序列化异常");
                };
                // A payload that does not fit T throws a Json.NET exception rather than an
                // AggregateException, so it passes through to the caller's own catch.
                T result = JsonConvert.DeserializeObject<T>(json);
                client.Dispose();
                return result;
            }
            catch (AggregateException ex)
            {
                PmLog.Instance.Error(typeof(UserApiAgency), ex);
                throw new TaskTimeOutException($"从服务端获取数据超时！");
            }
        }

        /// <summary>
        /// Raises PropertyChanged so a bound busy indicator follows the software listing load.
        /// </summary>
        public bool Busy
        {
            get { return _Busy; }
            set
            {
                _Busy = value;
                this.OnPropertyChanged("Busy");
            }
        }

        #endregion

        #region 属性
        /// <summary>
        /// 内部数据
        /// </summary>
        public ObservableCollection<jalveZoImformationEx> softItemSource = new ObservableCollection<jalveZoImformationEx>();
        public ObservableCollection<jalveZoVideoImformationEx> videoItemSource = new ObservableCollection<jalveZoVideoImformationEx>();
        public ObservableCollection<jalveZoNewsImformationEx> NewsItemSource = new ObservableCollection<jalveZoNewsImformationEx>();
        /// <summary>
        /// Shared by every GetWebSourceHttp call as the HttpClient timeout of 30 seconds.
        /// </summary>
        public static System.TimeSpan RequestTimeOut { get; } = new TimeSpan(0, 0, 0, 30);
        private bool _Busy = false;
        private int _softCurPage = 1;
        public int softCurPage
        {
            get { return _softCurPage; }
            set { _softCurPage = value; }
        }
        //获得webapi接口
        public mBimUrl bimUrl { get; set; }
        /// <summary>
        /// 软件注册信息
        /// </summary>
        private Dictionary<string, string> softLocs = new Dictionary<string, string>();
        /// <summary>
        /// Both dictionaries are keyed by the registry subkey name of each product, which is
        /// matched against each listing item's softKey. softLocs holds the "AppPath" value and
        /// softVers the "version" value.
        /// </summary>
        private Dictionary<string, string> softVers = new Dictionary<string, string>();
        #endregion

        #region 方法
        /// <summary>
        /// All loaded state is cleared and rebuilt on each call. The three listing loads are
        /// fire-and-forget, so this returns before any item arrives.
        /// </summary>
        public void LoadIItemsSourceAsync()
        {
            //检查接口信息
            if (bimUrl == null)
                return;
            softItemSource.Clear();
            videoItemSource.Clear();
            NewsItemSource.Clear();
            //获得软件注册表信息
            softLocs.Clear();
            softVers.Clear();
            // Must run before LoadISoftItemsSourceAsync, whose per-item status check reads
            // softLocs and softVers.
            getSoftRegInfo();
            LoadISoftItemsSourceAsync();
            LoadIVideoItemsSourceAsync();
            LoadINewsItemsSourceAsync();
        }
        /// <summary>
        /// 初始化请求url参数
        /// </summary>
        private async void initBimUrl()
        {
            try
            {
                mResult<mBimUrl> result = new mResult<mBimUrl>();

                // The blocking lookup runs on a thread-pool task; a null, failed or empty result
                // leaves bimUrl null.
                result = await Task.Run(() =>
                {
                    return bimUrlBLL.Instance.GetBimUrl();
                });
                if (result != null && result.Success && result.Item != null)
                {
                    bimUrl = result.Item;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SoftManagementViewModel), ex.Message);
            }
        }
        public async void LoadISoftItemsSourceAsync()
        {
            // Busy stays true until the finally block, covering both the network call and the item
            // loop.
            Busy = true;
            try
            {
                List<jalveZoImformationEx> lResult = new List<jalveZoImformationEx>();
                lResult = await Task.Run(() =>
                 {
                     return GetWebSourceHttp<List<jalveZoImformationEx>>(bimUrl.bimVipUrl, bimUrl.softApi);
                 });
                if (lResult != null)
                {
                    foreach (var item in lResult)
                    {
                        // Each item's Img must be an absolute URI; a malformed one throws, is
                        // logged and stops the remaining items from being added. The adds happen
                        // after the await on the calling context, so a call from the UI thread
                        // keeps the ObservableCollection updates there.
                        item.ImgIcon = new BitmapImage(new Uri(item.Img));
                        // The status is set before the item reaches the bound list.
                        updateSoftversinStaus(item);
                        softItemSource.Add(item);
                    }
                    Busy = false;
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SoftManagementViewModel), ex.Message);
            }
            finally
            {
                Busy = false;
            }
        }

        public async void LoadIVideoItemsSourceAsync()
        {
            // Unlike the software load, this one leaves Busy untouched, and it sets icons the same
            // way from each item's Img URL.
            try
            {
                List<jalveZoVideoImformationEx> lResult = new List<jalveZoVideoImformationEx>();
                lResult = await Task.Run(() =>
                {
                    return GetWebSourceHttp<List<jalveZoVideoImformationEx>>(bimUrl.bimVipUrl, bimUrl.videoApi);
                });
                if (lResult != null)
                {
                    foreach (var item in lResult)
                    {
                        item.ImgIcon = new BitmapImage(new Uri(item.Img));
                        videoItemSource.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SoftManagementViewModel), ex.Message);
            }
        }

        public async void LoadINewsItemsSourceAsync()
        {
            try
            {
                List<jalveZoNewsImformationEx> lResult = new List<jalveZoNewsImformationEx>();
                lResult = await Task.Run(() =>
                {
                    return GetWebSourceHttp<List<jalveZoNewsImformationEx>>(bimUrl.bimVipUrl, bimUrl.newsApi);
                });
                if (lResult != null)
                {
                    foreach (var item in lResult)
                    {
                        // News items are added without an icon.
                        NewsItemSource.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SoftManagementViewModel), ex.Message);
            }
        }

        public void getSoftRegInfo()
        {
            RegistryKey rk;
            //判断操作系统
            if (Environment.Is64BitOperatingSystem)
                rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            else
                rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            List<RegistryKey> pathList = new List<RegistryKey>();
            //读取安装位置
            using (var subKey = rk.OpenSubKey(@"SOFTWARE\品茗软件"))
            using (var subWOW6432NodeKey = rk.OpenSubKey(@"SOFTWARE\WOW6432Node\品茗软件"))
            {
                // A missing key is skipped. When a product appears under both keys, the
                // WOW6432Node entry is read second and its values win.
                if (subKey != null)
                    pathList.Add(subKey);
                if (subWOW6432NodeKey != null)
                    pathList.Add(subWOW6432NodeKey);
                foreach (var item in pathList)
                {
                    String[] keys = item.GetSubKeyNames();
                    foreach (string k in keys)
                    {
                        // Only product subkeys with an InstallRoot child count. A missing AppPath
                        // or version reads as empty and leaves that dictionary untouched for the
                        // product.
                        using (RegistryKey keyTemp = item.OpenSubKey(k + "\\InstallRoot"))
                        {
                            if (keyTemp == null)
                            {
                                continue;
                            }
                            string loc = keyTemp.GetValue("AppPath", "").ToString();
                            string ver = keyTemp.GetValue("version", "").ToString();
                            if (!string.IsNullOrEmpty(loc))
                            {
                                if (!softLocs.ContainsKey(k))
                                    softLocs.Add(k, loc);
                                else
                                    softLocs[k] = loc;
                            }
                            if (!string.IsNullOrEmpty(ver))
                            {
                                if (!softVers.ContainsKey(k))
                                    softVers.Add(k, ver);
                                else
                                    softVers[k] = ver;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 根据软件注册信息、本地文件检查信息 更改软件状态值
        /// </summary>
        /// <param name="softInfo"></param>
        /// <returns></returns>
        public bool updateSoftversinStaus(jalveZoImformationEx softInfo)
        {
            // Returns false only when an exception is thrown, after logging it; the status then
            // keeps whatever value it had.
            try
            {
                string desFile = getDownLoadFilePath(softInfo.downUrl, GlobalClientObject.CloudClientConfig.DownloadRootPath);
                // For a product that is not installed, the status depends on the download folder:
                // flag 0 yields downloaded, continueDownload or tobeInstalled.
                if (!softLocs.ContainsKey(softInfo.softKey))
                {
                    updatedownloadingSoftversinStaus(softInfo,0);//待安装过程中检查本地是否存在文件
                }
                else
                {
                    softInfo.installPath = softLocs[softInfo.softKey];   //获得路径信息
                    // An installed product with no recorded version is treated as ready.
                    if (!softVers.ContainsKey(softInfo.softKey))
                    {
                        softInfo.versinStaus = softVersinStaus.ready.ToString();
                    }
                    else
                    {
                        string localVer = softVers[softInfo.softKey];

                        // For example, local "2.1" against listed "2.3" gives a negative result,
                        // so the download folder is checked for a pending update (flag 1). An
                        // equal or newer local version is ready.
                        int result = CompareVersion(localVer, softInfo.edition);
                        if (result < 0)
                            updatedownloadingSoftversinStaus(softInfo,1);
                        else
                            softInfo.versinStaus = softVersinStaus.ready.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares dot-separated versions segment by segment, counting a missing segment as "0",
        /// so "1.0" equals "1". Numeric segments compare as numbers ("1.2" is less than "1.10"),
        /// and others compare case-insensitively as text. If either side is null it falls back to
        /// String.Compare, which orders null before any string.
        /// </summary>
        private static int CompareVersion(string a, string b)
        {
            if (a == null || b == null)
                return String.Compare(a, b, true);
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                string sa = i < pa.Length ? pa[i].Trim() : "0";
                string sb = i < pb.Length ? pb[i].Trim() : "0";
                long na, nb;
                // Both segments must parse for a numeric comparison, so "1.2" against "1.x"
                // compares "2" and "x" as text.
                if (long.TryParse(sa, out na) && long.TryParse(sb, out nb))
                {
                    if (na != nb)
                        return na.CompareTo(nb);
                }
                else
                {
                    int c = String.Compare(sa, sb, true);
                    if (c != 0)
                        return c;
                }
            }
            return 0;
        }

        //flag 0正常安装 1更新
        private void updatedownloadingSoftversinStaus(jalveZoImformationEx softInfo, int flag)
        {
            // Uses the same path that DownloadFile writes to, so a partial download from an
            // earlier run is found here.
            string desFile = getDownLoadFilePath(softInfo.downUrl, GlobalClientObject.CloudClientConfig.DownloadRootPath);
            //更新状态
            if (File.Exists(desFile))
            {
                FileStream stream = null;
                try
                {
                    //读取下载文件大小判断文件是否下载成功
                    long downloaded = GetHttpLength(softInfo.downUrl);
                    //以写入的方式打开
                    stream = File.OpenWrite(desFile);
                    // A file whose length equals the HEAD-reported length is treated as complete;
                    // any other length means the download should resume.
                    long start = stream.Length;
                    if (start == downloaded)
                    {
                        softInfo.versinStaus = softVersinStaus.downloaded.ToString();
                    }
                    else
                        softInfo.versinStaus = softVersinStaus.continueDownload.ToString();

                }
                catch (IOException e)
                {
                    // An IOException, for example when a running download holds the file, is
                    // treated as resumable. Other exceptions are logged and leave the status
                    // unchanged.
                    softInfo.versinStaus = softVersinStaus.continueDownload.ToString();
                    PmLog.Instance.Error(typeof(SoftManagementViewModel), "软件状态" + e.Message);
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(typeof(SoftManagementViewModel), "软件状态" + ex.Message);
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                        stream.Dispose();
                    }
                }
            }
            else
            {
                // With no file present, flag 1 means an installed product needs an update and flag
                // 0 means a fresh install.
                if (flag == 1)
                    softInfo.versinStaus = softVersinStaus.toBeUpdated.ToString();  //待更新
                else
                    softInfo.versinStaus = softVersinStaus.tobeInstalled.ToString();  //待安装
            }
        }
        /// <summary>
        /// 断点续传 jar相对路径+下载的参数{目标文件，存储地址}
        /// </summary>
        /// <returns></returns>
        public int DownloadFile(string sourceFile, string desFile, CancellationToken ct, jalveZoImformationEx soft = null)
        {
            // desFile arrives as a target folder and becomes the full file path below. Result
            // codes are 1 for complete, -1 for cancelled, -2 for an I/O error and 0 when another
            // exception was logged.
            if (!Directory.Exists(desFile))
                Directory.CreateDirectory(desFile);
            //int result 为1成功  -1取消  -2异常
            int result = 0;
            long start = 0;
            FileStream stream = null;
            Stream response = null;
            //获得下载的文件名
            string downloadFile = sourceFile.Substring(sourceFile.LastIndexOf("/") + 1);
            //获得下载文件大小
            long downloaded = GetHttpLength(sourceFile);
            // The file name is the text after the last '/' of sourceFile; a URL ending in
            // /pkg/setup.exe saved to D:\dl gives D:\dl\setup.exe.
            if (desFile.EndsWith("\\"))
            {
                desFile += downloadFile;
            }
            else
            {
                desFile = desFile + "\\" + downloadFile;
            }
            try
            {
                //当目标文件存在不从百分之0开始下载
                if (File.Exists(desFile))
                {
                    //以写入的方式打开
                    stream = File.OpenWrite(desFile);
                    // A file already at the remote length is reported as complete without sending
                    // any request.
                    start = stream.Length;
                    if (start == downloaded)
                    {
                        //返回成功 文件无需下载
                        result = 1;
                        return result;
                    }
                    //seek  start 开始位置  current 当前位置  end 结尾
                    stream.Seek(start, SeekOrigin.Current);
                }
                else
                {
                    stream = new FileStream(desFile, FileMode.Create);
                    start = 0;
                }
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sourceFile);
                // Resuming sends a Range header starting at the current length, so only the
                // missing bytes come back. They are written after the existing bytes, because
                // OpenWrite starts at position 0 and seeking start bytes from there lands at the
                // end of the file.
                if (start > 0)
                {
                    req.AddRange(start);
                }
                //接受传来的数据保存到本地
                response = req.GetResponse().GetResponseStream();
                // Reads in 512-byte chunks until the response stream returns 0.
                var buffer = new byte[512];
                //循环读取
                int bytesSize = 0;
                bytesSize = response.Read(buffer, 0, 512);
                while (bytesSize > 0)
                {
                    // Cancellation is checked before each write. Returning here still closes both
                    // streams in the finally block, which leaves the partial file for a later
                    // resume.
                    if (ct.IsCancellationRequested)
                    {
                        // 另一个任务线程请求了取消
                        result = -1;
                        return result;
                    }

                    stream.Write(buffer, 0, bytesSize);
                    bytesSize = response.Read(buffer, 0, 512);
                    // Progress divides the bytes on disk by the HEAD length, so 256 of 1024 bytes
                    // shows "25%". It is skipped when the length is unknown (0).
                    if (soft != null && downloaded > 0)
                    {
                        long percent = stream.Length * 100 / downloaded;
                        soft.downloadPercent = percent.ToString() + "%";
                    }
                }
                result = 1;
            }
            catch (IOException e)
            {
                result = -2;
                PmLog.Instance.Error(typeof(SoftManagementViewModel), "软件下载出错" + e.Message);
                return result;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(SoftManagementViewModel), "软件下载出错" + ex.Message);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                    response.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return result;
        }
        //获得下载文件的大小，通过文件大小判断是否下载成功
        public long GetHttpLength(string url)
        {
            // Sends a HEAD request with a 5-second timeout and returns ContentLength only for a
            // 200 response; other statuses give 0. A WebException, such as a timeout, an error
            // status or an unreachable host, also gives 0, and a server that omits the length
            // yields -1.
            long length = 0;
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
                req.Method = "HEAD";
                req.Timeout = 5 * 1000;
                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                if (rsp.StatusCode == HttpStatusCode.OK)
                {
                    length = rsp.ContentLength;
                }
                rsp.Close();
                return length;
            }
            catch (WebException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Applies DownloadFile's naming rule without touching the disk; a sourceFile ending in
        /// /pkg/setup.exe with desFile D:\dl or D:\dl\ gives D:\dl\setup.exe in both cases.
        /// </summary>
        public string getDownLoadFilePath(string sourceFile, string desFile)
        {
            string downloadFile = sourceFile.Substring(sourceFile.LastIndexOf("/") + 1);
            if (desFile.EndsWith("\\"))
            {
                desFile += downloadFile;
            }
            else
            {
                desFile = desFile + "\\" + downloadFile;
            }
            return desFile;
        }
        #endregion

    }

    /// <summary>
    /// Adds UI state to a software listing item. The status string and download percentage raise
    /// PropertyChanged, so list rows update while statuses are set and downloads run. The install
    /// path and icon are set before the item is added to the list.
    /// </summary>
    [Serializable]
    public class jalveZoImformationEx : jalveZoImformation, INotifyPropertyChanged
    {
        #region 绑定属性
        private string _versinStaus;
        private string _downloadPercent;
        public string versinStaus
        {
            get { return _versinStaus; }
            set
            {
                _versinStaus = value;
                OnPropertyChanged("versinStaus");
            }
        }

        public string downloadPercent
        {
            get { return _downloadPercent; }
            set
            {
                _downloadPercent = value;
                OnPropertyChanged("downloadPercent");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        //安装路径
        public string installPath { get; set; }
        /// <summary>
        /// 软件图像画刷
        /// </summary>
        public BitmapImage ImgIcon { get; set; }
    }

    /// <summary>
    /// Adds an icon image to a video listing item; LoadIVideoItemsSourceAsync builds it from the
    /// item's Img URL.
    /// </summary>
    [Serializable]
    public class jalveZoVideoImformationEx : jalveZoVideoImformation
    {
        /// <summary>
        /// 软件图像画刷
        /// </summary>
        public BitmapImage ImgIcon { get; set; }
    }

    /// <summary>
    /// News listing item with an icon property, which the loader in this class does not set.
    /// </summary>
    [Serializable]
    public class jalveZoNewsImformationEx : jalveZoNewsImformation
    {
        public BitmapImage ImgIcon { get; set; }
    }
}
