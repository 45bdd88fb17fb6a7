using System.Windows;
using System.Windows.Controls;
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Common.CloudLink.Models;

namespace VeldeVo.Common.CloudLink
{
    /// <summary>
    /// 下载云端子项目：选子项目和保存目录，下载完成后请平台打开工程文件
    /// </summary>
    public partial class DownloadPage : Page
    {
        private readonly string m_ProjectSavePath;
        private readonly MainWindow ParentWindow;
        private string projectFile;

        public DownloadPage(string projectSavePath, MainWindow parentWindow)
        {
            m_ProjectSavePath = projectSavePath;
            ParentWindow = parentWindow;
            InitializeComponent();
            tv_project.ItemsSource = CloudOperateClass.CurrentClass().GetProjectObList();
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            VOCloudProject subProject = tv_project.SelectedItem as VOCloudProject;
            if (subProject == null || subProject.ParentId == null)
            {
                new PMMessageBox("请选择要下载的工程！").ShowDialog();
                return;
            }
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.Description = "请选择工程保存路径。";
            dialog.ShowNewFolderButton = true;
            dialog.SelectedPath = m_ProjectSavePath;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            // 子项目名即工程文件名，如"办公楼.rvt"
            projectFile = dialog.SelectedPath + "\\" + subProject.Text;
            CloudSyncWindow progressbarForm = new CloudSyncWindow(SyncCommandType.DownloadProject, new DownloadProjectInfo(subProject.Text, subProject.ParentId, subProject.Id, dialog.SelectedPath));
            progressbarForm.OnDownloadReult += progressbarForm_OnDownloadReult;
            progressbarForm.ShowDialog();
        }

        private void progressbarForm_OnDownloadReult(DownloadState result)
        {
            if (result != DownloadState.Success)
            {
                new PMMessageBox("下载失败！请稍后再试！").ShowDialog();
                return;
            }
            if (ParentWindow.InvokeDownloadPage(new OpenCloudProjectEventArgs(UICommand.OpenFile, projectFile)))
                ParentWindow.Close();
            else
                new PMMessageBox("下载完成！").ShowDialog();
        }
    }
}
