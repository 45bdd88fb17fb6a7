using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using VeldeVo.CloudAccess;
using VeldeVo.CloudClient.BLL;
using VeldeVo.Common.CloudLink.Data;
using VeldeVo.Common.CloudLink.Logic;

namespace VeldeVo.Common.CloudLink.Controls
{
    /// <summary>
    /// 上传工程：选云端项目、写版本说明、选要导出的报表，然后打开同步进度窗口
    /// </summary>
    public partial class UploadProjectWindow : Window
    {
        /// <summary>
        /// 本次上传选中的报表名称（平台按SoftConfig.Reports生成对应文件）
        /// </summary>
        public static List<string> ExportReportList = new List<string>();

        private readonly string uploadProjectPath;
        private readonly List<string> ignoreUploadFiles;
        private readonly MainWindow parentWindow;

        public UploadProjectWindow(string uploadProjectPath, List<string> ignoreUploadFiles, MainWindow parentWindow)
        {
            this.uploadProjectPath = uploadProjectPath;
            this.ignoreUploadFiles = ignoreUploadFiles;
            this.parentWindow = parentWindow;
            InitializeComponent();
            txtProjectPath.Text = uploadProjectPath;
        }

        /// <summary>
        /// 读云端项目和可导出的报表；工程已上传过（Synchronous.xml记着项目）时只能传回原项目。未登录或云端没有项目时提示并返回false
        /// </summary>
        public bool IniUI()
        {
            if (!UserTicket.Current.IsLogined)
            {
                new PMMessageBox("未登录云平台！请登录云平台后再试！").ShowDialog();
                return false;
            }
            List<ProjectModel> projects = CloudOperateClass.CurrentClass().GetProjectList(CloudOperateClass.SoftId, CloudOperateClass.ModuleId);
            if (projects.Count == 0)
            {
                new PMMessageBox("云端没有可上传的项目！").ShowDialog();
                return false;
            }
            cbProject.ItemsSource = projects;
            string xmlPath = Path.GetDirectoryName(uploadProjectPath) + "\\Synchronous.xml";
            SynchronousXml syncXml = new SynchronousXml(xmlPath);
            syncXml.ParseXmlFile();
            ProjectModel bound = projects.FirstOrDefault(p => p.ProjectId.ToString() == syncXml.ProjectId);
            cbProject.SelectedItem = bound ?? projects[0];
            cbProject.IsEnabled = bound == null;
            if (bound != null)
            {
                CloudOperateClass.ProjectId = syncXml.ProjectId;
                GetSubProjectInfoResultModel info = CloudOperateClass.CurrentClass().GetSubProjectInfo(xmlPath);
                if (info != null && info.OperateResult == 0)
                    txtCloudInfo.Text = string.Format("云端版本：{0}  更新人：{1}  更新时间：{2}", CloudOperateClass.CloudVersion, CloudOperateClass.UpdateUserName, CloudOperateClass.UpdateTime);
            }
            lbReports.ItemsSource = CloudOperateClass.CurrentClass().SubProjectConfig?.Reports;
            return true;
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            ProjectModel project = cbProject.SelectedItem as ProjectModel;
            if (project == null)
            {
                new PMMessageBox("请选择项目！").ShowDialog();
                return;
            }
            CloudOperateClass.ProjectId = project.ProjectId.ToString();
            CloudOperateClass.ProjectFilePath = uploadProjectPath;
            CloudOperateClass.IgnoreUploadFiles = ignoreUploadFiles;
            CloudOperateClass.VersionRemark = txtRemark.Text;
            ExportReportList = lbReports.SelectedItems.OfType<Report>().Select(r => r.Name).ToList();
            Close();
            new CloudSyncWindow(SyncCommandType.CloudSync, parentWindow, parentWindow != null).Show();
        }
    }
}
