/*
 * Lists reusable cloud projects in a tree, previews the selected entry, and downloads its model
 * file so the parent window can open it. The constructor checks login, resets a local cache
 * folder, and loads the project list on a background thread. It then builds a three-level tree
 * (project, software group, sub-project) through ConvertData on the UI thread. Selecting a node
 * fetches its revision remark and shows a cached or freshly downloaded preview image, and the
 * button downloads the model either into the cache or into a folder the user picks. Downloads run
 * in a modal CloudSyncWindow that reports through OnDownloadReult handlers, and every built path
 * is checked by IsInsideFolder.
 */
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.CloudAccess;
using VeldeVo.CloudCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FypFileVersionInfoDataModel = VeldeVo.CloudAccess.CloudFileModel;

namespace VeldeVo.Common.CloudLink
{
    /// <summary>
    /// ModelReUsePage.xaml 的交互逻辑
    /// </summary>
    public partial class ModelReUsePage : Page
    {
        /// <summary>
        /// The download dialog created most recently, by either the preview download or the model
        /// download. It is closed when the parent window closes.
        /// </summary>
        CloudSyncWindow progressbarForm;


        /// <summary>
        /// Cache root for previews and models, deleted and recreated each time the page is
        /// constructed.
        /// </summary>
        string filePath;

        /// <summary>
        /// Preview image path chosen by DownloadImg and read later by GetSourceImage, possibly
        /// after the download callback fires.
        /// </summary>
        string imgPath;

        /// <summary>
        /// Target of the model download, read by progressbarForm_OnDownloadReult once the download
        /// finishes.
        /// </summary>
        string pbimPath;

        /// <summary>
        /// The tree built by ConvertData, which is bound to tv_project and searched by
        /// GetResultModelInfo.
        /// </summary>
        ObservableCollection<ModelInfo> data;

        private List<BitmapImage> CurrentImage;

        MainWindow ParentWindow;

        /// <summary>
        /// Folder the folder dialog starts in when the user picks where to save.
        /// </summary>
        string m_pBimFileSavePath;

        /// <summary>
        /// Set on each button click and read by DownloadFile for the model data and the sub-project
        /// id.
        /// </summary>
        ModelInfo selectModel;
        /// <summary>
        /// Stays false until the background load returns a non-null list.
        /// </summary>
        public bool IsCloudProjectExist = false;

