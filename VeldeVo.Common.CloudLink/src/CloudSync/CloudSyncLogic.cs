/*
 * Runs a project upload to the cloud from the sync window and shows its progress and outcome. The
 * constructor takes the project directory from CloudOperateClass.ProjectFilePath, builds the model
 * and image paths from it and packs them into a SyncData; passing a parent window switches on
 * every parent command. With a parent, Start hides the window, sends StartSync and CloseProject,
 * then polls MainWindow.IsFinishCommand before running Synchronous on a task and showing the
 * window modally; without one, Synchronous runs at once. Synchronous attaches progress and result
 * handlers to CloudOperateClass, and both handlers do their UI work through the window's
 * dispatcher. The result handler detaches them, closes the window, reports the outcome and, with a
 * parent, sends OpenProject then FinishSync.
 */
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VeldeVo.Common.CloudLink.CloudSync
{
    public class CloudSyncLogic
    {
        /// <summary>
        /// Sync window whose labels and progress bar are updated, and which is hidden, shown
        /// modally and closed here.
        /// </summary>
        CloudSyncWindow baseForm;
        MainWindow ParentWindow;
        /// <summary>
        /// Payload passed with every parent command; ProjectSyncResultEvent replaces it on cancel
        /// or when files fail.
        /// </summary>
        SyncData data;
        /// <summary>
        /// True only when a non-null parent window was given; every InvokeUploadPage call checks
        /// it.
        /// </summary>
        private bool IsAddEvent = false;

        #region -- 属性设置 --
        /// <summary>
        /// 工程目录
        /// </summary>
        private string projectPath = "";
        /// <summary>
        /// SubProjectModelData.pBim文件地址
        /// </summary>
        private string pBimPath = "";
        /// <summary>
        /// SubProjectImage.jpg 文件地址
        /// </summary>
        private string imgPath = "";
        #endregion


        /// <summary>
        /// 云同步逻辑
        /// </summary>
        /// <param name="form"></param>
        /// <param name="parentWindow">父窗口</param>
        public CloudSyncLogic(CloudSyncWindow form, MainWindow parentWindow)
        {
            baseForm = form;
            projectPath = Path.GetDirectoryName(VeldeVo.Common.CloudLink.Logic.CloudOperateClass.ProjectFilePath);
            // Plain concatenation with a backslash, so both files are expected directly inside the
            // project directory.
            pBimPath = projectPath + "\\SubProjectModelData.pbim";
            imgPath = projectPath + "\\SubProjectImage.jpg";
            // No failed-file list exists yet, so the last argument is null until a result arrives.
            data = new SyncData(projectPath, pBimPath, imgPath, VeldeVo.Common.CloudLink.Controls.UploadProjectWindow.ExportReportList, null);
            if (parentWindow != null)
            {
                IsAddEvent = true;
                ParentWindow = parentWindow;
            }
            else
            {
                IsAddEvent = false;
            }
        }

        /// <summary>
        /// 开始同步
        /// </summary>
        public void Start()
        {
            if (IsAddEvent)
            {
                if (ParentWindow != null && IsAddEvent)
                {
                    baseForm.Hide();

                    // The parent is told that the upload starts and then that the project should
                    // close, in that order.
                    ParentWindow.InvokeUploadPage(SyncCommond.StartSync, data);
                    ParentWindow.InvokeUploadPage(SyncCommond.CloseProject, data);
                    // Polls every 500 ms until the parent sets MainWindow.IsFinishCommand;
                    // timer_Tick stops and disposes the timer.
                    System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                    t.Interval = 500;
                    t.Tick += timer_Tick;
                    t.Start();
                }
            }
            else
            {
                new Task(Synchronous).Start();
            }
        }
        void timer_Tick(object sender, EventArgs e)
        {
            if (MainWindow.IsFinishCommand)
            {
                // The shared flag is reset first, so a later Start waits for a new completion
                // signal and does not reuse this one.
                MainWindow.IsFinishCommand = false;
                (sender as System.Windows.Forms.Timer).Stop();
                (sender as System.Windows.Forms.Timer).Dispose();
                // The task is started before ShowDialog because ShowDialog blocks until the window
                // closes, which ProjectSyncResultEvent does when the result arrives.
                new Task(Synchronous).Start();
                    baseForm.ShowDialog();
            }

        }

        #region -- 同步 --
        /// <summary>
        /// 同步方法
        /// </summary>
        void Synchronous()
        {
            // Both handlers are attached before ProjectSynchronous runs; ProjectSyncResultEvent
            // detaches them again.
            VeldeVo.Common.CloudLink.Logic.CloudOperateClass.CurrentClass().SynchronousHandle += UpdateProgressBar;
            try
            {
                CloudOperateClass.CurrentClass().CloudResultHandle += ProjectSyncResultEvent;
                VeldeVo.Common.CloudLink.Logic.CloudOperateClass.CurrentClass().ProjectSynchronous(true);
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(CloudSyncLogic), "上传发生错误！" + ex.Message);
                // Synchronous runs on a background task, so the message box and the window must be
                // reached through the window's dispatcher.
                baseForm.Dispatcher.Invoke((Action)(() =>
                {
                    // The main window is minimized while the message box is up and restored after
                    // it is dismissed.
                    Logic.Common.MinimizeWindow();
                    new PMMessageBox("上传发生错误，请稍后重试！"+ ex.Message).ShowDialog();
                    Logic.Common.MaximizeWindow();
                    baseForm.Close();
                    // On an exception the parent gets the same OpenProject then FinishSync pair as
                    // on a normal result.
                    if (ParentWindow != null && IsAddEvent)
                        ParentWindow.InvokeUploadPage(SyncCommond.OpenProject, data);
                    if (ParentWindow != null && IsAddEvent)
                        ParentWindow.InvokeUploadPage(SyncCommond.FinishSync, data);
                }));
            }
        }
        /// <summary>
        /// 更新进度条
        /// </summary>
        /// <param name="current">当前执行数</param>
        /// <param name="total">总数</param>
        void UpdateProgressBar(long current, long total, string ExpectedFinishTime, string SpeedToShow)
        {
            // Invoke is synchronous, so the caller waits until the controls have been updated.
            baseForm.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, (System.Threading.ThreadStart)delegate {
                // Progress with a total of 0 is ignored, which avoids a division by zero.
                if (total != 0)
                {
                    // Example: current 512 of total 1024 gives 50, shown as "50%"; 1100 of 1000
                    // gives 110, which is capped at 100.
                    double percent = (double)current / total * 100;
                    percent = percent > 100 ? 100 : percent;
                    baseForm.lblProgressBar.Content = percent.ToString("F00") + "%";
                    baseForm.lblTime.Content = ExpectedFinishTime;
                    baseForm.lblSpeed.Content = SpeedToShow;
                    // The bar's maximum is set to the raw total, so Value takes current without
                    // scaling.
                    baseForm.progressBar.Maximum = total;
                    baseForm.progressBar.Value = current;
                }
            });
        }

        /// <summary>
        /// 云传输返回事件
        /// </summary>
        /// <param name="result">执行结果</param>
        /// <param name="SyncFailedList">失败文件列表</param>
        public void ProjectSyncResultEvent(int result, List<VeldeVo.CloudClient.Model.SyncFileOperateResultModel> SyncFailedList)
        {
            try
            {
                //这里是多线程中执行的，但调用该方法时所在的线程可能不是ui线程,所以需要在操作控件时，用主线程窗体的Dispatcher来执行，否则会报错：control accessed from a thread other than the thread it was created on
                baseForm.Dispatcher.Invoke((Action)(() =>
                {

                    try
                    {
                        VeldeVo.Common.CloudLink.Logic.CloudOperateClass.IsFinished = true;
                        // Closing the window ends the ShowDialog call in timer_Tick when the
                        // parent path is used.
                        baseForm.Close();
                        // Detaching both handlers here keeps this instance from getting events
                        // from a later sync.
                        VeldeVo.Common.CloudLink.Logic.CloudOperateClass.CurrentClass().
                            SynchronousHandle -= UpdateProgressBar;
                   VeldeVo.Common.CloudLink.Logic.CloudOperateClass.CurrentClass().
                            CloudResultHandle -= ProjectSyncResultEvent;
                        if (result != 0)
                        {
                            // -10000000 is handled as a cancel: a message is shown, data is
                            // rebuilt without the report list or failures, and CancleSync is sent.
                            if (result == -10000000)
                            {
                                try
                                {
                                    new PMMessageBox("上传被取消！").ShowDialog();
                                    data = new SyncData(projectPath, pBimPath, imgPath, null, null);
                                    if (ParentWindow != null && IsAddEvent)
                                        ParentWindow.InvokeUploadPage(SyncCommond.CancleSync, data);
                                    // Returning leaves the dispatched block, so a cancel never
                                    // sends the OpenProject and FinishSync commands below.
                                    return;
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                string resultDes = VeldeVo.CloudCommon.CloudCommonFun.OperateResultDescription(result);
                                // When a failed-file list comes back, data carries it and the list
                                // window is shown instead of an error message.
                                if (SyncFailedList != null)
                                {
                                    //同步失败文件列表
                                    data = new SyncData(projectPath, pBimPath, imgPath, VeldeVo.Common.CloudLink.Controls.UploadProjectWindow.ExportReportList, SyncFailedList);
                                    SyncFailedFilesForm signForm = new SyncFailedFilesForm(SyncFailedList);
                                    signForm.ShowDialog();
                                }
                                else
                                {
                                    // Code 45 shows only its description; any other code shows the
                                    // code followed by its description in brackets.
                                    if (result == 45)
                                    {
                                        Logic.Common.MinimizeWindow();
                                        new PMMessageBox(resultDes).ShowDialog();
                                        Logic.Common.MaximizeWindow();
                                    }
                                    else
                                    {
                                        Logic.Common.MinimizeWindow();
                                        new PMMessageBox("上传错误！错误码：" + result + "（" + resultDes + "）").ShowDialog();
                                        Logic.Common.MaximizeWindow();
                                    }
                                }

                            }

                        }
                        else
                        {
                            // The success message is skipped when the user ticket has
                            // IsOpenProjectShare set.
                            if (!VeldeVo.Common.CloudLink.Data.UserTicket.Current.IsOpenProjectShare)
                            new PMMessageBox("上传成功").ShowDialog();
                        }
                    }
                    catch
                    {
                    }
                    // Reached on success, on every failure except cancel, and after any exception
                    // the inner catch swallowed.
                    if (ParentWindow != null && IsAddEvent)
                        ParentWindow.InvokeUploadPage(SyncCommond.OpenProject, data);
                    if (ParentWindow != null && IsAddEvent)
                        ParentWindow.InvokeUploadPage(SyncCommond.FinishSync, data);
                }));
            }

            catch (Exception ex)
            {
                // Catches only what escapes the dispatched block, such as an exception from the
                // parent commands, and logs it.
                Log.PmLog.Instance.Error(typeof(CloudSyncLogic), "Faild in VeldeVo.Common.CloudLink.CloudAsync.CloudAsyncWindow.ProjectSyncResultEvent Method" + ex.Message);

            }
        }
        #endregion


    }
}
