using System.Windows;
using System.Windows.Controls;
using VeldeVo.CloudAccess;
using VeldeVo.CloudClient.BLL;
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;

namespace VeldeVo.Common.CloudLink
{
    /// <summary>
    /// 信息同步：显示本工程对应的云端子项目，把其上的图纸码信息取到工程目录
    /// </summary>
    public partial class InfoSynchroPage : Page
    {
        private readonly string projectPath;
        private readonly SynchronousXml syncXml;

        public InfoSynchroPage(string projectFullPath, MainWindow parentWindow)
        {
            projectPath = projectFullPath;
            InitializeComponent();
            syncXml = new SynchronousXml(projectPath + "\\Synchronous.xml");
            syncXml.ParseXmlFile();
            if (string.IsNullOrEmpty(syncXml.SubProjectId))
            {
                txtInfo.Text = "当前工程尚未上传到云端，没有可同步的信息。";
                btnSynchro.IsEnabled = false;
                return;
            }
            GetSubProjectInfoResultModel info = CloudOperateClass.CurrentClass().GetSubProjectInfo(syncXml.ProjectId, syncXml.SubProjectId);
            txtInfo.Text = info != null && info.OperateResult == 0
                ? string.Format("子项目：{0}\r\n云端版本：{1}\r\n本地版本：{2}\r\n更新人：{3}\r\n更新时间：{4:yyyy-MM-dd HH:mm:ss}", info.SubProjectName, info.LatestRevision, syncXml.LocalVersion, info.LastUpdateUserName, info.LastUpdateTime)
                : "读取云端子项目信息失败。";
        }

        private void btnSynchro_Click(object sender, RoutedEventArgs e)
        {
            CloudSyncWindow progressbarForm = new CloudSyncWindow(SyncCommandType.InfoSynchro, syncXml.ProjectId, syncXml.SubProjectId, projectPath);
            progressbarForm.OnDownloadReult += result => new PMMessageBox(result == DownloadState.Success ? "信息同步完成！" : "信息同步失败！请稍后再试！").ShowDialog();
            progressbarForm.ShowDialog();
        }
    }
}
