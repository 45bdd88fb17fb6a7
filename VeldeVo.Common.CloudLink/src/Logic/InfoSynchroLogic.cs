using System.IO;
using Newtonsoft.Json;
using VeldeVo.CloudAccess;
using VeldeVo.Common.CloudLink.Controls;
using VeldeVo.Common.CloudLink.Data;

namespace VeldeVo.Common.CloudLink.Logic
{
    /// <summary>
    /// 信息同步：取子项目模型上的图纸码（构件标记及其信息），存为工程目录下的ModelPinList.json
    /// </summary>
    public class InfoSynchroLogic : TransferLogic
    {
        public const string ModelPinFileName = "ModelPinList.json";
        private readonly string projectId, subProjectId, projectPath;

        public InfoSynchroLogic(CloudSyncWindow.OnDownloadReultHandle resultHandle, CloudSyncWindow form, string projectId, string subProjectId, string projectPath)
            : base(resultHandle, form)
        {
            this.projectId = projectId;
            this.subProjectId = subProjectId;
            this.projectPath = projectPath;
        }

        protected override bool Run()
        {
            GetModelPinnResultModelList pins = CloudOperateClass.CurrentClass().GetModelPinList(projectId, subProjectId);
            if (pins == null || pins.OperateResult != 0)
            {
                Finish(DownloadState.Failed);
                return true;
            }
            File.WriteAllText(Path.Combine(projectPath, ModelPinFileName), JsonConvert.SerializeObject(pins.List));
            Finish(DownloadState.Success);
            return true;
        }
    }
}
