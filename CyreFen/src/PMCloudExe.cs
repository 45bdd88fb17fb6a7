/*
 * Runs as a Revit external command that opens a cloud-collaboration window and routes that
 * window's upload, download and model-reuse events back into Revit through external events.
 * Execute records usage and stops early when the document has never been saved. Otherwise it
 * writes a preview image next to the model once, closes the forms that were registered earlier,
 * and shows the login dialog if needed before the main window. Each window event stores its
 * arguments in the matching handler with Ini and then calls Raise, and Revit later runs that
 * handler's Execute in API context. For the default upload command, the handler saves the model,
 * rebuilds a temp folder, copies model files on worker threads while reports are generated on the
 * Revit thread, and waits for both copies before it marks the command finished.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AdWindows = Autodesk.Windows;
using VeldeVo.Common.CloudLink;
using VeldeVo.Common.CloudLink.CloudSync;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Common.CloudLink.Models;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.Controls;
using VeldeVo.Common.Controls.Forms;
using VeldeVo.Common.Controls.ProgressBar;
using VeldeVo.Common.Controls.RevitMethod;
using VeldeVo.Common.RevitClass.Utils;
using VeldeVo.MainModel.FamilyManager.CommandExe;
using VeldeVo.MainModel.FamilyManager.Utils;
using VeldeVo.MainModel.MainUI;
using VeldeVo.MepProject.HeightAnalysis;
using VeldeVo.MepProject.InterferenceCheck;
using VeldeVo.MepProject.MepWork;
using Forms = System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

namespace CyreFen
{
    /// <summary>
    /// Manual mode is needed because ExportImage opens its own TransactionGroup and Transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class PMCloudExe : IExternalCommand
    {
        /// <summary>
        /// Set by Execute and read later by ShowMainWindow and ExportImage, so Execute must assign
        /// these fields before it calls either method.
        /// </summary>
        UIApplication app;
        /// <summary>
        /// projectPath is the model's folder and the source of every uploaded file; temp is the
        /// Cache\TEMP staging folder; savePath is passed to MainWindow for both of its first two
        /// arguments.
        /// </summary>
        string projectPath, temp, rvtPath, savePath;
        Autodesk.Revit.UI.ExternalCommandData commandData;
        #region 外部事件声明
        /// <summary>
        /// Each ExternalEvent is paired with the handler on the next line. Raise takes no
        /// arguments, so the handler's Ini must store the request before Raise is called.
        /// </summary>
        Autodesk.Revit.UI.ExternalEvent uploadExEvent;
        UploadExternalEvent upload;
        Autodesk.Revit.UI.ExternalEvent modelReUseExEvent;
        ModelReUseExternalEvent modelReUse;
        Autodesk.Revit.UI.ExternalEvent openExEvent;
        OpenExternalEvent open;
        #endregion

        /// <summary>
        /// Window.Show returns at once, so the three handlers and events below exist before Execute
        /// returns, and the window's callbacks rely on them.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            try
            {
                // The usage count is recorded first, so it also counts runs that stop at the
                // unsaved-document check.
                VeldeVo.MainModel.MainUI.CommandExe.PmAuthorization.Instance().StatisticsCommand("G228");
                this.commandData = commandData;
                app = commandData.Application;
                // PathName is empty for a document that has never been saved, and that case is
                // tested below.
                rvtPath = app.ActiveUIDocument.Document.PathName;
                var parentPath = ApplicationPath.GetParentPathOfCurrent;
                temp = parentPath + @"\Cache\TEMP";
                // An unsaved model has no folder to stage from, so the command shows a message and
                // still reports Succeeded.
                if (string.IsNullOrEmpty(rvtPath))
                {
                    VeldeVo.Common.Controls.PMMessageBox.ShowInfomation(new RvtHandle(), "未保存工程！");
                    return Autodesk.Revit.UI.Result.Succeeded;
                }
                // Example: a model at C:\P\a.rvt gives projectPath C:\P, and all later file names
                // are joined to it with a backslash.
                projectPath = new FileInfo(rvtPath).DirectoryName;
                // The preview is written only when SubProjectImage.png is not already in the model
                // folder, so it runs at most once per folder until that file is removed.
                ExportImage();
                // Windows registered by an earlier run, including an earlier MainWindow, are
                // closed before the new one is created.
                FormManager.GetInstance().CloseAllForm();
                savePath = ApplicationPath.GetParentPathOfCurrent + @"\工程库\Revit2016";
                // The login helper is owned by Revit's main application window.
                LoginUtil instance = LoginUtil.GetInstance(AdWindows.ComponentManager.ApplicationWindow, "协 同 云", true);
                // The main window is created only when a user is logged in, but the external
                // events below are still created when login is cancelled.
                ShowLogWindow(instance);
                // The upload handler captures projectPath, temp and rvtPath as they are now, so a
                // later run builds a fresh handler with its own paths.
                upload = new UploadExternalEvent(projectPath, temp, rvtPath, commandData);
                uploadExEvent = Autodesk.Revit.UI.ExternalEvent.Create(upload);
                modelReUse = new ModelReUseExternalEvent(commandData);
                modelReUseExEvent = Autodesk.Revit.UI.ExternalEvent.Create(modelReUse);
                open = new OpenExternalEvent();
                openExEvent = Autodesk.Revit.UI.ExternalEvent.Create(open);


                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch
            {
                // Any exception from the steps above, including from the login or window setup,
                // ends the command as Failed and leaves message unset.
                return Autodesk.Revit.UI.Result.Failed;
            }
        }

        /// <summary>
        /// The login dialog is modal. The main window opens either when the user was already logged
        /// in or when the dialog ends with a logged-in user, and not otherwise.
        /// </summary>
        private void ShowLogWindow(LoginUtil loginInstance)
        {
            if (!UserTicket.Current.IsLogined)
            {
                loginInstance.ShowDialog();
                if (UserTicket.Current.IsLogined)
                {
                    ShowMainWindow();
                }
            }
            else
            {
                ShowMainWindow();
            }
        }

        /// <summary>
        /// The third argument is temp plus the document title, which is the same path the upload
        /// worker copies the model to.
        /// </summary>
        private MainWindow ShowMainWindow()
        {
            MainWindow mw = new MainWindow(savePath, savePath, temp + @"\" + app.ActiveUIDocument.Document.Title, new List<string>(), AdWindows.ComponentManager.ApplicationWindow, Path.GetDirectoryName(rvtPath));
            // Setting the WPF owner to Revit's window handle keeps the modeless window above Revit
            // and ties it to that window.
            new WindowInteropHelper(mw)
            {
                Owner = AdWindows.ComponentManager.ApplicationWindow
            };
            mw.OnDownloadCommand += new MainWindow.OnDownloadPageHandle(this.Main_OnDownloadCommand);
            mw.OnModelReUseCommand += new MainWindow.OnModelReUsePageHandle(this.Main_OnModelReUseCommand);
            mw.OnUploadCommand += new MainWindow.OnUploadPageHandle(this.main_OnUploadCommand);
            // Registering the window lets CloseAllForm in a later run close it.
            FormManager.GetInstance().RegisterWindow(mw);
            // Logout runs the logout command with no command data or element set.
            mw.OnLogout += delegate ()
            {
                string message2 = "";
                LogoutExe.Execute(null, ref message2, null);
            };
            // Show is modeless. Later button actions come back as the events wired above.
            mw.Show();
            return mw;
        }

        /// <summary>
        /// Only the Default, UploadAuthority and upload commands are forwarded, and other commands
        /// are dropped. A second call before Revit runs the handler overwrites the stored cmd and
        /// data.
        /// </summary>
        private void main_OnUploadCommand(SyncCommond cmd, SyncData data)
        {
            if (cmd == SyncCommond.Default || cmd == SyncCommond.UploadAuthority || cmd == SyncCommond.upload)
            {
                upload.Ini(cmd, data);
                uploadExEvent.Raise();
            }
        }
        /// <summary>
        /// Example: a model at C:\P\a.rvt produces C:\P\SubProjectImage.png. The upload's second
        /// copy thread later stages that file into temp when it exists.
        /// </summary>
        private void ExportImage()
        {
            var imagePath = Path.GetDirectoryName(rvtPath) + $@"\SubProjectImage.png";
            if (!File.Exists(imagePath))
            {
                // The group merges the temporary view and its removal into one undo entry, and it
                // rolls back if any step throws.
                using (TransactionGroup tg = new TransactionGroup(app.ActiveUIDocument.Document, "PM_云上传"))
                {
                    try
                    {
                        tg.Start();
                        // The user's background colour is saved and set to white for the export,
                        // then restored inside trans0.
                        var backgroundColor = app.Application.BackgroundColor;
                        app.Application.BackgroundColor = new Autodesk.Revit.DB.Color(255, 255, 255);
                        var previousView = app.ActiveUIDocument.ActiveView;
                        // The temporary 3D view uses shaded display and gets a fixed name.
                        var view = new SetAlphaAndSectionBox(app).CreateDefault3DView("PM_云同步_临时视图", DisplayStyle.Shading);
                        app.ActiveUIDocument.ActiveView = view;
                        // The eye is at the origin. Both vectors are unit length, and their dot
                        // product is 0.2357 + 0.2357 − 0.4714 = 0, so the up and forward
                        // directions are perpendicular as ViewOrientation3D requires.
                        view.SetOrientation(new ViewOrientation3D(new XYZ(0, 0, 0),
                            new XYZ(-0.40824829, 0.40824829, 0.816496581), new XYZ(-0.577350269, 0.577350269, -0.577350269)));
                        // ZoomToFit needs the UIView of the newly activated view. If no open
                        // UIView matches, indexing [0] throws and the group is rolled back.
                        app.ActiveUIDocument.GetOpenUIViews().ToList().Where(p => p.ViewId == view.Id).ToList()[0].ZoomToFit();
                        // Hides CAD content in the temporary view so it does not appear in the
                        // preview.
                        new SetAlphaAndSectionBox(app).HideCADFile(view);
                        // The export covers the visible region of the current view at 600 DPI and
                        // 2048 pixels, writing a PNG to imagePath.
                        var iop = new ImageExportOptions()
                        {
                            ExportRange = ExportRange.VisibleRegionOfCurrentView,
                            ImageResolution = ImageResolution.DPI_600,
                            PixelSize = 2048,
                            FilePath = imagePath,
                            ShadowViewsFileType = ImageFileType.PNG
                        };
                        app.ActiveUIDocument.Document.ExportImage(iop);
                        // The previous view is made active again first, because Revit cannot
                        // delete the active view.
                        app.ActiveUIDocument.ActiveView = previousView;

                        // The temporary view is deleted and the colour restored in their own
                        // transaction inside the group. Assimilate then folds everything into one
                        // undo step.
                        using (Transaction trans0 = new Transaction(app.ActiveUIDocument.Document, "PM_设回源设置"))
                        {
                            trans0.Start();
                            app.ActiveUIDocument.Document.Delete(view.Id);
                            app.Application.BackgroundColor = backgroundColor;
                            trans0.Commit();
                            trans0.Dispose();
                        }
                        tg.Assimilate();
                        tg.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the steps above rolls back the group's transactions, and
                        // the exception is otherwise discarded.
                        tg.RollBack();
                    }
                }
            }
        }
        #region 上传
        /// <summary>
        /// Runs upload requests in Revit API context. The window thread writes cmd and data through
        /// Ini, and Revit reads them when it calls Execute.
        /// </summary>
        class UploadExternalEvent : IExternalEventHandler
        {
            /// <summary>
            /// These hold the most recent Ini call. They stay at their defaults until the first
            /// Ini.
            /// </summary>
            private SyncCommond cmd;
            private SyncData data;
            string projectPath, temp;
            Autodesk.Revit.UI.ExternalCommandData commandData;
            string rvtPath;
            /// <summary>
            /// The paths are the ones Execute computed when this handler was built.
            /// </summary>
            public UploadExternalEvent(string projectPath, string temp, string rvtPath, Autodesk.Revit.UI.ExternalCommandData commandData)
            {
                this.projectPath = projectPath; this.temp = temp; this.commandData = commandData; this.rvtPath = rvtPath;
            }
            public void Ini(SyncCommond cmd, SyncData data)
            {
                this.cmd = cmd; this.data = data;
            }
            /// <summary>
            /// Only Default and UploadAuthority do any work; upload and every other value do
            /// nothing. The outer catch discards any exception that escapes a case, such as from
            /// Save.
            /// </summary>
            public void Execute(Autodesk.Revit.UI.UIApplication app)
            {
                try
                {
                    switch (this.cmd)
                    {
                        // The document is saved first so that the copied .rvt matches the model as
                        // it is now.
                        case SyncCommond.Default:
                            //上传
                            //目前只做上传工程处理
                            app.ActiveUIDocument.Document.Save();
                            //1清空目录
                            try
                            {
                                // Clears the staging folder left by an earlier upload. Errors are
                                // ignored, so a locked file can leave old contents in place.
                                if (Directory.Exists(temp))
                                {
                                    Directory.Delete(temp, true);
                                }
                                if (!Directory.Exists(temp))
                                {
                                    Directory.CreateDirectory(temp);
                                }
                            }
                            catch
                            {

                            }
                            //2开启子线程
                            ManualResetEvent mre = new ManualResetEvent(false);
                            // mre1 is signalled by the second copy thread below, and mre by the
                            // first.
                            ManualResetEvent mre1 = new ManualResetEvent(false);
                            // Written only by the worker and read after mre.WaitOne. The wait
                            // orders that read after the worker's write.
                            bool copyFailed = false;
                            // The worker must not call the Revit API, so the document's title and
                            // path are read here, on the Revit thread, before it starts.
                            string title = app.ActiveUIDocument.Document.Title, pathName = app.ActiveUIDocument.Document.PathName;
                            // This worker copies the model files while the reports below are
                            // generated on the Revit thread; it signals mre when it finishes, also
                            // when a copy fails, which it notes in copyFailed.
                            Thread t = new Thread((p) =>
                            {
                                try
                                {
                                    // Copies the saved model into temp under the document title,
                                    // which is the path ShowMainWindow passed to the window.
                                    File.Copy(rvtPath, temp + @"\" + title);
                                    // Collects every other .rvt in the model's folder so linked or
                                    // sibling models go up too.
                                    var files = Directory.GetFiles(projectPath, "*.rvt").ToList();
                                    // Removes the active model, already copied above, by exact
                                    // path match.
                                    files.Remove(pathName);
                                    // Iterates backwards so that removing an item does not shift
                                    // items still to be visited.
                                    for (int j = files.Count - 1; j > -1; j--)
                                    {
                                        FileInfo fi = new FileInfo(files[j]);
                                        // Strips the extension, for example "model.0001.rvt"
                                        // becomes "model.0001".
                                        var bkName = fi.Name.Replace(fi.Extension, "");
                                        int testNum;
                                        // A dot at position 0 or no dot at all means there is no
                                        // numbered suffix to test.
                                        var dotLastInd = bkName.LastIndexOf('.');
                                        if (dotLastInd > 0)
                                        {
                                            var suffix = bkName.Substring(dotLastInd, bkName.Length - dotLastInd).Replace(".", "");
                                            // Drops numbered backups. "model.0001" has suffix
                                            // "0001", which is numeric with length 4, so it is
                                            // removed. "model.12" (length 2) and "plan.v2" (not
                                            // numeric) are kept.
                                            if (int.TryParse(suffix, out testNum) && suffix.Length > 2)
                                            {
                                                files.Remove(files[j]);
                                            }
                                        }
                                    }
                                    // temp was just cleared, so copies without overwrite normally
                                    // succeed. The first failure stops the remaining copies and
                                    // sets copyFailed.
                                    if (files.Count > 0)
                                    {
                                        foreach (var file in files)
                                        {
                                            File.Copy(file, temp + @"\" + new FileInfo(file).Name);
                                        }
                                    }
                                }
                                catch
                                {
                                    // The user is asked about this after mre.WaitOne, back on the
                                    // Revit thread.
                                    copyFailed = true;
                                }
                                finally
                                {
                                    (p as ManualResetEvent).Set();
                                }
                            })
                            {
                                // Background threads do not keep the process alive.
                                IsBackground = true
                            };
                            // mre is passed as the thread argument p and set in finally, so the
                            // wait below also ends when a copy fails.
                            t.Start(mre);
                            //3准备报表
                            var reports = CloudOperateClass.CurrentClass().SubProjectConfig.Reports;
                            // Returns without waiting for the copy thread, which keeps running in
                            // the background, and IsFinishCommand is not set.
                            if (reports == null || reports.Count == 0) { PMMessageBox.ShowInfomation("配置异常"); return; }
                            // Seeds project.pmdb from the application's SysData default when the
                            // model folder lacks one. A failed copy is ignored.
                            if (!File.Exists(projectPath + @"\project.pmdb"))
                            {
                                var defaultProjectDb = ApplicationPath.GetParentPathOfCurrent + @"\SysData\project.pmdb";
                                try
                                {
                                    File.Copy(defaultProjectDb, projectPath + @"\project.pmdb");
                                }
                                catch
                                {

                                }
                            }
                            // Each report block runs only when its name is in
                            // data.ExportReportList. Each block deletes the old output first, so a
                            // run that produces nothing makes the later File.Copy throw instead of
                            // staging the previous file.
                            if (data.ExportReportList.Where(p => p == "土建报表").Count() > 0)
                            {
                                int reportIndex = reports.FindIndex(p => p.Name == "土建报表");
                                // The staged name comes from the config entry with the same Name.
                                // For example, with no such entry the file goes to
                                // temp\report_tj.pmdb.
                                string reportFileName = reportIndex == -1 ? @"\report_tj.pmdb" : @"\" + reports[reportIndex].FileName;
                                ProgressBarUtils.Instance.SetProgressPos("正在导出土建报表，请稍后...", false);
                                if (File.Exists(projectPath + @"\report_tj_cloud.pmdb"))
                                {
                                    try
                                    {
                                        File.Delete(projectPath + @"\report_tj_cloud.pmdb");
                                    }
                                    catch
                                    {

                                    }
                                }
                                try
                                {
                                    var reportDllName = @"\VeldeVo.CivilProject.SlCalc20_x64.dll";
                                    // Loaded by reflection from the application folder, and the
                                    // static ExportTjCloud is invoked with the project database
                                    // path. Any failure here is swallowed with no prompt to the
                                    // user.
                                    var reportAssembly = Assembly.LoadFrom(ApplicationPath.CurrentPath + reportDllName);
                                    Type reportOprType = reportAssembly.GetType("VeldeVo.PMCivilProject.SlCalc.CBimTjReportOpr");
                                    var method = reportOprType.GetMethod("ExportTjCloud");
                                    method.Invoke(null, new object[] { ConfigPathManager.GetCurProjectDB(app.ActiveUIDocument.Document) });
                                    File.Copy(projectPath + @"\report_tj_cloud.pmdb", temp + reportFileName);
                                }
                                catch { }
                                ProgressBarUtils.Instance.CloseProgressInfo();
                            }
                            if (data.ExportReportList.Where(p => p == "安装报表").Count() > 0)
                            {
                                int reportIndex = reports.FindIndex(p => p.Name == "安装报表");
                                // With no config entry, the default is temp\report_cloud.pmdb.
                                string reportFileName = reportIndex == -1 ? @"\report_cloud.pmdb" : @"\" + reports[reportIndex].FileName;
                                ProgressBarUtils.Instance.SetProgressPos("正在导出安装报表，请稍后...", false);
                                if (File.Exists(projectPath + @"\report_cloud.pmdb"))
                                {
                                    try
                                    {
                                        File.Delete(projectPath + @"\report_cloud.pmdb");
                                    }
                                    catch
                                    {

                                    }
                                }
                                try
                                {
                                    // GenerateAllReport is expected to write report_cloud.pmdb
                                    // into the model folder, which is then staged into temp.
                                    ReportSet.GenerateAllReport(app);
                                    File.Copy(projectPath + @"\report_cloud.pmdb", temp + reportFileName);
                                }
                                catch
                                {
                                    ProgressBarUtils.Instance.CloseProgressInfo();
                                    // Cancel ends the upload here. The copy threads keep running
                                    // and IsFinishCommand stays unset. Any other answer continues
                                    // with the next block.
                                    if (VeldeVo.Common.Controls.PMMessageBox.ShowQuestion(new RvtHandle(), "导出安装报表出错，是否继续上传？") == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                                finally
                                {
                                    ProgressBarUtils.Instance.CloseProgressInfo();
                                }
                            }
                            // The P-BIM export writes SubProjectModelData.pbim into the model
                            // folder. It is not staged here; t_copypfiles and the check after the
                            // waits copy it to temp.
                            if (data.ExportReportList.Where(p => p == "P-BIM模型").Count() > 0)
                            {
                                // This deletes the path held by data.PBimPath, which
                                // may differ from the .pbim path the export below writes to.
                                if (File.Exists(data.PBimPath))
                                {
                                    try
                                    {
                                        File.Delete(data.PBimPath);
                                    }
                                    catch
                                    {

                                    }
                                }
                                try
                                {
                                    // Export takes the command data captured when the handler was
                                    // built, not the app passed to Execute.
                                    ExportInterface ei = new ExportInterface(commandData, new pBimFile(projectPath + @"\SubProjectModelData.pbim"));
                                    ei.DoExport();
                                }
                                catch
                                {
                                    if (VeldeVo.Common.Controls.PMMessageBox.ShowQuestion(new RvtHandle(), "导出模型出错，是否继续上传？") == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                                finally
                                {
                                    ProgressBarUtils.Instance.CloseProgressInfo();
                                }
                            }
                            // The clash check writes pzjc_result_hibim.xml into the model folder,
                            // and that file is staged under the configured name.
                            if (data.ExportReportList.Where(p => p == "碰撞检查").Count() > 0)
                            {
                                int reportIndex = reports.FindIndex(p => p.Name == "碰撞检查");
                                string reportFileName = reportIndex == -1 ? @"\pzjc_result_hibim.xml" : @"\" + reports[reportIndex].FileName;
                                if (File.Exists(projectPath + @"\pzjc_result_hibim.xml"))
                                {
                                    try
                                    {
                                        File.Delete(projectPath + @"\pzjc_result_hibim.xml");
                                    }
                                    catch
                                    {

                                    }
                                }
                                try
                                {
                                    InterferenceCheckInterface iinf = new InterferenceCheckInterface();
                                    iinf.GetProjectResult(commandData);
                                    File.Copy(projectPath + @"\pzjc_result_hibim.xml", temp + reportFileName);
                                }
                                catch
                                {
                                    if (VeldeVo.Common.Controls.PMMessageBox.ShowQuestion(new RvtHandle(), "碰撞检查出错，是否继续上传？") == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                                finally
                                {
                                    ProgressBarUtils.Instance.CloseProgressInfo();
                                }
                            }
                            // OutReport with a null second argument writes HeightReport_hibim.ini
                            // into the model folder, which is then staged.
                            if (data.ExportReportList.Where(p => p == "净高分析").Count() > 0)
                            {
                                int reportIndex = reports.FindIndex(p => p.Name == "净高分析");
                                string reportFileName = reportIndex == -1 ? @"\HeightReport_hibim.ini" : @"\" + reports[reportIndex].FileName;
                                if (File.Exists(projectPath + @"\HeightReport_hibim.ini"))
                                {
                                    try
                                    {
                                        File.Delete(projectPath + @"\HeightReport_hibim.ini");
                                    }
                                    catch
                                    {

                                    }
                                }
                                try
                                {
                                    OutReportMethod orm = new OutReportMethod();
                                    orm.OutReport(app.ActiveUIDocument, null);
                                    File.Copy(projectPath + @"\HeightReport_hibim.ini", temp + reportFileName);
                                }
                                catch
                                {
                                    if (VeldeVo.Common.Controls.PMMessageBox.ShowQuestion(new RvtHandle(), "净高分析出错，是否继续上传？") == System.Windows.Forms.DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                                finally
                                {
                                    ProgressBarUtils.Instance.CloseProgressInfo();
                                }
                            }
                            // Copies auxiliary project files into temp. Each file has its own try,
                            // so one failure does not skip the rest, and a file already in temp is
                            // left alone.
                            try
                            {
                                Thread t_copypfiles = new Thread((p) =>
                                {
                                    try
                                    {
                                        if (File.Exists(projectPath + @"\SubProjectModelData.pbim") && !File.Exists(temp + @"\SubProjectModelData.pbim"))
                                        {
                                            File.Copy(projectPath + @"\SubProjectModelData.pbim", temp + @"\SubProjectModelData.pbim");
                                        }
                                    }
                                    catch { }
                                    try
                                    {
                                        if (File.Exists(projectPath + @"\Synchronous.xml") && !File.Exists(temp + @"\Synchronous.xml"))
                                        {
                                            File.Copy(projectPath + @"\Synchronous.xml", temp + @"\Synchronous.xml");
                                        }
                                    }
                                    catch { }
                                    try
                                    {
                                        if (File.Exists(projectPath + @"\project.pmdb") && !File.Exists(temp + @"\project.pmdb"))
                                        {
                                            File.Copy(projectPath + @"\project.pmdb", temp + @"\project.pmdb");
                                        }
                                    }
                                    catch { }
                                    try
                                    {
                                        if (File.Exists(projectPath + @"\FaceRecorder.ini") && !File.Exists(temp + @"\FaceRecorder.ini"))
                                        {
                                            File.Copy(projectPath + @"\FaceRecorder.ini", temp + @"\FaceRecorder.ini");
                                        }
                                    }
                                    catch { }
                                    try
                                    {
                                        if (File.Exists(projectPath + @"\TransCheckColorData.xml") && !File.Exists(temp + @"\TransCheckColorData.xml"))
                                        {
                                            File.Copy(projectPath + @"\TransCheckColorData.xml", temp + @"\TransCheckColorData.xml");
                                        }
                                    }
                                    catch { }
                                    try
                                    {
                                        if (File.Exists(projectPath + @"\SubProjectImage.png") && !File.Exists(temp + @"\SubProjectImage.png"))
                                        {
                                            File.Copy(projectPath + @"\SubProjectImage.png", temp + @"\SubProjectImage.png");
                                        }
                                    }
                                    catch { }
                                    (p as ManualResetEvent).Set();
                                })
                                {
                                    IsBackground = true
                                };
                                // mre1 is passed as p and set at the end of the worker.
                                t_copypfiles.Start(mre1);
                            }
                            catch { }
                            // Both copy threads must finish before the folder is treated as
                            // complete.
                            mre1.WaitOne();
                            // Waits for the model copy. A Cancel at any report prompt above
                            // returns before reaching these waits.
                            mre.WaitOne();
                            // The user is asked only when the first worker caught an exception.
                            // Cancel ends without marking the command finished.
                            if (copyFailed && VeldeVo.Common.Controls.PMMessageBox.ShowQuestion(new RvtHandle(), "复制工程文件出错，是否继续上传？") == System.Windows.Forms.DialogResult.Cancel)
                            {
                                return;
                            }
                            // Retries the .pbim staging on the Revit thread. An exception here
                            // reaches the outer catch and ends Execute.
                            if (File.Exists(projectPath + @"\SubProjectModelData.pbim") && !File.Exists(temp + @"\SubProjectModelData.pbim"))
                            {
                                File.Copy(projectPath + @"\SubProjectModelData.pbim", temp + @"\SubProjectModelData.pbim");
                            }

                            // This static flag is set only when the Default path reaches its end.
                            MainWindow.IsFinishCommand = true;
                            break;
                        // Replaces the project's Synchronous.xml with the one in temp, then
                        // deletes temp. If temp has no Synchronous.xml, the project copy is still
                        // deleted and not replaced.
                        case SyncCommond.UploadAuthority:
                            try
                            {
                                try
                                {
                                    if (File.Exists(projectPath + @"\Synchronous.xml"))
                                    {
                                        File.Delete(projectPath + @"\Synchronous.xml");
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {
                                    if (File.Exists(temp + @"\Synchronous.xml"))
                                    {
                                        File.Copy(temp + @"\Synchronous.xml", projectPath + @"\Synchronous.xml", true);
                                    }
                                }
                                catch { }
                                try
                                {
                                    // This second attempt runs only when the file is still missing
                                    // after the first copy.
                                    if (!File.Exists(projectPath + @"\Synchronous.xml"))
                                    {
                                        File.Copy(temp + @"\Synchronous.xml", projectPath + @"\Synchronous.xml", true);
                                    }
                                }
                                catch { }
                                // Removing the staging folder ends this upload. A failure here is
                                // swallowed by the surrounding catch.
                                Directory.Delete(temp, true);
                            }
                            catch
                            {

                            }
                            break;
                        case SyncCommond.upload:
                            break;
                        default:
                            break;
                    }
                }
                catch
                {

                }
            }

            /// <summary>
            /// All three handlers report the same name to Revit.
            /// </summary>
            public String GetName()
            {
                return "协同云";
            }
        }
        #endregion
        #region 文件接力
        /// <summary>
        /// The extension comparison is case-sensitive, so a path ending in ".RVT" is not opened.
        /// </summary>
        private void Main_OnDownloadCommand(OpenCloudProjectEventArgs data)
        {
            try
            {
                // Only .rvt files are opened. Any other download, or a command other than Open, is
                // ignored. The open runs in Revit's API context through the external event; the
                // path is stored before Raise.
                if (data.Command == UICommand.Open && Path.GetExtension(data.Path) == ".rvt")
                {
                    open.Ini(data.Path);
                    openExEvent.Raise();
                }
            }
            catch
            {
                PMMessageBox.ShowInfomation(new RvtHandle(), "打开工程失败！请手动打开！");
            }
        }
        /// <summary>
        /// Opens the stored path as the active document in API context. On failure it asks the user
        /// to open the file by hand.
        /// </summary>
        class OpenExternalEvent : IExternalEventHandler
        {
            private string path;
            public void Ini(string path)
            {
                this.path = path;
            }
            public void Execute(Autodesk.Revit.UI.UIApplication app)
            {
                try
                {
                    app.OpenAndActivateDocument(path);
                }
                catch
                {
                    PMMessageBox.ShowInfomation(new RvtHandle(), "打开工程失败！请手动打开！");
                }
            }
            public String GetName()
            {
                return "协同云";
            }
        }
        #endregion
        #region 文件接力
        /// <summary>
        /// Asks the user which import type to run and passes the stored path to the matching import
        /// routine. Closing the dialog without OK does nothing.
        /// </summary>
        class ModelReUseExternalEvent : IExternalEventHandler
        {
            private string path;
            Autodesk.Revit.UI.ExternalCommandData commandData;
            public ModelReUseExternalEvent(Autodesk.Revit.UI.ExternalCommandData commandData)
            {
                this.commandData = commandData;
            }
            public void Ini(string path)
            {
                this.path = path;
            }
            public void Execute(Autodesk.Revit.UI.UIApplication app)
            {
                // The dialog is modal and owned by Revit's window through RvtHandle.
                CyreFen.Forms.ImportModelSelectForm i = new Forms.ImportModelSelectForm();
                i.ShowDialog(new RvtHandle());
                if (i.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    switch (i.modelImportType)
                    {
                        case Forms.ModelImportType.土建:
                            new ImportInterface().TjImport(commandData, path);
                            break;
                        case Forms.ModelImportType.安装:
                            new ImportInterface().MepImport(commandData, path);
                            break;
                        default:
                            break;
                    }
                }
            }
            public String GetName()
            {
                return "协同云";
            }
        }
        #endregion

        /// <summary>
        /// Only the path is used; the window argument is ignored.
        /// </summary>
        private void Main_OnModelReUseCommand(string p, MainWindow w)
        {
            modelReUse.Ini(p);
            modelReUseExEvent.Raise();
        }
        /// <summary>
        /// Wraps Revit's main window handle as a WinForms owner for the message boxes and dialogs
        /// above.
        /// </summary>
        class RvtHandle : System.Windows.Forms.IWin32Window
        {
            public IntPtr Handle
            {
                get
                {
                    return AdWindows.ComponentManager.ApplicationWindow;
                }
            }
        }
    }
}