        public ModelReUsePage(string pBimFileSavePath, MainWindow parentWindow)
        {
            // Without a login the parent closes and the constructor returns before
            // InitializeComponent, so no page controls or fields are set up.
            if (!UserTicket.Current.IsLogined)
            {
                PMMessageBox MessageBoxWindow = new PMMessageBox("未登录云平台！请登录云平台后再试！");
                MessageBoxWindow.ShowDialog();
                parentWindow.Close();
                return;
            }
            ParentWindow = parentWindow;
            m_pBimFileSavePath = pBimFileSavePath;
            CurrentImage = new List<BitmapImage>();
            // For example, a CloudFileSavePath of "D:\Cloud" gives "D:\Cloud\模型复用".
            filePath = CloudOperateClass.CloudFileSavePath + "\\模型复用";
            InitializeComponent();

            // Files left from an earlier session are removed. A failed delete is ignored, and
            // CreateDirectory then just makes sure the folder exists.
            if (Directory.Exists(filePath))
            {
                try
                {
                    Directory.Delete(filePath, true);
                }
                catch (Exception ex) { }
            }
            Directory.CreateDirectory(filePath);
            List<ProjectResusedDataModel> sourceData = new List<ProjectResusedDataModel>();

            // The loading overlay stays visible until the dispatcher callback below collapses it.
            parentWindow.loading.Visibility = Visibility.Visible;
            // The service call runs off the UI thread. If it throws, sourceData keeps the empty
            // list from above, so the null branch is skipped and an empty tree is shown.
            Thread thread = new Thread(delegate(object w)
            {
                try
                {
                    sourceData = CloudOperateClass.CurrentClass().GetModelListInfo().Datas;
                    
                }
                catch (Exception)
                {

                }
                (w as MainWindow).Dispatcher.Invoke(
            new Action(
                delegate
                {
                    (w as MainWindow).loading.Visibility = Visibility.Collapsed;
                    // Null only when the service returns no Datas. The page then reports that
                    // nothing is reusable and closes the parent.
                    if (sourceData == null)
                    {
                        PMMessageBox MessageBoxWindow = new PMMessageBox("当前无可复用的项目！");
                        MessageBoxWindow.ShowDialog();
                        IsCloudProjectExist = false;
                        (w as MainWindow).Close();
                        return;
                    }
                    IsCloudProjectExist = true;
                    // A conversion error is logged and the tree is left without items.
                    try
                    {
                        data = ConvertData(sourceData);
                        tv_project.ItemsSource = data;
                    }
                    catch (Exception ex)
                    {
                        VeldeVo.Log.PmLog.Instance.Error(typeof(ModelReUsePage), "ModelReUse.ConvertData() Method" + ex.ToString());
                    }
                }));
            });
            // As a background thread it does not keep the process alive if the window closes
            // first.
            thread.IsBackground = true;
            // The parent window is passed in as the thread argument w, which the delegate casts
            // back to reach its Dispatcher.
            thread.Start(parentWindow);

            // When the parent closes, the checkbox state is saved for later sessions and any open
            // download dialog is closed.
            parentWindow.Closing += new CancelEventHandler(delegate(object s, CancelEventArgs e)
            {
                try
                {
                    IniFileHelp ini = new IniFileHelp(CloudOperateClass.CloudFileSavePath + "\\UIData.ini");
                    // A null IsChecked is stored as "True", which matches DownloadFile treating a
                    // null state as checked.
                    ini.WriteValue("ModelReUseWindowUIData", "IsChangeSavePath", cbChangeSavePath.IsChecked.HasValue ? cbChangeSavePath.IsChecked.ToString() : "True");
                }
                catch
                { }
                if (progressbarForm != null)
                    progressbarForm.Close();
                GC.Collect();
            });
        }


