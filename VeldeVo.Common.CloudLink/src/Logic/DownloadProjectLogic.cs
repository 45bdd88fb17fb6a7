using VeldeVo.Common.CloudLink.Controls;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 把云端子项目下载到本地目录
    /// </summary>
    public class DownloadProjectLogic : TransferLogic
    {
        private readonly string subProjectName, projectId, subProjectId, downloadPath;

        public DownloadProjectLogic(CloudSyncWindow.OnDownloadReultHandle resultHandle, CloudSyncWindow form, string subProjectName, string projectId, string subProjectId, string downloadPath)
            : base(resultHandle, form)
        {
            this.subProjectName = subProjectName;
            this.projectId = projectId;
            this.subProjectId = subProjectId;
            this.downloadPath = downloadPath;
        }

        protected override bool Run()
        {
            CloudOperateClass.CurrentClass().DownLoadSubProject(subProjectName, projectId, subProjectId, downloadPath);
            return true;
        }
    }
}
