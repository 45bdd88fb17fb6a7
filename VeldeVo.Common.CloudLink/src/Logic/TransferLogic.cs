using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VeldeVo.CloudClient.Model;
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Log;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 进度窗口里的一次传输：进度显示在窗口上，结束时关窗并把结果交给窗口的OnDownloadReult
    /// </summary>
    public abstract class TransferLogic
    {
        protected readonly CloudSyncWindow baseForm;
        private readonly CloudSyncWindow.OnDownloadReultHandle resultHandle;

        protected TransferLogic(CloudSyncWindow.OnDownloadReultHandle resultHandle, CloudSyncWindow form)
        {
            this.resultHandle = resultHandle;
            baseForm = form;
        }

        /// <summary>
        /// 在后台发起传输；传输的结果由CloudOperateClass的CloudResultHandle送回
        /// </summary>
        public void Start()
        {
            CloudOperateClass.CurrentClass().SynchronousHandle += UpdateProgressBar;
            CloudOperateClass.CurrentClass().CloudResultHandle += OnCloudResult;
            new Task(() =>
            {
                try
                {
                    if (!Run())
                        Finish(DownloadState.Error);
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(GetType(), "传输发生错误！" + ex);
                    Finish(DownloadState.Error);
                }
            }).Start();
        }

        /// <summary>
        /// 发起传输，没能开始时返回false
        /// </summary>
        protected abstract bool Run();

        private void OnCloudResult(int result, List<SyncFileOperateResultModel> syncFailedList)
        {
            Finish(result == 0 ? DownloadState.Success : DownloadState.Error);
        }

        protected void Finish(DownloadState state)
        {
            CloudOperateClass.CurrentClass().SynchronousHandle -= UpdateProgressBar;
            CloudOperateClass.CurrentClass().CloudResultHandle -= OnCloudResult;
            baseForm.Dispatcher.Invoke((Action)(() =>
            {
                baseForm.Close();
                resultHandle?.Invoke(state);
            }));
        }

        private void UpdateProgressBar(long current, long total, string expectedFinishTime, string speedToShow)
        {
            if (total == 0)
                return;
            baseForm.Dispatcher.Invoke((Action)(() =>
            {
                double percent = Math.Min((double)current / total * 100, 100);
                baseForm.lblProgressBar.Content = percent.ToString("F00") + "%";
                baseForm.lblTime.Content = expectedFinishTime;
                baseForm.lblSpeed.Content = speedToShow;
                baseForm.progressBar.Maximum = total;
                baseForm.progressBar.Value = current;
            }));
        }
    }
}
