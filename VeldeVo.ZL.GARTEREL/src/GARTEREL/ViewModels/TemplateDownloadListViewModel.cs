/*
 * Tracks a window's list of cloud template downloads from start to finish. Assigning
 * SelectTemplateDetails turns each new pack into a TemplateDownLoadInfo, fetches its download URL
 * and size, adds it to TemplateDownLoadInfoList and registers a download client. That client's
 * completion callback feeds FinishDownloadFile, which moves onto the UI dispatcher, copies
 * progress and status into the listed entry and, at the finished step, removes the entry and calls
 * RefreshData. RefreshData opens or updates the pack through TemplateOperation, sends a load
 * message chosen by CurrentViewSourceType, and closes CurView once the list is empty.
 * RemoveTemplate keeps TemplateDownLoadInfoList and _selectTemplateDetails in step by packId.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using GalaSoft.MvvmLight.Messaging;
    using VeldeVo.ZL.Entity.Models;
    using VeldeVo.ZL.Bussiness;
    using VeldeVo.ZL.Bussiness.CloudTemplate;
    using VeldeVo.ZL.GARTEREL.Bussiness;
    using System.Threading.Tasks;
    using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.POCO;
    using System.IO;
    using VeldeVo.ZL.Entity.Enum;
    using VeldeVo.ZL.IModule.SDK.Model;
    using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;
    using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;

    [POCOViewModel]
    public class TemplateDownloadListViewModel : PMBaseViewModel
    {
        /// <summary>
        /// Holds the caller's own list instance, so RemoveTemplate's RemoveAll also shrinks the
        /// list the caller assigned.
        /// </summary>
        private List<TemplateDetail> _selectTemplateDetails;

        /// <summary>
        /// 下载模板列表
        /// </summary>
        public ObservableCollection<TemplateDownLoadInfo> TemplateDownLoadInfoList { get; set; }
        /// <summary>
        /// 下载的模板所在视图来源
        /// </summary>
        public TemplateViewSourceType CurrentViewSourceType { get; set; }
        /// <summary>
        /// 选择模板列表
        /// </summary>
        public List<TemplateDetail> SelectTemplateDetails
        {
            get { return _selectTemplateDetails; }
            // Assigning this property starts the downloads; nothing else in the class calls
            // AddDownLoadClient.
            set
            {
                _selectTemplateDetails = value;

                foreach (TemplateDetail detail in _selectTemplateDetails)
                {
                    // Packs already in the download list are skipped, so reassigning an
                    // overlapping selection never starts a second download for the same packId.
                    if (TemplateDownLoadInfoList.FirstOrDefault(t => t.packId == detail.packId) != null) continue;

                    TemplateDownLoadInfo info = DeepCopier.Copier.Copy<TemplateDetail, TemplateDownLoadInfo>(detail);

                    #region 获取用户下载的模版路径
                    try
                    {
                        // Asks for the URL and maximum size; if the lookup returns null,
                        // DownLoadFilePath keeps whatever was copied from the detail.
                        TemplateDownloadInfo fi = CloudTemplateFunction.Current.GetTemplatePath(info.packId);
                        if (fi != null)
                        {
                            info.DownLoadFilePath = fi.url;
                            info.maxSize = Convert.ToDouble(fi.maxSize);
                        }
                    }
                    catch (ModuleException mex)
                    {
                        // Clearing the path makes the check below skip this pack, so a failed
                        // lookup is neither listed nor downloaded.
                        info.DownLoadFilePath = null;

                        // The exception message is compared with the error code's string form; a
                        // match means the account is in use elsewhere, and any other message is
                        // shown as is.
                        if (mex.Message == Entity.Constant.Variable.ErrorCode_IsOtherUserLogin.ToString())
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, "账户已经在其他地方登陆");

                            IsOtherUserLogined(true);
                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, mex.Message);
                        }
                    }
                    #endregion

                    if (!string.IsNullOrEmpty(info.DownLoadFilePath))
                    {
                        // Starting at 1 of 100 keeps GetDownloadIconUrl's completion test false,
                        // so a fresh, healthy entry gets an empty icon.
                        info.MaxProgress = 100;
                        info.CurProgress = 1;
                        info.DownLoadInfoMessage = info.GetDownLoadInfoMessageContent();
                        info.CurFuctionName = info.GetCurFuctionNameContent();
                        info.CurFuctionIconUrl = GetDownloadIconUrl(info);
                        // The entry is added before the client is registered, so
                        // FinishDownloadFile can find it by packId when the first callback
                        // arrives.
                        TemplateDownLoadInfoList.Add(info);
                        var file = CloudTempDownloadFileOper.Current.AddDownLoadClient(info, new AsyncCallback((t) =>
                        {
                            #region 完成之后，处理逻辑
                            // Only completed results whose AsyncState is a TemplateDownLoadInfo
                            // reach FinishDownloadFile; any other callback is ignored.
                            if (t.IsCompleted)
                            {
                                if (t.AsyncState is TemplateDownLoadInfo downInfo)
                                {
                                    FinishDownloadFile(downInfo);
                                }
                            }
                            #endregion
                        }));
                        // The zip is named after packGuid inside the temp folder: packGuid "abc"
                        // gives TempFloder + "abc.zip". If AddDownLoadClient returns null, no
                        // download starts.
                        string filePath = $@"{Entity.Constant.Variable.TempFloder}{info.packGuid}.zip";
                        var file1 = Entity.Constant.Variable.TemplateFolder; file?.DownloadFileAsync(info.DownLoadFilePath, filePath, file1);
                    }
                }
            }
        }

        /// <summary>
        /// 当前WIndow对象
        /// </summary>
        public Window CurView { get; set; }

        /// <summary>
        /// viewModle
        /// </summary>
        /// <returns></returns>
        public static TemplateDownloadListViewModel Create()
        {
            // The constructor is protected, so instances come from here as a DevExpress POCO
            // proxy.
            return ViewModelSource.Create(() => new TemplateDownloadListViewModel());
        }

        protected TemplateDownloadListViewModel()
        {
            TemplateDownLoadInfoList = new ObservableCollection<TemplateDownLoadInfo>();
        }

        /// <summary>
        /// 获取下载的Icon
        /// </summary>
        /// <param name="templateDownLoad"></param>
        /// <returns></returns>
        private string GetDownloadIconUrl(TemplateDownLoadInfo templateDownLoad)
        {
            // Checks run in priority order: error beats paused, paused beats complete, and a
            // running download returns an empty path (no icon).
            if (templateDownLoad.IsError) //下载出错
            {
                return "/Images/Template/ErrorTransf.png";
            }
            else if (templateDownLoad.IsStop) //下载暂停
            {
                return "/Images/Template/Play.png";
            }
            else if (templateDownLoad.CurProgress >= templateDownLoad.MaxProgress) //下载完成
            {
                return "/Images/Template/Complete.png";
            }

            return "";
        }

        /// <summary>
        /// 统一模板的主要功能事件
        /// </summary>
        /// <param name="templateDown"></param>
        public void DownLoadFunction(TemplateDownLoadInfo templateDown)
        {
            // Finished downloads are left alone, and running ones fall through untouched; only
            // paused or failed ones are torn down and refreshed.
            if (templateDown.CurProgress >= templateDown.MaxProgress)
                return;

            if (templateDown.IsStop || templateDown.IsError)
            {
                CloudTempDownloadFileOper.Current.RemoveDownLoadClient(templateDown);
                RemoveTemplate(templateDown);

                RefreshData(templateDown);
            }
        }

        /// <summary>
        /// 下载完成之后
        /// </summary>
        /// <param name="templateDownLoad"></param>
        private void FinishDownloadFile(TemplateDownLoadInfo templateDownLoad)
        {
            // The callback may arrive off the UI thread, and the bound ObservableCollection must
            // be changed on the dispatcher thread. Task.Factory.StartNew keeps the dispatcher wait
            // off the callback's thread.
            Task.Factory.StartNew(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The listed entry is found by packId; if it was already removed, the update
                    // is skipped.
                    TemplateDownLoadInfo curTemp = TemplateDownLoadInfoList.FirstOrDefault(i => i.packId == templateDownLoad.packId);
                    if (curTemp != null)
                    {
                        curTemp.CurProgress = templateDownLoad.CurProgress;
                        curTemp.DownLoadInfoMessage = templateDownLoad.GetDownLoadInfoMessageContent();
                        curTemp.CurFuctionName = templateDownLoad.GetCurFuctionNameContent();
                        curTemp.CurFuctionIconUrl = GetDownloadIconUrl(templateDownLoad);
                        curTemp.DownloadStepType = templateDownLoad.DownloadStepType;
                        // The download step opens the waiting splash. The finished step closes it
                        // in finally, even when cleanup throws.
                        if (templateDownLoad.DownloadStepType == (int)TemplateDownloadStepType.IsDownloadFile) //开始
                        {
                            DXSplashScreen.WaitingView.Show("正在下载模板，请稍后...");
                        }

                        if (templateDownLoad.DownloadStepType == (int)TemplateDownloadStepType.IsFinished) //下载完成
                        {
                            // Removal comes before RefreshData so that its count check sees the
                            // shrunken list and closes the window after the last download.
                            // Exceptions are logged as fatal rather than propagated into the
                            // dispatcher.
                            try
                            {
                                //1、删除下载模板
                                RemoveTemplate(curTemp);

                                CloudTempDownloadFileOper.Current.RemoveDownLoadClient(curTemp);

                                //2、刷新完成的模板列表
                                RefreshData(curTemp);

                            }
                            catch (Exception ex)
                            {
                                Core.Log.PmLogFactory.Instance.Fatal(ex.Message, ex);
                            }
                            finally
                            {
                                DXSplashScreen.WaitingView.Close();
                            }
                        }
                    }
                });
            });
        }

        /// <summary>
        /// 移除模板
        /// </summary>
        /// <param name="curTemp"></param>
        private void RemoveTemplate(TemplateDownLoadInfo curTemp)
        {
            TemplateDownLoadInfoList.Remove(curTemp);
            // RemoveAll drops every selected detail sharing this packId, not just the first.
            _selectTemplateDetails.RemoveAll(i => i.packId == curTemp.packId);
        }

        /// <summary>
        /// 刷新列表数据
        /// </summary>
        /// <param name="downLoadInfo"></param>
        private void RefreshData(TemplateDownLoadInfo downLoadInfo)
        {
            // The operation is built from the current node's TemplateMge, which is null when there
            // is no current node. If no manager exists for the pack's GUID, its DB file is opened
            // before the switch info is saved.
            using (var operation = new TemplateOperation(CurrentTemplateNode?.TemplateMge))
            {
                if (operation?.GetTemplateMge(downLoadInfo.packGuid) == null)
                {
                    operation?.OpenTemplate(downLoadInfo.DbFilePath);
                }
                operation?.SavePackReportSwithInfo(downLoadInfo.packGuid);
            }

            // The source view picks the message token: New uses the new-project token and List the
            // list token. Any other value sends no message.
            if (this.CurrentViewSourceType == TemplateViewSourceType.New)
            {
                Messenger.Default.Send(new ZL.Bussiness.Message.LoadCloudTemplateListMessage()
                {
                    DownLoadInfo = downLoadInfo
                }, Entity.Constant.Constant.MessageTokens.LoadCloudTemplatesByNewProjectToken);
            }
            else if (this.CurrentViewSourceType == TemplateViewSourceType.List)
            {
                Messenger.Default.Send(new ZL.Bussiness.Message.LoadCloudTemplateListMessage()
                {
                    DownLoadInfo = downLoadInfo
                }, Entity.Constant.Constant.MessageTokens.LoadCloudTemplatesByListToken);
            }

            // The window closes itself once no downloads remain.
            if (TemplateDownLoadInfoList == null || TemplateDownLoadInfoList.Count == 0)
            {
                CurView?.Close();
            }
        }
    }//end_class
}