        /// <summary>
        /// 整理数据。
        /// </summary>
        /// <param name="source"></param>
        private ObservableCollection<ModelInfo> ConvertData(List<ProjectResusedDataModel> source)
        {
            ObservableCollection<ModelInfo> dataModels = new ObservableCollection<ModelInfo>();
            foreach (ProjectResusedDataModel fModel in source)
            {
                // Sub-projects of one project are grouped by SoftId. Distinct keeps the order in
                // which each SoftId first appears.
                Dictionary<int, List<SubProjectReusedModel>> subDictionary = new Dictionary<int, List<SubProjectReusedModel>>();
                //去文件夹
                List<int> files = fModel.DataModels.Select<SubProjectReusedModel, int>(p => p.SoftId).ToList().Distinct().ToList();
                foreach (int id in files)
                {
                    // For example, sub-projects A (SoftId 2), B (SoftId 5) and C (SoftId 2) give
                    // the groups 2 → [A, C] and 5 → [B].
                    List<SubProjectReusedModel> models = fModel.DataModels.Where(p => p.SoftId == id).ToList();
                    subDictionary.Add(id, models);
                }

                ObservableCollection<ModelInfo> children = new ObservableCollection<ModelInfo>();
                foreach (KeyValuePair<int, List<SubProjectReusedModel>> sub in subDictionary)
                {
                    //一阶 文件夹
                    ObservableCollection<ModelInfo> info = new ObservableCollection<ModelInfo>();
                    // The first entry with this SoftId supplies the group id and SoftName. It
                    // always exists, because the key was taken from the same DataModels.
                    SubProjectReusedModel softInfo = fModel.DataModels.Where(p => p.SoftId == sub.Key).ToList()[0];
                    foreach (SubProjectReusedModel subModel in sub.Value)
                    {
                        // Leaf nodes are the only ones given rootId, parrentId and modelData.
                        // Button_Click and DownloadImg require all of these, so only leaves can be
                        // previewed or downloaded.
                        ModelInfo modelInfo = new ModelInfo();
                        modelInfo.rootId = fModel.ProjectId.ToString();
                        modelInfo.parrentId = softInfo.SoftId.ToString();
                        modelInfo.Id = subModel.SubProjectId.ToString();
                        modelInfo.modelData = subModel;
                        modelInfo.Name = subModel.SubProjectName;
                        info.Add(modelInfo);
                    }
                    // A group node whose parrentId is the project id and whose Id is the SoftId.
                    // It has no rootId or modelData.
                    ModelInfo modelParrentInfo = new ModelInfo();
                    modelParrentInfo.parrentId = fModel.ProjectId.ToString();
                    modelParrentInfo.Children = info;
                    modelParrentInfo.IsExpanded = false;
                    modelParrentInfo.BackgroudColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#eff7fc"));
                    modelParrentInfo.Id = softInfo.SoftId.ToString();
                    modelParrentInfo.Name = softInfo.SoftName;
                    children.Add(modelParrentInfo);

                }
                // A top-level project node, expanded by default, holding the group nodes.
                ModelInfo model = new ModelInfo();
                model.Id = fModel.ProjectId.ToString();
                model.Name = fModel.ProjectName;
                model.IsExpanded = true;

                model.BackgroudColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c1d4e8"));
                model.Children = children;
                dataModels.Add(model);
            }

            #region 过滤屏蔽列表项
            try
            {
                List<string> NotSuportSoftList_URL = new List<string>();
                List<string> NotSupportSoftPath = new List<string>();
                // Filtering uses a comma-separated list read from the lock file, when that file
                // exists.
                if (File.Exists(CloudOperateClass.p_LockFilePath))
                {
                    IniFileHelp iniFileHelp = new IniFileHelp(CloudOperateClass.p_LockFilePath);
                    // A stored value of "true" is replaced with an empty value. This includes a
                    // missing key, because the default "true" is returned. The split that follows
                    // then yields no entries.
                    if (iniFileHelp.GetString("ComponentUrl", "NotSuportSoft", "true") == "true")
                        iniFileHelp.WriteValue("ComponentUrl", "NotSuportSoft", "");
                    NotSuportSoftList_URL = iniFileHelp.GetString("ComponentUrl", "NotSuportSoft", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }

                foreach (ModelInfo fileAttrModel in dataModels)
                {
                    // The loop walks backwards so that removing a child does not shift the indexes
                    // still to be visited.
                    for (int i = fileAttrModel.Children.Count - 1; i > -1; i--)
                    {
                        bool IsNotSuportSoft = false;
                        foreach (string url in NotSuportSoftList_URL)
                            if (fileAttrModel.Children[i].Name.Contains(url))
                            {
                                IsNotSuportSoft = true;
                                break;
                            }
                        if (IsNotSuportSoft)
                        {
                            fileAttrModel.Children.Remove(fileAttrModel.Children[i]);
                            continue;
                        }
                    }
                }
            }
            catch { }
            #endregion

            return dataModels;
        }

        #region button_click

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            selectModel = tv_project.SelectedItem as ModelInfo;

            if (selectModel == null)
            {
                PMMessageBox MessageBoxWindow1 = new PMMessageBox("请选择工程再试！");
                MessageBoxWindow1.ShowDialog();
                return;
            }
            // Project and group nodes lack some of these fields, so only sub-project leaves pass
            // this check.
            if (selectModel.rootId == null || selectModel.parrentId == null || selectModel.Id == null || selectModel.Name == null || selectModel.modelData == null)
            {
                PMMessageBox MessageBoxWindow1 = new PMMessageBox("请选择工程再试！");
                MessageBoxWindow1.ShowDialog();
                return;
            }
            // DownloadFile returns true only when the model file is already in the cache. When a
            // download starts, the callback opens the file instead.
            if (DownloadFile())
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    // The parent closes only when it accepts the downloaded file.
                    if (ParentWindow.InvokeModelReUsePage(pbimPath))
                        ParentWindow.Close();
                }));
            }
        }

        #endregion


        #region Show Information
        private void tv_project_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                // The remark and image are cleared before loading. Any exception falls back to the
                // default preview, for example a null selection failing at m.rootId or a failed
                // service call.
                gridRemark.Visibility = Visibility.Collapsed;
                imgShow.Source = null;
                DownloadImg();
            }
            catch
            {
                bindDefaultImg();
            }
        }

        private void DownloadImg()
        {
            ModelInfo m = tv_project.SelectedItem as ModelInfo;
            // Non-leaf nodes have no preview, so the image is just cleared.
            if (m.rootId == null || m.parrentId == null || m.Id == null || m.Name == null || m.modelData == null)
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    imgShow.Source = null;
                }));
                return;
            }
            SubProjectReusedModel source = m.modelData;
            // The remark is fetched synchronously on the UI thread each time the selection
            // changes.
            GetSubProjectInfoResultModel source1 = CloudOperateClass.CurrentClass().GetSubProjectInfo(m.rootId, m.Id);
            if (!string.IsNullOrEmpty(source1.RevisionRemark))
            {
                #region 展示变更备注
                gridRemark.Visibility = Visibility.Visible;
                txtRemark.Text = "版本说明：" + source1.RevisionRemark;
                #endregion
            }
            else
                gridRemark.Visibility = Visibility.Collapsed;

            // For example, root 7, group 2 and id 15 give filePath\7\2\15\.
            string folderpath = string.Format("{0}\\{1}\\{2}\\{3}\\", filePath, m.rootId, m.parrentId, m.Id);
            // This check rejects ids that would resolve outside the cache root, such as ones
            // containing "..".
            if (!IsInsideFolder(filePath, folderpath))
            {
                bindDefaultImg();
                return;
            }
            if (!Directory.Exists(folderpath))
                Directory.CreateDirectory(folderpath);
            if (source.ImageFile != null)
            {
                string newImgPath = folderpath + (source.ImageFile as FypFileVersionInfoDataModel).FileName;
                // The file name comes from the server, so the joined path is checked again against
                // the node folder.
                if (!IsInsideFolder(folderpath, newImgPath))
                {
                    bindDefaultImg();
                    return;
                }
                imgPath = newImgPath;
                // A cached image is reused. Otherwise a modal download runs and
                // downloadImg_OnDownloadReult shows the image when it finishes.
                if (!File.Exists(imgPath))
                {
                    // The shared sub-project id is set to this node before the download window is
                    // created.
                    CloudOperateClass.SubProjectId = m.Id;
                    progressbarForm = new CloudSyncWindow(SyncCommandType.DownloadFile, (source.ImageFile as FypFileVersionInfoDataModel), imgPath);
                    progressbarForm.OnDownloadReult += new CloudSyncWindow.OnDownloadReultHandle(downloadImg_OnDownloadReult);
                    progressbarForm.ShowDialog();
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        imgShow.Source = GetSourceImage();
                    }));
                }
            }
            else
            {
                bindDefaultImg();
            }
        }

        /// <summary>
        /// 绑定默认预览图。
        /// </summary>
        private void bindDefaultImg()
        {
            imgShow.Source = null;
            // Called on the UI thread, Dispatcher.Invoke runs the delegate synchronously.
            this.Dispatcher.Invoke(new Action(delegate
            {
                // Pack URI for the preview image built into the VeldeVo.Common.CloudLink
                // assembly.
                BitmapImage bitmapImage = new BitmapImage(new Uri("pack://application:,,,/VeldeVo.Common.CloudLink;Component/Image/preview.png"));
                imgShow.Source = bitmapImage;
            }));
        }
        #endregion

        #region DownloadFile

        private bool DownloadFile()
        {
            SubProjectReusedModel model = selectModel.modelData;
            //下载到指定位置
            bool? isSelect = cbChangeSavePath.IsChecked;
            // A null checkbox state counts as checked, so the user is asked for a folder.
            bool isChangeSavePath = isSelect.HasValue ? isSelect.Value : true;
            if (isChangeSavePath)
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.Description = "请选择云端工程保存路径。注意：请选择空目录！";
                dialog.ShowNewFolderButton = true;
                //打开之前的文件位置
                string savedFilePath = m_pBimFileSavePath;
                //如果保存过,这打开该路径.
                dialog.SelectedPath = savedFilePath;
                //设置默认打开文件路径为计算机
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                // Cancelling the dialog returns false with nothing downloaded.
                if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
                {
                    if (model.ModelFile != null)
                    {
                        if (dialog.SelectedPath != null)
                        {
                            // For example, "E:\Work" with FileName "a.pbim" gives
                            // "E:\Work\a.pbim".
                            string newPbimPath = dialog.SelectedPath + "\\" + (model.ModelFile as FypFileVersionInfoDataModel).FileName;
                            if (!IsInsideFolder(dialog.SelectedPath, newPbimPath))
                            {
                                PMMessageBox MessageBoxWindow = new PMMessageBox("当前工程无可复用文件！", new WindowInteropHelper(ParentWindow).Handle);
                                MessageBoxWindow.ShowDialog();
                                return false;
                            }
                            pbimPath = newPbimPath;
                            try
                            {
                                // An existing file is deleted so the download writes a fresh copy.
                                // A failed delete is ignored.
                                if (File.Exists(pbimPath))
                                    File.Delete(pbimPath);
                            }
                            catch { }
                            CloudOperateClass.SubProjectId = selectModel.Id.ToString();
                            progressbarForm = new CloudSyncWindow(SyncCommandType.DownloadFile, (model.ModelFile as FypFileVersionInfoDataModel), pbimPath);
                            progressbarForm.OnDownloadReult += new CloudSyncWindow.OnDownloadReultHandle(progressbarForm_OnDownloadReult);
                            progressbarForm.ShowDialog();
                            // The method returns false even after the download starts, because
                            // progressbarForm_OnDownloadReult opens the file. This keeps
                            // Button_Click from opening it a second time.
                            return false;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        PMMessageBox MessageBoxWindow = new PMMessageBox("当前工程无可复用文件！", new WindowInteropHelper(ParentWindow).Handle);
                        MessageBoxWindow.ShowDialog();

                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The cache branch uses the same root\group\id layout as the previews.
                string folderpath = string.Format("{0}\\{1}\\{2}\\{3}\\", filePath, selectModel.rootId, selectModel.parrentId, selectModel.Id);
                string newPbimPath = model.ModelFile != null ? folderpath + (model.ModelFile as FypFileVersionInfoDataModel).FileName : null;
                // Both the node folder and the file path must stay inside their base folders
                // before anything is created or downloaded.
                if (!IsInsideFolder(filePath, folderpath) || (newPbimPath != null && !IsInsideFolder(folderpath, newPbimPath)))
                {
                    PMMessageBox MessageBoxWindow = new PMMessageBox("当前工程无可复用文件！", new WindowInteropHelper(ParentWindow).Handle);
                    MessageBoxWindow.ShowDialog();
                    return false;
                }
                if (!Directory.Exists(folderpath))
                    Directory.CreateDirectory(folderpath);

                if (model.ModelFile != null)
                {
                    pbimPath = newPbimPath;
                    // A model already in the cache is not downloaded again, and the method falls
                    // through to return true.
                    if (!File.Exists(pbimPath))
                    {
                        CloudOperateClass.SubProjectId = selectModel.Id.ToString();
                        progressbarForm = new CloudSyncWindow(SyncCommandType.DownloadFile, (model.ModelFile as FypFileVersionInfoDataModel), pbimPath);
                        progressbarForm.OnDownloadReult += new CloudSyncWindow.OnDownloadReultHandle(progressbarForm_OnDownloadReult);
                        progressbarForm.ShowDialog();
                        return false;
                    }
                }
                else
                {
                    PMMessageBox MessageBoxWindow = new PMMessageBox("当前工程无可复用文件！", new WindowInteropHelper(ParentWindow).Handle);
                    MessageBoxWindow.ShowDialog();
                    return false;
                }
                return true;
            }

        }


        private void progressbarForm_OnDownloadReult(DownloadState result)
        {
            // Only a Success result is acted on.
            if (result == DownloadState.Success)
            {
                // Success is reported but the file may still be missing, so its existence is
                // checked before the parent opens it.
                if (File.Exists(pbimPath))
                {
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        if (ParentWindow.InvokeModelReUsePage(pbimPath))
                            ParentWindow.Close();
                    }));
                }
                else
                {
                    PMMessageBox MessageBoxWindow1 = new PMMessageBox("模型未下载完整！请稍后再试！");
                    MessageBoxWindow1.ShowDialog();
                }
                // The handler is detached from the dialog that raised it once the success case has
                // been handled.
                progressbarForm.OnDownloadReult -= new CloudSyncWindow.OnDownloadReultHandle(progressbarForm_OnDownloadReult);

            }
        }

        /// <summary>
        /// The whole file is read and closed before decoding, so the bitmap keeps only an in-memory
        /// copy and the cached file is not held open.
        /// </summary>
        private BitmapImage GetSourceImage()
        {
            //这里无法直接用一个路径的图片文件封装成BitmapImage类型的对象返回
            //读取文件的二进制流
            BinaryReader binReader = new BinaryReader(File.Open(imgPath, FileMode.Open));
            // The length is cast to int, so this read suits files under 2 GB.
            FileInfo fileInfo = new FileInfo(imgPath);
            //根据长度，创建文件流
            Byte[] bytes = binReader.ReadBytes((int)fileInfo.Length);
            // 关闭文件流
            binReader.Close();

            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = new MemoryStream(bytes);
            bitmap.EndInit();

            return bitmap;
        }

        private void downloadImg_OnDownloadReult(DownloadState result)
        {
            try
            {
                // Any other result leaves the image cleared, as the selection handler set it.
                if (result == DownloadState.Success)
                {
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        imgShow.Source = GetSourceImage();
                    }));
                }
            }
            catch
            {
                bindDefaultImg();
            }
            // The handler is detached after every result, so a later preview download does not
            // trigger it.
            progressbarForm.OnDownloadReult -= new CloudSyncWindow.OnDownloadReultHandle(downloadImg_OnDownloadReult);

        }
        #endregion


        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                // The folder is normalised and given exactly one trailing separator, so "C:\a"
                // does not match "C:\ab\x" while "C:\a\x" does.
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // The comparison ignores case, in line with Windows paths.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // A path that cannot be resolved, for example one with invalid characters, is
                // treated as outside the folder.
                return false;
            }
        }

        /// <summary>
        /// Looks for the second-level node that sits under the root matching source.rootId and has
        /// the Id source.parrentId, and returns its modelData. If nothing matches, it returns a new
        /// empty SubProjectReusedModel.
        /// </summary>
        private SubProjectReusedModel GetResultModelInfo(ModelInfo source)
        {
            SubProjectReusedModel result = new SubProjectReusedModel();
            foreach (ModelInfo rootNode in data)
            {
                // This flag lets the outer loop stop as soon as the inner loop finds a match.
                bool bIsBreak = false;
                if (rootNode.Id == source.rootId)
                {
                    foreach (ModelInfo childrenNode in rootNode.Children)
                    {
                        if (childrenNode.Id == source.parrentId)
                        {
                            result = childrenNode.modelData;
                            bIsBreak = true;
                            break;
                        }
                    }
                }
                if (bIsBreak)
                    break;
            }
            return result;
        }

      
    }
   
}
