using VeldeVo.CloudAccess;
using VeldeVo.Common.CloudLink.Controls;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 下载一个云端文件，或子项目的缩略图
    /// </summary>
    public class DownloadFileLogic : TransferLogic
    {
        private readonly CloudFileModel file;
        private readonly string projectId, subProjectId, path;

        public DownloadFileLogic(CloudSyncWindow.OnDownloadReultHandle resultHandle, CloudSyncWindow form, CloudFileModel file, string filePath)
            : base(resultHandle, form)
        {
            this.file = file;
            path = filePath;
        }

        public DownloadFileLogic(CloudSyncWindow.OnDownloadReultHandle resultHandle, CloudSyncWindow form, string projectId, string subProjectId, string downloadPath)
            : base(resultHandle, form)
        {
            this.projectId = projectId;
            this.subProjectId = subProjectId;
            path = downloadPath;
        }

        protected override bool Run()
        {
            if (file != null)
                return CloudOperateClass.CurrentClass().DownLoadFile(file, path);
            return CloudOperateClass.CurrentClass().DownLoadProjectPhoto(projectId, subProjectId, path);
        }
    }
}
