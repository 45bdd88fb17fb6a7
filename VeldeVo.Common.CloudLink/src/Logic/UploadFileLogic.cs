using System.IO;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 模型跟随：把模型文件传到项目的虚拟子项目下
    /// </summary>
    public class UploadFileLogic : TransferLogic
    {
        public delegate void UploadFileResultHandle(object sender, PmFileOperateResultArgs e);

        /// <summary>
        /// 上传结束（成功、出错或取消）后收到传输结果
        /// </summary>
        public UploadFileResultHandle ResultHandle { get; set; }

        private readonly string projectId, subProjectId, filePath;

        public UploadFileLogic(string projectId, string subProjectId, string filePath, CloudSyncWindow form)
            : base(null, form)
        {
            this.projectId = projectId;
            this.subProjectId = subProjectId;
            this.filePath = filePath;
        }

        protected override bool Run()
        {
            return CloudOperateClass.CurrentClass().UploadModelFile(Path.GetDirectoryName(filePath), filePath, projectId, OnUploadResult);
        }

        private void OnUploadResult(object sender, PmFileOperateResultArgs e)
        {
            if (e.ResultType != ResultType.Success && e.ResultType != ResultType.Error && e.ResultType != ResultType.Canceled)
                return;
            Finish(e.ResultType == ResultType.Success && e.OperateResult == 0 ? DownloadState.Success : DownloadState.Error);
            ResultHandle?.Invoke(sender, e);
        }
    }
}
